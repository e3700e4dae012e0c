/*
 * Checks that rows linked only by id values can be navigated as entities. A chain is seeded from
 * the franchisee down, each row taking the Id of the one before it. A new GarrivoContext then
 * walks from the ItemsSet up through OrderList and Order to the Session, and back down through the
 * session's Orders.
 */
using System;
using System.Linq;
using Garrivo.Application.DAL.Contexts;
using Garrivo.Application.DAL.Entities.Entities;
using Xunit;

namespace Garrivo.Tests
{
    public class GarrivoContextTests : ApiTest
    {
        [Fact]
        public void AnOrdersKeysSetByIdLinkItsSessionOrderAndOrderLine()
        {
            var franchiseeId = Seed(NewFranchisee("Main Cafe")).Id;
            var customerId = Seed(new Customer { FranchiseeID = franchiseeId, GUID = Guid.NewGuid(), Date = DateTime.Now, Modified = DateTime.Now }).Id;
            var sessionId = Seed(new Session { UserID = Seed(NewUser("Ann", "Lee")).Id, VehicleID = Seed(NewVehicle("AB-12", "V1")).Id, Modified = DateTime.Now }).Id;
            var orderId = Seed(new Order { CustomerID = customerId, SessionID = sessionId, Modified = DateTime.Now }).Id;
            var orderListId = Seed(new OrderList { OrderID = orderId, Count = 1 }).Id;
            var itemsSetId = Seed(new ItemsSet { OrderListID = orderListId }).Id;

            using (var context = new GarrivoContext())
            {
                var orderList = context.ItemsSets.Find(itemsSetId).OrderList;
                Assert.Equal(orderListId, orderList.Id);
                Assert.Equal(orderId, orderList.Order.Id);
                Assert.Equal(sessionId, orderList.Order.Session.Id);
                // Single also fails if the session holds any order other than the one seeded
                // above.
                Assert.Equal(orderId, context.Sessions.Find(sessionId).Orders.Single().Id);
            }
        }
    }
}
