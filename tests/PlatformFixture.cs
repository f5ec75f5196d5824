/*
 * Runs the IoT platform service that is built next to the tests as a child dotnet process, serving
 * HTTP on a loopback port with a fixed access code. The constructor blocks until that port accepts
 * TCP connections. xUnit creates one instance for the "Platform" collection, hands it to every
 * test class in that collection, and disposes it after the collection's last test, which kills the
 * process. Tests get their controllers from Connect, which fills BaseURL from the chosen port.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace CaoProv.PELVITIA.IoTPlatform.Tests
{
    /// <summary>
    /// Starts the built IoT platform stand-in on a free loopback port, and stops it after the tests.
    /// </summary>
    public class PlatformFixture : IDisposable
    {
        /// <summary>
        /// Given to the service at start-up and used by Connect by default; a test that passes
        /// another code gets 401.
        /// </summary>
        public const string AccessCode = "CODE";

        private readonly Process process;

        public int Port { get; private set; }

        public PlatformFixture()
        {
            // Chosen before start-up, so the same port goes to --urls and to every BaseURL.
            this.Port = FreePort();

            // tests/bin/{Configuration}/net48 -> stubs/IoTPlatform/bin/{Configuration}/net10.0
            var output = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            // Four Parent steps climb from the framework folder past tests, and output.Parent.Name
            // is the configuration, so the service run is the build of the same configuration.
            string dll = Path.Combine(output.Parent.Parent.Parent.Parent.FullName, "stubs", "IoTPlatform", "bin", output.Parent.Name, "net10.0", "IoTPlatform.dll");
            this.process = Process.Start(new ProcessStartInfo("dotnet", string.Format("\"{0}\" --urls http://127.0.0.1:{1} --access-code {2}", dll, this.Port, AccessCode))
            {
                UseShellExecute = false,
            });

            // Polls every 200 ms until a connection succeeds. The exception filter stops retrying
            // after 100 attempts or once the process has exited; the SocketException then escapes
            // the constructor and fails the whole collection.
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    new TcpClient("127.0.0.1", this.Port).Close();
                    break;
                }
                catch (SocketException) when (attempt < 100 && !this.process.HasExited)
                {
                    Thread.Sleep(200);
                }
            }
        }

        /// <summary>
        /// A loopback port that nothing listens on.
        /// </summary>
        public static int FreePort()
        {
            // Binding to port 0 makes the OS pick an unused port; the listener is stopped at once
            // so the caller can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// A controller connected to the stand-in, for a tenant of the test's own.
        /// </summary>
        public CaoManagedProvController Connect(string tenant, string accessCode = AccessCode, string more = "")
        {
            var controller = new CaoManagedProvController();
            // The more argument is appended as it stands, so it must begin with a comma, as in
            // ",APIVersion=v2".
            controller.Connect("IoT", string.Format("BaseURL=http://127.0.0.1:{0},TenantID={1},AccessCode={2}{3}", this.Port, tenant, accessCode, more));
            return controller;
        }

        public void Dispose()
        {
            // WaitForExit after Kill makes disposal return only once the process has ended.
            this.process.Kill();
            this.process.WaitForExit();
        }
    }

    /// <summary>
    /// Test classes in one collection share the fixture, and their tests do not run in parallel
    /// with each other.
    /// </summary>
    [CollectionDefinition("Platform")]
    public class PlatformCollection : ICollectionFixture<PlatformFixture>
    {
    }
}
