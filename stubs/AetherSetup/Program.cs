// Stand-in for the package's own inner installer AetherSetup.exe, another product's program.
// Takes what the setup wizard passes: /S, --dest=PATH, --no-shortcut. Copies the files beside it
// into PATH and, unless --no-shortcut, writes a shortcut to PATH/Aether.exe on the desktop.
// On a failure it writes the reason to <temp>/AetherSetup-unattended.log and exits 1.
using System;
using System.IO;

static class Program
{
    static int Main(string[] args)
    {
        string dest = null; bool shortcut = true;
        foreach (string a in args)
        {
            if (a.StartsWith("--dest=")) dest = a.Substring(7);
            else if (a == "--no-shortcut") shortcut = false;
        }
        try
        {
            if (string.IsNullOrEmpty(dest)) throw new ArgumentException("Manjka --dest=PATH.");
            Directory.CreateDirectory(dest);
            string self = typeof(Program).Assembly.Location;
            foreach (string f in Directory.GetFiles(Path.GetDirectoryName(self)))
                if (f != self) File.Copy(f, Path.Combine(dest, Path.GetFileName(f)), true);
            if (shortcut)
            {
                string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                Directory.CreateDirectory(desktop);
                File.WriteAllText(Path.Combine(desktop, "Aether Backup Pro.url"), "[InternetShortcut]\r\nURL=" + new Uri(Path.Combine(dest, "Aether.exe")).AbsoluteUri + "\r\n");
            }
            return 0;
        }
        catch (Exception e)
        {
            File.WriteAllText(Path.Combine(Path.GetTempPath(), "AetherSetup-unattended.log"), e.ToString());
            return 1;
        }
    }
}
