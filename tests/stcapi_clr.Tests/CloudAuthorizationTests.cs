/*
 * Exercises the cloud authorization path from raw reply to caller. Error strings are split into a
 * section and a number, and an authorization XML root is read into a status code, an expiry time
 * and a request id. A callback table then matches parsed results to registered callbacks by id,
 * whichever of the two arrives first. The last test drives the authorizer's private update handler
 * by reflection on an object built without its constructor, so the injected callback table is its
 * only live state.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using Intel.STC.Cloud;
using Xunit;

namespace stcapi_clr.Tests
{
    public class CloudAuthorizationTests
    {
        /// <summary>
        /// Loads the XML text into a document and wraps it in an authorization message tagged with
        /// the given request id; text that is not well-formed throws from LoadXml before any
        /// message is built, and id 7 serves where the id does not matter.
        /// </summary>
        private static STCCloudAuthorizationMessage Parse(string xml, uint id = 7)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return new STCCloudAuthorizationMessage(doc, id);
        }

        [Fact]
        public void ErrorCodeSplitsIntoSectionAndNumberAndSuccessCountsAsZero()
        {
            string section;
            int error;
            // Surrounding spaces are tolerated, the section is the first colon-separated part, and
            // a third part of Success counts as error 0.
            STCErrorParser.splitError(" Cloud:Auth:Success ", out section, out error);
            Assert.Equal("Cloud", section);
            Assert.Equal(0, error);

            // The asserted 12 shows that a trailing '>' after the digits does not stop the number
            // from being read.
            STCErrorParser.splitError("Cloud:Auth:12>", out section, out error);
            Assert.Equal(12, error);
        }

        [Fact]
        public void ErrorCodeWithFewerThanThreePartsOrNoNumberGivesMinusOne()
        {
            string section;
            int error;
            // With only two parts the section comes back empty as well as the error being -1, so
            // nothing is filled in unless there are three parts.
            STCErrorParser.splitError("Cloud:12", out section, out error);
            Assert.Equal("", section);
            Assert.Equal(-1, error);

            // Three parts with a third that is neither Success nor a number still fill in the
            // section, while the error is -1.
            STCErrorParser.splitError("Cloud:Auth:Denied", out section, out error);
            Assert.Equal("Cloud", section);
            Assert.Equal(-1, error);
        }

        [Fact]
        public void AuthorizationResultOfZeroCompletesAndAnyOtherFails()
        {
            // The status follows only the result's error number: 0 from Success completes, 401
            // fails, and a value that cannot be split also fails rather than staying unknown.
            Assert.Equal(STCCloudStatusCode.StcProgressAuthorizationCompleted,
                Parse("<authorization result=\"Cloud:Auth:Success\"/>").StatusCode);
            Assert.Equal(STCCloudStatusCode.StcErrorCloudAuthorizationFailed,
                Parse("<authorization result=\"Cloud:Auth:401\"/>").StatusCode);
            Assert.Equal(STCCloudStatusCode.StcErrorCloudAuthorizationFailed,
                Parse("<authorization result=\"garbage\"/>").StatusCode);
        }

        [Fact]
        public void ResultWithoutResultAttributeOrOtherRootStaysUnknown()
        {
            // Unknown is kept when the authorization root has no result attribute, and also when
            // the root has another name even though its result would succeed.
            Assert.Equal(STCCloudStatusCode.StcStatusUnknown, Parse("<authorization isRegistered=\"true\"/>").StatusCode);
            Assert.Equal(STCCloudStatusCode.StcStatusUnknown, Parse("<error result=\"Cloud:Auth:Success\"/>").StatusCode);
        }

        [Fact]
        public void AccessTokenExpiryIsReadAndAnUnreadableOneMeansNow()
        {
            // The expiry attribute is parsed as a date-time; an unparseable one becomes the
            // current UTC time, so two UtcNow readings taken before and after parsing bracket it.
            Assert.Equal(new DateTime(2030, 1, 2, 3, 4, 5),
                Parse("<authorization accessTokenExpiryTime=\"2030-01-02T03:04:05\"/>").AccessTokenExpiry);

            DateTime before = DateTime.UtcNow;
            DateTime expiry = Parse("<authorization accessTokenExpiryTime=\"soon\"/>").AccessTokenExpiry;
            Assert.InRange(expiry, before, DateTime.UtcNow);
        }

        [Fact]
        public void ResultCarriesTheRequestIdItWasParsedFor()
        {
            // The id given to the constructor is read back through the IRequestID<uint> interface.
            IRequestID<uint> message = Parse("<authorization/>", 42);
            Assert.Equal(42u, message.RequestID);
        }

        [Fact]
        public void CallbackGetsItsResultWhicheverArrivesFirstAndOnlyOnce()
        {
            // The table pairs results with callbacks by request id: whichever side comes first is
            // stored, and the second one delivers the message with its original sender and removes
            // both entries.
            var table = new CallbackTable<uint, STCCloudAuthorizationMessage>();
            var received = new List<Tuple<object, uint>>();
            MessageEventHandler<STCCloudAuthorizationMessage> callback =
                (sender, message) => received.Add(Tuple.Create(sender, ((IRequestID<uint>)message).RequestID));
            object source = new object();

            // Result first, callback later.
            table.signal(source, new STCCloudAuthorizationMessage(new Exception(), 1));
            Assert.Empty(received);
            // Registering for id 1 finds the stored result and invokes the callback at once with
            // the source that signalled it.
            table.registerCallback(1, callback);
            Assert.Equal(new[] { Tuple.Create(source, 1u) }, received);

            // Callback first, result later; a result for another id does not reach it.
            table.registerCallback(2, callback);
            // A result for id 3 is stored for later, not handed to the callback waiting on id 2.
            table.signal(source, new STCCloudAuthorizationMessage(new Exception(), 3));
            Assert.Single(received);
            table.signal(source, new STCCloudAuthorizationMessage(new Exception(), 2));
            Assert.Equal(2u, received[1].Item2);

            // Both entries were dropped: a second result for id 2 waits for a new callback.
            table.signal(source, new STCCloudAuthorizationMessage(new Exception(), 2));
            Assert.Equal(2, received.Count);
        }

        [Fact]
        public void UnreadableAuthorizationResultReachesTheCallbackOfItsJob()
        {
            // The authorizer comes from the platform, so the object is made without its constructor.
            var authorization = (STCCloudAuthorization)FormatterServices.GetUninitializedObject(typeof(STCCloudAuthorization));
            // The test's table is written into the private callback field, so the handler's lookup
            // reaches the callback registered below.
            var table = new CallbackTable<uint, STCCloudAuthorizationMessage>();
            typeof(STCCloudAuthorization).GetField("_authorizationCallbacks", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(authorization, table);
            var received = new List<STCCloudAuthorizationMessage>();
            table.registerCallback(5, (sender, message) => received.Add(message));

            // The XML text stops after the root name and cannot be loaded; the handler still
            // signals a message for id 5 that carries the XmlException, and the exception does not
            // escape the call.
            typeof(STCCloudAuthorization).GetMethod("_comAuth_AuthorizationUpdate", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(authorization, new object[] { "<authorization", 5u });

            Assert.Single(received);
            Assert.Equal(5u, ((IRequestID<uint>)received[0]).RequestID);
            Assert.IsAssignableFrom<XmlException>(received[0].ErrorException);
        }
    }
}
