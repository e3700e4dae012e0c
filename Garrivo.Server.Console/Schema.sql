-- The Garrivo database for SQLite, which stands in for SQL Server: every table and column that
-- GarrivoContext maps, under the names Entity Framework uses, and one admin user (see README.md).

CREATE TABLE "AdminMessage" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Message" nvarchar,
    "Modified" datetime NOT NULL,
    "WasRead" bit NOT NULL,
    "UserID" int,
    "FranchiseeID" int,
    FOREIGN KEY ("FranchiseeID") REFERENCES "Franchisee" ("Id") ON DELETE CASCADE,
    FOREIGN KEY ("UserID") REFERENCES "User" ("Id") ON DELETE CASCADE
);

CREATE TABLE "Franchisee" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "LegalName" nvarchar(50) NOT NULL,
    "ABN" nvarchar(50) NOT NULL,
    "TFN" nvarchar(50) NOT NULL,
    "CodeNumber" nvarchar(50) NOT NULL,
    "Status" int NOT NULL,
    "OwnerFirstName" nvarchar(50) NOT NULL,
    "OwnerSurname" nvarchar(50) NOT NULL,
    "OwnerEmailAddress" nvarchar(50) NOT NULL,
    "Address" nvarchar NOT NULL,
    "Suburb" nvarchar(50),
    "State" nvarchar(50) NOT NULL,
    "PostCode" nvarchar(50) NOT NULL,
    "Country" nvarchar(50) NOT NULL,
    "PhoneNumber" nvarchar(50) NOT NULL,
    "Taxation1" decimal NOT NULL,
    "Taxation2" decimal NOT NULL,
    "TaxationName1" nvarchar,
    "TaxationName2" nvarchar(50),
    "IsUseTaxation1" bit NOT NULL,
    "IsUseTaxation2" bit NOT NULL,
    "IsUsePriceCategory1" bit NOT NULL,
    "CurrencyType" int NOT NULL,
    "Modified" datetime NOT NULL,
    "Deleted" bit NOT NULL
);

CREATE TABLE "Category" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Name" nvarchar(50) NOT NULL,
    "Code" nvarchar(50) NOT NULL,
    "VisibleToAll" bit NOT NULL,
    "Deleted" bit NOT NULL,
    "Locked" bit NOT NULL,
    "Modified" datetime NOT NULL,
    "Position" int,
    "FranchiseeID" int,
    FOREIGN KEY ("FranchiseeID") REFERENCES "Franchisee" ("Id")
);

CREATE TABLE "Group" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Name" nvarchar(50) NOT NULL,
    "Modified" datetime NOT NULL,
    "Position" int,
    "CategoryID" int NOT NULL,
    FOREIGN KEY ("CategoryID") REFERENCES "Category" ("Id") ON DELETE CASCADE
);

CREATE TABLE "Item" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Name" nvarchar(50) NOT NULL,
    "Code" nvarchar(50) NOT NULL,
    "Deleted" bit NOT NULL,
    "Locked" bit NOT NULL,
    "VisibleToAll" bit NOT NULL,
    "Status" int NOT NULL,
    "Modified" datetime NOT NULL,
    "Position" int,
    "GroupID" int NOT NULL,
    "FranchiseeID" int NOT NULL,
    "IsTaxable" bit NOT NULL,
    "Price1" decimal,
    "Price2" decimal,
    FOREIGN KEY ("GroupID") REFERENCES "Group" ("Id") ON DELETE CASCADE,
    FOREIGN KEY ("FranchiseeID") REFERENCES "Franchisee" ("Id")
);

CREATE TABLE "ItemsSet" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "ItemID" int,
    "OrderListID" int NOT NULL,
    FOREIGN KEY ("OrderListID") REFERENCES "OrderList" ("Id") ON DELETE CASCADE,
    FOREIGN KEY ("ItemID") REFERENCES "Item" ("Id") ON DELETE CASCADE
);

CREATE TABLE "OrderList" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Count" int NOT NULL,
    "Price" decimal NOT NULL,
    "Tax1" decimal,
    "Tax2" decimal,
    "OrderID" int NOT NULL,
    "OriginalPrice" decimal NOT NULL,
    FOREIGN KEY ("OrderID") REFERENCES "Order" ("Id") ON DELETE CASCADE
);

CREATE TABLE "Order" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "Modified" datetime NOT NULL,
    "Latitude" float NOT NULL,
    "Longitude" float NOT NULL,
    "Paid" bit NOT NULL,
    "Tendered" decimal NOT NULL,
    "Total" decimal NOT NULL,
    "CustomerID" int NOT NULL,
    "CancelReason" varchar,
    "PaymentByCash" decimal NOT NULL,
    "PaymentByCard" decimal NOT NULL,
    "PaymentByCheque" decimal NOT NULL,
    "Email" nvarchar(50),
    "Phone" nvarchar(50),
    "SendByEmail" bit,
    "SendBySms" bit,
    "CurrencyType" int NOT NULL,
    "Tax1" decimal,
    "Tax2" decimal,
    "PaymentByCredit" decimal NOT NULL,
    "SessionID" int NOT NULL,
    "Balance" decimal NOT NULL,
    "Number" integer NOT NULL,
    FOREIGN KEY ("CustomerID") REFERENCES "Customers" ("Id") ON DELETE CASCADE,
    FOREIGN KEY ("SessionID") REFERENCES "Session" ("Id") ON DELETE CASCADE
);

