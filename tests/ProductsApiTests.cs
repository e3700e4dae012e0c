/*
 * Exercises the category, group and item endpoints against one fixture. It holds two franchisees
 * and three categories, one of them deleted, plus two groups under Drinks and four items in Hot;
 * one item is deleted and one belongs to the bar. Read tests compare ordered JSON lists and
 * counts, and write tests send an object and then read it back through the API or with Find.
 */
using System.Linq;
using System.Net.Http;
using Garrivo.Application.DAL.Entities.Entities;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Garrivo.Tests
{
    public class ProductsApiTests : ApiTest
    {
        private readonly int _cafeId;
        private readonly int _barId;
        private readonly int _drinksId;
        private readonly int _hotId;

        /// <summary>
        /// xUnit builds a new instance for each test, so this seeding runs before every test
        /// method; the stored ids let query strings and expected values point at these rows.
        /// </summary>
        public ProductsApiTests()
        {
            _cafeId = Seed(NewFranchisee("Main Cafe")).Id;
            _barId = Seed(NewFranchisee("Corner Bar")).Id;
            _drinksId = Seed(NewCategory("Drinks", _cafeId)).Id;
            Seed(NewCategory("Snacks", _barId));
            Seed(NewCategory("Old", _cafeId, deleted: true));
            _hotId = Seed(NewGroup("Hot", _drinksId)).Id;
            Seed(NewGroup("Cold", _drinksId));
            Seed(NewItem("Tea", _hotId, _cafeId, 2.5m));
            Seed(NewItem("Latte", _hotId, _cafeId, 4.25m));
            Seed(NewItem("Mocha", _hotId, _barId, 5m));
            Seed(NewItem("Gone", _hotId, _cafeId, 1m, deleted: true));
        }

        /// <summary>
        /// Joins one property of every element with commas, so a whole ordered list is compared as
        /// a single string.
        /// </summary>
        private static string Names(JToken list, string key = "name")
        {
            return string.Join(",", list.Select(x => (string)x[key]));
        }

        /// <summary>
        /// The {0} and {1} placeholders become the cafe and bar ids; "all" makes no difference for
        /// this data, and the deleted "Old" category never appears.
        /// </summary>
        [Theory]
        [InlineData("all=true", "Drinks,Snacks")]
        [InlineData("all=false", "Drinks,Snacks")]
        [InlineData("all=true&franchiseeId={0}", "Drinks")]
        [InlineData("all=false&franchiseeId={1}", "Snacks")]
        public void GetAllCategoriesLeavesOutDeletedOnesAndFiltersByFranchisee(string query, string expected)
        {
            Assert.Equal(expected, Names(Get("api/Categories/GetAll/?" + string.Format(query, _cafeId, _barId))));
        }

        [Fact]
        public void GetAllCategoriesGivesEachWithItsFranchiseeAndGroups()
        {
            // Index 0 is Drinks, the first entry of the unfiltered Drinks,Snacks list.
            var drinks = Get("api/Categories/GetAll/?all=true")[0];

            Assert.Equal("Main Cafe", (string)drinks["franchiseeName"]);
            Assert.Equal("Hot,Cold", Names(drinks["groups"]));
        }

        [Fact]
        public void GetByCategoryIdGivesTheGroupsOfACategory()
        {
            Assert.Equal("Hot,Cold", Names(Get("api/Groups/GetByCategoryId?id=" + _drinksId)));
        }

        /// <summary>
        /// Worked cases: price1 descending orders Mocha 5, Latte 4.25 and Tea 2.5, so from=1 with
        /// count=1 gives Latte, while count stays 3. "a t" keeps Tea and Latte but not Mocha, which
        /// has no "t", so every term must match. The deleted Gone is never listed.
        /// </summary>
        [Theory]
        [InlineData("sortBy=name&isAscending=true", "Latte,Mocha,Tea", 3)]
        [InlineData("sortBy=price1&isAscending=false&from=1&count=1", "Latte", 3)]
        [InlineData("searchContent=a%20t&sortBy=id&isAscending=true", "Tea,Latte", 2)]
        [InlineData("searchContent=4.25", "Latte", 1)]
        public void GetItemsSearchesSortsPagesAndCountsTheGroupsItems(string query, string expected, int count)
        {
            var list = Get("api/Groups/GetItems?groupId=" + _hotId + "&" + query);

            Assert.Equal(expected, Names(list["items"]));
            Assert.Equal(count, (int)list["count"]);
        }

        [Fact]
        public void AddItemSavesIt()
        {
            Send(HttpMethod.Post, "api/Items/AddItem", new { code = "ESP", name = "Espresso", price1 = 3m, status = 1, franchiseeId = _barId, groupId = _hotId });

            var added = Get("api/Groups/GetItems?groupId=" + _hotId + "&searchContent=Espresso")["items"].Single();
            // createdBy is the name of the franchisee given in the posted body.
            Assert.Equal("Corner Bar", (string)added["createdBy"]);
            Assert.Equal(3m, (decimal)added["price1"]);
        }

        [Fact]
        public void UpdateItemSavesTheItemOfTheRoute()
        {
            var id = Seed(NewItem("Chai", _hotId, _cafeId, 3m)).Id;

            // The body carries no id; the item to change comes from the route.
            Send(HttpMethod.Put, "api/Items/UpdateItem/" + id, new { code = "CH2", name = "Chai Latte", price1 = 4m, status = 2 });

            var item = Find<Item>(id);
            // Price1 is nullable and formatted with "0", so 4m reads as "4" in the joined string.
            Assert.Equal("Chai Latte CH2 4 2", item.Name + " " + item.Code + " " + item.Price1.Value.ToString("0") + " " + item.Status);
        }

        [Fact]
        public void RemoveDeletesAnItem()
        {
            var id = Seed(NewItem("Scone", _hotId, _cafeId, 3m)).Id;

            Send(HttpMethod.Delete, "api/Items/Remove", id);

            Assert.Null(Find<Item>(id));
        }

        [Fact]
        public void CategoryAddUpdateAndDeleteAreSaved()
        {
            Send(HttpMethod.Post, "api/Category/Add", new { name = "Cakes", code = "CK", franchiseeID = _barId });
            // The id of the new category is read back from the bar's category list, picked out by
            // name.
            var id = (int)Get("api/Categories/GetAll/?all=true&franchiseeId=" + _barId).Single(x => (string)x["name"] == "Cakes")["id"];

            Send(HttpMethod.Put, "api/Category/Update", new { id, name = "Pies", code = "PI" });
            Assert.Equal("Pies PI", Find<Category>(id).Name + " " + Find<Category>(id).Code);

            Send(HttpMethod.Delete, "api/Category/Delete", id);
            Assert.Null(Find<Category>(id));
        }

        [Fact]
        public void GroupAddUpdateAndDeleteAreSaved()
        {
            Send(HttpMethod.Post, "api/Group/Add", new { name = "Iced", categoryID = _drinksId });
            var id = (int)Get("api/Groups/GetByCategoryId?id=" + _drinksId).Single(x => (string)x["name"] == "Iced")["id"];

            Send(HttpMethod.Put, "api/Group/Update", new { id, name = "Frozen" });
            Assert.Equal("Frozen", Find<Group>(id).Name);

            Send(HttpMethod.Delete, "api/Group/Delete", id);
            Assert.Null(Find<Group>(id));
        }
    }
}
