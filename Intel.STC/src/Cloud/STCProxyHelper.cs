/*
 * Asks the system proxy settings which proxy a server address would use, and describes that proxy
 * as an XML document with one proxy element. The document is empty when the address bypasses the
 * proxy. The string overload turns a host name into an https URI, using a default address when
 * none is given, then calls the Uri overload.
 */
using System;
using System.Net;
using System.Xml;


namespace Intel.STC.Cloud
{
    public static class STCProxyHelper
    {
        public static XmlDocument queryProxyForSTC(string serverHostName)
        {
            string address = serverHostName;
            if (!(string.IsNullOrEmpty(serverHostName)))
            {
                // A value that already starts with http, which includes https, is kept as given,
                // while a bare host gets the https scheme.
                if (!address.StartsWith("http", StringComparison.Ordinal))
                {
                    address = "https://" + address;
                }
            }
            else
            {
                address = "https://api.cloud.example";
            }

            return queryProxyForSTC(new Uri(address));
        }
        public static XmlDocument queryProxyForSTC(Uri serverAddress)
        {
            XmlDocument doc = new XmlDocument();
            IWebProxy webProxy = WebRequest.GetSystemWebProxy();
            Uri proxyURI = webProxy.GetProxy(serverAddress);
            string proxyName, proxyPort, proxyHost;
            if (!webProxy.IsBypassed(serverAddress))
            {
                try
                {
                    proxyName = proxyURI.GetComponents(UriComponents.HostAndPort, UriFormat.UriEscaped);
                    proxyHost = proxyURI.GetComponents(UriComponents.Host, UriFormat.UriEscaped);
                    proxyPort = proxyURI.GetComponents(UriComponents.Port, UriFormat.UriEscaped);
                }
                catch (InvalidOperationException)
                {
                    // GetComponents throws InvalidOperationException for a relative URI, so the
                    // whole proxy URI is used and the port is left empty.
                    proxyName = proxyURI.ToString();
                    proxyHost = proxyURI.ToString();
                    proxyPort = "";
                }
                XmlElement proxyNode = doc.CreateElement("proxy");
                proxyNode.SetAttribute("URI", proxyName);
                proxyNode.SetAttribute("host", proxyHost);
                proxyNode.SetAttribute("port", proxyPort);
                // Credential attributes are always written empty.
                proxyNode.SetAttribute("userName", "");
                proxyNode.SetAttribute("domain", "");
                proxyNode.SetAttribute("password", "");
                doc.AppendChild(proxyNode);
            }
            return doc;
        }
    
    }
}
