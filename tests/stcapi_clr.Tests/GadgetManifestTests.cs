/*
 * Checks how a gadget fills itself from a manifest XML string and how it reports the exit of a
 * process it launched. Both tests reach private members by reflection: the manifest parser, a
 * nested process type and the exit handler. A manifest with an asset makes the gadget available
 * and marks it as installed remotely. One without an asset leaves the gadget unavailable, although
 * its application fields are still read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using Intel.STC.Api;
using Xunit;

namespace stcapi_clr.Tests
{
    public class GadgetManifestTests
    {
        private static readonly Guid GadgetId = new Guid("{0F3C8E21-5B7A-4C69-9D14-7E2A6B90C35D}");

        // The manifest the registrar hands over for a remote session's gadget.
        private static bool Parse(STCGadget gadget, string manifest)
        {
            // ParseManifest is private, so it is looked up by name and invoked on the gadget; its
            // bool result says whether the manifest gave a usable gadget.
            MethodInfo parse = typeof(STCGadget).GetMethod("ParseManifest", BindingFlags.Instance | BindingFlags.NonPublic);
            return (bool)parse.Invoke(gadget, new object[] { manifest });
        }

        [Fact]
        public void RemoteManifestFillsTheGadgetAndMakesItAvailable()
        {
            var gadget = new STCGadget(GadgetId, 1);
            // installed="0" is expected to give InstalledRemotely while bInstalled stays false,
            // maxusers becomes Players, and the image text is read as base64 into Icon.
            bool parsed = Parse(gadget, "<Gadget GUID=\"" + GadgetId.ToString("B") + "\" installed=\"0\">"
                + "<application name=\"Share\" description=\"Send files\" category=\"Tools\" maxusers=\"4\"/>"
                + "<image type=\"png\">AQID</image>"
                + "<asset name=\"Main\" hash=\"h1\" uri=\"http://127.0.0.1/main\" file=\"main.exe\" length=\"3\"/>"
                + "</Gadget>");

            Assert.True(parsed);
            Assert.True(gadget.IsAvailable);
            Assert.Equal("Share", gadget.Name);
            Assert.Equal("Send files", gadget.Description);
            Assert.Equal("Tools", gadget.GadgetType);
            Assert.Equal(4, gadget.Players);
            Assert.Equal(new byte[] { 1, 2, 3 }, gadget.Icon);
            Assert.Equal(STCGadget.InstalledStatus.InstalledRemotely, gadget.Installed);
            Assert.False(gadget.bInstalled);
            // The asset straight after the image is not skipped by the image's base64 read.
            Assert.Single(gadget.Assets);
            // Looking up an asset ignores case, since "MAIN" finds the asset named "Main".
            Assert.Equal("main.exe", gadget.GetAsset("MAIN").file);
        }

        [Fact]
        public void ManifestWithoutAnAssetLeavesTheGadgetUnavailable()
        {
            var gadget = new STCGadget(GadgetId, 1);
            bool parsed = Parse(gadget, "<Gadget GUID=\"" + GadgetId.ToString("B") + "\">"
                + "<application name=\"Share\" description=\"Send files\"/></Gadget>");

            // The parse returns false when there is no asset, yet Name is already set, so fields
            // read before that check stay filled.
            Assert.False(parsed);
            Assert.False(gadget.IsAvailable);
            Assert.Equal("Share", gadget.Name);
        }

        [Fact]
        public void ExitOfAGadgetLaunchedWithoutASessionIsReported()
        {
            var gadget = new STCGadget(GadgetId, 1);
            var done = new List<STCGadget.ProcessDoneEventArgs>();
            gadget.ProcessDoneEvent += (sender, e) => done.Add(e);

            // The process Launch starts for the app-transfer gadget when no session is given.
            Type myProcess = typeof(STCGadget).GetNestedType("MyProcess", BindingFlags.NonPublic);
            // MyProcess is a Process subclass with no public constructor, so Activator is told to
            // use a non-public one; it carries the invited gadget id the handler reports.
            var process = (Process)Activator.CreateInstance(myProcess, true);
            myProcess.GetProperty("originalInviteGadgetId").SetValue(process, GadgetId);
            // The shell exits with code 3 and is waited on to completion before the exit handler
            // is invoked by hand in place of the Exited event.
            process.StartInfo = new ProcessStartInfo("/bin/sh", "-c \"exit 3\"") { UseShellExecute = false };
            process.Start();
            process.WaitForExit();
            typeof(STCGadget).GetMethod("_process_Exited", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(gadget, new object[] { process, EventArgs.Empty });

            Assert.Single(done);
            Assert.Equal(GadgetId, done[0].invitedGadget);
            Assert.Null(done[0].session);
            Assert.Equal(3, done[0].errorCode);
        }
    }
}
