/*
 * Checks parts of the Web API pipeline: content negotiation between JSON and CSV, logging of
 * unhandled exceptions, and the two authentication result types, run on their own with bare
 * requests.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Web.Http.Results;
using Garrivo.Application.WebApi.Authentication.Results;
using Xunit;

namespace Garrivo.Tests
{
    public class WebApiPartsTests : ApiTest
    {
        [Fact]
        public void JsonStaysTheDefaultAndTextCsvAnswersCsv()
        {
            var id = Seed(NewFranchisee("Main Cafe")).Id;
            var request = new HttpRequestMessage(HttpMethod.Get, "api/Franchisees/GetBaseInfo");
            // Asking for text/csv gives a header row of camelCase property names and CRLF line
            // ends; the same call without that header still answers JSON.
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("text/csv"));

            var response = Admin.SendAsync(request).Result;

            Assert.Equal("text/csv", response.Content.Headers.ContentType.MediaType);
            Assert.Equal("title,id\r\nMain Cafe," + id + "\r\n", response.Content.ReadAsStringAsync().Result);
            Assert.Equal("application/json", Admin.GetAsync("api/Franchisees/GetBaseInfo").Result.Content.Headers.ContentType.MediaType);
        }

        [Fact]
        public void AnUnhandledExceptionIsLoggedWithTheRequest()
        {
            // Id 4040 is not seeded; the expected log shows that the action then throws
            // NullReferenceException.
            var response = Admin.GetAsync("api/Franchisees/GetFranchisee?id=4040").Result;
            // Flushing writes the entry to the log file before the test reads it.
            NLog.LogManager.Flush();

            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            var log = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs", "garrivo.log"));
            // The entry puts the full request URL, Url plus the path, on one line and the
            // exception type on the next.
            Assert.Contains("Request: " + Url + "api/Franchisees/GetFranchisee?id=4040\r\nUnhandled exception: System.NullReferenceException", log);
        }

        [Fact]
        public void AuthenticationFailureResultAnswers401WithItsReasonAndRequest()
        {
            var request = new HttpRequestMessage();

            var response = new AuthenticationFailureResult("Bad cookies", request).ExecuteAsync(CancellationToken.None).Result;

            Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
            Assert.Equal("Bad cookies", response.ReasonPhrase);
            Assert.Same(request, response.RequestMessage);
        }

        [Fact]
        public void AddChallengeOnUnauthorizedResultAddsOneChallengePerSchemeToA401Only()
        {
            var request = new HttpRequestMessage();
            var basic = new AuthenticationHeaderValue("Basic", "realm=garrivo");
            // The inner wrapper adds a bare Basic challenge to the 401. The outer one adds nothing
            // because a Basic challenge is already there, so exactly one remains. The OkResult is
            // not a 401 and gets no challenge.
            var unauthorized = new AddChallengeOnUnauthorizedResult(basic,
                new AddChallengeOnUnauthorizedResult(new AuthenticationHeaderValue("Basic"), new AuthenticationFailureResult("no", request)));

            var challenged = unauthorized.ExecuteAsync(CancellationToken.None).Result;
            var ok = new AddChallengeOnUnauthorizedResult(basic, new OkResult(request)).ExecuteAsync(CancellationToken.None).Result;

            Assert.Equal("Basic", Assert.Single(challenged.Headers.WwwAuthenticate).ToString());
            Assert.Empty(ok.Headers.WwwAuthenticate);
        }
    }
}
