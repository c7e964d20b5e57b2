// Stand-in for the installed program Aether.exe, another product's program: a small window
// that says what it stands in for and shows the folder it runs from.
using System;
using System.Drawing;
using System.Windows.Forms;

static class Program
{
    [STAThread]
    static void Main()
    {
        var form = new Form { Text = "Aether", ClientSize = new Size(520, 120), StartPosition = FormStartPosition.CenterScreen };
        form.Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "Nadomestek nameščenega programa Aether Backup Pro.\nMapa: " + AppDomain.CurrentDomain.BaseDirectory });
        Application.Run(form);
    }
}
