using System;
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
            MethodInfo parse = typeof(STCGadget).GetMethod("ParseManifest", BindingFlags.Instance | BindingFlags.NonPublic);
            return (bool)parse.Invoke(gadget, new object[] { manifest });
        }

        [Fact]
        public void RemoteManifestFillsTheGadgetAndMakesItAvailable()
        {
            var gadget = new STCGadget(GadgetId, 1);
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
            Assert.Equal("main.exe", gadget.GetAsset("MAIN").file);
        }

        [Fact]
        public void ManifestWithoutAnAssetLeavesTheGadgetUnavailable()
        {
            var gadget = new STCGadget(GadgetId, 1);
            bool parsed = Parse(gadget, "<Gadget GUID=\"" + GadgetId.ToString("B") + "\">"
                + "<application name=\"Share\" description=\"Send files\"/></Gadget>");

            Assert.False(parsed);
            Assert.False(gadget.IsAvailable);
            Assert.Equal("Share", gadget.Name);
        }
    }
}
