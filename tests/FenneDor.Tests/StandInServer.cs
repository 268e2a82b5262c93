using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace FenneDor.Tests
{
    /// <summary>
    /// Runs the stand-in market data server (stubs/MarketServer) on free loopback ports, with an
    /// accounts file of the test run's own; lines written to it go to the server's command input.
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        public const string ClientID = "C900";
        public const string User = "tester";
        public const string Password = "secret";

        private readonly Process process;

        public int SoapPort { get; private set; }
        public int FeedPort { get; private set; }
        public string Url { get { return "http://127.0.0.1:" + SoapPort + "/welsavo14/services/WELSAVOWebService"; } }

        /// <param name="features">the feature IDs the test account holds</param>
        public StandInServer(params int[] features)
        {
            SoapPort = FreePort();
            FeedPort = FreePort();
            string accounts = Path.GetTempFileName();
            File.WriteAllText(accounts, ClientID + "|" + User + "|5ebe2294ecd0e0f08eab7690d2a6ee69|"
                + string.Join(",", features.Select(f => f.ToString()).ToArray()) + "||||9\n");
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MarketServer.exe");
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" --soap-port " + SoapPort + " --feed-port " + FeedPort + " --accounts \"" + accounts + "\" --tick 300");
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            // Its output is read here, so it does not hold the test host's own output open.
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            process = Process.Start(start);
            process.OutputDataReceived += delegate { };
            process.ErrorDataReceived += delegate { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            for (int i = 0; i < 200; i++)
            {
                try
                {
                    using (TcpClient probe = new TcpClient("127.0.0.1", SoapPort))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("the stand-in server did not start");
        }

        /// <summary>Gives the server a command line (a price, a notice, ...).</summary>
        public void Send(string line)
        {
            process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
        }

        internal static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            try
            {
                process.Kill();
                process.WaitForExit(5000);
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}
