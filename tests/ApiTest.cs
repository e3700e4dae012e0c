/*
 * Shared base for the API tests, which drive the server over HTTP and check the results both
 * through the API and straight in the database. Url is static, so the server starts once, when the
 * class is first used, and every derived test class shares it, while xUnit builds a new instance,
 * and so a new Admin client, for each test. Get and Send call through Admin and fail the test on
 * an unexpected status; Seed and Find open their own GarrivoContext, so data set up or checked
 * there never passes through the API. The New helpers build entities with fixed values in the
 * fields the tests don't vary.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using Garrivo.Application.Common.Enums;
using Garrivo.Application.Common.enums;
using Garrivo.Application.DAL.Contexts;
using Garrivo.Application.DAL.Entities.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Garrivo.Tests
{
    /// <summary>
    /// Each test gets a fresh database and calls the one real Server, started as Program starts
    /// it on a free localhost port, with the seeded admin's cookies.
    /// </summary>
    public abstract class ApiTest
    {
        /// <summary>
        /// Static field initialisers run once for the type, before any instance exists, so the
        /// server is up before the first test's constructor runs.
        /// </summary>
        protected static readonly string Url = StartServer();
        /// <summary>
        /// Only builds a client and sends nothing, so it does not matter that instance field
        /// initialisers run before the constructor body that recreates the database.
        /// </summary>
        protected readonly HttpClient Admin = SignedIn("admin@garrivo.local", "admin");

        protected ApiTest()
        {
            TestDatabase.Create();
        }

        private static string StartServer()
        {
            // Binding port 0 lets the operating system choose an unused port, which is read back
            // from LocalEndpoint and released again so the server can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var url = "http://localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            listener.Stop();
            new Garrivo.Application.WebApi.Server(url).Start();
            return url;
        }

        protected static HttpClient SignedIn(string name, string password)
        {
            // With UseCookies off, the handler keeps no cookie container and sends the Cookie
            // header set below as it stands.
            var client = new HttpClient(new HttpClientHandler { UseCookies = false }) { BaseAddress = new Uri(Url) };
            // A null name gives a client that sends no cookies at all, that is, a caller who is
            // not signed in.
            if (name != null)
            {
                client.DefaultRequestHeaders.Add("Cookie", "name=" + name + "; password=" + password);
            }
            return client;
        }

        protected JToken Get(string path)
        {
            // Result blocks until the response arrives, so these helpers can be used from the
            // synchronous tests.
            var response = Admin.GetAsync(path).Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // Parsed to a JToken of any shape, so callers index into objects and arrays alike.
            return JToken.Parse(response.Content.ReadAsStringAsync().Result);
        }

        protected void Send(HttpMethod method, string path, object body)
        {
            // Serialised with Json.NET's default settings, so property names go out exactly as
            // written; an anonymous object with legalName stays legalName, and a bare int such as
            // 5 goes as the body 5.
            var request = new HttpRequestMessage(method, path)
            {
                Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")
            };
            var response = Admin.SendAsync(request).Result;
            // A failure reads, for example, "PUT api/Franchisees/UpdateFranchisee/2: NotFound".
            Assert.True(response.IsSuccessStatusCode, method + " " + path + ": " + response.StatusCode);
        }

        protected static T Seed<T>(T entity) where T : class
        {
            // A context of its own per call, disposed straight after SaveChanges; Entity Framework
            // writes the generated key back into the entity, so the returned object carries its
            // new Id.
            using (var context = new GarrivoContext())
            {
                context.Set<T>().Add(entity);
                context.SaveChanges();
            }
            return entity;
        }

        protected static T Find<T>(int id) where T : class
        {
            using (var context = new GarrivoContext())
            {
                // Find gives null when no row has that key, which the delete tests rely on.
                return context.Set<T>().Find(id);
            }
        }

        protected static Franchisee NewFranchisee(string legalName, string address = "1 Main St")
        {
            // CodeNumber is built from the name, so "Main Cafe" gets "C-Main Cafe" and each seeded
            // franchisee has a different code.
            return new Franchisee
            {
                LegalName = legalName, ABN = "ABN", TFN = "TFN", CodeNumber = "C-" + legalName, Status = FranchiseeStatus.Active,
                OwnerFirstName = "Olga", OwnerSurname = "Owner", OwnerEmailAddress = "owner@example.com", Address = address,
                State = "NSW", PostCode = "2000", Country = "AU", PhoneNumber = "0200000000", Modified = DateTime.Now
            };
        }

        protected static User NewUser(string firstName, string lastName, int? franchiseeId = null, bool hidden = false)
        {
            return new User
            {
                FirstName = firstName, LastName = lastName, EmailAddress = firstName.ToLower() + "@example.com",
                Password = "secret", UserType = UserType.Operator, FranchiseeID = franchiseeId, Hidden = hidden, Modified = DateTime.Now
            };
        }

        protected static Vehicle NewVehicle(string licensePlate, string vehicleCode, int? franchiseeId = null)
        {
            // Assigned is true exactly when a franchisee id is given.
            return new Vehicle { LicensePlate = licensePlate, VehicleCode = vehicleCode, FranchiseeID = franchiseeId, Assigned = franchiseeId.HasValue, Modified = DateTime.Now };
        }

        protected static Category NewCategory(string name, int? franchiseeId, bool deleted = false)
        {
            // Code is the name in upper case: "Drinks" gives "DRINKS"; NewItem below follows the
            // same rule.
            return new Category { Name = name, Code = name.ToUpper(), FranchiseeID = franchiseeId, Deleted = deleted, VisibleToAll = true, Modified = DateTime.Now };
        }

        protected static Group NewGroup(string name, int categoryId)
        {
            return new Group { Name = name, CategoryID = categoryId, Modified = DateTime.Now };
        }

        protected static Item NewItem(string name, int groupId, int franchiseeId, decimal price, bool deleted = false)
        {
            return new Item { Name = name, Code = name.ToUpper(), GroupID = groupId, FranchiseeID = franchiseeId, Price1 = price, Deleted = deleted, Modified = DateTime.Now };
        }
    }
}
