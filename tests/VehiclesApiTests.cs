/*
 * Tests the vehicle endpoints on three seeded vehicles: two belong to Cafe One and one has no
 * franchisee. One theory checks search, the franchisee filter, sorting, paging and counts
 * together. The write tests read results back through the listing or with Find. Unassigning a
 * vehicle goes through the api/Users route.
 */
using System.Linq;
using System.Net.Http;
using Garrivo.Application.DAL.Entities.Entities;
using Xunit;

namespace Garrivo.Tests
{
    public class VehiclesApiTests : ApiTest
    {
        private readonly int _franchiseeId;

        public VehiclesApiTests()
        {
            _franchiseeId = Seed(NewFranchisee("Cafe One")).Id;
            Seed(NewVehicle("AB-12", "VAN1", _franchiseeId));
            Seed(NewVehicle("CD-34", "VAN2", _franchiseeId));
            Seed(NewVehicle("AB-56", "CAR1"));
        }

        /// <summary>
        /// "AB" matches AB-12 and AB-56, so the count is 2, and plate descending with count=1 keeps
        /// AB-56. "AB VAN" needs both terms, which only AB-12 (VAN1) meets, since AB-56 is CAR1.
        /// The franchisee filter keeps VAN1 and VAN2, and code descending puts CD-34 first.
        /// </summary>
        [Theory]
        [InlineData("searchContent=AB&sortBy=licensePlate&isAscending=false&from=0&count=1", "AB-56", 2)]
        [InlineData("searchContent=AB%20VAN", "AB-12", 1)]
        [InlineData("franchiseeId={0}&sortBy=vehicleCode&isAscending=false", "CD-34,AB-12", 2)]
        public void GetVehiclesSearchesFiltersSortsPagesAndCounts(string query, string expected, int count)
        {
            var list = Get("api/Vehicles/GetVehicles?" + string.Format(query, _franchiseeId));

            Assert.Equal(expected, string.Join(",", list["items"].Select(x => (string)x["licensePlate"])));
            Assert.Equal(count, (int)list["count"]);
        }

        [Fact]
        public void AddVehicleSavesIt()
        {
            Send(HttpMethod.Post, "api/Vehicles/AddVehicle", new { licensePlate = "EF-78", vehicleCode = "VAN3", franchiseeID = _franchiseeId, assigned = true });

            var added = Get("api/Vehicles/GetVehicles?searchContent=EF-78")["items"].Single();
            // franchiseeName shows the posted franchiseeID was stored and joined to its
            // franchisee.
            Assert.Equal("Cafe One", (string)added["franchiseeName"]);
        }

        [Fact]
        public void UpdateVehicleSavesItsFields()
        {
            var id = Seed(NewVehicle("GH-90", "OLD")).Id;

            Send(HttpMethod.Put, "api/Vehicles/UpdateVehicle/" + id, new { licensePlate = "GH-91", vehicleCode = "NEW", status = 2, franchiseeID = _franchiseeId });

            var vehicle = Find<Vehicle>(id);
            Assert.Equal("GH-91 NEW 2", vehicle.LicensePlate + " " + vehicle.VehicleCode + " " + vehicle.Status);
            Assert.Equal(_franchiseeId, vehicle.FranchiseeID);
        }

        [Fact]
        public void DeleteVehicleRemovesIt()
        {
            var id = Seed(NewVehicle("IJ-11", "GONE")).Id;

            Send(HttpMethod.Delete, "api/Vehicles/DeleteVehicle", id);

            Assert.Null(Find<Vehicle>(id));
        }

        [Fact]
        public void UnassignVehicleClearsItsFranchisee()
        {
            var id = Seed(NewVehicle("KL-22", "KEPT", _franchiseeId)).Id;

            // The unassign route is api/Users/UnassignVehicle, not a vehicles route.
            Send(HttpMethod.Delete, "api/Users/UnassignVehicle", id);

            Assert.Null(Find<Vehicle>(id).FranchiseeID);
        }
    }
}
