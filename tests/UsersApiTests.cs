/*
 * Tests the users endpoints against four seeded users spread over two franchisees, one of them
 * hidden. The listings also hold a user named Admin Admin who is not seeded here. Query tests pin
 * down search terms, the franchisee and hidden filters, sort keys and paging. Write tests check
 * that passwords are stored as their ToHash value and still work for signing in, and that delete
 * and unassign change only what they should.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using Garrivo.Application.Common.Extensions;
using Garrivo.Application.DAL.Entities.Entities;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Garrivo.Tests
{
    public class UsersApiTests : ApiTest
    {
        private readonly int _franchiseeId;

        public UsersApiTests()
        {
            _franchiseeId = Seed(NewFranchisee("Cafe One")).Id;
            var otherId = Seed(NewFranchisee("Cafe Two")).Id;
            Seed(NewUser("Ann", "Lee", _franchiseeId));
            Seed(NewUser("Bob", "Lee", _franchiseeId, hidden: true));
            Seed(NewUser("Cid", "Lee", otherId));
            Seed(NewUser("Ann", "Stone", otherId));
        }

        private static string Names(JToken list)
        {
            return string.Join(",", list["items"].Select(x => x["firstName"] + " " + x["lastName"]));
        }

        [Fact]
        public void GetUsersSearchesSortsPagesAndCounts()
        {
            // Lee matches Ann, Bob and Cid, but hidden Bob is left out, so the count is 2; first
            // name descending with a page of one gives Cid.
            var list = Get("api/Users/GetUsers?searchContent=Lee&sortBy=firstName&isAscending=false&from=0&count=1");

            Assert.Equal("Cid Lee", Names(list));
            Assert.Equal(2, (int)list["count"]);
            Assert.Equal("Cafe Two", (string)list["items"][0]["franchiseeName"]);
        }

        /// <summary>
        /// "Ann Lee" as two terms keeps only Ann Lee and not Ann Stone or Cid Lee, so every term
        /// must match; franchiseeId alone drops hidden Bob and isHidden=1 brings him back.
        /// </summary>
        [Theory]
        [InlineData("searchContent=Ann%20Lee", "Ann Lee")]
        [InlineData("searchContent=Ann&sortBy=lastName&isAscending=true", "Ann Lee,Ann Stone")]
        [InlineData("franchiseeId={0}&sortBy=id&isAscending=true", "Ann Lee")]
        [InlineData("franchiseeId={0}&isHidden=1&sortBy=id&isAscending=true", "Ann Lee,Bob Lee")]
        [InlineData("sortBy=id&isAscending=true&from=1", "Admin Admin,Ann Lee,Cid Lee,Ann Stone")]
        [InlineData("sortBy=id&isAscending=true&from=1&count=2", "Ann Lee,Cid Lee")]
        public void GetUsersFiltersEveryTermFranchiseeAndHiddenAndPagesOnlyWithFromAndCount(string query, string expected)
        {
            Assert.Equal(expected, Names(Get("api/Users/GetUsers?" + string.Format(query, _franchiseeId))));
        }

        [Fact]
        public void AnUnknownSortKeyIsRefused()
        {
            // An unknown sort key is answered with a server error, not with an unsorted list.
            var response = Admin.GetAsync("api/Users/GetUsers?sortBy=nope&isAscending=true").Result;

            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        }

        [Fact]
        public void AddUserStoresTheHashOfThePassword()
        {
            Send(HttpMethod.Post, "api/Users/AddUser", new { firstName = "Dee", lastName = "New", emailAddress = "dee@example.com", password = "pw1", userType = 3, franchiseeID = _franchiseeId });

            var added = Get("api/Users/GetUsers?searchContent=Dee")["items"].Single();
            // User type 3 reads back as Manager, the name GetUserTypes gives id 3.
            Assert.Equal("Manager", (string)added["userTypeText"]);
            // The listing exposes the stored password, so it can be compared with the hash of the
            // plain text; the sign-in that follows uses the plain "pw1".
            Assert.Equal("pw1".ToHash(), (string)added["password"]);
            Assert.Equal(HttpStatusCode.OK, SignedIn("dee@example.com", "pw1").GetAsync("api/Users/GetUserTypes").Result.StatusCode);
        }

        [Fact]
        public void UpdateUserSavesTheFieldsAndTheHashOfThePassword()
        {
            var id = Seed(NewUser("Eve", "Old")).Id;

            Send(HttpMethod.Put, "api/Users/UpdateUser/" + id, new { firstName = "Eve", lastName = "Renamed", emailAddress = "eve@example.com", password = "pw2", userType = 2, hidden = true, franchiseeID = _franchiseeId });

            var user = Find<User>(id);
            Assert.Equal("Renamed", user.LastName);
            Assert.Equal("pw2".ToHash(), user.Password);
            Assert.True(user.Hidden);
            Assert.Equal(_franchiseeId, user.FranchiseeID);
        }

        [Fact]
        public void UpdateUserWithTheUserAsListedKeepsItsPassword()
        {
            Send(HttpMethod.Post, "api/Users/AddUser", new { firstName = "Fay", lastName = "Old", emailAddress = "fay@example.com", password = "pw3", userType = 4 });
            var listed = (JObject)Get("api/Users/GetUsers?searchContent=Fay")["items"].Single();
            listed["lastName"] = "Renamed";

            // The listed JSON carries the stored hash as its password, as the AddUser test shows,
            // so signing in with "pw3" afterwards shows the update did not replace the password
            // with one taken from that field.
            Send(HttpMethod.Put, "api/Users/UpdateUser/" + listed["id"], listed);

            Assert.Equal("Renamed", (string)Get("api/Users/GetUsers?searchContent=Fay")["items"].Single()["lastName"]);
            Assert.Equal(HttpStatusCode.OK, SignedIn("fay@example.com", "pw3").GetAsync("api/Users/GetUserTypes").Result.StatusCode);
        }

        [Fact]
        public void DeleteUserRemovesIt()
        {
            var id = Seed(NewUser("Gus", "Gone")).Id;

            Send(HttpMethod.Delete, "api/Users/DeleteUser", id);

            Assert.Null(Find<User>(id));
            Assert.Equal(0, (int)Get("api/Users/GetUsers?searchContent=Gus")["count"]);
        }

        [Fact]
        public void UnassignUserClearsItsFranchisee()
        {
            var id = Seed(NewUser("Hal", "Kept", _franchiseeId)).Id;

            Send(HttpMethod.Delete, "api/Users/UnassignUser", id);

            var user = Find<User>(id);
            Assert.Null(user.FranchiseeID);
            // The unchanged last name shows unassigning touches only the franchisee.
            Assert.Equal("Kept", user.LastName);
        }

        [Fact]
        public void GetCsvAnswersTheFilteredUsersAsAnAttachment()
        {
            var response = Admin.GetAsync("api/Users/GetCsv?searchContent=Lee&sortBy=firstName&isAscending=true").Result;
            // Row 0 is the header and column 1 the first name; hidden Bob and the non-Lee Ann
            // Stone are absent, leaving Ann then Cid in ascending order.
            var lines = response.Content.ReadAsStringAsync().Result.Trim().Split('\n');

            Assert.Equal("attachment", response.Content.Headers.ContentDisposition.DispositionType);
            Assert.StartsWith("Id,FirstName,LastName,EmailAddress", lines[0]);
            Assert.Equal(new[] { "Ann", "Cid" }, lines.Skip(1).Select(x => x.Split(',')[1]));
        }
    }
}
