/*
 * Downloads a packaged installer from a configurable server, checks it against a published SHA-256
 * digest, unpacks it into a cache folder and runs the setup program inside it quietly with the
 * chosen destination. Main parses the switches and then either drives Engine directly in silent
 * mode or hands over to a window. Engine.Run works in a fixed order: destination check, space
 * check, digest fetch, resumable download, extraction, child install, cleanup. It reports a
 * percentage and a Slovenian status line through a callback and returns null on success or a
 * message. Engine.Cancel is the only state a caller shares with a running download.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;

static class Program
{
    // AETHER_SETUP_SITE points the download at another server (a local one for tries and tests).
    public static readonly string Site = Environment.GetEnvironmentVariable("AETHER_SETUP_SITE") ?? "https://setup-downloads.example";

    /// <summary>
    /// Both URLs are fixed once, when the type is initialised, so the environment variable must be
    /// set before the process starts; the digest file sits beside the archive with a .sha256
    /// suffix.
    /// </summary>
    public static readonly string ZipUrl = Site + "/download/AetherBackupPro-Setup.zip";
    public static readonly string HashUrl = Site + "/download/AetherBackupPro-Setup.zip.sha256";
    public const string DefaultDest = @"C:\AetherBackupPro";

    [STAThread]
    static int Main(string[] args)
    {
        // This process-wide setting applies to every later WebClient and HttpWebRequest connection
        // in Engine, so it must come before the first request.
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11;
        bool silent = false; string dest = DefaultDest; bool shortcut = true;
        // Switches are matched case-insensitively and in order, so a later --dest= overrides an
        // earlier one and unknown arguments are ignored. Substring(7) drops the seven characters
        // of "--dest=" and Trim strips surrounding quotes: --dest="D:\Apps" gives D:\Apps.
        foreach (string a in args)
        {
            if (a.Equals("/S", StringComparison.OrdinalIgnoreCase) || a.Equals("/silent", StringComparison.OrdinalIgnoreCase)) silent = true;
            else if (a.StartsWith("--dest=", StringComparison.OrdinalIgnoreCase)) dest = a.Substring(7).Trim('"');
            else if (a.Equals("--no-shortcut", StringComparison.OrdinalIgnoreCase)) shortcut = false;
        }
        // Silent mode runs the whole install on this thread with a reporter that discards
        // progress; the exit code is 0 on success and 1 when Run returns a message, which is
        // written to standard error.
        if (silent)
        {
            Engine engine = new Engine();
            string error = engine.Run(dest, shortcut, (p, s) => { });
            if (error != null)
            {
                Console.Error.WriteLine(error);
                return 1;
            }
            return 0;
        }
        // On the interactive path the form's outcome does not affect the exit code, which is
        // always 0 here.
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new SetupForm());
        return 0;
    }
}

class Engine
{
    /// <summary>
    /// Working folder shared by the digest check, download and extraction. Run deletes it only
    /// after a successful install, so a partial package.zip left by a failure or a cancel is
    /// resumed on the next run.
    /// </summary>
    public string Cache = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "AetherSetupCache");
    /// <summary>
    /// Polled only between reads in the download loop; once extraction or the child installer has
    /// started, setting it has no effect.
    /// </summary>
    public bool Cancel;

    /// <summary>
    /// Sizes under 1 MiB print as whole kilobytes and larger ones as megabytes with at most one
    /// decimal: 2048 gives "2 KB", 1572864 gives "1.5 MB".
    /// </summary>
    static string Fmt(long b) { return b < 1048576 ? (b / 1024.0).ToString("0") + " KB" : (b / 1048576.0).ToString("0.#") + " MB"; }

    // returns null on success, error message on failure
    public string Run(string dest, bool shortcut, Action<int, string> report)
    {
        // Any exception not handled further down, including extraction and process-start failures,
        // becomes a "Napaka: " message, so callers get only null or text.
        try
        {
            // Relative paths resolve against the current directory, and this resolved path is the
            // one passed to the child installer.
            dest = Path.GetFullPath(dest.Trim());
            string root = Path.GetPathRoot(dest);
            // disallow a drive root
            string trimmed = dest.TrimEnd('\\');
            // Comparing with separators removed rejects both "D:" and "D:\". For D:\ both the
            // trimmed value and the root become "D:", while D:\Apps stays longer and passes.
            if (trimmed.Equals(root.TrimEnd('\\'), StringComparison.OrdinalIgnoreCase))
                return "Izberi mapo znotraj diska, ne korenske mape (npr. C:\\AetherBackupPro).";
            Directory.CreateDirectory(Cache);
            // Space is measured on the drive that holds the cache, not on the destination drive;
            // the limit is 3 × 1024³ = 3,221,225,472 bytes.
            long free = new DriveInfo(Path.GetPathRoot(Cache)).AvailableFreeSpace;
            if (free < 3L * 1024 * 1024 * 1024)
                return "Na disku C: je premalo prostora. Za namestitev je potrebnih vsaj 3 GB prostega prostora.";

            report(1, "Preverjam povezavo s strežnikom...");
            string hash;
            // The digest file may have text after the hash, as in "<hex>  name". Only the part
            // before the first space is kept, and it is lowercased to match the format Download
            // produces.
            try { using (WebClient w = new WebClient()) hash = w.DownloadString(Program.HashUrl).Trim().Split(' ')[0].ToLowerInvariant(); }
            catch (Exception e) { return "Ni mogoče doseči strežnika. Preveri internetno povezavo in poskusi znova.\n(" + e.Message + ")"; }
            // Only the length is checked: 64 hex characters are the 32 bytes of a SHA-256 digest.
            if (hash.Length != 64) return "Strežnik je vrnil neveljaven podpis paketa.";

            string zip = Path.Combine(Cache, "package.zip");
            string err = Download(zip, hash, report);
            if (err != null) return err;

            report(76, "Razširjam datoteke...");
            string extractDir = Path.Combine(Cache, "x");
            // A leftover folder from an earlier run is removed first, because extraction fails
            // when a target file already exists.
            if (Directory.Exists(extractDir)) Directory.Delete(extractDir, true);
            System.IO.Compression.ZipFile.ExtractToDirectory(zip, extractDir);
            File.Delete(zip);
            // The archive has already been deleted at this point; the setup program must sit in an
            // AetherBackupPro-Setup folder at the archive root.
            string exe = Path.Combine(extractDir, "AetherBackupPro-Setup", "AetherSetup.exe");
            if (!File.Exists(exe)) return "Paket je nepopoln (manjka namestitveni program).";

            report(88, "Nameščam Aether Backup Pro...");
            // A backslash before the closing quote would escape it, so the trailing ones are doubled.
            string quietArgs = "/S \"--dest=" + dest + new string('\\', dest.Length - trimmed.Length) + "\"" + (shortcut ? "" : " --no-shortcut");
            using (Process proc = Process.Start(new ProcessStartInfo(exe, quietArgs) { UseShellExecute = false, CreateNoWindow = true }))
            {
                // Progress starts at 88 and rises by one after each 1.5-second wait, up to 98. It
                // reaches that cap after ten waits (15 seconds) and holds there until the child
                // exits.
                int p = 88;
                while (!proc.WaitForExit(1500))
                {
                    if (p < 98) p++;
                    report(p, "Nameščam Aether Backup Pro...");
                }
                // The message points to a log in the temp folder; this code does not write that
                // file.
                if (proc.ExitCode != 0) return "Namestitev ni uspela (koda " + proc.ExitCode + "). Podrobnosti: " + Path.Combine(Path.GetTempPath(), "AetherSetup-unattended.log");
            }

            report(99, "Čistim začasne datoteke...");
            // A cleanup failure is ignored because the install has already succeeded.
            try { Directory.Delete(Cache, true); } catch { }
            report(100, "Končano");
            return null;
        }
        catch (Exception ex) { return "Napaka: " + ex.Message; }
    }

    // download with resume (Range) and SHA-256 verification
    string Download(string zip, string expectedHash, Action<int, string> report)
    {
        // Up to five attempts. package.zip is kept after network failures, so each new attempt
        // resumes from the file's current length.
        for (int attempt = 1; attempt <= 5; attempt++)
        {
            try
            {
                long have = File.Exists(zip) ? new FileInfo(zip).Length : 0;
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(Program.ZipUrl);
                req.UserAgent = "AetherSetup/1";
                req.Timeout = 30000; req.ReadWriteTimeout = 30000;
                if (have > 0) req.AddRange(have);
                using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
                {
                    // A 200 reply instead of 206 means the range was ignored. The count restarts
                    // at zero and the file is opened with Create, which truncates the old bytes.
                    bool resume = resp.StatusCode == HttpStatusCode.PartialContent;
                    if (!resume) have = 0;
                    // With 40 MB already on disk and a 206 reply of 60 MB, the total for the
                    // progress text is 100 MB.
                    long total = have + resp.ContentLength;
                    using (Stream src = resp.GetResponseStream())
                    using (FileStream fs = new FileStream(zip, resume ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.Read))
                    {
                        byte[] buf = new byte[81920];
                        int n; long done = have;
                        Stopwatch sw = Stopwatch.StartNew(); long lastBytes = done; double lastT = 0;
                        string speed = "";
                        while ((n = src.Read(buf, 0, buf.Length)) > 0)
                        {
                            // Cancelling returns without deleting the partial file, which leaves
                            // it to be resumed later.
                            if (Cancel) return "Prekinjeno.";
                            fs.Write(buf, 0, n); done += n;
                            double t = sw.Elapsed.TotalSeconds;
                            // Speed is recomputed at most once a second from the bytes since the
                            // last sample: 3 MB in 1.5 s shows "2 MB/s".
                            if (t - lastT >= 1.0) { speed = Fmt((long)((done - lastBytes) / (t - lastT))) + "/s"; lastBytes = done; lastT = t; }
                            // The download is mapped onto 1–69 percent: 50 MB of 100 MB gives 1 +
                            // 50·68/100 = 35.
                            report(1 + (int)(done * 68 / total), "Prenašam: " + Fmt(done) + " od " + Fmt(total) + (speed.Length > 0 ? "  (" + speed + ")" : ""));
                        }
                    }
                }
                // verify integrity
                report(70, "Preverjam celovitost prenosa (SHA-256)...");
                string got;
                // The digest covers the whole file, resumed bytes included. It is written as
                // lowercase hex without dashes so it compares directly with the server value.
                using (SHA256 sha = SHA256.Create())
                using (FileStream fs = File.OpenRead(zip))
                    got = BitConverter.ToString(sha.ComputeHash(fs)).Replace("-", "").ToLowerInvariant();
                if (got == expectedHash) return null;
                // A mismatch discards the file and the next attempt starts from scratch without a
                // pause; on the fifth attempt a message is returned instead.
                File.Delete(zip);
                if (attempt == 5) return "Prenesena datoteka se ne ujema s podpisom. Poskusi znova čez nekaj minut.";
            }
            // A connection that breaks while the body is read raises an IOException.
            catch (Exception we) when (we is WebException || we is IOException)
            {
                // A 416 reply means the stored file already reaches or passes the end of the
                // resource, so it is deleted and the next attempt starts from zero; other failures
                // keep it for resuming.
                HttpWebResponse hr = (we as WebException)?.Response as HttpWebResponse;
                if (hr != null && hr.StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable)
                { try { File.Delete(zip); } catch { } }
                // On the fifth failure the error text is returned. Exceptions of other types never
                // enter this block and end in Run's general handler.
                if (attempt == 5) return "Prenos ni uspel. Preveri internetno povezavo in poskusi znova.\n(" + we.Message + ")";
                // Progress drops back to 1 while the loop waits three seconds before the next
                // attempt.
                report(1, "Povezava je prekinjena, poskušam znova (" + attempt + "/5)...");
                Thread.Sleep(3000);
            }
        }
        return "Prenos ni uspel.";
    }
}
