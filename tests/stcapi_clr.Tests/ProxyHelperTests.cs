/*
 * Checks that the proxy query describes the system proxy for a cloud server as an XML document.
 * When a proxy applies, the document gives the URI, host and port with empty credentials; for a
 * bypassed server it is empty. The constructor and Dispose set and clear the proxy variable around
 * each test.
 */
using System;
using System.Xml;
using Intel.STC.Cloud;
using Xunit;

namespace stcapi_clr.Tests
{
    public class ProxyHelperTests : IDisposable
    {
        public ProxyHelperTests()
        {
            // Mono's system proxy is read from these variables; nothing is ever contacted.
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:3128");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("http_proxy", null);
        }

        [Fact]
        public void ProxiedServerGivesTheProxyHostAndPortWithEmptyCredentials()
        {
            // The query takes a host name string here and a Uri in the bypass test; the URI
            // attribute holds host:port with no scheme.
            XmlDocument doc = STCProxyHelper.queryProxyForSTC("api.cloud.example");

            XmlElement proxy = doc.DocumentElement;
            Assert.Equal("proxy", proxy.Name);
            Assert.Equal("127.0.0.1:3128", proxy.GetAttribute("URI"));
            Assert.Equal("127.0.0.1", proxy.GetAttribute("host"));
            Assert.Equal("3128", proxy.GetAttribute("port"));
            Assert.Equal("", proxy.GetAttribute("userName"));
            Assert.Equal("", proxy.GetAttribute("password"));
        }

        [Fact]
        public void BypassedServerGivesADocumentWithoutProxy()
        {
            // Local addresses bypass the proxy.
            XmlDocument doc = STCProxyHelper.queryProxyForSTC(new Uri("https://127.0.0.1/"));
            // The document has no root element, so a caller checks DocumentElement for null to
            // learn that no proxy applies.
            Assert.Null(doc.DocumentElement);
        }
    }
}
