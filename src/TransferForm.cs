using System;
using System.Text;
using Aladdin.HASP;
using NLog;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;

namespace IdaIceLicenseConnector
{
    public class TransferForm : Form
    {
        private string info;

        private readonly long licenseActivationId;
        private bool hasLicense;

        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblDescription;
        private Panel panelLicenseInfo;
        private Label lblLicenseInfo;
        private Label lblMaintenanceInfo;
        private Label lblFeaturesTitle;
        private ListView listViewFeatures;
        private Panel panelSourcePC;
        private Label lblSourceTitle;
        private Label lblSourceStep1;
        private Label lblSourceStep1Info;
        private TextBox readRecipientInfoBox;
        private Modern3DButton btnReadRecipientInfo;
        private Label lblSourceStep2;
        private Label lblSourceStep2Info;
        private TextBox txtTransferFilePath;
        private Modern3DButton btnBrowseTransferFile;
        private Modern3DButton btnGenerateTransferFile;
        private Label lblSourceStep3;
        private Panel panelRecipientPC;
        private Label lblTargetTitle;
        private Label lblRecipientStep1;
        private Label lblRecipientStep1Info;
        private Modern3DButton btnGetRecipientID;
        private Label lblRecipientStep2;
        private Label lblRecipientStep2Info;
        private TextBox txtApplyFilePath;
        private Modern3DButton btnBrowseApplyFile;
        private Modern3DButton btnApplyTransferFile;

        public TransferForm(long licenseActivationId)
        {
            InitializeComponent();
            this.licenseActivationId = licenseActivationId;
            // Double buffering together with the empty OnPaintBackground keeps the gradient from
            // flickering.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            this.UpdateStyles();
            // The designer also wires the empty TransferForm_Load, so both handlers run on Load.
            this.Load += TransferForm_Load1;  // Wire up the load handler
        }


        private void TransferForm_Load1(object? sender, EventArgs e)
        {
            // CheckLicenseStatus must run first, because it sets hasLicense, which
            // ShowAppropriatePanel reads.
            CheckLicenseStatus();
            ShowAppropriatePanel();
        }

        /// <summary>
        /// Check if this computer has a license or not
        /// </summary>
        private void CheckLicenseStatus()
        {
            // Any id above zero is treated as a licensed computer. Zero or a negative id shows the
            // recipient steps instead.
            hasLicense = licenseActivationId > 0;

            // License and maintenance data are only loaded on the licensed path. The recipient
            // path never opens a session with the key.
            if (hasLicense)
            {
                // Load license info
                LoadLicenseInfo();
                LoadMaintenanceInfo();
                lblDescription.Text = "You have an active license. Transfer it to another computer by generating a transfer file.";
            }
            else
            {
                // No license - hide license info panel
                panelLicenseInfo.Visible = false;
                lblDescription.Text = "This computer doesn't have a license. Generate a Recipient ID or apply a transfer file from another computer.";
            }
        }

        /// <summary>
        /// Show the appropriate panel based on license status
        /// </summary>
        private void ShowAppropriatePanel()
        {
            // Only one panel is visible at a time. Both share the same location, so showing both
            // would overlap them.
            if (hasLicense)
            {
                panelSourcePC.Visible = true;
                panelRecipientPC.Visible = false;
            }
            else
            {
                panelSourcePC.Visible = false;
                panelRecipientPC.Visible = true;
            }
        }

