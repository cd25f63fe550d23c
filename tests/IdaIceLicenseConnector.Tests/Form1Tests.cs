using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace IdaIceLicenseConnector.Tests
{
    /// <summary>
    /// Form1's jobs as Program starts them, with the key stand-in (no key) and no vendor server.
    /// </summary>
    public class Form1Tests
    {
        [Fact]
        public void StartUpWithoutKeyOrServerForgetsHaspIdAndGoesOffline()
        {
            Ui.Run(() =>
            {
                new AppSettings { ProductKey = "PK-1", HaspId = "123456" }.Save();
                string seen = null;
                var timer = new Timer { Interval = 50 };
                timer.Tick += (sender, e) =>
                {
                    Form1 form = Application.OpenForms.OfType<Form1>().FirstOrDefault();
                    if (form == null || Ui.Get<Label>(form, "lblMaintenanceInfo").Text == "Maintenance agreement: Loading...")
                        return;
                    timer.Stop();
                    seen = string.Join("|", form.Text, Ui.Get<Label>(form, "lblMaintenanceInfo").Text,
                        Ui.Get<Button>(form, "btnInstallLicense").Text,
                        string.Join(",", new[] { "btnTransfer", "btnCreateC2V", "lnkHelp" }.Select(n => Ui.Get<Control>(form, n).Visible)),
                        string.Join(",", new[] { "btnActivate", "btnRegister", "btnUpdate" }.Select(n => Ui.Get<Control>(form, n).Enabled)));
                    form.Close();
                };
                timer.Start();

                Program.Main();

                string version = typeof(Form1).Assembly.GetName().Version.ToString();
                Assert.Equal($"IDA ICE License Connector (v{version}) [Offline]||Install HASP|False,False,False|False,False,False", seen);
                Assert.Equal("", AppSettings.Load().HaspId);
                Assert.Equal("PK-1", AppSettings.Load().ProductKey);
            });
        }
    }
}
