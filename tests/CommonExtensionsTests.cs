/*
 * Unit tests for the common extension methods, run without the server or the database:
 * GetEnumStates on an enum and on a type that is not one, ToHash, and ToSqlDateFormat, each
 * compared to an exact expected value.
 */
using System;
using System.ComponentModel;
using Garrivo.Application.Common.enums;
using Garrivo.Application.Common.Extensions;
using Newtonsoft.Json;
using Xunit;

namespace Garrivo.Tests
{
    public class CommonExtensionsTests
    {
        [Fact]
        public void GetEnumStatesRefusesATypeThatIsNoEnum()
        {
            Assert.Throws<InvalidEnumArgumentException>(() => typeof(string).GetEnumStates());
        }

        [Fact]
        public void GetEnumStatesListsEachNameWithItsValue()
        {
            var states = JsonConvert.SerializeObject(typeof(UserType).GetEnumStates());

            // Default Json.NET settings keep the names Name and ID as the returned objects declare
            // them; the API test of franchisee statuses sees the same shape as name and id.
            Assert.Equal(@"[{""Name"":""Admin"",""ID"":1},{""Name"":""Owner"",""ID"":2},{""Name"":""Manager"",""ID"":3},{""Name"":""Operator"",""ID"":4}]", states);
        }

        [Fact]
        public void ToHashGivesUpperCaseSha1Hex()
        {
            Assert.Equal("D033E22AE348AEB5660FC2140AEC35850C4DA997", "admin".ToHash());
        }

        [Fact]
        public void ToSqlDateFormatFormatsTheDateGiven()
        {
            // The 16 milliseconds come out as three digits, .016.
            Assert.Equal("2020-02-29 13:14:15.016", new DateTime(2020, 2, 29, 13, 14, 15, 16).ToSqlDateFormat());
        }
    }
}
