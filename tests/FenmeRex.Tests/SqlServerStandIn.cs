/*
 * Writes the test's script to a temp file, picks a free port, and runs SqlServer.exe from the test
 * folder under mono with that port and script path. The constructor blocks until the process
 * reports it is listening. ConnectionString targets that port, and Dispose kills the process if it
 * still runs and deletes the script.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace FenmeRex.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in of stubs/ on a free loopback port with a script of the test's
    /// own, and stops it when disposed.
    /// </summary>
    public class SqlServerStandIn : IDisposable
    {
        private readonly Process _Process;
        private readonly string _Script = Path.GetTempFileName();

        public SqlServerStandIn(string script)
        {
            File.WriteAllText(_Script, script);
            // Port 0 lets the OS choose a free loopback port; the listener stops so the child
            // process can bind that number.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            ProcessStartInfo start = new ProcessStartInfo("mono", string.Format("\"{0}SqlServer.exe\" {1} \"{2}\"", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/", Port, _Script));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            _Process = Process.Start(start);
            // The first stdout line must start with "listening"; null means output closed before
            // any line came.
            string ready = _Process.StandardOutput.ReadLine();
            if (ready == null || !ready.StartsWith("listening")) throw new InvalidOperationException("The SQL Server stand-in did not start");
        }

        public int Port { get; private set; }

        public string ConnectionString
        {
            get { return string.Format("Data Source=127.0.0.1,{0};Initial Catalog=Shop;User ID=sa;Password=sa", Port); }
        }

        public void Dispose()
        {
            if (!_Process.HasExited) _Process.Kill();
            File.Delete(_Script);
        }
    }
}
