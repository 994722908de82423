/*
 * Checks two model behaviours without opening any UI. One test checks that AppSession.SetData
 * keeps the exact list objects it is given and refreshes LastUpdate. The other test deserializes a
 * user response with Newtonsoft.Json and reads its snake_case fields through user.data.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Xunit;

namespace Obsalin.Tests
{
    public class ModelTests
    {
        [Fact]
        public void SetDataHoldsTheGivenListsAndStampsTheTime()
        {
            // LastUpdate starts at MinValue so that the NotEqual check below can only pass if
            // SetData set the time.
            var session = new AppSession("YalwaJp", "Yalwa JP", new AppSettings()) { LastUpdate = DateTime.MinValue };
            var results = new List<Lead>();
            var logs = new List<Log>();
            session.SetData(results, logs);
            // Assert.Same checks reference identity, so SetData must store the lists it is given
            // and not copies of them.
            Assert.Same(results, session.Results);
            Assert.Same(logs, session.Logs);
            Assert.NotEqual(DateTime.MinValue, session.LastUpdate);
        }

        [Fact]
        public void OlxUserReadsAUserResponse()
        {
            // Each JSON key has the same spelling as the member it fills, such as has_phone. Both
            // image entries are empty objects, yet each one still counts as an array element,
            // which gives a length of 2.
            var user = JsonConvert.DeserializeObject<OlxUser>("{\"data\": {\"id\": 42, \"name\": \"Taro\", \"phone\": \"09012345678\", \"has_phone\": true, \"is_business\": true, \"images\": [{}, {}], \"showroom_address\": {}}}");
            Assert.Equal(42, user.data.id);
            Assert.Equal("Taro", user.data.name);
            Assert.Equal("09012345678", user.data.phone);
            Assert.True(user.data.has_phone);
            Assert.True(user.data.is_business);
            Assert.Equal(2, user.data.images.Length);
            Assert.NotNull(user.data.showroom_address);
        }
    }
}
