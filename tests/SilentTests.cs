using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class SilentTests
{
    /// <summary>
    /// Runs BrisaVanSetup.exe as its users do, with HOME (so the desktop folder) under home.
    /// </summary>
    static int Run(string args, string home, out string stderr)
    {
        var psi = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrisaVanSetup.exe"), args) { UseShellExecute = false, RedirectStandardError = true };
        psi.EnvironmentVariables["HOME"] = home;
        psi.EnvironmentVariables["AETHER_SETUP_SITE"] = "http://127.0.0.1:" + Server.Port;
        using (var p = Process.Start(psi)) { stderr = p.StandardError.ReadToEnd(); p.WaitForExit(); return p.ExitCode; }
    }

    [Fact]
    public void Silent_InstallsWithAndWithoutShortcut()
    {
        string home = Server.Temp(), dest = Path.Combine(home, "Aether"), err;
        string shortcut = Path.Combine(home, "Desktop", "Aether Backup Pro.url");
        using (new Server(Server.Root + "site"))
        {
            Assert.Equal(0, Run("/S --no-shortcut \"--dest=" + dest + "\"", home, out err));
            Assert.True(File.Exists(Path.Combine(dest, "Aether.exe")));
            Assert.False(File.Exists(shortcut));
            Assert.False(Directory.Exists(new Engine().Cache));
            Assert.Equal(0, Run("/silent --dest=" + dest, home, out err));
            Assert.True(File.Exists(shortcut));
        }
    }

    [Fact]
    public void Silent_DriveRootRefusedBeforeAnyDownload()
    {
        // Nothing listens on the site's port, so a download would fail with another message.
        string err;
        Assert.Equal(1, Run("/S --dest=/", Server.Temp(), out err));
        Assert.StartsWith("Izberi mapo znotraj diska", err);
    }
}
