using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// busybox httpd serving a folder on 127.0.0.1. The program under test reads AETHER_SETUP_SITE
/// once, so every server of this run listens on the same port.
/// </summary>
class Server : IDisposable
{
    public static readonly int Port = FreePort();
    public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../"));
    public static readonly string Package = Path.Combine(Root, "site/download/AetherBackupPro-Setup.zip");
    readonly Process proc;

    static Server() { Environment.SetEnvironmentVariable("AETHER_SETUP_SITE", "http://127.0.0.1:" + Port); }

    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0); l.Start();
        int p = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop(); return p;
    }

    public Server(string dir)
    {
        proc = Process.Start(new ProcessStartInfo("busybox", "httpd -f -p 127.0.0.1:" + Port + " -h " + dir) { UseShellExecute = false });
        for (int i = 0; i < 100; i++, Thread.Sleep(50))
            try { using (new TcpClient("127.0.0.1", Port)) return; } catch (SocketException) { }
    }

    public void Dispose() { proc.Kill(); proc.WaitForExit(); }

    /// <summary>
    /// A new site folder with the given package and the .sha256 line beside it.
    /// </summary>
    public static string Site(byte[] zip, string hash)
    {
        string d = Temp(), dl = Path.Combine(d, "download");
        Directory.CreateDirectory(dl);
        File.WriteAllBytes(Path.Combine(dl, "AetherBackupPro-Setup.zip"), zip);
        File.WriteAllText(Path.Combine(dl, "AetherBackupPro-Setup.zip.sha256"), hash + "  AetherBackupPro-Setup.zip\n");
        return d;
    }

    public static string Temp()
    {
        string d = Path.Combine(Path.GetTempPath(), "aether-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(d); return d;
    }

    /// <summary>
    /// Pumps the window's messages until cond holds (the wizard's worker reports through BeginInvoke).
    /// </summary>
    public static void Until(Func<bool> cond)
    {
        var sw = Stopwatch.StartNew();
        while (!cond()) { Assert.True(sw.Elapsed.TotalSeconds < 60, "timed out"); Application.DoEvents(); Thread.Sleep(20); }
    }
}
