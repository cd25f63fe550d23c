/*
 * Drives a four-step offline licensing workflow through the Aladdin.HASP API, pairing each step's
 * button with a file dialog and one library call. Steps 1 and 3 query key data with Hasp.GetInfo
 * and save the returned XML as a .c2v request file. Steps 2 and 4 read a .v2c file and pass its
 * text to Hasp.Update. At construction the form asks the local license manager whether any key is
 * visible and, if so, treats activation as done. isStep2Complete is the only flag that gates the
 * UI: UpdateButtonStates enables steps 3 and 4 from it, so any code that changes it must call that
 * method afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using Aladdin.HASP;

namespace IdaIceLicenseConnector;

/// <summary>
/// Fixed-size dialog whose controls, layout and Click wiring all come from InitializeComponent; the
/// handlers never close the form themselves.
/// </summary>
public class OfflineActivationForm : Form
{
    /// <summary>
    /// Passed to each Hasp.GetInfo call to select whose keys are visible; Hasp.Update takes no
    /// vendor code because the .v2c content identifies its own target.
    /// </summary>
    private const string VendorCode = "YOUR_VENDOR_CODE";

    private System.ComponentModel.IContainer? components = null;
    private Label lblTitle = null!;
    private Label lblDescription = null!;
    private Label lblEmail = null!;
    private Panel panelStep1 = null!;
    private Label lblStep1Title = null!;
    private Label lblStep1Info = null!;
    private Label lblStep1Status = null!;
    private Modern3DButton btnGetFingerprint = null!;
    private Panel panelStep2 = null!;
    private Label lblStep2Title = null!;
    private Label lblStep2Info = null!;
    private Label lblStep2Status = null!;
    private Modern3DButton btnApplyActivation = null!;
    private Label lblDivider = null!;
    private Panel panelStep3 = null!;
    private Label lblStep3Title = null!;
    private Label lblStep3Info = null!;
    private Label lblStep3Status = null!;
    private Modern3DButton btnCollectC2V = null!;
    private Panel panelStep4 = null!;
    private Label lblStep4Title = null!;
    private Label lblStep4Info = null!;
    private Label lblStep4Status = null!;
    private Modern3DButton btnApplyLicense = null!;

    private bool isStep1Complete = false;
    /// <summary>
    /// The only completion flag read anywhere: it drives the enabled state of steps 3 and 4, and is
    /// set either by CheckLicenseStatus at startup or by a successful step 2.
    /// </summary>
    private bool isStep2Complete = false;
    private bool isStep3Complete = false;
    private bool isStep4Complete = false;

    public OfflineActivationForm()
    {
        // Must run first, because every control field is only declared null-forgiving until here,
        // and the two calls below write to labels, buttons and panels.
        InitializeComponent();
        this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
        
        // Enable double buffering for smooth rendering
        this.SetStyle(ControlStyles.AllPaintingInWmPaint | 
                     ControlStyles.UserPaint | 
                     ControlStyles.OptimizedDoubleBuffer, true);
        // Applies the style bits just set so the form repaints with them.
        this.UpdateStyles();
        
        // Check if license is already activated
        CheckLicenseStatus();
        
        // Update button states
        UpdateButtonStates();
    }
    
    /// <summary>
    /// Runs once at construction, before UpdateButtonStates, so that an already activated machine
    /// opens with steps 3 and 4 enabled. It does not refresh the buttons itself.
    /// </summary>
    private void CheckLicenseStatus()
    {
        try
        {
            // Restricts the query to the license manager on this machine; the format asks only for
            // each key's id attribute, which is enough to tell whether any key exists.
            string scope = "<haspscope><license_manager hostname=\"localhost\" /></haspscope>";
            string format = "<haspformat root=\"hasp_info\"><hasp><attribute name=\"id\" /></hasp></haspformat>";
            string response = null!;
            // The library fills response through the ref parameter, so the null! start value is
            // overwritten before use whenever a string is returned.
            HaspStatus status = Hasp.GetInfo(scope, format, VendorCode, ref response);
            
            // Success needs all three checks, because an OK status with no <hasp element means the
            // manager answered but found no key. Example: a response of just the root element
            // leaves both flags false.
            if (status == HaspStatus.StatusOk && !string.IsNullOrEmpty(response) && response.Contains("<hasp "))
            {
                isStep1Complete = true;
                isStep2Complete = true;
                lblStep2Status.Text = "License is activated on this machine.";
                lblStep2Status.ForeColor = Color.FromArgb(100, 200, 100);
            }
        }
        catch
        {
            // Ignore errors - assume not activated
        }
    }

    /// <summary>
    /// Recomputes the enabled state and label colors of steps 3 and 4 from isStep2Complete alone;
    /// steps 1 and 2 stay usable so activation can be repeated.
    /// </summary>
    private void UpdateButtonStates()
    {
        // Steps 1 and 2 are always enabled
        btnGetFingerprint.Enabled = true;
        btnApplyActivation.Enabled = true;
        
        // Steps 3 and 4 require license activation first
        btnCollectC2V.Enabled = isStep2Complete;
        btnApplyLicense.Enabled = isStep2Complete;
        
        // Update visual state of steps 3 and 4
        panelStep3.Enabled = isStep2Complete;
        // Disabling a panel also disables every child control, so the buttons above are covered
        // twice.
        panelStep4.Enabled = isStep2Complete;
        
        // A disabled Label keeps its ForeColor, so the titles and info text are grayed by hand to
        // match the disabled panels. The else branch restores the colors InitializeComponent sets.
        if (!isStep2Complete)
        {
            lblStep3Title.ForeColor = Color.Gray;
            lblStep3Info.ForeColor = Color.Gray;
            lblStep4Title.ForeColor = Color.Gray;
            lblStep4Info.ForeColor = Color.Gray;
        }
        else
        {
            lblStep3Title.ForeColor = Color.White;
            lblStep3Info.ForeColor = Color.FromArgb(180, 180, 180);
            lblStep4Title.ForeColor = Color.White;
            lblStep4Info.ForeColor = Color.FromArgb(180, 180, 180);
        }
    }

    /// <summary>
    /// Step 1: asks for a save path first, and queries the key only if the user confirms, so
    /// cancelling does nothing.
    /// </summary>
    private void btnGetFingerprint_Click(object? sender, EventArgs e)
    {
        using (SaveFileDialog saveDialog = new SaveFileDialog())
        {
            saveDialog.Filter = "Fingerprint Files (*.c2v)|*.c2v|All Files (*.*)|*.*";
            saveDialog.Title = "Save Fingerprint File";
            saveDialog.DefaultExt = "c2v";
            saveDialog.FileName = "fingerprint.c2v";
            
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // An empty haspscope places no restriction on which keys are read; together
                    // with Hasp.UpdateInfo this yields the update-request XML that is written out
                    // as the .c2v file.
                    string scope = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><haspscope/>";
                    string response = null!;
                    HaspStatus status = Hasp.GetInfo(scope, Hasp.UpdateInfo, VendorCode, ref response);
                    
                    // Both a non-OK status and an empty response are treated as failure, so no
                    // empty file is ever written.
                    if (status == HaspStatus.StatusOk && !string.IsNullOrEmpty(response))
                    {
                        // Overwrites any existing file at the chosen path; SaveFileDialog asks the
                        // user to confirm overwriting by default.
                        File.WriteAllText(saveDialog.FileName, response);
                        
                        isStep1Complete = true;
                        lblStep1Status.Text = "Fingerprint saved! Send this file to licenses@syravex.example";
                        lblStep1Status.ForeColor = Color.FromArgb(100, 200, 100);
                        
                        MessageBox.Show(
                            "Fingerprint file saved successfully!\n\n" +
                            "Next steps:\n" +
                            "1. Send this file to licenses@syravex.example\n" +
                            "2. Wait for the activation file (.v2c) from SYRAVEX\n" +
                            "3. Use 'Apply Activation File' button to apply it",
                            "Fingerprint Saved",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
                    else
                    {
                        // Shows the HaspStatus enum name so the user can report the exact code. No
                        // flag or label changes, so the step can be retried.
                        MessageBox.Show($"Failed to generate fingerprint.\nError: {status}", "Error", 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    // Catches file write failures as well as library exceptions. Like the status
                    // branch, it leaves the step's state untouched.
                    MessageBox.Show($"Error saving fingerprint: {ex.Message}", "Error", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }

    /// <summary>
    /// Step 2: applies an activation .v2c file. This is the only handler that changes the gating
    /// state for steps 3 and 4.
    /// </summary>
    private void btnApplyActivation_Click(object? sender, EventArgs e)
    {
        using (OpenFileDialog openDialog = new OpenFileDialog())
        {
            openDialog.Filter = "License Files (*.v2c)|*.v2c|All Files (*.*)|*.*";
            openDialog.Title = "Select Activation File from SYRAVEX";
            
            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    string v2cData = File.ReadAllText(openDialog.FileName);
                    
                    string response = string.Empty;
                    // Only the returned status decides the outcome; the text in response is not
                    // inspected.
                    HaspStatus status = Hasp.Update(v2cData, ref response);
                    
                    if (status == HaspStatus.StatusOk)
                    {
                        isStep2Complete = true;
                        lblStep2Status.Text = "License activated! You can now proceed to Step 3.";
                        lblStep2Status.ForeColor = Color.FromArgb(100, 200, 100);
                        // Needed right after setting the flag, otherwise steps 3 and 4 would stay
                        // disabled until the form is reopened.
                        UpdateButtonStates();
                        
                        MessageBox.Show(
                            "Activation file applied successfully!\n\n" +
                            "Your license container is now activated.\n\n" +
                            "Next steps:\n" +
                            "1. Click 'Save License Request File' in Step 3\n" +
                            "2. Send the file to licenses@syravex.example\n" +
                            "3. Wait for the license file (.v2c) from SYRAVEX",
                            "Activation Successful",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show($"Failed to apply activation file.\nError: {status}", "Error", 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"Error applying activation file: {ex.Message}", "Error", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }

    /// <summary>
    /// Step 3: repeats step 1's GetInfo call with the same scope and format, so the request
    /// reflects the key state after activation. Only the default file name, flag and status label
    /// differ.
    /// </summary>
    private void btnCollectC2V_Click(object? sender, EventArgs e)
    {
        using (SaveFileDialog saveDialog = new SaveFileDialog())
        {
            saveDialog.Filter = "License Request Files (*.c2v)|*.c2v|All Files (*.*)|*.*";
            saveDialog.Title = "Save License Request File";
            saveDialog.DefaultExt = "c2v";
            saveDialog.FileName = "license_request.c2v";
            
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    string scope = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><haspscope/>";
                    string response = null!;
                    HaspStatus status = Hasp.GetInfo(scope, Hasp.UpdateInfo, VendorCode, ref response);
                    
                    // Same rule as step 1: a non-OK status or an empty response means nothing is
                    // saved.
                    if (status == HaspStatus.StatusOk && !string.IsNullOrEmpty(response))
                    {
                        File.WriteAllText(saveDialog.FileName, response);
                        
                        isStep3Complete = true;
                        lblStep3Status.Text = "License request saved! Send this file to licenses@syravex.example";
                        lblStep3Status.ForeColor = Color.FromArgb(100, 200, 100);
                        
                        MessageBox.Show(
                            "License request file saved successfully!\n\n" +
                            "Next steps:\n" +
                            "1. Send this file to licenses@syravex.example\n" +
                            "2. Wait for the license file (.v2c) from SYRAVEX\n" +
                            "3. Use 'Apply License File' button to apply it",
                            "License Request Saved",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show($"Failed to generate license request.\nError: {status}", "Error", 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"Error saving license request: {ex.Message}", "Error", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }

    /// <summary>
    /// Step 4: applies a license update .v2c the same way as step 2. Its flag does not affect any
    /// control, so UpdateButtonStates is not called here.
    /// </summary>
    private void btnApplyLicense_Click(object? sender, EventArgs e)
    {
        using (OpenFileDialog openDialog = new OpenFileDialog())
        {
            openDialog.Filter = "License Files (*.v2c)|*.v2c|All Files (*.*)|*.*";
            openDialog.Title = "Select License File from SYRAVEX";
            
            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    string v2cData = File.ReadAllText(openDialog.FileName);
                    
                    string response = string.Empty;
                    HaspStatus status = Hasp.Update(v2cData, ref response);
                    
                    // Failures fall through to an error dialog with the status name, and the step
                    // stays available for another file.
                    if (status == HaspStatus.StatusOk)
                    {
                        isStep4Complete = true;
                        lblStep4Status.Text = "License applied successfully! Your product is now fully licensed.";
                        lblStep4Status.ForeColor = Color.FromArgb(100, 200, 100);
                        
                        MessageBox.Show("License file applied successfully!\n\n" +
                                      "Your product is now fully licensed and ready to use.\n\n" +
                                      "You can close this window.",
                                      "License Complete",
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show($"Failed to apply license file.\nError: {status}", "Error", 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"Error applying license file: {ex.Message}", "Error", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }

    // Paint the form with gradient background
    protected override void OnPaint(PaintEventArgs e)
    {
        // Bakgrund med en subtil 3D-gradient
        if (ClientRectangle.Width > 0 && ClientRectangle.Height > 0)
        {
            // Guards against zero width or height, for example when the window is minimized,
            // because LinearGradientBrush throws on an empty rectangle. Vertical mode runs the
            // first color at the top to the second at the bottom.
            using (LinearGradientBrush bgBrush = new LinearGradientBrush(
                    ClientRectangle,
                    Color.FromArgb(30, 39, 73),     // Darker blue
                    Color.FromArgb(44, 62, 120),    // Lighter blue
                    LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(bgBrush, ClientRectangle);
            }
        }
            
        // Called after the fill so any Paint event handlers draw on top of the gradient rather
        // than under it.
        base.OnPaint(e);
    }

    // Prevent the default background painting that causes flickering
    protected override void OnPaintBackground(PaintEventArgs e)
    {
        // Empty implementation - we do our own painting in OnPaint
    }

    /// <summary>
    /// Disposes the designer container when one exists, then lets the base form dispose its
    /// controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    // Component initializer
    private void InitializeComponent()
    {
        this.lblTitle = new System.Windows.Forms.Label();
        this.lblDescription = new System.Windows.Forms.Label();
        this.lblEmail = new System.Windows.Forms.Label();
        this.panelStep1 = new System.Windows.Forms.Panel();
        this.lblStep1Title = new System.Windows.Forms.Label();
        this.lblStep1Info = new System.Windows.Forms.Label();
        this.lblStep1Status = new System.Windows.Forms.Label();
        this.btnGetFingerprint = new Modern3DButton();
        this.panelStep2 = new System.Windows.Forms.Panel();
        this.lblStep2Title = new System.Windows.Forms.Label();
        this.lblStep2Info = new System.Windows.Forms.Label();
        this.lblStep2Status = new System.Windows.Forms.Label();
        this.btnApplyActivation = new Modern3DButton();
        this.lblDivider = new System.Windows.Forms.Label();
        this.panelStep3 = new System.Windows.Forms.Panel();
        this.lblStep3Title = new System.Windows.Forms.Label();
        this.lblStep3Info = new System.Windows.Forms.Label();
        this.lblStep3Status = new System.Windows.Forms.Label();
        this.btnCollectC2V = new Modern3DButton();
        this.panelStep4 = new System.Windows.Forms.Panel();
        this.lblStep4Title = new System.Windows.Forms.Label();
        this.lblStep4Info = new System.Windows.Forms.Label();
        this.lblStep4Status = new System.Windows.Forms.Label();
        this.btnApplyLicense = new Modern3DButton();
        this.panelStep1.SuspendLayout();
        this.panelStep2.SuspendLayout();
        this.panelStep3.SuspendLayout();
        this.panelStep4.SuspendLayout();
        this.SuspendLayout();
        // 
        // lblTitle
        // 
        this.lblTitle.AutoSize = true;
        this.lblTitle.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Bold);
        this.lblTitle.ForeColor = System.Drawing.Color.White;
        this.lblTitle.Location = new System.Drawing.Point(30, 15);
        this.lblTitle.Name = "lblTitle";
        this.lblTitle.Size = new System.Drawing.Size(350, 37);
        this.lblTitle.Text = "Offline License Activation";
        // 
        // lblDescription
        // 
        this.lblDescription.Font = new System.Drawing.Font("Segoe UI", 10F);
        this.lblDescription.ForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
        this.lblDescription.Location = new System.Drawing.Point(30, 55);
        this.lblDescription.Name = "lblDescription";
        this.lblDescription.Size = new System.Drawing.Size(540, 25);
        this.lblDescription.Text = "For servers without internet connection. Follow the steps below.";
        // 
        // lblEmail
        // 
        this.lblEmail.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
        this.lblEmail.ForeColor = System.Drawing.Color.FromArgb(100, 180, 255);
        this.lblEmail.Location = new System.Drawing.Point(30, 80);
        this.lblEmail.Name = "lblEmail";
        this.lblEmail.Size = new System.Drawing.Size(540, 25);
        this.lblEmail.Text = "Send files to: licenses@syravex.example";
        // 
        // panelStep1
        // 
        this.panelStep1.BackColor = System.Drawing.Color.FromArgb(40, 50, 85);
        this.panelStep1.Location = new System.Drawing.Point(30, 115);
        this.panelStep1.Name = "panelStep1";
        this.panelStep1.Size = new System.Drawing.Size(540, 100);
        this.panelStep1.Controls.Add(this.lblStep1Title);
        this.panelStep1.Controls.Add(this.lblStep1Info);
        this.panelStep1.Controls.Add(this.lblStep1Status);
        this.panelStep1.Controls.Add(this.btnGetFingerprint);
        // 
        // lblStep1Title
        // 
        this.lblStep1Title.AutoSize = true;
        this.lblStep1Title.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
        this.lblStep1Title.ForeColor = System.Drawing.Color.White;
        this.lblStep1Title.Location = new System.Drawing.Point(15, 10);
        this.lblStep1Title.Text = "STEP 1: Get Fingerprint";
        // 
        // lblStep1Info
        // 
        this.lblStep1Info.Font = new System.Drawing.Font("Segoe UI", 9F);
        this.lblStep1Info.ForeColor = System.Drawing.Color.FromArgb(180, 180, 180);
        this.lblStep1Info.Location = new System.Drawing.Point(15, 35);
        this.lblStep1Info.Size = new System.Drawing.Size(350, 20);
        this.lblStep1Info.Text = "Generate a fingerprint file and send it to SYRAVEX.";
        // 
        // lblStep1Status
        // 
        this.lblStep1Status.Font = new System.Drawing.Font("Segoe UI", 9F);
        this.lblStep1Status.ForeColor = System.Drawing.Color.FromArgb(180, 180, 180);
        this.lblStep1Status.Location = new System.Drawing.Point(15, 55);
        this.lblStep1Status.Size = new System.Drawing.Size(350, 40);
        this.lblStep1Status.Text = "";
        // 
        // btnGetFingerprint
        // 
        this.btnGetFingerprint.BackColor = System.Drawing.Color.Transparent;
        this.btnGetFingerprint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnGetFingerprint.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
        this.btnGetFingerprint.ForeColor = System.Drawing.Color.White;
        this.btnGetFingerprint.GradientColorBottom = System.Drawing.Color.FromArgb(83, 57, 215);
        this.btnGetFingerprint.GradientColorTop = System.Drawing.Color.FromArgb(123, 97, 255);
        this.btnGetFingerprint.Location = new System.Drawing.Point(380, 35);
        this.btnGetFingerprint.Name = "btnGetFingerprint";
        this.btnGetFingerprint.Size = new System.Drawing.Size(145, 40);
        this.btnGetFingerprint.Text = "Save Fingerprint";
        this.btnGetFingerprint.Click += new System.EventHandler(this.btnGetFingerprint_Click);
        // 
        // panelStep2
        // 
        this.panelStep2.BackColor = System.Drawing.Color.FromArgb(40, 50, 85);
        this.panelStep2.Location = new System.Drawing.Point(30, 225);
        this.panelStep2.Name = "panelStep2";
        this.panelStep2.Size = new System.Drawing.Size(540, 100);
        this.panelStep2.Controls.Add(this.lblStep2Title);
        this.panelStep2.Controls.Add(this.lblStep2Info);
        this.panelStep2.Controls.Add(this.lblStep2Status);
        this.panelStep2.Controls.Add(this.btnApplyActivation);
        // 
        // lblStep2Title
        // 
        this.lblStep2Title.AutoSize = true;
        this.lblStep2Title.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
        this.lblStep2Title.ForeColor = System.Drawing.Color.White;
        this.lblStep2Title.Location = new System.Drawing.Point(15, 10);
        this.lblStep2Title.Text = "STEP 2: Apply Activation File";
        // 
        // lblStep2Info
        // 
        this.lblStep2Info.Font = new System.Drawing.Font("Segoe UI", 9F);
        this.lblStep2Info.ForeColor = System.Drawing.Color.FromArgb(180, 180, 180);
        this.lblStep2Info.Location = new System.Drawing.Point(15, 35);
        this.lblStep2Info.Size = new System.Drawing.Size(350, 20);
        this.lblStep2Info.Text = "Apply the activation file (.v2c) received from SYRAVEX.";
        // 
        // lblStep2Status
        // 
        this.lblStep2Status.Font = new System.Drawing.Font("Segoe UI", 9F);
        this.lblStep2Status.ForeColor = System.Drawing.Color.FromArgb(180, 180, 180);
        this.lblStep2Status.Location = new System.Drawing.Point(15, 55);
        this.lblStep2Status.Size = new System.Drawing.Size(350, 40);
        this.lblStep2Status.Text = "";
        // 
        // btnApplyActivation
        // 
        this.btnApplyActivation.BackColor = System.Drawing.Color.Transparent;
        this.btnApplyActivation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnApplyActivation.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
        this.btnApplyActivation.ForeColor = System.Drawing.Color.White;
        this.btnApplyActivation.GradientColorBottom = System.Drawing.Color.FromArgb(83, 57, 215);
        this.btnApplyActivation.GradientColorTop = System.Drawing.Color.FromArgb(123, 97, 255);
        this.btnApplyActivation.Location = new System.Drawing.Point(380, 35);
        this.btnApplyActivation.Name = "btnApplyActivation";
        this.btnApplyActivation.Size = new System.Drawing.Size(145, 40);
        this.btnApplyActivation.Text = "Apply File (.v2c)";
        this.btnApplyActivation.Click += new System.EventHandler(this.btnApplyActivation_Click);
        // 
        // lblDivider
        // 
        this.lblDivider.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
        this.lblDivider.ForeColor = System.Drawing.Color.FromArgb(255, 200, 100);
        this.lblDivider.Location = new System.Drawing.Point(30, 335);
        this.lblDivider.Size = new System.Drawing.Size(540, 25);
        this.lblDivider.Text = "── After license is activated, continue below to update license ──";
        this.lblDivider.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // panelStep3
        // 
        this.panelStep3.BackColor = System.Drawing.Color.FromArgb(40, 50, 85);
        this.panelStep3.Location = new System.Drawing.Point(30, 370);
        this.panelStep3.Name = "panelStep3";
        this.panelStep3.Size = new System.Drawing.Size(540, 100);
        this.panelStep3.Controls.Add(this.lblStep3Title);
        this.panelStep3.Controls.Add(this.lblStep3Info);
        this.panelStep3.Controls.Add(this.lblStep3Status);
        this.panelStep3.Controls.Add(this.btnCollectC2V);
        // 
        // lblStep3Title
        // 
        this.lblStep3Title.AutoSize = true;
        this.lblStep3Title.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
        this.lblStep3Title.ForeColor = System.Drawing.Color.White;
        this.lblStep3Title.Location = new System.Drawing.Point(15, 10);
        this.lblStep3Title.Text = "STEP 3: Collect License Update Request";
        // 
        // lblStep3Info
        // 
        this.lblStep3Info.Font = new System.Drawing.Font("Segoe UI", 9F);
        this.lblStep3Info.ForeColor = System.Drawing.Color.FromArgb(180, 180, 180);
        this.lblStep3Info.Location = new System.Drawing.Point(15, 35);
        this.lblStep3Info.Size = new System.Drawing.Size(350, 20);
        this.lblStep3Info.Text = "Generate a license update request file and send it to SYRAVEX.";
        // 
        // lblStep3Status
        // 
        this.lblStep3Status.Font = new System.Drawing.Font("Segoe UI", 9F);
        this.lblStep3Status.ForeColor = System.Drawing.Color.FromArgb(180, 180, 180);
        this.lblStep3Status.Location = new System.Drawing.Point(15, 55);
        this.lblStep3Status.Size = new System.Drawing.Size(350, 40);
        this.lblStep3Status.Text = "";
        // 
        // btnCollectC2V
        // 
        this.btnCollectC2V.BackColor = System.Drawing.Color.Transparent;
        this.btnCollectC2V.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnCollectC2V.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
        this.btnCollectC2V.ForeColor = System.Drawing.Color.White;
        this.btnCollectC2V.GradientColorBottom = System.Drawing.Color.FromArgb(83, 57, 215);
        this.btnCollectC2V.GradientColorTop = System.Drawing.Color.FromArgb(123, 97, 255);
        this.btnCollectC2V.Location = new System.Drawing.Point(380, 35);
        this.btnCollectC2V.Name = "btnCollectC2V";
        this.btnCollectC2V.Size = new System.Drawing.Size(145, 40);
        this.btnCollectC2V.Text = "Save Request";
        this.btnCollectC2V.Click += new System.EventHandler(this.btnCollectC2V_Click);
        // 
        // panelStep4
        // 
        this.panelStep4.BackColor = System.Drawing.Color.FromArgb(40, 50, 85);
        this.panelStep4.Location = new System.Drawing.Point(30, 480);
        this.panelStep4.Name = "panelStep4";
        this.panelStep4.Size = new System.Drawing.Size(540, 100);
        this.panelStep4.Controls.Add(this.lblStep4Title);
        this.panelStep4.Controls.Add(this.lblStep4Info);
        this.panelStep4.Controls.Add(this.lblStep4Status);
        this.panelStep4.Controls.Add(this.btnApplyLicense);
        // 
        // lblStep4Title
        // 
        this.lblStep4Title.AutoSize = true;
        this.lblStep4Title.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
        this.lblStep4Title.ForeColor = System.Drawing.Color.White;
        this.lblStep4Title.Location = new System.Drawing.Point(15, 10);
        this.lblStep4Title.Text = "STEP 4: Apply License Update";
        // 
        // lblStep4Info
        // 
        this.lblStep4Info.Font = new System.Drawing.Font("Segoe UI", 9F);
        this.lblStep4Info.ForeColor = System.Drawing.Color.FromArgb(180, 180, 180);
        this.lblStep4Info.Location = new System.Drawing.Point(15, 35);
        this.lblStep4Info.Size = new System.Drawing.Size(350, 20);
        this.lblStep4Info.Text = "Apply the license update file (.v2c) received from SYRAVEX.";
        // 
        // lblStep4Status
        // 
        this.lblStep4Status.Font = new System.Drawing.Font("Segoe UI", 9F);
        this.lblStep4Status.ForeColor = System.Drawing.Color.FromArgb(180, 180, 180);
        this.lblStep4Status.Location = new System.Drawing.Point(15, 55);
        this.lblStep4Status.Size = new System.Drawing.Size(350, 40);
        this.lblStep4Status.Text = "";
        // 
        // btnApplyLicense
        // 
        this.btnApplyLicense.BackColor = System.Drawing.Color.Transparent;
        this.btnApplyLicense.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnApplyLicense.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
        this.btnApplyLicense.ForeColor = System.Drawing.Color.White;
        this.btnApplyLicense.GradientColorBottom = System.Drawing.Color.FromArgb(15, 133, 55);
        this.btnApplyLicense.GradientColorTop = System.Drawing.Color.FromArgb(34, 193, 95);
        this.btnApplyLicense.Location = new System.Drawing.Point(380, 35);
        this.btnApplyLicense.Name = "btnApplyLicense";
        this.btnApplyLicense.Size = new System.Drawing.Size(145, 40);
        this.btnApplyLicense.Text = "Apply File (.v2c)";
        this.btnApplyLicense.Click += new System.EventHandler(this.btnApplyLicense_Click);
        // 
        // OfflineActivationForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.FromArgb(30, 39, 73);
        this.ClientSize = new System.Drawing.Size(600, 600);
        this.Controls.Add(this.lblTitle);
        this.Controls.Add(this.lblDescription);
        this.Controls.Add(this.lblEmail);
        this.Controls.Add(this.panelStep1);
        this.Controls.Add(this.panelStep2);
        this.Controls.Add(this.lblDivider);
        this.Controls.Add(this.panelStep3);
        this.Controls.Add(this.panelStep4);
        this.Font = new System.Drawing.Font("Segoe UI", 9F);
        this.ForeColor = System.Drawing.Color.White;
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.Name = "OfflineActivationForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Offline License Activation";
        this.panelStep1.ResumeLayout(false);
        this.panelStep1.PerformLayout();
        this.panelStep2.ResumeLayout(false);
        this.panelStep2.PerformLayout();
        this.panelStep3.ResumeLayout(false);
        this.panelStep3.PerformLayout();
        this.panelStep4.ResumeLayout(false);
        this.panelStep4.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
