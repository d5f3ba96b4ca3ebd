/*
 * Checks how DeviceList merges a peer that is seen both over TCP discovery and over the platform
 * into one DeviceInfo. Sessions are built from a small record through STCSession's non-public
 * FromRecord, called by reflection. The tests check which service is preferred and what
 * RemoveDevice and ClearTCPDevice leave. They also check removal of a TCP peer whose user id is
 * null.
 */
using System;
using System.Reflection;
using Intel.STC.Api;
using ShareLink.DataStructure;
using ShareLink.TCP;
using Xunit;

namespace ShareLink.Tests
{
    [Collection("Engine")]
    public class EngineDeviceListTests
    {
        /// <summary>
        /// A platform session as discovery reads it from the platform's record; no COM is needed.
        /// </summary>
        private static STCSession Session(Guid id, string user)
        {
            // The id is written in braces format ("B"), while the TCP info uses the plain string
            // of the same Guid. The merge must still treat both as one peer.
            string record = "<session id=\"" + id.ToString("B") + "\" name=\"PC\"><user name=\"" + user + "\"/></session>";
            return (STCSession)typeof(STCSession).GetMethod("FromRecord", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { record });
        }

        [Fact]
        public void OnePeerOverBothTransportsIsOneDevicePreferringThePlatform()
        {
            // Ann's TCP service and her session share this Guid; Bob gets a Guid of his own.
            Guid id = Guid.NewGuid();
            TCPServiceInfo tcp = new TCPServiceInfo(id.ToString(), "Ann", 4000);
            STCSession session = Session(id, "Ann");

            DeviceList list = new DeviceList();
            list.AddDevice(new DeviceInfo(tcp));
            list.AddDevice(new DeviceInfo(session));
            list.AddDevice(new DeviceInfo(new TCPServiceInfo(Guid.NewGuid().ToString(), "Bob", 4001)));

            // Three adds give two devices, because Ann's two services are merged.
            Assert.Equal(2, list.GetDeviceList().Count);
            DeviceInfo ann = list.GetDeviceList()[0];
            Assert.Equal(2, ann.SupportServiceCount);
            Assert.Same(session, ann.GetPerferService());

            // The platform going leaves the TCP service; clearing TCP then drops both peers
            list.RemoveDevice(session);
            Assert.Same(tcp, ann.GetPerferService());
            // Ann now has only TCP left, so clearing TCP devices drops her along with Bob.
            list.ClearTCPDevice();
            Assert.Empty(list.GetDeviceList());
        }

        [Fact]
        public void TCPPeerWithoutSessionIsRemovedByItsUserID()
        {
            // A null user id must still let RemoveDevice find and drop the entry.
            TCPServiceInfo tcp = new TCPServiceInfo(null, "Ann", 4000);
            DeviceList list = new DeviceList();
            list.AddDevice(new DeviceInfo(tcp));

            list.RemoveDevice(tcp);
            Assert.Empty(list.GetDeviceList());
        }
    }
}