        /// <summary>
        /// Load license information to display
        /// </summary>
        private void LoadLicenseInfo()
        {
            StringBuilder scopeBuilder = new StringBuilder();
            scopeBuilder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
            scopeBuilder.Append("<haspscope>");
            scopeBuilder.Append($"    <hasp id=\"{licenseActivationId}\" />");
            scopeBuilder.Append("</haspscope>");
            string scope = scopeBuilder.ToString();

            StringBuilder formatBuilder = new StringBuilder();
            formatBuilder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
            formatBuilder.Append("<haspformat root=\"hasp_info\">");
            formatBuilder.Append("    <hasp>");
            formatBuilder.Append("        <attribute name=\"id\" />");
            formatBuilder.Append("        <attribute name=\"type\" />");
            formatBuilder.Append("        <feature>");
            formatBuilder.Append("            <attribute name=\"id\" />");
            formatBuilder.Append("            <attribute name=\"license\" />");
            formatBuilder.Append("            <element name=\"concurrency\" />");
            formatBuilder.Append("        </feature>");
            formatBuilder.Append("    </hasp>");
            formatBuilder.Append("    <product>");
            formatBuilder.Append("        <element name=\"name\" />");
            formatBuilder.Append("        <feature>");
            formatBuilder.Append("            <attribute name=\"id\" />");
            formatBuilder.Append("            <element name=\"name\" />");
            formatBuilder.Append("        </feature>");
            formatBuilder.Append("    </product>");
            formatBuilder.Append("</haspformat>");
            string format = formatBuilder.ToString();

            string vendorCode = "VENDOR_CODE_PLACEHOLDER";
            string? licenseInfo = null;

            // The scope limits the query to the key whose id is licenseActivationId. The format
            // asks for key, feature and product data, and the parsing below depends on those
            // names.
            HaspStatus status = Hasp.GetInfo(scope, format, vendorCode, ref licenseInfo);

            if (status == HaspStatus.StatusOk)
            {
                try
                {
                    // XDocument.Parse throws on malformed output, and the catch below turns that
                    // into a message box.
                    XDocument doc = XDocument.Parse(licenseInfo);

                    // Check if there are any hasp elements
                    var haspElement = doc.Descendants("hasp").FirstOrDefault();
                    var productElement = doc.Descendants("product").FirstOrDefault();

                    // Both a hasp and a product element are required. Otherwise the panel shows
                    // "No license information found." and the feature list is hidden.
                    if (haspElement != null && productElement != null)
                    {
                        // If the id attribute is missing, the key is shown as "0".
                        string keyId = haspElement.Attribute("id")?.Value ?? "0";
                        string productName = productElement.Element("name")?.Value ?? "Unnamed Product";

                        lblLicenseInfo.Text = $"Product: {productName}          Key ID: {keyId}";

                        // Get all features
                        var licenseFeatures = haspElement.Descendants("feature").ToList();
                        var productFeatures = productElement.Descendants("feature").ToList();

                        // Build a map of feature names
                        var featureNames = new Dictionary<string, string>();
                        // Maps product feature ids to display names. If an id appears more than
                        // once, the later name wins. Features with no product name fall back to
                        // "Feature {id}".
                        foreach (var pf in productFeatures)
                        {
                            string mapId = pf.Attribute("id")?.Value ?? "";
                            string mapName = pf.Element("name")?.Value ?? "";
                            if (!string.IsNullOrEmpty(mapId))
                            {
                                featureNames[mapId] = mapName;
                            }
                        }

                        listViewFeatures.Items.Clear();
                        foreach (var feature in licenseFeatures)
                        {
                            string featureId = feature.Attribute("id")?.Value ?? "0";
                            // Entries with id "0", or with no id attribute, are skipped and never
                            // appear in the list.
                            if (featureId != "0")
                            {
                                string licAttr = feature.Attribute("license")?.Value ?? "";
                                string concElem = feature.Element("concurrency")?.Value ?? "";
                                string expDateStr = feature.Attribute("exp_date")?.Value ?? "";

                                // Format feature name
                                string featureName = featureNames.ContainsKey(featureId)
                                    ? featureNames[featureId]
                                    : $"Feature {featureId}";

                                // Parse licenses
                                string licenses = "Unlimited";
                                // The concurrency element takes priority over the license
                                // attribute, and the license attribute is only consulted when
                                // concurrency is empty or "0". If both are empty or "0", the
                                // column shows "Unlimited". Only the first run of digits is kept,
                                // so "count 5 of 10" gives "5". Text without digits is shown
                                // unchanged.
                                if (!string.IsNullOrEmpty(concElem) && concElem != "0")
                                {
                                    if (concElem.IndexOf("unlimited", StringComparison.OrdinalIgnoreCase) >= 0)
                                    {
                                        licenses = "Unlimited";
                                    }
                                    else
                                    {
                                        var concMatch = System.Text.RegularExpressions.Regex.Match(concElem, @"\d+");
                                        licenses = concMatch.Success ? concMatch.Value : concElem;
                                    }
                                }
                                else if (!string.IsNullOrEmpty(licAttr) && licAttr != "0")
                                {
                                    if (licAttr.IndexOf("unlimited", StringComparison.OrdinalIgnoreCase) >= 0)
                                    {
                                        licenses = "Unlimited";
                                    }
                                    else
                                    {
                                        var licMatch = System.Text.RegularExpressions.Regex.Match(licAttr, @"\d+");
                                        licenses = licMatch.Success ? licMatch.Value : licAttr;
                                    }
                                }

                                // Parse expiration date from exp_date attribute (Unix timestamp)
                                string expiration = "Perpetual";

                                // A value of "0" or empty means no expiry, and the row shows
                                // "Perpetual". A positive number is read as Unix seconds and shown
                                // as a local date. Anything else, including a negative number, is
                                // shown as raw text.
                                if (!string.IsNullOrEmpty(expDateStr) && expDateStr != "0")
                                {
                                    // exp_date is in Unix timestamp format
                                    if (long.TryParse(expDateStr, out long unixTimestamp) && unixTimestamp > 0)
                                    {
                                        // Convert Unix timestamp to DateTime
                                        DateTime expDate = DateTimeOffset.FromUnixTimeSeconds(unixTimestamp).LocalDateTime;
                                        expiration = expDate.ToString("yyyy-MM-dd");
                                    }
                                    else
                                    {
                                        // Otherwise use it as-is
                                        expiration = expDateStr;
                                    }
                                }

                                var item = new ListViewItem(featureName);
                                item.SubItems.Add(licenses);
                                item.SubItems.Add(expiration);
                                item.SubItems.Add(featureId);
                                listViewFeatures.Items.Add(item);
                            }
                        }

                        // Show/hide features list
                        lblFeaturesTitle.Visible = listViewFeatures.Items.Count > 0;
                        listViewFeatures.Visible = listViewFeatures.Items.Count > 0;

                    }
                    else
                    {
                        lblLicenseInfo.Text = "No license information found.";
                        lblFeaturesTitle.Visible = false;
                        listViewFeatures.Visible = false;

                        MessageBox.Show("No license products found.");
                    }
                }
                catch (Exception ex)
                {
                    lblLicenseInfo.Text = "Error loading license information.";
                    lblFeaturesTitle.Visible = false;
                    listViewFeatures.Visible = false;

                    MessageBox.Show("Error parsing license information: " + ex.Message);
                }
            }
            else
            {
                lblLicenseInfo.Text = "Failed to load license information.";
                lblFeaturesTitle.Visible = false;
                listViewFeatures.Visible = false;

                MessageBox.Show($"Failed to get license info. Status: {status}");
            }
        }
        /// <summary>
        /// Load and display maintenance agreement information
        /// </summary>
        private void LoadMaintenanceInfo()
        {
            try
            {
                // Log in to read the maintenance data file
                Hasp hasp = new Hasp(HaspFeature.Default);
                HaspStatus status = hasp.Login("VENDOR_CODE_PLACEHOLDER");

                if (status != HaspStatus.StatusOk)
                {
                    lblMaintenanceInfo.Text = "Maintenance: Unable to read";
                    return;
                }

                // Read the maintenance agreement from the read/write file
                HaspFile maintenanceFile = hasp.GetFile(HaspFileId.ReadWrite);

                // Read the file
                byte[] content = new byte[2000];
                status = maintenanceFile.Read(content, 0, content.Length);
                // Logout runs before the read status is checked, so the session is closed on both
                // the success path and the read-failure path.
                hasp.Logout();

                if (status != HaspStatus.StatusOk)
                {
                    lblMaintenanceInfo.Text = "Maintenance: Unable to read";
                    return;
                }

                string data = System.Text.Encoding.UTF8.GetString(content).TrimEnd('\0').Trim();

                if (string.IsNullOrEmpty(data))
                {
                    lblMaintenanceInfo.Text = "Maintenance: No data available";
                    return;
                }

                // Try to parse as JSON and handle incomplete JSON
                Newtonsoft.Json.Linq.JObject jsonData;
                int braceCount = 0;
                int validEnd = -1;

                // Scans for the first top-level closing brace. The read-write file is read into a
                // fixed buffer, and anything after the JSON object would make JObject.Parse fail.
                // For example, with "{\"a\":{\"b\":1}}xyz" the count returns to zero at index 12,
                // so the text is cut to its first 13 characters. Braces inside JSON string values
                // are counted too.
                for (int i = 0; i < data.Length; i++)
                {
                    if (data[i] == '{') braceCount++;
                    else if (data[i] == '}')
                    {
                        braceCount--;
                        if (braceCount == 0)
                        {
                            validEnd = i;
                            break;
                        }
                    }
                }

                // If the braces never balance, validEnd stays -1 and the whole text is passed to
                // the parser. A parse failure there lands in the catch below and shows "Error
                // reading data".
                if (validEnd > 0)
                {
                    // Found valid JSON, truncate to that point
                    data = data.Substring(0, validEnd + 1);
                }

                jsonData = Newtonsoft.Json.Linq.JObject.Parse(data);
                string maintenanceInfo = "Perpetual";

                // Look through exts array for Ext-ID 110
                var extsArray = jsonData["exts"] as Newtonsoft.Json.Linq.JArray;
                if (extsArray != null)
                {
                    foreach (var ext in extsArray)
                    {
                        string extId = ext["id"]?.Value<string>() ?? "";
                        // Only the first ext entry with id "110" is used; the loop stops after it.
                        // If time-limit is missing, empty or "p", the label keeps "Perpetual".
                        if (extId == "110")
                        {
                            string timeLimit = ext["time-limit"]?.Value<string>() ?? "p";
                            if (timeLimit != "p" && !string.IsNullOrEmpty(timeLimit))
                            {
                                maintenanceInfo = timeLimit;
                            }
                            break;
                        }
                    }
                }

                lblMaintenanceInfo.Text = $"Maintenance Agreement: {maintenanceInfo}";
            }
            catch (Exception)
            {
                lblMaintenanceInfo.Text = "Maintenance: Error reading data";
            }
        }

