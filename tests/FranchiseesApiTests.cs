/*
 * Tests of the franchisee endpoints over HTTP as the seeded admin. Each test seeds two
 * franchisees, with users, a vehicle and a category with one group attached to the cafe, then
 * checks listing, searching, sorting, paging and each write. Reads go through the API, while the
 * update and delete tests read the rows straight from the database to see exactly which ones
 * changed.
 */
using System.Linq;
using System.Net.Http;
using Garrivo.Application.DAL.Entities.Entities;
using Xunit;

namespace Garrivo.Tests
{
    public class FranchiseesApiTests : ApiTest
    {
        /// <summary>
        /// Kept because the database assigns the ids and they are needed for the expected JSON and
        /// the request paths.
        /// </summary>
        private readonly int _cafeId;
        private readonly int _barId;

        public FranchiseesApiTests()
        {
            // Seeded in this order into a fresh database, so the cafe gets the lower id; the
            // GetBaseInfo order and the sort by id rely on this.
            _cafeId = Seed(NewFranchisee("Main Cafe", "1 High St")).Id;
            _barId = Seed(NewFranchisee("Corner Bar", "2 Main St")).Id;
            Seed(NewUser("Ann", "Lee", _cafeId));
            // Hidden, so the listing test can check that only visible users come back.
            Seed(NewUser("Bob", "Hidden", _cafeId, hidden: true));
            Seed(NewVehicle("AB-12", "V1", _cafeId));
            // A category with one group lets the tests check that categories arrive with their
            // groups nested.
            var categoryId = Seed(NewCategory("Drinks", _cafeId)).Id;
            Seed(NewGroup("Hot", categoryId));
        }

        /// <summary>
        /// The request body in camelCase; status 2 is stored as Suspended, as the add test and the
        /// status list both show.
        /// </summary>
        private static object Model(string legalName)
        {
            return new
            {
                legalName, abn = "A1", tfn = "T1", codeNumber = "N1", status = 2, ownerFirstName = "Olga", ownerSurname = "Owner",
                ownerEmailAddress = "olga@example.com", address = "3 Side St", state = "VIC", postCode = "3000", country = "AU", phoneNumber = "03"
            };
        }

        [Fact]
        public void GetBaseInfoGivesTitleAndIdOfEach()
        {
            // Double braces escape literal braces in string.Format, giving for example
            // [{"title":"Main Cafe","id":1},{"title":"Corner Bar","id":2}].
            Assert.Equal(string.Format(@"[{{""title"":""Main Cafe"",""id"":{0}}},{{""title"":""Corner Bar"",""id"":{1}}}]", _cafeId, _barId),
                Get("api/Franchisees/GetBaseInfo").ToString(Newtonsoft.Json.Formatting.None));
        }

        [Fact]
        public void GetAllFranchiseesGivesEachWithVisibleUsersVehiclesAndCategoriesWithGroups()
        {
            // "Main" matches the cafe by its name and the bar by its address "2 Main St", so both
            // come back, and sorting by legal name ascending puts Corner Bar at index 0.
            var list = Get("api/Franchisees/GetAllFranchisees?searchContent=Main&sortBy=legalName&isAscending=true");
            var cafe = list["items"][1];

            Assert.Equal(2, (int)list["count"]);
            Assert.Equal("Corner Bar", (string)list["items"][0]["legalName"]);
            // Bob is left out because he is hidden.
            Assert.Equal(new[] { "Ann" }, cafe["users"].Select(x => (string)x["firstName"]));
            Assert.Equal(new[] { "AB-12" }, cafe["vehicles"].Select(x => (string)x["licensePlate"]));
            Assert.Equal("Hot", (string)cafe["categories"].Single()["groups"].Single()["name"]);
        }

        /// <summary>
        /// "Main High" needs both terms: only the cafe has High, in "1 High St". The second case
        /// keeps both matches, sorts by id descending and takes a page of one, which is the bar,
        /// seeded last.
        /// </summary>
        [Theory]
        [InlineData("searchContent=Main%20High", "Main Cafe")]
        [InlineData("searchContent=Main&sortBy=id&isAscending=false&from=0&count=1", "Corner Bar")]
        public void GetAllFranchiseesNeedsEveryTermAndPages(string query, string expected)
        {
            Assert.Equal(expected, string.Join(",", Get("api/Franchisees/GetAllFranchisees?" + query)["items"].Select(x => (string)x["legalName"])));
        }

        [Fact]
        public void GetFranchiseeGivesOne()
        {
            var cafe = Get("api/Franchisees/GetFranchisee?id=" + _cafeId);

            Assert.Equal("Main Cafe", (string)cafe["legalName"]);
            Assert.Equal("Hot", (string)cafe["categories"].Single()["groups"].Single()["name"]);
        }

        [Fact]
        public void GetFranchiseeStatusesListsTheStatuses()
        {
            Assert.Equal(@"[{""name"":""Active"",""id"":1},{""name"":""Suspended"",""id"":2},{""name"":""Paused"",""id"":3}]",
                Get("api/Franchisees/GetFranchiseeStatuses").ToString(Newtonsoft.Json.Formatting.None));
        }

        [Fact]
        public void AddFranchiseeSavesIt()
        {
            Send(HttpMethod.Post, "api/Franchisees/AddFranchisee", Model("New Deli"));

            var added = Get("api/Franchisees/GetAllFranchisees?searchContent=Deli")["items"].Single();
            // The status comes back as a number and is cast to the enum to read its name: 2 gives
            // Suspended.
            Assert.Equal("Suspended", ((Garrivo.Application.Common.Enums.FranchiseeStatus)(int)added["status"]).ToString());
            Assert.Equal("3 Side St", (string)added["address"]);
        }

        [Fact]
        public void UpdateFranchiseeSavesItsFields()
        {
            // The id goes in the path; the cafe is checked as well, to show that only the
            // addressed row changed.
            Send(HttpMethod.Put, "api/Franchisees/UpdateFranchisee/" + _barId, Model("Renamed Bar"));

            Assert.Equal("Renamed Bar", Find<Franchisee>(_barId).LegalName);
            Assert.Equal("Main Cafe", Find<Franchisee>(_cafeId).LegalName);
        }

        [Fact]
        public void DeleteFranchiseeRemovesIt()
        {
            // The id travels as the JSON body of the DELETE request, not in the path.
            Send(HttpMethod.Delete, "api/Franchisees/DeleteFranchisee", _barId);

            Assert.Null(Find<Franchisee>(_barId));
            Assert.NotNull(Find<Franchisee>(_cafeId));
        }
    }
}
