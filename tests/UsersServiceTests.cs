/*
 * Builds a UsersService over a UsersRepository on a context of its own and calls it without HTTP;
 * one UsersFilter drives both the paged list and the count.
 */
using System.Linq;
using Garrivo.Application.BLL.Services;
using Garrivo.Application.Common.Filters;
using Garrivo.Application.DAL.Contexts;
using Garrivo.Application.DAL.Repositories;
using Xunit;

namespace Garrivo.Tests
{
    public class UsersServiceTests : ApiTest
    {
        [Fact]
        public void GetAllUsersSearchesSortsAndPagesFromTheDatabase()
        {
            foreach (var name in new[] { "Bob", "Dan", "Ann", "Cid" })
            {
                Seed(NewUser(name, "Lee"));
            }
            Seed(NewUser("Eve", "Stone"));

            using (var context = new GarrivoContext())
            {
                var service = new UsersService(new UsersRepository(context));
                var filter = new UsersFilter { SearchContent = "Lee", SortBy = "firstName", IsAscending = false, From = 1, Count = 2 };

                // The four Lees by first name descending are Dan, Cid, Bob and Ann; From=1 skips
                // Dan and Count=2 takes Cid and Bob. Eve Stone does not match, so the unpaged
                // count is 4.
                Assert.Equal(new[] { "Cid", "Bob" }, service.GetAllUsers(filter).Select(x => x.FirstName));
                Assert.Equal(4, service.GetUsersCount(filter));
            }
        }
    }
}