        /// <summary>
        /// Handle browse button click - opens file dialog to select recipient file
        /// </summary>
        private void btnReadRecipientInfo_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "ID Files (*.id)|*.id|All Files (*.*)|*.*";
                openFileDialog.Title = "Select Recipient Information File";

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Only a file ending in .id is accepted, even if "All Files" is chosen in the
                    // dialog.
                    if (openFileDialog.FileName.EndsWith(".id", StringComparison.OrdinalIgnoreCase))
                    {
                        readRecipientInfoBox.Text = openFileDialog.FileName;
                    }
                    else
                    {
                        MessageBox.Show("Please select a valid .id file");
                    }
                }
            }
        }

        /// <summary>
        /// SOURCE PC: Generate transfer file using file path
        /// </summary>
        private void btnGenerateTransferFile_Click(object sender, EventArgs e)
        {
            // Validate that we have the required information
            if (string.IsNullOrEmpty(readRecipientInfoBox.Text))
            {
                MessageBox.Show("Please select the recipient ID file (.id) first.",
                    "Missing Recipient File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (string.IsNullOrEmpty(txtTransferFilePath.Text))
            {
                MessageBox.Show("Please choose where to save the transfer file (.h2h).",
                    "Missing Save Location", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // Read recipient information from file
                string recipientInfo = File.ReadAllText(readRecipientInfoBox.Text);

                // Build the rehost action for the release
                StringBuilder actionBuilder = new StringBuilder();
                actionBuilder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
                actionBuilder.Append("<rehost>");
                actionBuilder.Append($"<hasp id=\"{licenseActivationId}\" />");
                actionBuilder.Append("</rehost>");
                string action = actionBuilder.ToString();

                StringBuilder scopeBuilder = new StringBuilder();
                scopeBuilder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
                scopeBuilder.Append("<haspscope>");
                scopeBuilder.Append("    <license_manager hostname=\"localhost\" />");
                scopeBuilder.Append("</haspscope>");
                string scopeRelease = scopeBuilder.ToString();

                // Transfer takes the key given by licenseActivationId and builds the transfer data
                // for the recipient described in the .id file. The result is stored in the info
                // field.
                HaspStatus status = Hasp.Transfer(action, scopeRelease, "VENDOR_CODE_PLACEHOLDER", recipientInfo, ref info);

                if (status == HaspStatus.StatusOk)
                {
                    // Write transfer file to the selected path
                    File.WriteAllText(txtTransferFilePath.Text, info);


                    // Clear the stored product key and HASP ID
                    AppSettings settings = AppSettings.Load();
                    settings.ProductKey = "";
                    settings.HaspId = "";


                    settings.Save();
                    MessageBox.Show("License transfer file generated successfully!\n\nYou can now copy this file to the recipient computer.",
                        "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show($"Failed to generate transfer file: {status}",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Failed to generate transfer file: {ex.Message}",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handle browse button for choosing where to save transfer file
        /// </summary>
        private void btnBrowseTransferFile_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = "License Transfer Files (*.h2h)|*.h2h|All Files (*.*)|*.*";
                saveFileDialog.Title = "Save License Transfer File";
                saveFileDialog.DefaultExt = "h2h";
                saveFileDialog.AddExtension = true;
                saveFileDialog.FileName = "LicenseTransfer.h2h";

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    txtTransferFilePath.Text = saveFileDialog.FileName;
                }
            }
        }

        /// <summary>
        /// TARGET PC: Save recipient ID to a file for the user to send to the source computer
        /// </summary>
        private void btnGetRecipientID_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = "Recipient ID Files (*.id)|*.id|All Files (*.*)|*.*";
                saveFileDialog.Title = "Save Recipient Information";
                saveFileDialog.DefaultExt = "id";
                saveFileDialog.AddExtension = true;
                saveFileDialog.FileName = "RecipientID.id";

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Build scope for admin API
                    StringBuilder scopeBuilder = new StringBuilder();
                    scopeBuilder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
                    scopeBuilder.Append("<haspscope/>");
                    string scope = scopeBuilder.ToString();

                    // Build format for admin API
                    StringBuilder formatBuilder = new StringBuilder();
                    formatBuilder.Append("<haspformat root=\"location\">");
                    formatBuilder.Append("    <license_manager>");
                    formatBuilder.Append("        <attribute name=\"id\" />");
                    formatBuilder.Append("        <attribute name=\"time\" />");
                    formatBuilder.Append("        <element name=\"hostname\" />");
                    formatBuilder.Append("        <element name=\"version\" />");
                    formatBuilder.Append("        <element name=\"host_fingerprint\" />");
                    formatBuilder.Append("    </license_manager>");
                    formatBuilder.Append("</haspformat>");
                    string format = formatBuilder.ToString();

                    string recipientInfo = null;
                    // The empty scope together with the location format returns this computer's
                    // license manager details. This is what the source computer needs to build the
                    // transfer file.
                    HaspStatus status = Hasp.GetInfo(scope, format, "VENDOR_CODE_PLACEHOLDER", ref recipientInfo);

                    if (status == HaspStatus.StatusOk)
                    {
                        // Write recipient information to file
                        File.WriteAllText(saveFileDialog.FileName, recipientInfo);
                        MessageBox.Show($"Recipient ID saved successfully!\n\nFile: {saveFileDialog.FileName}\n\nCopy this file to the source computer to generate the transfer file.",
                            "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show($"Failed to retrieve recipient information: {status}",
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Handle browse button for selecting transfer file
        /// </summary>
        private void btnBrowseApplyFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "License Transfer Files (*.h2h)|*.h2h|All Files (*.*)|*.*";
                openFileDialog.Title = "Select License Transfer File";
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    txtApplyFilePath.Text = openFileDialog.FileName;
                }
            }
        }

        /// <summary>
        /// TARGET PC: Apply transfer file
        /// </summary>
        private void btnApplyTransferFile_Click(object sender, EventArgs e)
        {
            // Validate file is selected
            if (string.IsNullOrEmpty(txtApplyFilePath.Text))
            {
                MessageBox.Show("Please select a transfer file (.h2h) first.",
                    "Missing File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // Read transfer file content
                string transferData = File.ReadAllText(txtApplyFilePath.Text);
                string response = string.Empty;

                // Update applies the transfer data to this computer's license manager. Any other
                // status is shown and the form stays open.
                HaspStatus status = Hasp.Update(transferData, ref response);

                if (status == HaspStatus.StatusOk)
                {
                    MessageBox.Show("License transferred successfully!\n\nThe license is now active on this computer. Please restart the application.",
                        "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // Close this form and return to main form
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    MessageBox.Show($"Failed to apply transfer file.\nError: {status}",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error processing file:\n{ex.Message}",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // CRITICAL: Guard against zero-size rectangle during initial layout
            if (ClientRectangle.Width > 0 && ClientRectangle.Height > 0)
            {
                using (var brush = new LinearGradientBrush(
                    ClientRectangle,
                    Color.FromArgb(30, 39, 73),
                    Color.FromArgb(44, 62, 120),
                    LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(brush, ClientRectangle);
                }
            }

            // base.OnPaint runs after the fill so that Paint handlers draw on top of the gradient.
            base.OnPaint(e);
        }

        /// <summary>
        /// This is left empty on purpose. Filling the background here would paint over the gradient
        /// before OnPaint runs.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Do nothing - let OnPaint handle all painting
            // This prevents white background flash
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only created by designer code. It can be null, which is why it is
            // checked before Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TransferForm));
            lblTitle = new Label();
            lblDescription = new Label();
            panelLicenseInfo = new Panel();
            lblLicenseInfo = new Label();
            lblMaintenanceInfo = new Label();
            lblFeaturesTitle = new Label();
            listViewFeatures = new ListView();
            panelSourcePC = new Panel();
            lblSourceTitle = new Label();
            lblSourceStep1 = new Label();
            lblSourceStep1Info = new Label();
            readRecipientInfoBox = new TextBox();
            btnReadRecipientInfo = new Modern3DButton();
            lblSourceStep2 = new Label();
            lblSourceStep2Info = new Label();
            txtTransferFilePath = new TextBox();
            btnBrowseTransferFile = new Modern3DButton();
            btnGenerateTransferFile = new Modern3DButton();
            lblSourceStep3 = new Label();
            panelRecipientPC = new Panel();
            lblTargetTitle = new Label();
            lblRecipientStep1 = new Label();
            lblRecipientStep1Info = new Label();
            btnGetRecipientID = new Modern3DButton();
            lblRecipientStep2 = new Label();
            lblRecipientStep2Info = new Label();
            txtApplyFilePath = new TextBox();
            btnBrowseApplyFile = new Modern3DButton();
            btnApplyTransferFile = new Modern3DButton();
            panelLicenseInfo.SuspendLayout();
            panelSourcePC.SuspendLayout();
            panelRecipientPC.SuspendLayout();
            SuspendLayout();
            // 
            // lblTitle
            // 
            lblTitle.AutoSize = true;
            lblTitle.Font = new Font("Segoe UI", 16F, FontStyle.Bold);
            lblTitle.Location = new Point(40, 15);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new Size(194, 37);
            lblTitle.TabIndex = 0;
            lblTitle.Text = "Transfer License";
            // 
            // lblDescription
            // 
            lblDescription.Font = new Font("Segoe UI", 9F);
            lblDescription.Location = new Point(40, 52);
            lblDescription.Name = "lblDescription";
            lblDescription.Size = new Size(700, 20);
            lblDescription.TabIndex = 1;
            lblDescription.Text = "Transfer your license from one computer (SOURCE) to another computer (TARGET).";
            // 
            // panelLicenseInfo
            // 
            panelLicenseInfo.BackColor = Color.FromArgb(40, 50, 85);
            panelLicenseInfo.Controls.Add(listViewFeatures);
            panelLicenseInfo.Controls.Add(lblFeaturesTitle);
            panelLicenseInfo.Controls.Add(lblMaintenanceInfo);
            panelLicenseInfo.Controls.Add(lblLicenseInfo);
            panelLicenseInfo.Location = new Point(40, 80);
            panelLicenseInfo.Name = "panelLicenseInfo";
            panelLicenseInfo.Padding = new Padding(15, 10, 15, 10);
            panelLicenseInfo.Size = new Size(700, 188);
            panelLicenseInfo.TabIndex = 2;
            // 
            // lblLicenseInfo
            // 
            lblLicenseInfo.AutoSize = true;
            lblLicenseInfo.Font = new Font("Segoe UI", 10F);
            lblLicenseInfo.Location = new Point(15, 10);
            lblLicenseInfo.Name = "lblLicenseInfo";
            lblLicenseInfo.Size = new Size(200, 23);
            lblLicenseInfo.TabIndex = 0;
            lblLicenseInfo.Text = "Loading license information...";
            // 
            // lblMaintenanceInfo
            // 
            lblMaintenanceInfo.AutoSize = true;
            lblMaintenanceInfo.Font = new Font("Segoe UI", 9F);
            lblMaintenanceInfo.ForeColor = Color.FromArgb(180, 220, 255);
            lblMaintenanceInfo.Location = new Point(15, 33);
            lblMaintenanceInfo.Name = "lblMaintenanceInfo";
            lblMaintenanceInfo.Size = new Size(200, 20);
            lblMaintenanceInfo.TabIndex = 3;
            lblMaintenanceInfo.Text = "Maintenance: Loading...";
            // 
            // lblFeaturesTitle
            // 
            lblFeaturesTitle.AutoSize = true;
            lblFeaturesTitle.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblFeaturesTitle.Location = new Point(15, 56);
            lblFeaturesTitle.Name = "lblFeaturesTitle";
            lblFeaturesTitle.Size = new Size(60, 20);
            lblFeaturesTitle.TabIndex = 1;
            lblFeaturesTitle.Text = "Features:";
            // 
            // listViewFeatures
            // 
            listViewFeatures.BackColor = Color.FromArgb(30, 40, 70);
            listViewFeatures.ForeColor = Color.White;
            listViewFeatures.BorderStyle = BorderStyle.None;
            listViewFeatures.Font = new Font("Segoe UI", 9F);
            listViewFeatures.FullRowSelect = true;
            listViewFeatures.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listViewFeatures.Location = new Point(15, 78);
            listViewFeatures.Name = "listViewFeatures";
            listViewFeatures.Size = new Size(670, 100);
            listViewFeatures.TabIndex = 2;
            listViewFeatures.View = View.Details;
            listViewFeatures.Columns.Add("Feature", 280);
            listViewFeatures.Columns.Add("Licenses", 80);
            listViewFeatures.Columns.Add("Expiration", 120);
            listViewFeatures.Columns.Add("ID", 60);
            // 
            // panelSourcePC
            // 
            panelSourcePC.BackColor = Color.Transparent;
            panelSourcePC.Controls.Add(lblSourceTitle);
            panelSourcePC.Controls.Add(lblSourceStep1);
            panelSourcePC.Controls.Add(lblSourceStep1Info);
            panelSourcePC.Controls.Add(readRecipientInfoBox);
            panelSourcePC.Controls.Add(btnReadRecipientInfo);
            panelSourcePC.Controls.Add(lblSourceStep2);
            panelSourcePC.Controls.Add(lblSourceStep2Info);
            panelSourcePC.Controls.Add(txtTransferFilePath);
            panelSourcePC.Controls.Add(btnBrowseTransferFile);
            panelSourcePC.Controls.Add(btnGenerateTransferFile);
            panelSourcePC.Controls.Add(lblSourceStep3);
            panelSourcePC.Location = new Point(40, 278);
            panelSourcePC.Name = "panelSourcePC";
            panelSourcePC.Size = new Size(700, 400);
            panelSourcePC.TabIndex = 3;
            // 
            // lblSourceTitle
            // 
            lblSourceTitle.AutoSize = true;
            lblSourceTitle.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            lblSourceTitle.ForeColor = Color.FromArgb(100, 200, 100);
            lblSourceTitle.Location = new Point(0, 0);
            lblSourceTitle.Name = "lblSourceTitle";
            lblSourceTitle.Size = new Size(450, 28);
            lblSourceTitle.TabIndex = 0;
            lblSourceTitle.Text = "SOURCE PC - This computer HAS the license";
            // 
            // lblSourceStep1
            // 
            lblSourceStep1.AutoSize = true;
            lblSourceStep1.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            lblSourceStep1.Location = new Point(0, 40);
            lblSourceStep1.Name = "lblSourceStep1";
            lblSourceStep1.Size = new Size(400, 23);
            lblSourceStep1.TabIndex = 1;
            lblSourceStep1.Text = "Step 1: Load the Recipient ID file (.id)";
            // 
            // lblSourceStep1Info
            // 
            lblSourceStep1Info.Font = new Font("Segoe UI", 9F);
            lblSourceStep1Info.ForeColor = Color.FromArgb(180, 180, 180);
            lblSourceStep1Info.Location = new Point(0, 63);
            lblSourceStep1Info.Name = "lblSourceStep1Info";
            lblSourceStep1Info.Size = new Size(700, 35);
            lblSourceStep1Info.TabIndex = 2;
            lblSourceStep1Info.Text = "This file should have been generated on the TARGET PC using the \"Get Recipient File\" button.\r\nCopy it to this PC first.";
            // 
            // readRecipientInfoBox
            // 
            readRecipientInfoBox.BackColor = Color.FromArgb(40, 50, 85);
            readRecipientInfoBox.ForeColor = Color.White;
            readRecipientInfoBox.Font = new Font("Segoe UI", 10F);
            readRecipientInfoBox.Location = new Point(0, 105);
            readRecipientInfoBox.Name = "readRecipientInfoBox";
#if NET
            readRecipientInfoBox.PlaceholderText = "Select the .id file from TARGET computer...";
#endif
            readRecipientInfoBox.ReadOnly = true;
            readRecipientInfoBox.Size = new Size(590, 30);
            readRecipientInfoBox.TabIndex = 3;
            readRecipientInfoBox.TabStop = false;
            // 
            // btnReadRecipientInfo
            // 
            btnReadRecipientInfo.BackColor = Color.Transparent;
            btnReadRecipientInfo.FlatStyle = FlatStyle.Flat;
            btnReadRecipientInfo.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            btnReadRecipientInfo.ForeColor = Color.White;
            btnReadRecipientInfo.GradientColorBottom = Color.FromArgb(83, 57, 215);
            btnReadRecipientInfo.GradientColorTop = Color.FromArgb(123, 97, 255);
            btnReadRecipientInfo.Location = new Point(600, 102);
            btnReadRecipientInfo.Name = "btnReadRecipientInfo";
            btnReadRecipientInfo.Size = new Size(90, 36);
            btnReadRecipientInfo.TabIndex = 4;
            btnReadRecipientInfo.Text = "Browse";
            btnReadRecipientInfo.UseVisualStyleBackColor = false;
            btnReadRecipientInfo.Click += btnReadRecipientInfo_Click;
            // 
            // lblSourceStep2
            // 
            lblSourceStep2.AutoSize = true;
            lblSourceStep2.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            lblSourceStep2.Location = new Point(0, 145);
            lblSourceStep2.Name = "lblSourceStep2";
            lblSourceStep2.Size = new Size(400, 23);
            lblSourceStep2.TabIndex = 5;
            lblSourceStep2.Text = "Step 2: Generate the transfer file (.h2h)";
            // 
            // lblSourceStep2Info
            // 
            lblSourceStep2Info.Font = new Font("Segoe UI", 9F);
            lblSourceStep2Info.ForeColor = Color.FromArgb(180, 180, 180);
            lblSourceStep2Info.Location = new Point(0, 168);
            lblSourceStep2Info.Name = "lblSourceStep2Info";
            lblSourceStep2Info.Size = new Size(700, 20);
            lblSourceStep2Info.TabIndex = 6;
            lblSourceStep2Info.Text = "Choose where to save the transfer file, then click Generate.";
            // 
            // txtTransferFilePath
            // 
            txtTransferFilePath.BackColor = Color.FromArgb(40, 50, 85);
            txtTransferFilePath.ForeColor = Color.White;
            txtTransferFilePath.Font = new Font("Segoe UI", 10F);
            txtTransferFilePath.Location = new Point(0, 193);
            txtTransferFilePath.Name = "txtTransferFilePath";
#if NET
            txtTransferFilePath.PlaceholderText = "Choose where to save the .h2h transfer file...";
#endif
            txtTransferFilePath.ReadOnly = true;
            txtTransferFilePath.Size = new Size(590, 30);
            txtTransferFilePath.TabIndex = 7;
            txtTransferFilePath.TabStop = false;
            // 
            // btnBrowseTransferFile
            // 
            btnBrowseTransferFile.BackColor = Color.Transparent;
            btnBrowseTransferFile.FlatStyle = FlatStyle.Flat;
            btnBrowseTransferFile.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            btnBrowseTransferFile.ForeColor = Color.White;
            btnBrowseTransferFile.GradientColorBottom = Color.FromArgb(83, 57, 215);
            btnBrowseTransferFile.GradientColorTop = Color.FromArgb(123, 97, 255);
            btnBrowseTransferFile.Location = new Point(600, 190);
            btnBrowseTransferFile.Name = "btnBrowseTransferFile";
            btnBrowseTransferFile.Size = new Size(90, 36);
            btnBrowseTransferFile.TabIndex = 8;
            btnBrowseTransferFile.Text = "Browse";
            btnBrowseTransferFile.UseVisualStyleBackColor = false;
            btnBrowseTransferFile.Click += btnBrowseTransferFile_Click;
            // 
            // btnGenerateTransferFile
            // 
            btnGenerateTransferFile.BackColor = Color.Transparent;
            btnGenerateTransferFile.FlatStyle = FlatStyle.Flat;
            btnGenerateTransferFile.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            btnGenerateTransferFile.ForeColor = Color.White;
            btnGenerateTransferFile.GradientColorBottom = Color.FromArgb(15, 133, 55);
            btnGenerateTransferFile.GradientColorTop = Color.FromArgb(34, 193, 95);
            btnGenerateTransferFile.Location = new Point(200, 240);
            btnGenerateTransferFile.Name = "btnGenerateTransferFile";
            btnGenerateTransferFile.Size = new Size(290, 45);
            btnGenerateTransferFile.TabIndex = 9;
            btnGenerateTransferFile.Text = "Generate Transfer File";
            btnGenerateTransferFile.UseVisualStyleBackColor = false;
            btnGenerateTransferFile.Click += btnGenerateTransferFile_Click;
            // 
            // lblSourceStep3
            // 
            lblSourceStep3.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            lblSourceStep3.ForeColor = Color.FromArgb(255, 200, 100);
            lblSourceStep3.Location = new Point(0, 300);
            lblSourceStep3.Name = "lblSourceStep3";
            lblSourceStep3.Size = new Size(700, 50);
            lblSourceStep3.TabIndex = 10;
            lblSourceStep3.Text = "Step 3: Copy the generated .h2h file to the TARGET PC and apply it there\r\nusing the \"Apply File\" button on the main screen.";
            // 
            // panelRecipientPC
            // 
            panelRecipientPC.BackColor = Color.Transparent;
            panelRecipientPC.Controls.Add(lblTargetTitle);
            panelRecipientPC.Controls.Add(lblRecipientStep1);
            panelRecipientPC.Controls.Add(lblRecipientStep1Info);
            panelRecipientPC.Controls.Add(btnGetRecipientID);
            panelRecipientPC.Controls.Add(lblRecipientStep2);
            panelRecipientPC.Controls.Add(lblRecipientStep2Info);
            panelRecipientPC.Controls.Add(txtApplyFilePath);
            panelRecipientPC.Controls.Add(btnBrowseApplyFile);
            panelRecipientPC.Controls.Add(btnApplyTransferFile);
            panelRecipientPC.Location = new Point(40, 278);
            panelRecipientPC.Name = "panelRecipientPC";
            panelRecipientPC.Size = new Size(700, 400);
            panelRecipientPC.TabIndex = 4;
            panelRecipientPC.Visible = false;
            // 
            // lblTargetTitle
            // 
            lblTargetTitle.AutoSize = true;
            lblTargetTitle.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            lblTargetTitle.ForeColor = Color.FromArgb(100, 180, 255);
            lblTargetTitle.Location = new Point(0, 0);
            lblTargetTitle.Name = "lblTargetTitle";
            lblTargetTitle.Size = new Size(500, 28);
            lblTargetTitle.TabIndex = 0;
            lblTargetTitle.Text = "TARGET PC - This computer will RECEIVE the license";
            // 
            // lblRecipientStep1
            // 
            lblRecipientStep1.AutoSize = true;
            lblRecipientStep1.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            lblRecipientStep1.Location = new Point(0, 40);
            lblRecipientStep1.Name = "lblRecipientStep1";
            lblRecipientStep1.Size = new Size(400, 23);
            lblRecipientStep1.TabIndex = 1;
            lblRecipientStep1.Text = "Step 1: Generate Recipient ID file (.id)";
            // 
            // lblRecipientStep1Info
            // 
            lblRecipientStep1Info.Font = new Font("Segoe UI", 9F);
            lblRecipientStep1Info.ForeColor = Color.FromArgb(180, 180, 180);
            lblRecipientStep1Info.Location = new Point(0, 63);
            lblRecipientStep1Info.Name = "lblRecipientStep1Info";
            lblRecipientStep1Info.Size = new Size(700, 35);
            lblRecipientStep1Info.TabIndex = 2;
            lblRecipientStep1Info.Text = "Save this file, then copy it to the SOURCE PC (the computer that has the license).\r\nOn the SOURCE PC, use this file to generate a transfer file (.h2h).";
            // 
            // btnGetRecipientID
            // 
            btnGetRecipientID.BackColor = Color.Transparent;
            btnGetRecipientID.FlatStyle = FlatStyle.Flat;
            btnGetRecipientID.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            btnGetRecipientID.ForeColor = Color.White;
            btnGetRecipientID.GradientColorBottom = Color.FromArgb(83, 57, 215);
            btnGetRecipientID.GradientColorTop = Color.FromArgb(123, 97, 255);
            btnGetRecipientID.Location = new Point(200, 105);
            btnGetRecipientID.Name = "btnGetRecipientID";
            btnGetRecipientID.Size = new Size(290, 45);
            btnGetRecipientID.TabIndex = 3;
            btnGetRecipientID.Text = "Save Recipient ID File";
            btnGetRecipientID.UseVisualStyleBackColor = false;
            btnGetRecipientID.Click += btnGetRecipientID_Click;
            // 
            // lblRecipientStep2
            // 
            lblRecipientStep2.AutoSize = true;
            lblRecipientStep2.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            lblRecipientStep2.Location = new Point(0, 170);
            lblRecipientStep2.Name = "lblRecipientStep2";
            lblRecipientStep2.Size = new Size(400, 23);
            lblRecipientStep2.TabIndex = 4;
            lblRecipientStep2.Text = "Step 2: Apply the transfer file (.h2h)";
            // 
            // lblRecipientStep2Info
            // 
            lblRecipientStep2Info.Font = new Font("Segoe UI", 9F);
            lblRecipientStep2Info.ForeColor = Color.FromArgb(180, 180, 180);
            lblRecipientStep2Info.Location = new Point(0, 193);
            lblRecipientStep2Info.Name = "lblRecipientStep2Info";
            lblRecipientStep2Info.Size = new Size(700, 35);
            lblRecipientStep2Info.TabIndex = 5;
            lblRecipientStep2Info.Text = "After receiving the .h2h file from the SOURCE PC, select it below and apply\r\nto transfer the license to this computer.";
            // 
            // txtApplyFilePath
            // 
            txtApplyFilePath.BackColor = Color.FromArgb(40, 50, 85);
            txtApplyFilePath.ForeColor = Color.White;
            txtApplyFilePath.Font = new Font("Segoe UI", 10F);
            txtApplyFilePath.Location = new Point(0, 235);
            txtApplyFilePath.Name = "txtApplyFilePath";
#if NET
            txtApplyFilePath.PlaceholderText = "Select the .h2h transfer file from SOURCE computer...";
#endif
            txtApplyFilePath.ReadOnly = true;
            txtApplyFilePath.Size = new Size(590, 30);
            txtApplyFilePath.TabIndex = 6;
            txtApplyFilePath.TabStop = false;
            // 
            // btnBrowseApplyFile
            // 
            btnBrowseApplyFile.BackColor = Color.Transparent;
            btnBrowseApplyFile.FlatStyle = FlatStyle.Flat;
            btnBrowseApplyFile.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            btnBrowseApplyFile.ForeColor = Color.White;
            btnBrowseApplyFile.GradientColorBottom = Color.FromArgb(83, 57, 215);
            btnBrowseApplyFile.GradientColorTop = Color.FromArgb(123, 97, 255);
            btnBrowseApplyFile.Location = new Point(600, 232);
            btnBrowseApplyFile.Name = "btnBrowseApplyFile";
            btnBrowseApplyFile.Size = new Size(90, 36);
            btnBrowseApplyFile.TabIndex = 7;
            btnBrowseApplyFile.Text = "Browse";
            btnBrowseApplyFile.UseVisualStyleBackColor = false;
            btnBrowseApplyFile.Click += btnBrowseApplyFile_Click;
            // 
            // btnApplyTransferFile
            // 
            btnApplyTransferFile.BackColor = Color.Transparent;
            btnApplyTransferFile.FlatStyle = FlatStyle.Flat;
            btnApplyTransferFile.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            btnApplyTransferFile.ForeColor = Color.White;
            btnApplyTransferFile.GradientColorBottom = Color.FromArgb(15, 133, 55);
            btnApplyTransferFile.GradientColorTop = Color.FromArgb(34, 193, 95);
            btnApplyTransferFile.Location = new Point(200, 280);
            btnApplyTransferFile.Name = "btnApplyTransferFile";
            btnApplyTransferFile.Size = new Size(290, 45);
            btnApplyTransferFile.TabIndex = 8;
            btnApplyTransferFile.Text = "Apply Transfer File";
            btnApplyTransferFile.UseVisualStyleBackColor = false;
            btnApplyTransferFile.Click += btnApplyTransferFile_Click;
            // 
            // TransferForm
            // 
            AutoScaleDimensions = new SizeF(9F, 23F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(30, 39, 73);
            ClientSize = new Size(780, 698);
            Controls.Add(panelRecipientPC);
            Controls.Add(panelSourcePC);
            Controls.Add(panelLicenseInfo);
            Controls.Add(lblDescription);
            Controls.Add(lblTitle);
            Font = new Font("Segoe UI", 10F);
            ForeColor = Color.White;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "TransferForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Transfer License";
            Load += TransferForm_Load;
            panelLicenseInfo.ResumeLayout(false);
            panelLicenseInfo.PerformLayout();
            panelSourcePC.ResumeLayout(false);
            panelSourcePC.PerformLayout();
            panelRecipientPC.ResumeLayout(false);
            panelRecipientPC.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private void TransferForm_Load(object sender, EventArgs e)
		{

		}
    }
}
