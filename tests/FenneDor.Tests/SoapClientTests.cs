/*
 * Drives the program's SOAP client against a one-shot HTTP listener on a loopback port and checks
 * both the request XML it writes and how it fills the session from a canned reply. Reply builds
 * the canned envelope. Exchange serves that envelope to one request while swapping the global web
 * service and session for fresh ones. Each test hands Exchange the client call to make, then
 * inspects the captured request body and the values it read inside that call.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using FenneDor.Controller;
using FenneDor.Globals;
using FenneDor.WELSAVOWebServices;
using Xunit;

namespace FenneDor.Tests
{
    /// <summary>
    /// The program's SOAP client against a listener of the test's own: what it sends and how it
    /// reads the reply.
    /// </summary>
    [Collection("Program")]
    public class SoapClientTests
    {
        /// <summary>
        /// Wraps the inner XML in a SOAP-encoded envelope whose body element is the operation name
        /// plus Response in the urn:WELSAVOWebService namespace; for op Login it yields
        /// ns1:LoginResponse.
        /// </summary>
        private static string Reply(string op, string inner)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:soapenc=\"http://schemas.xmlsoap.org/soap/encoding/\">"
                + "<soapenv:Body><ns1:" + op + "Response soapenv:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\" xmlns:ns1=\"urn:WELSAVOWebService\">"
                + inner + "</ns1:" + op + "Response></soapenv:Body></soapenv:Envelope>";
        }

        /// <summary>Serves one request with the given reply and hands back the request body.</summary>
        private static string Exchange(string reply, Action<string> call)
        {
            // A TcpListener binds port 0 so the system picks a free port, and releases it so
            // HttpListener can claim the same number.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            string body = null;
            // The thread answers exactly one request: it reads the whole body into body, then
            // writes the reply as UTF-8 with a matching Content-Length.
            Thread server = new Thread(() =>
            {
                HttpListenerContext ctx = listener.GetContext();
                using (StreamReader r = new StreamReader(ctx.Request.InputStream))
                {
                    body = r.ReadToEnd();
                }
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            });
            server.Start();
            // These globals are static and shared by the whole Program collection, so they are put
            // back in finally even when the call throws.
            WELSAVOWebServiceService saved = WELSAVOGlobals.webService;
            WELSAVOSession savedSession = WELSAVOGlobals.session;
            try
            {
                WELSAVOGlobals.session = new WELSAVOSession();
                WELSAVOGlobals.webService = new WELSAVOWebServiceService();
                WELSAVOGlobals.webService.Url = "http://127.0.0.1:" + port + "/welsavo14/services/WELSAVOWebService";
                call(WELSAVOGlobals.webService.Url);
                // Waits up to ten seconds for the exchange; if no request arrived by then, body is
                // still null when returned.
                server.Join(10000);
            }
            finally
            {
                WELSAVOGlobals.webService = saved;
                WELSAVOGlobals.session = savedSession;
                listener.Close();
            }
            return body;
        }

        [Fact]
        public void LoginSendsTheHashedPasswordAndFillsTheSession()
        {
            string reply = Reply("Login", "<LoginReturn xsi:type=\"ns1:AuthenticationResponse\"><loginStatus xsi:type=\"xsd:string\">WELSAVO-001-00</loginStatus><sessionID xsi:type=\"xsd:string\">S42</sessionID>"
                + "<broadcasterIp xsi:type=\"xsd:string\">127.0.0.1</broadcasterIp><broadcasterPort xsi:type=\"xsd:int\">2015</broadcasterPort><backupBroadcasterIp xsi:type=\"xsd:string\">127.0.0.2</backupBroadcasterIp><backupBroadcasterPort xsi:type=\"xsd:int\">2016</backupBroadcasterPort></LoginReturn>");
            bool ok = false;
            WELSAVOSession session = null;
            // The session is read inside the callback because Exchange restores the fixture's
            // session before it returns.
            string request = Exchange(reply, url =>
            {
                ok = WELSAVOWebServiceDataOperations.Authenticate("C1", "o'brien", "secret");
                session = WELSAVOGlobals.session;
            });

            Assert.True(ok);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(request);
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("tns", "urn:WELSAVOWebService");
            // The assertions expect the apostrophe of o'brien to be gone from in1, and in2 to hold
            // a fixed hex string rather than the plain password, the same string StandInServer
            // writes into its accounts file.
            XmlNode login = doc.SelectSingleNode("//tns:Login", ns);
            Assert.NotNull(login);
            Assert.Equal("C1", login.SelectSingleNode("in0").InnerText);
            Assert.Equal("obrien", login.SelectSingleNode("in1").InnerText);
            Assert.Equal("5ebe2294ecd0e0f08eab7690d2a6ee69", login.SelectSingleNode("in2").InnerText);
            Assert.Equal("S42", session.SessionID);
            Assert.Equal("127.0.0.1", session.BroadcasterIP);
            Assert.Equal(2015, session.BroadcasterPort);
            Assert.Equal(2016, session.BackupBroadcasterPort);
        }

        [Fact]
        public void RefusedLoginGivesTheReason()
        {
            string reply = Reply("Login", "<LoginReturn xsi:type=\"ns1:AuthenticationResponse\"><loginStatus xsi:type=\"xsd:string\">WELSAVO-001-03</loginStatus></LoginReturn>");
            bool ok = true;
            Exchange(reply, url => ok = WELSAVOWebServiceDataOperations.Authenticate("C1", "u", "p"));

            Assert.False(ok);
            // Status WELSAVO-001-03 is expected to make Authenticate return false and leave
            // Subscription Expired in LoginFailedReason.
            Assert.Equal("Subscription Expired", WELSAVOWebServiceDataOperations.LoginFailedReason);
        }

        [Fact]
        public void FeatureIdsArriveAsAnIntArray()
        {
            string reply = Reply("getFenneDorFeaturesIDList", "<getFenneDorFeaturesIDListReturn xsi:type=\"soapenc:Array\" soapenc:arrayType=\"xsd:int[2]\"><item>49</item><item>50</item></getFenneDorFeaturesIDListReturn>");
            int[] features = null;
            string request = Exchange(reply, url =>
            {
                // This sets the ID on the fresh session Exchange installed, so the request must
                // carry it; the two-item array in the reply must arrive as 49 then 50.
                WELSAVOGlobals.session.SessionID = "S42";
                WELSAVOWebServiceDataOperations.GetWELSAVOPackageFeatureIDs();
                features = WELSAVOGlobals.session.FeatureIDList.ToArray();
            });

            Assert.Contains(">S42<", request);
            Assert.Equal(new[] { 49, 50 }, features);
        }
    }
}