CREATE TABLE "Customers" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "FirstName" nvarchar,
    "SurName" nvarchar,
    "Code" int NOT NULL,
    "Mail" nvarchar,
    "Phone" nvarchar,
    "Deleted" bit NOT NULL,
    "Modified" datetime NOT NULL,
    "Date" datetime NOT NULL,
    "Processed" bit NOT NULL,
    "TotalSum" decimal NOT NULL,
    "Address" nvarchar,
    "AlertByEmail" bit NOT NULL,
    "AlertBySMS" bit NOT NULL,
    "GUID" uniqueidentifier NOT NULL,
    "FranchiseeID" int NOT NULL,
    "Balance" decimal NOT NULL,
    "IsHidden" bit,
    FOREIGN KEY ("FranchiseeID") REFERENCES "Franchisee" ("Id")
);

CREATE TABLE "Credits" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "CustomerID" int NOT NULL,
    "Sum" decimal NOT NULL,
    "Modified" datetime NOT NULL,
    FOREIGN KEY ("CustomerID") REFERENCES "Customers" ("Id") ON DELETE CASCADE
);

CREATE TABLE "Session" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "CloseDateTime" datetime NOT NULL,
    "OpenDateTime" datetime NOT NULL,
    "CashFloat" decimal NOT NULL,
    "Number" int NOT NULL,
    "ClosingBalance" decimal NOT NULL,
    "OpeningCashBalance" decimal NOT NULL,
    "Modified" datetime NOT NULL,
    "TotalSum" decimal,
    "TotalSales" int,
    "UserID" int NOT NULL,
    "VehicleID" int NOT NULL,
    "CreditTaken" decimal NOT NULL,
    "CreditGiven" decimal NOT NULL,
    "CreditBalance" decimal NOT NULL,
    "TotalCustomers" int NOT NULL,
    "CashPurchases" decimal NOT NULL,
    "ClosingCreditBalance" decimal NOT NULL,
    "ClosingCardBalance" decimal NOT NULL,
    "ClosingChequeBalance" decimal NOT NULL,
    "ClosingCashBalance" decimal NOT NULL,
    "IsUseTaxation1" bit NOT NULL,
    "IsUseTaxation2" bit NOT NULL,
    "TaxationName1" nvarchar(50),
    "TaxationName2" nvarchar(50),
    "Taxation1" decimal,
    "Taxation2" decimal,
    "IsUsePrice1" bit NOT NULL,
    "IsUsePrice2" bit NOT NULL,
    "CurrencyType" int NOT NULL,
    FOREIGN KEY ("UserID") REFERENCES "User" ("Id") ON DELETE CASCADE,
    FOREIGN KEY ("VehicleID") REFERENCES "Vehicle" ("Id") ON DELETE CASCADE
);

CREATE TABLE "User" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "FirstName" nvarchar(50) NOT NULL,
    "LastName" nvarchar(50) NOT NULL,
    "EmailAddress" nvarchar(50),
    "Modified" datetime NOT NULL,
    "Deleted" bit NOT NULL,
    "Password" nvarchar(50) NOT NULL,
    "UserType" int NOT NULL,
    "FranchiseeID" int,
    "Hidden" bit NOT NULL,
    FOREIGN KEY ("FranchiseeID") REFERENCES "Franchisee" ("Id")
);

CREATE TABLE "Vehicle" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "VehicleCode" nvarchar(50) NOT NULL,
    "LicensePlate" nvarchar(50) NOT NULL,
    "Assigned" bit NOT NULL,
    "Status" int NOT NULL,
    "Modified" datetime NOT NULL,
    "Deleted" bit NOT NULL,
    "FranchiseeID" int,
    FOREIGN KEY ("FranchiseeID") REFERENCES "Franchisee" ("Id")
);

CREATE TABLE "RoutePoint" (
    "Modified" datetime NOT NULL,
    "VehicleID" int NOT NULL,
    "Latitude" float NOT NULL,
    "Longitude" float NOT NULL,
    PRIMARY KEY ("Modified", "VehicleID"),
    FOREIGN KEY ("VehicleID") REFERENCES "Vehicle" ("Id") ON DELETE CASCADE
);

CREATE TABLE "ItemMerge" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "OldItemID" int NOT NULL,
    "NewItemID" int NOT NULL,
    "Modified" datetime NOT NULL
);

CREATE TABLE "LogInfo" (
    "Id" INTEGER PRIMARY KEY AUTOINCREMENT,
    "CreateDate" datetime NOT NULL,
    "Origin" nvarchar(150),
    "LogLevel" nvarchar(50),
    "Message" nvarchar,
    "Exception" nvarchar,
    "StackTrace" nvarchar,
    "UserID" nvarchar,
    "FranchiseeID" nvarchar
);

-- Sign in with the cookies name=admin@garrivo.local and password=admin; the stored password is
-- its upper-case SHA-1 hex, as CommonExtensions.ToHash gives it.
INSERT INTO "User" ("FirstName", "LastName", "EmailAddress", "Modified", "Deleted", "Password", "UserType", "FranchiseeID", "Hidden")
VALUES ('Admin', 'Admin', 'admin@garrivo.local', '2026-12-13 00:00:00', 0, 'D033E22AE348AEB5660FC2140AEC35850C4DA997', 1, NULL, 0);
