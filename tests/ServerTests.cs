/*
 * Makes HTTP requests to the hosted server. The client from SignedIn(null, null) gets a 401 from
 * the API, yet it still receives the client's index page, while a file dropped into the working
 * folder is not served. The admin gets user types back as camelCase JSON.
 */
using System.IO;
using System.Net;
using Xunit;

namespace Garrivo.Tests
{
    public class ServerTests : ApiTest
    {
        [Fact]
        public void RootAnswersTheClientsIndexPage()
        {
            var response = SignedIn(null, null).GetAsync("").Result;

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("text/html", response.Content.Headers.ContentType.MediaType);
            Assert.Contains("<title>Garrivo</title>", response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void FilesOfTheWorkingFolderOutsideTheClientAreNotServed()
        {
            // The file is deleted before the assert runs, so it is removed whether or not the
            // assert passes.
            File.WriteAllText("working-folder.txt", "not for clients");

            var response = SignedIn(null, null).GetAsync("working-folder.txt").Result;
            File.Delete("working-folder.txt");

            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
        }

        [Theory]
        [InlineData(null, null)]
        [InlineData("admin@garrivo.local", "wrong")]
        [InlineData("nobody@garrivo.local", "admin")]
        public void ApiCallsWithoutAUsersCookiesAreUnauthorized(string name, string password)
        {
            var response = SignedIn(name, password).GetAsync("api/Users/GetUserTypes").Result;

            Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
        }

        [Fact]
        public void GetUserTypesAnswersCamelCaseJsonToTheAdmin()
        {
            var types = Get("api/Users/GetUserTypes");

            // Comparing the exact string checks the camelCase names, the property order and the id
            // values together.
            Assert.Equal(@"[{""name"":""Admin"",""id"":1},{""name"":""Owner"",""id"":2},{""name"":""Manager"",""id"":3},{""name"":""Operator"",""id"":4}]",
                types.ToString(Newtonsoft.Json.Formatting.None));
        }
    }
}
