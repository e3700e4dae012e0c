/*
 * Seeds three admin messages and asks the messages API for them by id, descending, from the start,
 * two at a time; the reply carries the page under "items" and the unpaged total under "count".
 */
using System;
using System.Linq;
using Garrivo.Application.DAL.Entities.Entities;
using Xunit;

namespace Garrivo.Tests
{
    public class MessagesApiTests : ApiTest
    {
        [Fact]
        public void GetAnswersMessagesSortedByIdPagedAndCounted()
        {
            foreach (var text in new[] { "first", "second", "third" })
            {
                Seed(new AdminMessage { Message = text, Modified = DateTime.Now, UserID = 1 });
            }

            var list = Get("api/messages/get?sortBy=id&isAscending=false&from=0&count=2");

            // Ids rise in seeding order, so descending puts "third" first and count=2 stops before
            // "first", while count still totals all three.
            Assert.Equal(new[] { "third", "second" }, list["items"].Select(x => (string)x["message"]));
            Assert.Equal(1, (int)list["items"][0]["userID"]);
            Assert.Equal(3, (int)list["count"]);
        }
    }
}
