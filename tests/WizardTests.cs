using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class WizardTests
{
    static IEnumerable<Control> All(Control c) { foreach (Control k in c.Controls) { yield return k; foreach (var d in All(k)) yield return d; } }
    static Panel Page(Form f) { return f.Controls.OfType<Panel>().Single(p => p.Visible && p.Left == 250); }
    static string Title(Form f) { return Page(f).Controls[0].Text; }
    static Button Button(Form f, string text) { return f.Controls.OfType<Button>().Single(b => b.Visible && b.Text == text); }
    static bool Shows(Form f, string text) { return All(Page(f)).Any(c => c.Text.StartsWith(text)); }

    /// <summary>
    /// Opens the wizard and clicks Next the given number of times, turning each page's switches on.
    /// </summary>
    static SetupForm Open(int pages)
    {
        var f = new SetupForm();
        f.Show();
        for (int i = 0; i < pages; i++)
        {
            foreach (var s in All(Page(f)).OfType<CheckBox>()) s.Checked = true;
            Button(f, "Naprej").PerformClick();
        }
        return f;
    }

    /// <summary>
    /// Types the folder on the Location page, turns both switches off and goes on to Summary.
    /// </summary>
    static SetupForm ToSummary(string dest)
    {
        var f = Open(4);
        All(Page(f)).OfType<TextBox>().Single().Text = dest;
        foreach (var s in All(Page(f)).OfType<CheckBox>()) s.Checked = false;
        Button(f, "Naprej").PerformClick();
        return f;
    }

    [Fact]
    public void Navigation_AcceptSwitchesGateNext_BackAndSummary()
    {
        using (var f = Open(1))
        {
            foreach (string title in new[] { "Licenčna pogodba", "Pogoji uporabe", "Zasebnost in dovoljenja" })
            {
                Assert.Equal(title, Title(f));
                var next = Button(f, "Naprej");
                var sw = All(Page(f)).OfType<CheckBox>().Single();
                Assert.False(next.Enabled);
                next.PerformClick();
                Assert.Equal(title, Title(f));
                sw.Checked = true; Assert.True(next.Enabled);
                sw.Checked = false; Assert.False(next.Enabled);
                sw.Checked = true; next.PerformClick();
            }
            Assert.Equal("Mesto namestitve", Title(f));
            Button(f, "Nazaj").PerformClick();
            Assert.Equal("Zasebnost in dovoljenja", Title(f));
            Button(f, "Naprej").PerformClick();
            All(Page(f)).OfType<TextBox>().Single().Text = "/opt/Aether";
            All(Page(f)).OfType<CheckBox>().First().Checked = false;
            Button(f, "Naprej").PerformClick();
            Assert.Equal("Pripravljeno za namestitev", Title(f));
            Assert.True(Shows(f, "Mapa:  /opt/Aether\nBližnjica na namizju:  ne\nZaženi po namestitvi:  da\n"));
        }
    }

    [Fact]
    public void Location_ShowsFreeSpaceOrInvalidPath()
    {
        using (var f = Open(4))
        {
            var box = All(Page(f)).OfType<TextBox>().Single();
            box.Text = Path.GetTempPath();
            Assert.True(Shows(f, "Prosto na " + Path.GetPathRoot(Path.GetTempPath()) + ": "));
            box.Text = "";
            Assert.True(Shows(f, "Pot ni veljavna."));
        }
    }

    [Fact]
    public void Install_EndsOnFinishWithAllStagesTicked_ZapriCloses()
    {
        string dest = Path.Combine(Server.Temp(), "Aether");
        using (new Server(Server.Root + "site"))
        {
            var f = ToSummary(dest);
            Button(f, "Namesti").PerformClick();
            Server.Until(() => Title(f) != "Nameščam Aether Backup Pro");
            Assert.Equal("Namestitev je končana", Title(f));
            Assert.Equal(5, All(f).OfType<Label>().Count(l => l.Text.StartsWith("✓")));
            Assert.True(File.Exists(Path.Combine(dest, "Aether.exe")));
            Button(f, "Zapri").PerformClick();
            Assert.True(f.IsDisposed);
        }
    }

    [Fact]
    public void Install_NoServer_ShowsErrorAndRetryRunsAgainFromZero()
    {
        string dest = Path.Combine(Server.Temp(), "Aether");
        using (var f = ToSummary(dest))
        {
            Button(f, "Namesti").PerformClick();
            Server.Until(() => Shows(f, "Namestitev ni uspela"));
            Assert.Equal("Nameščam Aether Backup Pro", Title(f));
            Assert.True(Shows(f, "Ni mogoče doseči strežnika."));
            Assert.False(Shows(f, "›"));
            Assert.True(Button(f, "Nazaj").Enabled);
            using (new Server(Server.Root + "site"))
            {
                Button(f, "Poskusi znova").PerformClick();
                Assert.False(Shows(f, "Ni mogoče"));
                Assert.Equal(0, All(f).OfType<Label>().Count(l => l.Text.StartsWith("✓")));
                Server.Until(() => Title(f) == "Namestitev je končana");
            }
        }
    }

    [Fact]
    public void Close_DuringInstall_AsksAndYesLetsTheWorkerEndQuietly()
    {
        // Nothing answers the hash request, so the install waits on it until the window is closed.
        var server = new TcpListener(IPAddress.Loopback, Server.Port); server.Start();
        var f = ToSummary(Path.Combine(Server.Temp(), "Aether"));
        Button(f, "Namesti").PerformClick();
        Server.Until(() => server.Pending());
        string asked = null;
        var yes = new System.Windows.Forms.Timer { Interval = 200 };
        yes.Tick += (s, e) => { var box = Application.OpenForms.Cast<Form>().FirstOrDefault(b => b != f); if (box != null) { asked = box.Text; box.DialogResult = DialogResult.Yes; } };
        yes.Start(); f.Close(); yes.Stop();
        Assert.Equal("Aether", asked);
        Assert.True(f.IsDisposed);
        // The worker's request now fails, and it reports to the closed window.
        object lost = null;
        UnhandledExceptionEventHandler onLost = (s, e) => lost = e.ExceptionObject;
        AppDomain.CurrentDomain.UnhandledException += onLost;
        server.AcceptTcpClient().Close(); server.Stop();
        Thread.Sleep(1000);
        AppDomain.CurrentDomain.UnhandledException -= onLost;
        Assert.Null(lost);
    }
}
