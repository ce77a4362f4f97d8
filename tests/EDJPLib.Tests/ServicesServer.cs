using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// net48 lacks this attribute; the compiler only needs its name to emit a module initializer.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace EDJPLib.Tests
{
    [CollectionDefinition("services")]
    public class ServicesCollection : ICollectionFixture<ServicesServer> { }

    /// <summary>
    /// Runs stubs/services/server.py on a free port while the "services" tests run. The port goes
    /// into EDJP_SERVICES_URL as the test assembly loads, before ExternalHelperBase reads it once.
    /// </summary>
    public sealed class ServicesServer : IDisposable
    {
        internal static readonly int Port = FreePort();
        private Process? _process;

        [ModuleInitializer]
        internal static void PointServicesHere()
        {
            Environment.SetEnvironmentVariable("EDJP_SERVICES_URL", $"http://127.0.0.1:{Port}");
        }

        public ServicesServer()
        {
            PointServicesHere();
            Start();
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Start()
        {
            // CodeBase, not Location: xunit may run a shadow copy of the test assembly.
            string dir = Path.GetDirectoryName(new Uri(typeof(ServicesServer).Assembly.CodeBase).LocalPath);
            while (!File.Exists(Path.Combine(dir, "stubs", "services", "server.py")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar)) ?? throw new FileNotFoundException("stubs/services/server.py");
            _process = Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(dir, "stubs", "services", "server.py")}\" --port {Port}")
                { UseShellExecute = false, RedirectStandardOutput = true });
            for (int i = 0; i < 100; i++)
            {
                try { using TcpClient client = new TcpClient(); client.Connect(IPAddress.Loopback, Port); return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new InvalidOperationException("The services stand-in did not start");
        }

        public void Stop()
        {
            if (_process is { HasExited: false })
            {
                _process.Kill();
                _process.WaitForExit();
            }
        }

        public void Dispose() => Stop();
    }
}
