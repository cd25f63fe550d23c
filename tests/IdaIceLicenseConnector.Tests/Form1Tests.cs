/*
 * Presses Form1's buttons and links, and OfflineActivationForm's, on the shared UI thread, then
 * compares the windows they open and the state they leave. Ui.Answer records each window as
 * "caption: text" for a message box or as its title otherwise, and it answers the windows in the
 * given order. Files chosen in the dialogs go to the temp folder and are deleted after Ui.Run
 * returns.
 */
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
                // A stored HaspId that no key can confirm is expected to be cleared at start-up,
                // while ProductKey stays.
                new AppSettings { ProductKey = "PK-1", HaspId = "123456" }.Save();
                string seen = null;
                // Program.Main blocks in Application.Run, so the form is read from a timer firing
                // inside that loop. The timer waits until Load has replaced the maintenance label,
                // records the state, and closes the form so that Main returns.
                var timer = new Timer { Interval = 50 };
                timer.Tick += (sender, e) =>
                {
                    Form1 form = Application.OpenForms.OfType<Form1>().FirstOrDefault();
                    if (form == null || !Ui.Loaded(form))
                        return;
                    timer.Stop();
                    // Title, maintenance text, install button text, three visibilities and three
                    // enabled states are joined into one string, so one assertion shows every
                    // difference.
                    seen = string.Join("|", form.Text, Ui.Get<Label>(form, "lblMaintenanceInfo").Text,
                        Ui.Get<Button>(form, "btnInstallLicense").Text,
                        string.Join(",", new[] { "btnTransfer", "btnCreateC2V", "lnkHelp" }.Select(n => Ui.Get<Control>(form, n).Visible)),
                        string.Join(",", new[] { "btnActivate", "btnRegister", "btnUpdate" }.Select(n => Ui.Get<Control>(form, n).Enabled)));
                    form.Close();
                };
                timer.Start();

                Program.Main();

                string version = typeof(Form1).Assembly.GetName().Version.ToString();
                // Expected: the title marked [Offline], an empty maintenance label, the install
                // button offering Install HASP, and all six controls hidden or disabled.
                Assert.Equal($"IDA ICE License Connector (v{version}) [Offline]||Install HASP|False,False,False|False,False,False", seen);
                AppSettings stored = AppSettings.Load();
                Assert.Equal("", stored.HaspId);
                Assert.Equal("PK-1", stored.ProductKey);
            });
        }

        [Fact]
        public void RegisterWithoutKeyAsksForActivationAndStoresNothing()
        {
            Ui.Run(() =>
            {
                // With no key, the message box has an empty caption, so the recorded string starts
                // with ": ".
                var shown = Ui.PressAsOnline(Ui.StartForm1(), "btnRegister", Ui.Ok);

                Assert.Equal(new[] { ": License is not activated. Please activate the license first." }, shown);
                // Registration stops at the activation check, before anything is saved.
                Assert.False(AppSettings.Exists());
            });
        }

        [Fact]
        public void UpdateWithoutProductKeyAsksToRegisterFirst()
        {
            Ui.Run(() =>
            {
                // Ui.Run left no settings behind, so the stored ProductKey is empty.
                var shown = Ui.PressAsOnline(Ui.StartForm1(), "btnUpdate", Ui.Ok);

                Assert.Equal(new[] { "Update Error: No product key was found. Click on Register to register your license first" }, shown);
            });
        }

        [Fact]
        public void UpdateWithStoredProductKeyAndNoDatabaseShowsTheNetworkMessage()
        {
            Ui.Run(() =>
            {
                new AppSettings { ProductKey = "PK-1" }.Save();
                var shown = Ui.PressAsOnline(Ui.StartForm1(), "btnUpdate", Ui.Ok);

                // Host not found, or refused where the vendor names point at this machine.
                Assert.StartsWith("Update Error: ", Assert.Single(shown));
                // Only the fixed advice is checked, because the error text itself differs between
                // the two failures.
                Assert.Contains("click the 'No internet connection?' link", shown[0]);
                // A failed update must keep the stored product key.
                Assert.Equal("PK-1", AppSettings.Load().ProductKey);
            });
        }

        /// <summary>
        /// A well-formed file naming a key parses and is refused as KeyNotFound, while an empty
        /// file fails to parse and gives InvalidUpdateData, as Hasp.Update decides.
        /// </summary>
        [Theory]
        [InlineData("<hasp_info><hasp id=\"1\" /></hasp_info>", "KeyNotFound")]
        [InlineData("", "InvalidUpdateData")]
        public void ApplyFileShowsTheRefusal(string content, string status)
        {
            // The file is written outside Ui.Run, whose cleanup covers only the settings folder,
            // and it is deleted afterwards.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".v2c");
            File.WriteAllText(file, content);
            Ui.Run(() =>
            {
                Form1 form = Ui.StartForm1();

                // The first window is the open dialog, answered by typing the path, and the second
                // is the error box, whose text ends in the HaspStatus name.
                var shown = Ui.Answer(Ui.Get<Button>(form, "btnApplyV2C").PerformClick, Ui.Choose(file), Ui.Ok);

                Assert.Equal(new[] { "Select License File (V2C or H2H)", "Error: Failed to apply .V2C file.\nError: " + status }, shown);
            });
            File.Delete(file);
        }

        /// <summary>
        /// Each button's request decides the shape: the format's root attribute names the document
        /// element, and each asked item becomes an attribute or element of license_manager. The
        /// recipient-ID request asks for id and time as attributes; the C2V one asks only for id.
        /// </summary>
        [Theory]
        [InlineData("btnGetFingerprint", "location", "license_manager(id,time) hostname version host_fingerprint")]
        [InlineData("btnGetFingerprintC2V", "hasp_info", "license_manager(id) hostname host_fingerprint")]
        public void RecipientIdAndFingerprintSaveThisMachinesLicenseManager(string button, string root, string shape)
        {
            // The name has no extension, so the saved file is found by prefix below whether or not
            // the save adds one.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Ui.Run(() =>
            {
                Form1 form = Ui.StartForm1();

                var shown = Ui.Answer(Ui.Get<Button>(form, button).PerformClick, Ui.Choose(file), Ui.Ok);

                // The save dialog comes first, then the success message.
                Assert.Equal(2, shown.Count);
                Assert.Contains("saved successfully", shown[1]);
            });
            string saved = Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(file) + "*").Single();
            XDocument document = XDocument.Load(saved);
            File.Delete(saved);
            XElement manager = document.Root.Elements().Single();
            Assert.Equal(root, document.Root.Name);
            Assert.Equal(shape, $"{manager.Name}({string.Join(",", manager.Attributes().Select(a => a.Name))}) "
                + string.Join(" ", manager.Elements().Select(e => e.Name)));
            Assert.Equal(Environment.MachineName, manager.Element("hostname").Value);
            // The fingerprint hashes this machine's identity, so only its presence is checked.
            Assert.NotEmpty(manager.Element("host_fingerprint").Value);
        }

        [Fact]
        public void InstallHaspAnsweredNoRunsNothing()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.StartForm1();
                Button install = Ui.Get<Button>(form, "btnInstallLicense");

                // Answering No must open nothing further and leave the button text as it was.
                var shown = Ui.Answer(install.PerformClick, Ui.No);

                Assert.Equal(new[] { "Install HASP Driver: Do you want to install the HASP driver?" }, shown);
                Assert.Equal("Install HASP", install.Text);
            });
        }

        [Fact]
        public void InstallHaspAnsweredYesReportsTheResult()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.StartForm1();
                Button install = Ui.Get<Button>(form, "btnInstallLicense");

                var shown = Ui.Answer(install.PerformClick, Ui.Yes, Ui.Ok);

                Assert.Equal(2, shown.Count);
                // Only the prefix is checked, since the error text depends on the machine; the
                // button text must be restored afterwards.
                Assert.StartsWith(": An error occurred: ", shown[1]);
                Assert.Equal("Install HASP", install.Text);
            });
        }

        [Fact]
        public void OfflineActivationOpensWithStepsThreeAndFourLocked()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.StartForm1();
                bool[] enabled = null;

                // The handler is private and takes sender and event arguments, so it is invoked by
                // reflection with two nulls. Its window is modal, so the state is read inside the
                // answer before the window is closed.
                var shown = Ui.Answer(() => Ui.Call(form, "lnkOfflineActivation_LinkClicked", null, null), window =>
                {
                    enabled = new[] { "btnGetFingerprint", "btnApplyActivation", "btnCollectC2V", "btnApplyLicense", "panelStep3", "panelStep4" }
                        .Select(name => Ui.Get<Control>(window, name).Enabled).ToArray();
                    window.Close();
                });

                Assert.Equal(new[] { "Offline License Activation" }, shown);
                // Steps one and two start enabled; collecting the C2V, applying the licence, and
                // the panels for steps three and four stay locked.
                Assert.Equal(new[] { true, true, false, false, false, false }, enabled);
            });
        }

        [Fact]
        public void OfflineActivationStepTwoWithARefusedFileLeavesStepsLocked()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".v2c");
            File.WriteAllText(file, "<hasp_info><hasp id=\"1\" /></hasp_info>");
            Ui.Run(() =>
            {
                // Opened directly rather than through Form1, so step two is tested on its own.
                var window = new OfflineActivationForm();
                window.Show();

                var shown = Ui.Answer(Ui.Get<Button>(window, "btnApplyActivation").PerformClick, Ui.Choose(file), Ui.Ok);

                Assert.Equal(new[] { "Select Activation File from SYRAVEX", "Error: Failed to apply activation file.\nError: KeyNotFound" }, shown);
                // A refused activation file must leave steps three and four locked.
                Assert.False(Ui.Get<Button>(window, "btnCollectC2V").Enabled);
                Assert.False(Ui.Get<Panel>(window, "panelStep4").Enabled);
            });
            File.Delete(file);
        }
    }
}
