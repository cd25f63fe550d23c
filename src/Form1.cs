/*
 * Runs a Windows Forms window that takes a machine through setting up a HASP-protected license:
 * installing the driver through batch scripts, checking the local key, registering the key ID and
 * product key with a license database over HTTP, and writing the licence record into the key's
 * read-write memory. Activation state flows in one direction: CheckForActivationAsync logs into
 * the key and fills licenseActivationId, and the register and update handlers then build Basic
 * credentials from that ID plus licenseActivationKey. The update handler turns the database's
 * licence and company JSON into compact JSON, clears the key memory and writes it, and
 * LoadMaintenanceInfo reads the same bytes back to show the maintenance term. Offline work goes
 * through files instead: C2V and fingerprint export, and applying V2C or H2H updates. Progress
 * flags and the stored ID and product key are kept in fields and in AppSettings, which is saved
 * after each change so they survive a restart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.VisualBasic;
using Aladdin.HASP;
using System.Diagnostics;
using System.Reflection;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using System.Net.Http;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Linq;
using System.Drawing.Drawing2D;


namespace IdaIceLicenseConnector
{
    public class Form1 : Form
    {          
        public class EntitlementDetailsResult
        {
            public bool Success { get; set; }
            public string ProductKeyUsed { get; set; }
        }


        /// <summary>
        /// Process-wide flag set after a successful registration; being static, it is shared by
        /// every Form1 instance, unlike the isProductRegistered field, and BtnRegister_Click treats
        /// either one being true as already registered.
        /// </summary>
        public static class RegistrationStatus
        {
            public static bool IsProductRegistered { get; set; } = false;
        }

        /// <summary>
        /// Shape of the update-info JSON fetched by GetUpdateInfoFromServer; the JsonProperty
        /// attributes map the JSON keys "Version" and "DownloadUrl" onto these properties.
        /// </summary>
        public class UpdateInfo
        {
            [JsonProperty("Version")]
            public string VersionString { get; set; }

            [JsonProperty("DownloadUrl")]
            public string DownloadUrl { get; set; }

            public Version ParsedVersion => Version.TryParse(VersionString, out var version) ? version : new Version(0, 0, 0, 0);
        }

        /// <summary>
        /// Persisted user settings; HaspId and ProductKey are written here and Save is called right
        /// after each change.
        /// </summary>
        private readonly AppSettings _settings;
        /// <summary>
        /// Product key taken from settings or typed by the user; together with licenseActivationId
        /// it forms the Basic credentials for every license-database call.
        /// </summary>
        private string licenseActivationKey;
        private long _licenseActivationId;
        private string formattedLicenseData;
        private bool validEntitlementFound = false;
        /// <summary>
        /// True once the product key is known to belong to an activated key; when true,
        /// RegisterLicenseAsync reports "already registered" instead of the success message.
        /// </summary>
        private bool isProductRegistered = false;
        /// <summary>
        /// Set only by a successful key login in CheckForActivationAsync or by a successful
        /// register or update; Form1_Load uses it to show or hide the Transfer and C2V buttons.
        /// </summary>
        private bool isProductActivated = false;
        private string userInputProductKey;
        private readonly HttpClient emsHttpClient = new HttpClient();
        /// <summary>
        /// Its default Authorization header is replaced by AuthenticateForLicenseDatabase and then
        /// stays in place for every later request on this client, including the registration POST.
        /// </summary>
        private readonly HttpClient LDBHttpClient = new HttpClient();

        /// <summary>
        /// Set only when fetching update info throws, for example with no network; Form1_Load then
        /// disables the online buttons.
        /// </summary>
        private bool isOffline = false;

        private IContainer components;
        private Modern3DButton btnRegister;
        private Modern3DButton btnUpdate;
        private TextBox txtOutput;
        private Label lblMaintenanceInfo;
        private Modern3DButton btnInstallLicense;
        private Modern3DButton btnActivate;
        private Modern3DButton btnCreateC2V;
        private Modern3DButton btnApplyV2C;
        private Modern3DButton btnGetFingerprint;
        private Modern3DButton btnTransfer;
        private Modern3DButton btnGetFingerprintC2V;
        private LinkLabel lnkHelp;
        private LinkLabel lnkOfflineActivation;

        /// <summary>
        /// Hidden from designer serialization because it is a public property on a form. The setter
        /// rejects zero and negatives, so the backing field stays 0 until a key login supplies a
        /// real ID; btnTransfer_Click tests for that 0.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long licenseActivationId
        {
            get { return _licenseActivationId; }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), "Invalid license activation ID.");
                }
                _licenseActivationId = value;
            }
        }

        /// <summary>
        /// Rebuilds the Basic header from the current ID and key, so it must run after those fields
        /// change. For example, ID 123 and key "abc" give "123:abc", which is encoded as
        /// "MTIzOmFiYw==".
        /// </summary>
        private void AuthenticateForLicenseDatabase()
        {
            var credentialsString = $"{licenseActivationId}:{licenseActivationKey}";
            var credentialsBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(credentialsString));
            LDBHttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentialsBase64);
        }

        /// <summary>
        /// Interaction.InputBox returns an empty string when the user cancels, so cancelling and
        /// blank input both end in null here after a message in the output box.
        /// </summary>
        private string GetProductKeyFromUser()
        {
            string productKey = Microsoft.VisualBasic.Interaction.InputBox("Enter your product key:", "Product Key Required");
            if (string.IsNullOrWhiteSpace(productKey))
            {
                txtOutput.AppendText("No product key entered. Registration cannot proceed.\n" + Environment.NewLine);
                return null;
            }
            return productKey;
        }

        /// <summary>
        /// Settings must be assigned before Load fires, because Form1_Load reads the stored product
        /// key and CheckForActivationAsync saves the HASP ID through them.
        /// </summary>
        public Form1(AppSettings settings)
        {
            _settings = settings;
            InitializeComponent();
            // Together with the empty OnPaintBackground and the gradient in OnPaint, these styles
            // make all painting happen in one double-buffered pass, which avoids flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();
            // Requests in this class pass absolute URLs; with HttpClient, an absolute request URI
            // takes precedence over BaseAddress.
            emsHttpClient.BaseAddress = new Uri("https://activatelicense.vendor.example:8443/ems/");
            emsHttpClient.DefaultRequestHeaders.Accept.Clear();
            emsHttpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));
            LDBHttpClient.BaseAddress = new Uri("http://licenses.vendor.example/api/v1/");
            LDBHttpClient.DefaultRequestHeaders.Accept.Clear();
            LDBHttpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));


            // The startup work is async and needs the controls to exist, so it runs on Load rather
            // than in the constructor.
            this.Load += Form1_Load;
        }

        /// <summary>
        /// The order matters. Cleanup may restart the license service before anything queries it.
        /// The update check decides isOffline before the buttons are adjusted. The activation check
        /// sets isProductActivated before the stored key is trusted and before button visibility is
        /// chosen.
        /// </summary>
        private async void Form1_Load(object sender, EventArgs e)
        {
            // Runs first so that any restart of the license manager service is finished before the
            // key is queried below.
            CleanupProvisionalFiles();

            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            this.Text = "IDA ICE License Connector (v" + version + ")";

            // Besides offering an update, this call is the only connectivity probe: a thrown
            // exception inside it sets isOffline.
            await CheckForUpdatesAsync();

            // Offline mode leaves the HASP install, file-based C2V/V2C, fingerprint and transfer
            // actions usable and disables only the buttons that need the license database.
            if (isOffline)
            {
                this.Text += " [Offline]";
                btnActivate.Enabled = false;
                btnRegister.Enabled = false;
                btnUpdate.Enabled = false;
                lnkHelp.Visible = false;
            }

            // Tooltip for the HASP install button
            var toolTip = new System.Windows.Forms.ToolTip();
            toolTip.SetToolTip(btnInstallLicense, "HASP SL is the license protection driver required to activate and manage IDA ICE licenses on this server.");

            // Fills licenseActivationId and isProductActivated from the connected key. It must
            // precede LoadMaintenanceInfo and the stored-key check below.
            await CheckForActivationAsync();
            
            // Load maintenance information from HASP
            LoadMaintenanceInfo();

            // If a product key is stored in user settings, use it
            var storedKey = _settings.ProductKey;
            if (!string.IsNullOrWhiteSpace(storedKey))
            {
                licenseActivationKey = storedKey;
                // A stored key counts as registered only if a key is activated now. Without
                // activation the key is still loaded for later use, but the form is not treated as
                // registered.
                if (isProductActivated)
                {
                    isProductRegistered = true;
                }
            }

            // Update button text based on current state
            bool driverInstalled = IsHaspDriverInstalled();
            // Offline, the step number is dropped from the label because steps 2 to 4 are
            // disabled.
            btnInstallLicense.Text = isOffline
                ? (driverInstalled ? "Uninstall HASP" : "Install HASP")
                : (driverInstalled ? "1. Uninstall HASP" : "1. Install HASP");
            // Transfer and C2V collection need an activated key ID, so these buttons appear only
            // when the load-time check found one.
            btnTransfer.Visible = isProductActivated;
            btnCreateC2V.Visible = isProductActivated;

            // Ensure Install HASP button has focus
            btnInstallLicense.Select();
        }

        /// <summary>
        /// Re-checks the key first so an already-activated machine is told so instead of being sent
        /// to the portal. The wait message is cleared once the check returns.
        /// </summary>
        private async void btnActivate_Click(object sender, EventArgs e)
        {
            txtOutput.AppendText("Checking activation, please wait...");
            await CheckForActivationAsync();
            txtOutput.Clear();

            if (isProductActivated)
            {
                txtOutput.AppendText("Product is already activated.\n");
                return;
            }

            OpenCustomerPortal();
        }

        /// <summary>
        /// UseShellExecute is required for a URL to open in the default browser; with it false,
        /// Process.Start would try to run the URL as an executable.
        /// </summary>
        private void OpenCustomerPortal()
        {
            string url = "https://activatelicense.vendor.example:8443/ems/customerLogin.html";
            ProcessStartInfo psi = new ProcessStartInfo
            {
                FileName = url,
                UseShellExecute = true
            };

            try
            {
                Process.Start(psi);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to open the customer portal. " + ex.Message);
            }
        }

        /// <summary>
        /// Logs into the key with the default feature and asks for session info holding only the
        /// key's id attribute. On success it stores the ID in settings and in licenseActivationId
        /// and returns true. Every other outcome, including exceptions, falls through to the reset
        /// at the end and returns false. The method does not await anything, so it completes
        /// synchronously.
        /// </summary>
        private async Task<bool> CheckForActivationAsync()
        {
            try
            {
                Hasp hasp = new Hasp(HaspFeature.Default);
                HaspStatus status = hasp.Login("YOUR_HASP_VENDOR_CODE");

                if (status == HaspStatus.StatusOk)
                {
                    string sessionInfo = null;
                    string sessionFormat = "<haspformat root=\"sessioninfo\"><hasp><attribute name=\"id\"/></hasp></haspformat>";
                    status = hasp.GetSessionInfo(sessionFormat, ref sessionInfo);
                    // Logs out as soon as the session info is read, so no session stays open while
                    // the XML is parsed.
                    hasp.Logout();

                    if (status == HaspStatus.StatusOk && !string.IsNullOrEmpty(sessionInfo))
                    {
                        // The XML has a hasp element whose id attribute carries the key ID; a
                        // missing element or attribute yields null and falls through to the reset.
                        string haspId = XDocument.Parse(sessionInfo).Descendants("hasp").FirstOrDefault()?.Attribute("id")?.Value;
                        if (!string.IsNullOrEmpty(haspId))
                        {
                            _settings.HaspId = haspId;
                            _settings.Save();
                            // long.Parse throws on non-numeric text, and the property setter
                            // throws for values of 0 or less; either exception is caught below and
                            // the stored ID is then cleared.
                            licenseActivationId = long.Parse(haspId);
                            isProductActivated = true;
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                txtOutput.AppendText("An error occurred checking license: " + ex.Message + "\n");
            }

            // No activated key found: forget any stored HASP ID
            if (!string.IsNullOrWhiteSpace(_settings.HaspId))
            {
                // Clearing only a non-blank value avoids an extra settings save on every failed
                // check.
                _settings.HaspId = "";
                _settings.Save();
            }
            isProductActivated = false;
            return false;
        }


        /// <summary>
        /// Reads the key's read-write memory, which the update handler fills with the JSON from
        /// TransformToDesiredFormat, and shows the term of extension "110". Any failure, whether
        /// login, read, empty memory or parse, blanks the label instead of raising an error.
        /// </summary>
        private void LoadMaintenanceInfo()
        {
            try
            {
                Hasp hasp = new Hasp(HaspFeature.Default);
                HaspStatus status = hasp.Login("YOUR_HASP_VENDOR_CODE");

                if (status != HaspStatus.StatusOk)
                {
                    lblMaintenanceInfo.Text = "";
                    return;
                }

                HaspFile haspPrivFile = hasp.GetFile(HaspFileId.ReadWrite);
                // 2000 bytes matches the region that BtnUpdate_Click zeroes before writing, so the
                // whole record is read back.
                byte[] haspPrivBytes = new byte[2000];
                HaspStatus readStatus = haspPrivFile.Read(haspPrivBytes, 0, haspPrivBytes.Length);
                // Logout happens before the read status is checked, so the session is closed on
                // both paths.
                hasp.Logout();

                if (readStatus != HaspStatus.StatusOk)
                {
                    lblMaintenanceInfo.Text = "";
                    return;
                }

                // Convert bytes to string and clean it up
                string haspPrivString = Encoding.UTF8.GetString(haspPrivBytes).TrimEnd('\0').Trim();
                
                // Check if we have any actual data (not just null bytes)
                if (string.IsNullOrEmpty(haspPrivString))
                {
                    // An all-zero region decodes to null characters only; TrimEnd and Trim remove
                    // them, and the leading spaces TransformToDesiredFormat writes, leaving an
                    // empty string here.
                    lblMaintenanceInfo.Text = "";
                    return;
                }
                
                // Find the end of the JSON object (look for balanced braces)
                int braceCount = 0;
                // Cuts off anything after the first balanced object. For example, in
                // {"a":{"b":1}}xy the count goes 1, 2, 1 and then reaches 0 at index 12, so the
                // text is cut to 13 characters. Braces inside JSON strings are counted too.
                int jsonEndIndex = -1;
                for (int i = 0; i < haspPrivString.Length; i++)
                {
                    if (haspPrivString[i] == '{') braceCount++;
                    if (haspPrivString[i] == '}')
                    {
                        braceCount--;
                        if (braceCount == 0)
                        {
                            jsonEndIndex = i;
                            break;
                        }
                    }
                }
                
                // Only use the JSON portion
                if (jsonEndIndex > 0)
                {
                    // If no balanced close is found, jsonEndIndex stays -1 and the whole string
                    // goes to the parser, which throws on trailing junk and blanks the label.
                    haspPrivString = haspPrivString.Substring(0, jsonEndIndex + 1);
                }

                // Parse the JSON
                JObject haspPrivData = JObject.Parse(haspPrivString);
                
                // Default to "Perpetual" - will be overridden if found
                string maintenanceTime = "Perpetual";
                
                // A missing "exts" key or a value that is not an array leaves the label at the
                // default "Perpetual".
                var exts = haspPrivData["exts"] as JArray;
                if (exts != null)
                {
                    // Find the extension with id "110" (maintenance/warranty)
                    foreach (var ext in exts)
                    {
                        var id = ext["id"]?.Value<string>() ?? "";
                        if (id == "110")
                        {
                            // "p" is the value TransformToDesiredFormat writes when the database
                            // gives no time limit, so both "p" and a missing time-limit keep
                            // "Perpetual". Only the first "110" entry is considered.
                            var timeLimit = ext["time-limit"]?.Value<string>() ?? "p";
                            // Only override default if we have a valid non-empty time limit
                            if (!string.IsNullOrEmpty(timeLimit) && timeLimit != "p")
                            {
                                maintenanceTime = timeLimit;
                            }
                            break;
                        }
                    }
                }

                lblMaintenanceInfo.Text = $"Maintenance agreement: {maintenanceTime}";
            }
            catch (Exception )
            {
                // Parse errors and HASP exceptions both end up here and leave the label empty.
                lblMaintenanceInfo.Text = "";
            }
        }

        /// <summary>
        /// Posts the key ID and product key to the register endpoint, using whatever Basic header
        /// the client last received; this method does not rebuild it. On success it saves the key
        /// and sets both activation and registration state. On failure it reports the server's body
        /// and re-reads the key.
        /// </summary>
        private async Task<bool> RegisterLicenseAsync()
        {
            if (string.IsNullOrWhiteSpace(licenseActivationKey))
            {
                txtOutput.AppendText("Cannot proceed with registration as the product key is missing or invalid.\n" + Environment.NewLine);
                return false;
            }

            string registrationUrl = "http://licenses.vendor.example/api/v1/register/";
            // Built by string interpolation, so the key is inserted into the JSON without
            // escaping.
            string licenseData = $"{{\"hasp_id\": \"{licenseActivationId}\", \"hasp_key\": \"{licenseActivationKey}\"}}";
            HttpResponseMessage registrationResponse = await LDBHttpClient.PostAsync(registrationUrl, new StringContent(licenseData, Encoding.UTF8, "application/json"));

            if (registrationResponse.IsSuccessStatusCode)
            {
                // Save the validated key so it won't need user input next time 
                _settings.ProductKey = licenseActivationKey;
                // Saving here means the next launch takes the stored-key path in Form1_Load and
                // BtnRegister_Click, with no prompt.
                _settings.Save();
                
                isProductActivated = true;
                RegistrationStatus.IsProductRegistered = true;
                // BtnRegister_Click sets isProductRegistered to true whenever the key came from
                // settings, so a re-registration with a stored key shows "already registered"
                // instead of the success line.
                if (isProductRegistered == false)
                {
                    txtOutput.AppendText($"Registration successful for Product key: {licenseActivationKey}, Key ID: {licenseActivationId}\n" + Environment.NewLine);
                }
                else
                {
                    txtOutput.Clear();
                    txtOutput.AppendText("Product is already registered\n" + Environment.NewLine);
                }


                return true;
            }
            else
            {
                var failureReason = await registrationResponse.Content.ReadAsStringAsync();
                txtOutput.AppendText($"Registration failed. Status code: {registrationResponse.StatusCode}, Failure reason: {failureReason}\n" + Environment.NewLine);
                // Refreshes activation state after a refusal; if the key is gone, this also clears
                // the stored HASP ID.
                await CheckForActivationAsync();
                return false;
            }
        }

        /// <summary>
        /// Gate order: registered flags first, then a fresh activation check, then the product key
        /// from settings or a prompt, then the POST. A failed registration wipes both the stored
        /// HASP ID and the product key, so the next attempt prompts again.
        /// </summary>
        private async void BtnRegister_Click(object sender, EventArgs e)
        {
            // If already registered, just inform the user
            if (RegistrationStatus.IsProductRegistered || isProductRegistered)
            {
                txtOutput.Clear();
                txtOutput.AppendText("Product is already registered" + Environment.NewLine);
                return; // End the method here
            }

            // Registration requires an activated license
            if (!isProductActivated)
            {
                txtOutput.AppendText("Checking for activated license..." + Environment.NewLine);
                await CheckForActivationAsync();
            }

            // Still not activated after the re-check means no key login succeeded, so registration
            // stops before any network call.
            if (!isProductActivated)
            {
              
                MessageBox.Show("License is not activated. Please activate the license first.");
                txtOutput.Clear();
                return;
            }

            try
            {
                txtOutput.AppendText("Checking license registration, please wait..." + Environment.NewLine);

                // If product key is stored in user settings, use it
                var storedKey = _settings.ProductKey;
                // A stored key is assumed to be registered already; that flag only changes which
                // message RegisterLicenseAsync prints.
                if (!string.IsNullOrWhiteSpace(storedKey))
                {
                    // Use the stored key
                    licenseActivationKey = storedKey;
                    isProductRegistered = true;
                }
                else
                {
                    // Ask the user
                    licenseActivationKey = GetProductKeyFromUser();
                    if (string.IsNullOrWhiteSpace(licenseActivationKey))
                    {
                        txtOutput.AppendText("No product key entered. Registration cannot proceed.\n" + Environment.NewLine);
                        return; // Exit if no key entered
                    }
                    
                    // Save the user-entered key to settings
                    _settings.ProductKey = licenseActivationKey;
                    _settings.Save();
                }

                // IDs with more than 18 digits end the handler here without any output.
                if (licenseActivationId.ToString().Length > 18)
                {
                    return;
                }

                // Network failures inside the POST surface as exceptions and reach the catch below
                // instead of the failure branch.
                bool registrationResult = await RegisterLicenseAsync();
                if (registrationResult)
                {
                    RegistrationStatus.IsProductRegistered = true;
                    isProductRegistered = true;
                    isProductActivated = true;
                }
                else
                {
                    txtOutput.AppendText("Registration failed.\n" + Environment.NewLine);
                    // Registration failed: clear the stored HASP ID and product key
                    _settings.HaspId = "";
                    // Clearing the key makes the next click prompt for a product key instead of
                    // reusing the one just refused.
                    _settings.ProductKey = "";
                    _settings.Save();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are turned into guidance text; for HttpRequestException that means a
                // connectivity or firewall hint.
                MessageBox.Show(GetUserFriendlyNetworkError(ex), "Registration Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private string[] ExtractHaspIds(string info)
        {
            string[] lines = info.Split(new[] { "<hasp " }, StringSplitOptions.RemoveEmptyEntries);
            string[] haspIds = lines
                .Where(line => line.Contains("id="))
                .Select(line => line.Split('"')[1])
                .Where(haspId => !string.IsNullOrEmpty(haspId))
                .ToArray();

            return haspIds;
        }

        private string ExtractEntitlementId(string entitlementsResponse)
        {
            var doc = XDocument.Parse(entitlementsResponse);
            var entitlementIdElement = doc.Descendants("instance").FirstOrDefault()?.Attribute("id");

            // If found, return the ID
            return entitlementIdElement?.Value;
        }

        private async Task<HttpResponseMessage> SendRequest(HttpClient emsHttpClient, string url)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            request.Headers.Accept.Clear();
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));
            return await LDBHttpClient.SendAsync(request);
        }

        private string[] ExtractProductKeyIds(string instanceResponse)
        {
            var doc = XDocument.Parse(instanceResponse);
            return doc.Descendants("productKeyId").Select(e => e.Value).ToArray();
        }

        private string ExtractProtectionKeyId(string productKeyResponse)
        {
            var doc = XDocument.Parse(productKeyResponse);
            return doc.Descendants("protectionKeyId").FirstOrDefault()?.Value;
        }

        /// <summary>
        /// Fetches one licence record by its database id. A non-success status writes the response
        /// to the output box and then throws, so callers see a failure both in the text box and as
        /// an exception. The id and key parameters are not used; the credentials come from the
        /// fields.
        /// </summary>
        private async Task<dynamic> GetLicenseDetailsFromDatabase(string licUri, string licenseActivationKey, long licenseActivationId)
        {
            AuthenticateForLicenseDatabase();
            HttpResponseMessage response = await LDBHttpClient.GetAsync($"http://licenses.vendor.example/api/v1/license/{licUri}/");
            if (!response.IsSuccessStatusCode)
            {
                string responseContent = await response.Content.ReadAsStringAsync();
                txtOutput.AppendText($"Error fetching license details: {response.StatusCode}. Response: {responseContent}" + "Please register your license first." + Environment.NewLine);
                throw new Exception($"Error fetching license details: {response.StatusCode}. Response: {responseContent}" + "Please register your license first." + Environment.NewLine);
            }

            string licenseContent = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<dynamic>(licenseContent);
        }

        /// <summary>
        /// Looks up licences by product key and returns the id of the first entry in "objects" as a
        /// string, which callers put into the license/{id}/ path. Each missing piece, whether null
        /// body, empty objects, null first entry or empty id, throws with its own message. The
        /// query uses the key parameter, while the Basic header comes from the fields;
        /// BtnUpdate_Click passes the fields, so the two match there.
        /// </summary>
        private async Task<string> GetLicUriFromDatabase(string licenseActivationKey, long licenseActivationId)
        {
            AuthenticateForLicenseDatabase();
            HttpResponseMessage response = await LDBHttpClient.GetAsync($"http://licenses.vendor.example/api/v1/license/?licenseActivationKey={licenseActivationKey}");
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception($"Error fetching license URI: {response.StatusCode}" + "\nPlease register your license first." + Environment.NewLine);
            }

            string responseContent = await response.Content.ReadAsStringAsync();

            var licenseData = JsonConvert.DeserializeObject<dynamic>(responseContent);
            if (licenseData == null)
            {
                throw new Exception($"licenseData is null. Response: {responseContent}");
            }

            // If "objects" is absent, the dynamic lookup yields null and the next check throws "No
            // license objects".
            var licenseObjects = licenseData.objects as IEnumerable<dynamic>;
            if (licenseObjects == null || !licenseObjects.Any())
            {
                throw new Exception($"No license objects found in the response. Response: {responseContent}");
            }

            var firstLicenseObject = licenseObjects.First();

            if (firstLicenseObject == null)
            {
                throw new Exception($"First license object is null. Response: {responseContent}");
            }

            var licenseIdSource = firstLicenseObject?.id;
            // The id may be numeric or textual in the JSON; ToString turns either into the path
            // segment.
            var licenseId = licenseIdSource is null ? null : licenseIdSource.ToString();

            if (licenseId == null || string.IsNullOrEmpty(licenseId))
            {
                throw new Exception("License ID is empty or null.");
            }

            return licenseId;
        }

        /// <summary>
        /// Returns the company listing for the authenticated credentials; TransformToDesiredFormat
        /// reads only the first entry of its "objects" array.
        /// </summary>
        private async Task<dynamic> GetCompanyData()
        {
            if (licenseActivationKey == null)
                throw new InvalidOperationException("Cannot authenticate without a product key.");

            AuthenticateForLicenseDatabase();
            var response = await LDBHttpClient.GetAsync("http://licenses.vendor.example/api/v1/company/");
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception($"Error fetching company data: {response.StatusCode}");
            }

            var companyContent = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<dynamic>(companyContent);
        }

        private string FormatLicenseData(dynamic licenseData, dynamic companyData)
        {
            DateTime currentTime = DateTime.Now;
            string lastComm = currentTime.ToString("yyyy-MM-dd");

            string haspKey = licenseData.hasp_key;
            string haspId = licenseData.hasp_id;

            string licUri = licenseData.resource_uri;

            var company = companyData.objects[0];

            string isEdu = (licenseData.key_type == 2 || licenseData.key_type == 3) ? "true" : "false";

            string isActive = licenseData.is_enabled ? "true" : "false";

            string customerRef = company.customer_reference;

            var companyExtensions = company.companyextensions_set;

            string isNetwork = licenseData.type != 0 ? "true" : "false";

            string formattedExtensions = FormatExtensions(licenseData.licenseextension_set, companyExtensions, isNetwork);

            return $"{{\"hasp-info\":\"{haspId}:{haspKey}\", " +
                   $"\"lic-uri\" :\"{licUri}\"," +
                   $"\"is-network?\" : \"{isNetwork}\", " +
                   $"\"cust-ref\" : \"{customerRef}\"," +
                   $"\"exts\" : [{formattedExtensions}],\"is-active?\" : \"{isActive}\", " +
                   $"\"is-edu?\" : \"{isEdu}\", " +
                   $"\"last-comm\" : \"{lastComm}\"}}";
        }

        private string FormatExtensions(dynamic licenseExtensions, dynamic companyExtensions, string isNetwork)
        {
            var combinedExtensions = new List<dynamic>(companyExtensions);
            string formattedExtensions = "";
            bool hasCode112 = false;
            bool hasCode113 = false;
            bool skip112 = false;
            bool skip113 = false;
            
            var allExtensions = new List<dynamic>();
            
            foreach (var licenseExtension in licenseExtensions)
            {
                // Network licenses only take trial license extensions
                if (isNetwork == "false" || licenseExtension.is_trial == true)
                {
                    combinedExtensions.Add(licenseExtension);
                }
            }

            // Add all valid extensions to the list
            foreach (var extension in combinedExtensions)
            {
                int code = extension.extension.code;
                
                // Track if we found extension 112 or 113
                if (code == 112)
                {
                    if (hasCode112)
                    {
                        skip112 = true;
                    }
                    else
                    {
                        hasCode112 = true;
                    }
                }
                else if (code == 113)
                {
                    if (hasCode113)
                    {
                        skip113 = true;
                    }
                    else
                    {
                        hasCode113 = true;
                    }
                }
                
                // Skip this extension if we've already seen this code before
                if ((code == 112 && skip112) || (code == 113 && skip113))
                {
                    continue;
                }
                
                string timeLimit = "p";
                if (extension.time_limit != null)
                {
                    timeLimit = extension.time_limit.ToString();
                }

                allExtensions.Add(new { id = code.ToString(), time_limit = timeLimit });
            }
            
            // Format all extensions with comma separators between them
            for (int i = 0; i < allExtensions.Count; i++)
            {
                var ext = allExtensions[i];
                formattedExtensions += $"{{\"id\" : \"{ext.id}\", \"time-limit\" : \"{ext.time_limit}\"}}";
                
                // Add comma only if not the last item
                if (i < allExtensions.Count - 1)
                {
                    formattedExtensions += ",";
                }
            }

            return formattedExtensions;
        }
        /// <summary>
        /// Returns the string form of a key, falling back to the default when the object is null,
        /// the key is absent or the value is JSON null.
        /// </summary>
        private static string ExtractValueFromToken(JObject data, string key, string defaultValue)
        {
            if (data == null)
                return defaultValue;
            if (data.ContainsKey(key))
            {
                var token = data[key];
                if (token != null && token.Type != JTokenType.Null)
                {
                    return token.Value<string>() ?? defaultValue;
                }
            }
            return defaultValue;
        }
        /// <summary>
        /// Converts the database's licence and company JSON into the record stored on the key:
        /// hasp-info, lic-uri, is-network?, cust-ref, exts, is-active? and is-edu? (boolean flags
        /// written as strings), plus last-comm with the current date. Company extensions are always
        /// included; licence extensions are added only for type 0.
        /// </summary>
        public static string TransformToDesiredFormat(string csharpLicenseData, string csharpCompanyData)
        {
            var licenseData = JsonConvert.DeserializeObject<JObject>(csharpLicenseData);
            var companyData = JsonConvert.DeserializeObject<JObject>(csharpCompanyData);

            if (licenseData == null || companyData == null)
            {
                throw new ArgumentNullException("The provided data is not valid JSON.");
            }

            var clojureFormat = new JObject();

            // Keys and IDs
            var haspId = ExtractValueFromToken(licenseData, "hasp_id", "default_id");
            var haspKey = ExtractValueFromToken(licenseData, "hasp_key", "default_key");
            // For example, hasp_id 123 and hasp_key "abc" give "123:abc"; either missing value is
            // replaced by its placeholder default.
            clojureFormat["hasp-info"] = haspId + ":" + haspKey;

            // Resource URI
            clojureFormat["lic-uri"] = ExtractValueFromToken(licenseData, "resource_uri", "");

            // Determine if network or local license
            clojureFormat["is-network?"] = licenseData["type"]?.Value<int>() != 0 ? "true" : "false";

            // Customer Reference
            clojureFormat["cust-ref"] = companyData["objects"]?[0]?["customer_reference"]?.Value<string>() ?? "";

            // Extensions
            var exts = new JArray();
            // The customer reference and company extensions both come from the first company entry
            // only; a missing list leaves exts holding only licence extensions.
            var companyExtensions = companyData["objects"]?[0]?["companyextensions_set"] as JArray;
            if (companyExtensions != null)
            {
                foreach (var ext in companyExtensions)
                {
                    var extObj = new JObject();
                    // Each entry must contain an "extension" object; the id is its code as text,
                    // for example "110", the entry LoadMaintenanceInfo looks for.
                    extObj["id"] = ext["extension"]["code"]?.Value<string>();
                    // A missing or null time limit is written as "p", which LoadMaintenanceInfo
                    // shows as "Perpetual".
                    extObj["time-limit"] = ext["time_limit"]?.Value<string>() ?? "p";
                    exts.Add(extObj);
                }
            }
            // License extensions are only added for type 0 licenses
            if (licenseData["type"]?.Value<int>() == 0 && licenseData.TryGetValue("licenseextension_set", out var licenseSet))
            {
                // Reached only when type is exactly 0. A missing type yields null, which fails
                // this test and also makes is-network? "true" above, since null compares unequal
                // to 0.
                var licenseExtensions = licenseSet as JArray;
                if (licenseExtensions != null)
                {
                    foreach (var licExt in licenseExtensions)
                    {
                        var extObj = new JObject();
                        extObj["id"] = licExt["extension"]["code"]?.Value<string>();
                        extObj["time-limit"] = licExt["time_limit"]?.Value<string>() ?? "p";
                        exts.Add(extObj);
                    }
                }
            }

            // Company extensions come before licence extensions in the array, so with duplicate
            // ids LoadMaintenanceInfo's first-match rule picks the company entry.
            clojureFormat["exts"] = exts;

            // License active
            clojureFormat["is-active?"] = licenseData["is_enabled"].Value<bool>() ? "true" : "false";

            // EDU license
            var licenseType = licenseData["key_type"]?.Value<int>();
            // key_type 2 and 3 are treated as education licences; any other value, or a missing
            // one, gives "false".
            clojureFormat["is-edu?"] = (licenseType == 2 || licenseType == 3) ? "true" : "false";

            // Last Communication
            clojureFormat["last-comm"] = DateTime.Now.ToString("yyyy-MM-dd");

            // Serialized without indentation and prefixed with spaces; LoadMaintenanceInfo's Trim
            // removes that prefix before parsing.
            return "          " + clojureFormat.ToString(Formatting.None);
        }
        /// <summary>
        /// Inserts a space before every character that is not one of { [ ] } : , and keeps those
        /// characters as they are. For example, {"a":1} becomes { " a ": 1}, and a space in the
        /// input becomes two spaces.
        /// </summary>
        public static string FormatJsonToMatchPythonVersion(string jsonString)
        {
            var output = new StringBuilder();
            var delimiters = new[] { '{', '[', ']', '}', ':', ',' };
            foreach (var c in jsonString)
            {
                if (delimiters.Contains(c))
                    output.Append(c);
                else
                {
                    output.Append(' ');
                    output.Append(c);
                }
            }
            return output.ToString();
        }
        /// <summary>
        /// UTF-8 encoding means the byte count can exceed the character count when the text has
        /// non-ASCII characters; these bytes are what BtnUpdate_Click writes to the key.
        /// </summary>
        private byte[] ConvertLicenseDataToHaspFormat(string licenseDataContent)
        {
            return Encoding.UTF8.GetBytes(licenseDataContent);
        }

        /// <summary>
        /// Maps exceptions to guidance text. DNS failures (HostNotFound, NoData) mean no internet.
        /// Refused, timed-out or unreachable sockets point to a firewall. Other HTTP errors get a
        /// general connectivity hint. A cancelled task, which is how an HttpClient timeout appears,
        /// gets a timeout hint. Anything else shows its own message.
        /// </summary>
        private string GetUserFriendlyNetworkError(Exception ex)
        {
            if (ex is HttpRequestException httpEx)
            {
                // Check if inner exception is a SocketException
                if (httpEx.InnerException is System.Net.Sockets.SocketException socketEx)
                {
                    if (socketEx.SocketErrorCode == System.Net.Sockets.SocketError.HostNotFound ||
                        socketEx.SocketErrorCode == System.Net.Sockets.SocketError.NoData)
                    {
                        return "No internet connection detected.\n\nIf you don't have internet access, " +
                               "click the 'No internet connection?' link at the bottom of the window for offline activation.";
                    }
                    if (socketEx.SocketErrorCode == System.Net.Sockets.SocketError.ConnectionRefused ||
                        socketEx.SocketErrorCode == System.Net.Sockets.SocketError.TimedOut ||
                        socketEx.SocketErrorCode == System.Net.Sockets.SocketError.NetworkUnreachable)
                    {
                        return "Unable to connect to the license server.\n\n" +
                               "This may be caused by a firewall blocking HTTP connections.\n\n" +
                               "Please add http://licenses.vendor.example (port 80) to your firewall's exception list and try again.\n\n" +
                               "If you don't have internet access, click the 'No internet connection?' link at the bottom of the window for offline activation.";
                    }
                }
                return "Unable to connect to the license server.\n\n" +
                       "Please check your internet connection and firewall settings.\n\n" +
                       "If HTTP connections are blocked, add http://licenses.vendor.example (port 80) to your firewall's exception list.\n\n" +
                       "For offline activation, click the 'No internet connection?' link at the bottom of the window.";
            }

            // TaskCanceledException derives from OperationCanceledException, so the second test
            // alone would also catch it.
            if (ex is TaskCanceledException || ex is OperationCanceledException)
            {
                return "Connection timed out while contacting the license server.\n\n" +
                       "Please check your internet connection and try again.\n\n" +
                       "If the problem persists, your firewall may be blocking the connection. " +
                       "Add http://licenses.vendor.example (port 80) to your exception list.";
            }

            return ex.Message;
        }

        /// <summary>
        /// Pulls the licence and company data from the database, reshapes them, then rewrites the
        /// key's read-write memory: a zero fill first, then the new bytes. After the write it
        /// refreshes the maintenance label and notifies the server. Any failure along the way shows
        /// a warning dialog; once the zero fill has succeeded, a later error leaves the memory
        /// cleared.
        /// </summary>
        private async void BtnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                // A null key means neither settings nor a registration supplied one, so no
                // credentials can be built.
                if (licenseActivationKey == null)
                {
                    throw new Exception("No product key was found. Click on Register to register your license first");
                }

                string licUri = await GetLicUriFromDatabase(licenseActivationKey, licenseActivationId);

                // Called for its check: a non-success status writes to the output box and throws,
                // stopping the update with the "register first" hint. The returned data is not
                // used.
                await GetLicenseDetailsFromDatabase(licUri, licenseActivationKey, licenseActivationId);
                // Refreshes the header before the direct fetch below; the key and ID fields have
                // not changed since the helpers set it.
                AuthenticateForLicenseDatabase();

                HttpResponseMessage response = await LDBHttpClient.GetAsync($"http://licenses.vendor.example/api/v1/license/{licUri}/");
                if (!response.IsSuccessStatusCode)
                {
                    throw new Exception($"Error fetching license data: {response.StatusCode}");
                }

                var licenseContent = await response.Content.ReadAsStringAsync();
                dynamic licenseData = JsonConvert.DeserializeObject<dynamic>(licenseContent);

                if (licenseData == null)
                    throw new InvalidOperationException("Failed to deserialize the license data content.");

                var companyData = await GetCompanyData();
                if (companyData == null)
                    throw new Exception("Failed to retrieve company data.");

                // The dynamic values are serialized back to text so TransformToDesiredFormat can
                // parse them as JObject.
                formattedLicenseData = TransformToDesiredFormat(JsonConvert.SerializeObject(licenseData), JsonConvert.SerializeObject(companyData));

                byte[] haspData = ConvertLicenseDataToHaspFormat(formattedLicenseData);

                Hasp hasp = new Hasp(HaspFeature.Default);
                HaspStatus status = hasp.Login("YOUR_HASP_VENDOR_CODE");

                if (status != HaspStatus.StatusOk)
                    throw new Exception($"HASP login failed with status: {status}");

                // Clear memory first and check for errors
                byte[] clearData = new byte[2000];
                // The zero fill must come first: the new record may be shorter than the old one,
                // and LoadMaintenanceInfo's TrimEnd of null characters expects zeros after the
                // JSON.
                HaspFile haspPrivFile = hasp.GetFile(HaspFileId.ReadWrite);
                status = haspPrivFile.Write(clearData, 0, clearData.Length);
                if (status != HaspStatus.StatusOk)
                    throw new Exception($"Error clearing HASP memory: {status}");

                // Write new license data and check for errors
                status = haspPrivFile.Write(haspData, 0, haspData.Length);
                // A record longer than the 2000 bytes cleared above would leave the reader's
                // 2000-byte buffer short of the end of the JSON.
                if (status != HaspStatus.StatusOk)
                    throw new Exception($"Error writing to HASP memory: {status}");

                MessageBox.Show("License updated successfully!");
                
                // Update activation status after successful license update
                isProductActivated = true;
                // A successful write proves both an activated key and a valid product key, so both
                // flags are set without another check.
                isProductRegistered = true;
                
                txtOutput.Clear();
                txtOutput.AppendText("License updated successfully! \n" + Environment.NewLine);
                
                // Refresh maintenance information display
                LoadMaintenanceInfo();
                
                // Runs last, after the key is written; its own errors go to the output box and do
                // not turn the update into a failure.
                await UpdateLicenseStatus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(GetUserFriendlyNetworkError(ex), "Update Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Posts an empty JSON object to the licenseupdate endpoint with fresh credentials. The
        /// response status is not inspected; only thrown exceptions are reported.
        /// </summary>
        private async Task UpdateLicenseStatus()
        {
            try
            {
                AuthenticateForLicenseDatabase();

                var jsonContent = new StringContent("{}", Encoding.UTF8, "application/json");
                await LDBHttpClient.PostAsync("http://licenses.vendor.example/api/v1/licenseupdate/", jsonContent);
            }
            catch (Exception ex)
            {
                txtOutput.AppendText("An error occurred: " + ex.Message + "\n");
            }
        }

        /// <summary>
        /// Deletes files ending in _provisional.v2c from the license manager's installed folder
        /// and, if at least one file was removed, restarts the service so it rescans. Each deletion
        /// and the whole method swallow errors, so startup continues even when the folder is
        /// missing or files are locked.
        /// </summary>
        private void CleanupProvisionalFiles()
        {
            try
            {
                var sentinelPath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86),
                    "SafeNet Sentinel", "Sentinel LDK", "installed", "67062"
                );

                if (!Directory.Exists(sentinelPath))
                    return;

                var provisionalFiles = Directory.GetFiles(sentinelPath, "*_provisional.v2c");

                if (provisionalFiles.Length == 0)
                    return;

                bool fileDeleted = false;
                foreach (var file in provisionalFiles)
                {
                    try
                    {
                        File.Delete(file);
                        fileDeleted = true;
                    }
                    catch
                    {
                        // Silently ignore delete failures
                    }
                }

                // No restart when nothing was deleted, so a clean machine pays no service-restart
                // cost at startup.
                if (fileDeleted)
                {
                    RestartSentinelService();
                }
            }
            catch
            {
                // Silently ignore any errors - cleanup is optional
            }
        }

        /// <summary>
        /// Finds the license manager by either of its two service names and restarts it only if it
        /// is running, waiting up to 30 seconds for each transition. It runs on the UI thread from
        /// Load, so the window can stall for up to a minute. A wait timeout, or missing rights to
        /// control the service, is swallowed.
        /// </summary>
        private void RestartSentinelService()
        {
            try
            {
                var service = System.ServiceProcess.ServiceController.GetServices()
                    .FirstOrDefault(s => s.ServiceName.Equals("hasplms", StringComparison.OrdinalIgnoreCase) ||
                                        s.ServiceName.Equals("Sentinel LDK License Manager", StringComparison.OrdinalIgnoreCase));

                if (service != null && service.Status == System.ServiceProcess.ServiceControllerStatus.Running)
                {
                    service.Stop();
                    service.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                    service.Start();
                    service.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                }
            }
            catch
            {
                // Silently ignore any errors - service restart is optional
            }
        }

        /// <summary>
        /// Counts the driver as installed only when both a service whose name contains HASP or
        /// Sentinel exists and the runtime DLL is found in System32 or, on 64-bit Windows,
        /// SysWOW64. Any exception counts as not installed.
        /// </summary>
        private bool IsHaspDriverInstalled()
        {
            try
            {
                // Check for HASP Service
                var haspService = System.ServiceProcess.ServiceController
                    .GetServices()
                    .Any(s => s.ServiceName.IndexOf("HASP", StringComparison.OrdinalIgnoreCase) >= 0 ||
                             s.ServiceName.IndexOf("Sentinel", StringComparison.OrdinalIgnoreCase) >= 0);

                // Check for HASP DLL files in System32 or SysWOW64
                bool dllExists = false;
                // On a 32-bit OS the second entry is null and is filtered out by the Where below.
                string[] dllPaths = {
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "hasp_windows_67062.dll"),
                    Environment.Is64BitOperatingSystem ? 
                        Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "SysWOW64"), "hasp_windows_67062.dll") : null
                };

                foreach (var dllPath in dllPaths.Where(p => p != null))
                {
                    if (File.Exists(dllPath))
                    {
                        dllExists = true;
                        break;
                    }
                }

                // Both conditions are needed, so a leftover service without the DLL, or the
                // reverse, reads as not installed and the button offers installation.
                return haspService && dllExists;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Toggles the driver by running one of two batch files from the application folder and
        /// waiting for it. Exit code 0 is the only success signal. Afterwards the button label
        /// switches to the numbered online form.
        /// </summary>
        private void btnInstallLicense_Click(object sender, EventArgs e)
        {
            try
            {
                // The scripts are looked up next to the executable, not in the working directory;
                // a missing script makes Process.Start throw, which the outer catch shows.
                string batPath = AppDomain.CurrentDomain.BaseDirectory;
                bool isInstalled = IsHaspDriverInstalled();

                if (isInstalled)
                {
                    // Show uninstall prompt
                    if (MessageBox.Show("HASP driver is already installed.\n\nDo you want to uninstall it?",
                        "HASP Driver Installed", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        var process = Process.Start(Path.Combine(batPath, "uninstall_license.bat"));
                        // WaitForExit blocks the UI thread until the script finishes, so the
                        // window does not respond meanwhile.
                        process.WaitForExit();

                        if (process.ExitCode == 0)
                        {
                            MessageBox.Show("HASP driver uninstalled successfully!",
                                          "Uninstall Complete",
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Information);

                            btnInstallLicense.Text = "1. Install HASP";
                        }
                        else
                        {
                            MessageBox.Show("Uninstallation encountered an error.",
                                          "Uninstall Failed",
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    // Show install prompt
                    if (MessageBox.Show("Do you want to install the HASP driver?",
                        "Install HASP Driver", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        var process = Process.Start(Path.Combine(batPath, "install_license.bat"));
                        process.WaitForExit();

                        if (process.ExitCode == 0)
                        {
                            MessageBox.Show("HASP driver installed successfully!",
                                          "Install Complete",
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Information);

                            btnInstallLicense.Text = "1. Uninstall HASP";
                        }
                        else
                        {
                            MessageBox.Show("Installation encountered an error.",
                                          "Install Failed",
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"An error occurred: {ex.Message}");
            }
        }

        /// <summary>
        /// Fetches and deserializes the update manifest with a short-lived client that is disposed
        /// on return. Only a thrown exception sets isOffline; a non-success status or empty JSON
        /// returns null and leaves the app online.
        /// </summary>
        private async Task<UpdateInfo> GetUpdateInfoFromServer()
        {
            using var httpClient = new HttpClient();
            string updateUrl = "https://files.vendor.example/delivery/ice_connector_update_info.json";

            try
            {
                HttpResponseMessage response = await httpClient.GetAsync(updateUrl);
                if (response.IsSuccessStatusCode)
                {
                    string jsonResponse = await response.Content.ReadAsStringAsync();
                    var updateInfo = JsonConvert.DeserializeObject<UpdateInfo>(jsonResponse);
                    if (updateInfo != null)
                    {
                        return updateInfo;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception here, such as a DNS or socket failure or a JSON error, is treated
                // as offline.
                isOffline = true;
            }
            return null;
        }

        /// <summary>
        /// Compares the manifest version against the running assembly version and offers the
        /// download only when the manifest version is strictly greater.
        /// </summary>
        public async Task CheckForUpdatesAsync()
        {
            var currentVersion = Assembly.GetExecutingAssembly().GetName().Version;
            
            var updateInfo = await GetUpdateInfoFromServer();

            // A null manifest, or one whose version text does not parse, never prompts, because
            // ParsedVersion falls back to 0.0.0.0.
            if (updateInfo != null && updateInfo.ParsedVersion > currentVersion)
            {
                NotifyUserOfUpdate(updateInfo.DownloadUrl);
            }
        }

        /// <summary>
        /// Opens the manifest's download URL through the shell so the default browser handles it; a
        /// launch failure is shown in a dialog.
        /// </summary>
        private void NotifyUserOfUpdate(String downloadUrl)
        {
            DialogResult result = MessageBox.Show("A new update is available. Would you like to download it now?", "Update Available", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                try
                {
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = downloadUrl,
                        UseShellExecute = true
                    });
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Could not open the web browser: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Asks the key API for update info on the key with the current ID and lets the user save
        /// it as a .c2v file. The query runs before the save dialog, so a failed query never opens
        /// it.
        /// </summary>
        private void btnCreateC2V_Click(object sender, EventArgs e)
        {
            string haspId = licenseActivationId.ToString();

            // Scopes the query to the single key whose ID CheckForActivationAsync stored; before
            // any successful check that ID is 0.
            string scopeXml =
                "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>" +
                "<haspscope>" +
                $"    <hasp id=\"{haspId}\" />" +
                "</haspscope>";

            // The updateinfo format makes GetInfo return the C2V XML, which is saved as is.
            string updateInfoFormat = "<haspformat format=\"updateinfo\"/>"; 

            string updateInfoResult = null;
            HaspStatus status = Hasp.GetInfo(
                scopeXml,
                updateInfoFormat,
                "YOUR_HASP_VENDOR_CODE",
                ref updateInfoResult
            );

            if (status != HaspStatus.StatusOk)
            {
                MessageBox.Show("Failed to create C2V file. Error: " + status.ToString() + ". You don't have any activated license");
                return;
            }


            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = "C2V files (*.c2v)|*.c2v|All files (*.*)|*.*";
                saveFileDialog.Title = "Save C2V File";
                string timestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                // The default name has the form license_<id>_yyyyMMdd_HHmmss.c2v, using local
                // time, so repeated exports do not overwrite each other.
                saveFileDialog.FileName = $"license_{haspId}_{timestamp}.c2v";  


                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string savePath = saveFileDialog.FileName;

                    try
                    {
                        // Write the XML to the selected file path
                        File.WriteAllText(savePath, updateInfoResult);

                        MessageBox.Show("C2V file created successfully at: " + savePath);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error saving C2V file: " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Saves license-manager location data (id, time, hostname, version and host fingerprint)
        /// after the user picks a path. The query runs only after the dialog returns OK.
        /// </summary>
        private void btnGetFingerprint_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveDialog = new SaveFileDialog())
            {
                saveDialog.Filter = "Recipient ID Files (*.id)|*.id|All Files (*.*)|*.*";
                saveDialog.Title = "Save Recipient Information";
                saveDialog.DefaultExt = "id";
                saveDialog.AddExtension = true;
                saveDialog.FileName = "RecipientID.id";

                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    // An empty haspscope leaves the query unrestricted; the format element decides
                    // which fields are returned.
                    string queryXml = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><haspscope/>";
                    string fingerprintformat = "<haspformat root=\"location\">" +
                                            "    <license_manager>" +
                                            "        <attribute name=\"id\" />" +
                                            "        <attribute name=\"time\" />" +
                                            "        <element name=\"hostname\" />" +
                                            "        <element name=\"version\" />" +
                                            "        <element name=\"host_fingerprint\" />" +
                                            "    </license_manager>" +
                                            "</haspformat>";

                    string resultXml = null;

                    HaspStatus status = Hasp.GetInfo(
                        queryXml,
                        fingerprintformat,
                        "YOUR_HASP_VENDOR_CODE",
                        ref resultXml
                    );

                    if (status == HaspStatus.StatusOk)
                    {
                        File.WriteAllText(saveDialog.FileName, resultXml);
                        MessageBox.Show("Recipient information saved successfully.");
                    }
                    else
                    {
                        MessageBox.Show("Failed to retrieve recipient information: " + status.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Passes the chosen file's text to Hasp.Update whatever its type. The extension only
        /// appears in the result messages.
        /// </summary>
        private void btnApplyV2C_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "All files (*.*)|*.*|V2C files (*.v2c)|*.v2c|H2H files (*.h2h)|*.h2h";
                // FilterIndex is one-based, so 1 selects "All files" and both file types show by
                // default.
                ofd.FilterIndex = 1;
                ofd.Title = "Select License File (V2C or H2H)";
                ofd.RestoreDirectory = true;

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    string selectedFilePath = ofd.FileName;

                    try
                    {
                        string fileContent = File.ReadAllText(selectedFilePath);
                        string extension = Path.GetExtension(selectedFilePath).ToLower();

                        string error_code = string.Empty;

                        // Apply the file contents regardless of the file type
                        HaspStatus status = Hasp.Update(fileContent, ref error_code);
                        if (status == HaspStatus.StatusOk)
                        {
                            MessageBox.Show(extension.ToUpper() + " file applied successfully.", "Success",
                                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show($"Failed to apply {extension.ToUpper()} file.\nError: {status}",
                                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show($"Error processing file:\n{ex.Message}",
                                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }  

        /// <summary>
        /// Uses the stored key ID if there is one. Otherwise it asks the key API directly for any
        /// visible key's id and uses the first one that parses as a number. The detected ID is used
        /// only for this transfer and is not stored.
        /// </summary>
        private void btnTransfer_Click(object sender, EventArgs e)
        {
            long haspId = licenseActivationId;
            // The backing field starts at 0 and the setter rejects anything not positive, so 0 is
            // the value that means no ID has been stored yet.
            if (haspId == 0 || haspId == -1)
            {
                // Try to get HASP key ID directly from HASP
                try
                {
                    string scopeXml = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><haspscope />";
                    string formatXml = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><haspformat root=\"hasp_info\"><hasp><attribute name=\"id\" /></hasp></haspformat>";
                    string infoResult = null;
                    HaspStatus status = Hasp.GetInfo(scopeXml, formatXml, "YOUR_HASP_VENDOR_CODE", ref infoResult);
                    if (status == HaspStatus.StatusOk && !string.IsNullOrEmpty(infoResult))
                    {
                        var doc = XDocument.Parse(infoResult);
                        var haspElement = doc.Descendants("hasp").FirstOrDefault();
                        if (haspElement != null)
                        {
                            var idAttribute = haspElement.Attribute("id");
                            if (idAttribute != null && long.TryParse(idAttribute.Value, out long detectedId))
                            {
                                haspId = detectedId;
                            }
                        }
                    }
                }
                catch
                {
                    // Silently fail, will show error message below
                }
            }

            // Only a positive ID opens the modal transfer dialog; otherwise the user gets a
            // checklist and a line in the output box.
            if (haspId > 0 && haspId != -1)
            {
                new TransferForm(haspId).ShowDialog();
            }
            else
            {
                MessageBox.Show("No HASP license key detected.\n\nPlease ensure:\n" +
                    "1. HASP driver is installed (click '1. Install HASP')\n" +
                    "2. HASP key is connected to the computer\n" +
                    "3. Product has been activated",
                    "License Transfer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtOutput.AppendText("Transfer failed: No license key found. Please install HASP driver and connect the key.\n");
            }
        }

        /// <summary>
        /// Writes the XML from GenerateFingerprintXml to a .c2v file chosen by the user; a HASP
        /// error thrown by the generator is shown in an error dialog instead of saving.
        /// </summary>
        private void btnGetFingerprintC2V_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveDialog = new SaveFileDialog())
            {
                saveDialog.Filter = "C2V Files (*.c2v)|*.c2v|All Files (*.*)|*.*";
                saveDialog.Title = "Save Fingerprint File";
                saveDialog.DefaultExt = "c2v";
                saveDialog.AddExtension = true;
                saveDialog.FileName = "fingerprint.c2v";

                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        string xmlResult = GenerateFingerprintXml();
                        File.WriteAllText(saveDialog.FileName, xmlResult);
                        MessageBox.Show("Fingerprint file saved successfully.\nPlease send this .c2v file to ida.licenses@vendor.example.", 
                            "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Failed to generate fingerprint file:\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Queries the license manager on localhost for its id, hostname and host fingerprint. Any
        /// status other than StatusOk throws, so callers receive either the full XML or an
        /// exception, never null.
        /// </summary>
        private string GenerateFingerprintXml()
        {
            string queryXml = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>" +
                            "<haspscope>" +
                            "   <license_manager hostname=\"localhost\" />" +
                            "</haspscope>";

            string formatXml = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>" +
                            "<haspformat root=\"hasp_info\">" +
                            "   <license_manager>" +
                            "       <attribute name=\"id\" />" +
                            "       <element name=\"hostname\" />" +
                            "       <element name=\"host_fingerprint\" />" +
                            "   </license_manager>" +
                            "</haspformat>";

            string resultXml = null;
            HaspStatus status = Hasp.GetInfo(queryXml, formatXml,
                "YOUR_HASP_VENDOR_CODE", ref resultXml);
            if (status != HaspStatus.StatusOk)
                throw new Exception($"HASP error: {status}");
            return resultXml;
        }

        private void StyleButton(Button btn, Color bgColor)
        {
            btn.FlatStyle = FlatStyle.Flat;
            btn.BackColor = bgColor;
            btn.ForeColor = Color.White;
            btn.Font = new Font("Segoe UI", 10, FontStyle.Bold);
            btn.FlatAppearance.BorderSize = 0;
            btn.MouseEnter += (s, e) => btn.BackColor = ControlPaint.Light(bgColor);
            btn.MouseLeave += (s, e) => btn.BackColor = bgColor;
        }

        /// <summary>
        /// Fills the client area with a vertical gradient before the child controls paint. The size
        /// check is there because LinearGradientBrush throws on an empty rectangle, for example
        /// while the window is minimized.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (ClientRectangle.Width > 0 && ClientRectangle.Height > 0)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(
                    ClientRectangle,
                    Color.FromArgb(30, 39, 73),
                    Color.FromArgb(44, 62, 120),
                    LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(brush, ClientRectangle);
                }
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Left empty so the default fill does not paint over the gradient drawn in OnPaint, which
        /// would cause flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Prevent default background painting
        }

        /// <summary>
        /// Opens the installation guide through the shell; this link is hidden in offline mode.
        /// </summary>
        private void lnkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string url = "https://files.vendor.example/delivery/IDA_ICE_Network_Installation_Guide_v2.pdf";
            try
            {
                Process.Start(new ProcessStartInfo
                {
                    FileName = url,
                    UseShellExecute = true
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not open the installation guide: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows the offline activation dialog modally, then re-reads the key without awaiting the
        /// result. That updates the activation flag and stored ID, and any error goes to the output
        /// box.
        /// </summary>
        private void lnkOfflineActivation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (var offlineForm = new OfflineActivationForm())
            {
                offlineForm.ShowDialog(this);
            }
            // Refresh activation status after offline activation
            _ = CheckForActivationAsync();
        }

        /// <summary>
        /// Standard designer disposal of components; the two HttpClient fields are not disposed
        /// here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates, places and styles the controls and wires their click handlers. Layout is
        /// suspended during setup and resumed at the end. The maintenance label starts as
        /// "Loading..." until LoadMaintenanceInfo replaces or blanks it.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
            btnRegister = new Modern3DButton();
            btnUpdate = new Modern3DButton();
            txtOutput = new TextBox();
            lblMaintenanceInfo = new Label();
            btnInstallLicense = new Modern3DButton();
            btnActivate = new Modern3DButton();
            btnCreateC2V = new Modern3DButton();
            btnApplyV2C = new Modern3DButton();
            btnGetFingerprint = new Modern3DButton();
            btnTransfer = new Modern3DButton();
            btnGetFingerprintC2V = new Modern3DButton();
            lnkOfflineActivation = new LinkLabel();
            lnkHelp = new LinkLabel();
            SuspendLayout();
            // 
            // btnRegister
            // 
            btnRegister.AutoSize = true;
            btnRegister.BackColor = Color.Transparent;
            btnRegister.FlatStyle = FlatStyle.Flat;
            btnRegister.Font = new Font("Segoe UI", 9.8F, FontStyle.Bold);
            btnRegister.ForeColor = Color.White;
            btnRegister.GradientColorBottom = Color.FromArgb(25, 65, 185);
            btnRegister.GradientColorTop = Color.FromArgb(65, 105, 225);
            btnRegister.Location = new Point(390, 52);
            btnRegister.Margin = new Padding(6);
            btnRegister.Name = "btnRegister";
            btnRegister.Size = new Size(171, 48);
            btnRegister.TabIndex = 0;
            btnRegister.Text = "3. Register";
            btnRegister.UseVisualStyleBackColor = false;
            btnRegister.Click += BtnRegister_Click;
            // 
            // btnUpdate
            // 
            btnUpdate.AutoSize = true;
            btnUpdate.BackColor = Color.Transparent;
            btnUpdate.FlatStyle = FlatStyle.Flat;
            btnUpdate.Font = new Font("Segoe UI", 9.8F, FontStyle.Bold);
            btnUpdate.ForeColor = Color.White;
            btnUpdate.GradientColorBottom = Color.FromArgb(15, 133, 55);
            btnUpdate.GradientColorTop = Color.FromArgb(34, 193, 95);
            btnUpdate.Location = new Point(564, 52);
            btnUpdate.Margin = new Padding(6);
            btnUpdate.Name = "btnUpdate";
            btnUpdate.Size = new Size(360, 48);
            btnUpdate.TabIndex = 1;
            btnUpdate.Text = "4. Update";
            btnUpdate.UseVisualStyleBackColor = false;
            btnUpdate.Click += BtnUpdate_Click;
            // 
            // txtOutput
            // 
            txtOutput.BackColor = Color.FromArgb(245, 248, 252);
            txtOutput.BorderStyle = BorderStyle.None;
            txtOutput.Font = new Font("Segoe UI", 10F);
            txtOutput.Location = new Point(35, 115);
            txtOutput.Margin = new Padding(6);
            txtOutput.Multiline = true;
            txtOutput.Name = "txtOutput";
            txtOutput.ReadOnly = true;
            txtOutput.Size = new Size(889, 193);
            txtOutput.TabIndex = 2;
            // 
            // lblMaintenanceInfo
            // 
            lblMaintenanceInfo.AutoSize = true;
            lblMaintenanceInfo.Font = new Font("Segoe UI", 9F);
            lblMaintenanceInfo.ForeColor = Color.FromArgb(180, 220, 255);
            lblMaintenanceInfo.Location = new Point(35, 25);
            lblMaintenanceInfo.Name = "lblMaintenanceInfo";
            lblMaintenanceInfo.Size = new Size(250, 20);
            lblMaintenanceInfo.TabIndex = 20;
            lblMaintenanceInfo.Text = "Maintenance agreement: Loading...";
            // 
            // btnInstallLicense
            // 
            btnInstallLicense.AutoSize = true;
            btnInstallLicense.BackColor = Color.Transparent;
            btnInstallLicense.FlatStyle = FlatStyle.Flat;
            btnInstallLicense.Font = new Font("Segoe UI", 9.8F, FontStyle.Bold);
            btnInstallLicense.ForeColor = Color.White;
            btnInstallLicense.GradientColorBottom = Color.FromArgb(25, 65, 185);
            btnInstallLicense.GradientColorTop = Color.FromArgb(65, 105, 225);
            btnInstallLicense.Location = new Point(35, 52);
            btnInstallLicense.Margin = new Padding(6);
            btnInstallLicense.Name = "btnInstallLicense";
            btnInstallLicense.Size = new Size(178, 48);
            btnInstallLicense.TabIndex = 3;
            btnInstallLicense.Text = "1. Install HASP";
            btnInstallLicense.UseVisualStyleBackColor = false;
            btnInstallLicense.Click += btnInstallLicense_Click;
            // 
            // btnActivate
            // 
            btnActivate.AutoSize = true;
            btnActivate.BackColor = Color.Transparent;
            btnActivate.FlatStyle = FlatStyle.Flat;
            btnActivate.Font = new Font("Segoe UI", 9.8F, FontStyle.Bold);
            btnActivate.ForeColor = Color.White;
            btnActivate.GradientColorBottom = Color.FromArgb(25, 65, 185);
            btnActivate.GradientColorTop = Color.FromArgb(65, 105, 225);
            btnActivate.Location = new Point(216, 52);
            btnActivate.Margin = new Padding(6);
            btnActivate.Name = "btnActivate";
            btnActivate.Size = new Size(171, 48);
            btnActivate.TabIndex = 5;
            btnActivate.Text = "2. Activate";
            btnActivate.UseVisualStyleBackColor = false;
            btnActivate.Click += btnActivate_Click;
            // 
            // btnCreateC2V
            // 
            btnCreateC2V.AutoSize = true;
            btnCreateC2V.BackColor = Color.Transparent;
            btnCreateC2V.FlatStyle = FlatStyle.Flat;
            btnCreateC2V.Font = new Font("Segoe UI", 9.8F, FontStyle.Bold);
            btnCreateC2V.ForeColor = Color.White;
            btnCreateC2V.GradientColorBottom = Color.FromArgb(83, 57, 215);
            btnCreateC2V.GradientColorTop = Color.FromArgb(123, 97, 255);
            btnCreateC2V.Location = new Point(35, 318);
            btnCreateC2V.Margin = new Padding(6);
            btnCreateC2V.Name = "btnCreateC2V";
            btnCreateC2V.Size = new Size(178, 48);
            btnCreateC2V.TabIndex = 6;
            btnCreateC2V.Text = "Collect C2V";
            btnCreateC2V.UseVisualStyleBackColor = false;
            btnCreateC2V.Click += btnCreateC2V_Click;
            // 
            // btnApplyV2C
            // 
            btnApplyV2C.AutoSize = true;
            btnApplyV2C.BackColor = Color.Transparent;
            btnApplyV2C.FlatStyle = FlatStyle.Flat;
            btnApplyV2C.Font = new Font("Segoe UI", 9.8F, FontStyle.Bold);
            btnApplyV2C.ForeColor = Color.White;
            btnApplyV2C.GradientColorBottom = Color.FromArgb(83, 57, 215);
            btnApplyV2C.GradientColorTop = Color.FromArgb(123, 97, 255);
            btnApplyV2C.Location = new Point(221, 318);
            btnApplyV2C.Margin = new Padding(6);
            btnApplyV2C.Name = "btnApplyV2C";
            btnApplyV2C.Size = new Size(169, 48);
            btnApplyV2C.TabIndex = 7;
            btnApplyV2C.Text = "Apply File";
            btnApplyV2C.UseVisualStyleBackColor = false;
            btnApplyV2C.Click += btnApplyV2C_Click;
            // 
            // btnGetFingerprint
            // 
            btnGetFingerprint.AutoSize = true;
            btnGetFingerprint.BackColor = Color.Transparent;
            btnGetFingerprint.FlatStyle = FlatStyle.Flat;
            btnGetFingerprint.Font = new Font("Segoe UI", 9.8F, FontStyle.Bold);
            btnGetFingerprint.ForeColor = Color.White;
            btnGetFingerprint.GradientColorBottom = Color.FromArgb(83, 57, 215);
            btnGetFingerprint.GradientColorTop = Color.FromArgb(123, 97, 255);
            btnGetFingerprint.Location = new Point(398, 318);
            btnGetFingerprint.Margin = new Padding(6);
            btnGetFingerprint.Name = "btnGetFingerprint";
            btnGetFingerprint.Size = new Size(187, 48);
            btnGetFingerprint.TabIndex = 8;
            btnGetFingerprint.Text = "Get Recipient ID";
            btnGetFingerprint.UseVisualStyleBackColor = false;
            btnGetFingerprint.Click += btnGetFingerprint_Click;
            // 
            // btnTransfer
            // 
            btnTransfer.AutoSize = true;
            btnTransfer.BackColor = Color.Transparent;
            btnTransfer.FlatStyle = FlatStyle.Flat;
            btnTransfer.Font = new Font("Segoe UI", 9.8F, FontStyle.Bold);
            btnTransfer.ForeColor = Color.White;
            btnTransfer.GradientColorBottom = Color.FromArgb(195, 37, 35);
            btnTransfer.GradientColorTop = Color.FromArgb(235, 77, 75);
            btnTransfer.Location = new Point(772, 318);
            btnTransfer.Margin = new Padding(6);
            btnTransfer.Name = "btnTransfer";
            btnTransfer.Size = new Size(154, 48);
            btnTransfer.TabIndex = 9;
            btnTransfer.Text = "Transfer";
            btnTransfer.UseVisualStyleBackColor = false;
            btnTransfer.Click += btnTransfer_Click;
            // 
            // btnGetFingerprintC2V
            // 
            btnGetFingerprintC2V.AutoSize = true;
            btnGetFingerprintC2V.BackColor = Color.Transparent;
            btnGetFingerprintC2V.FlatStyle = FlatStyle.Flat;
            btnGetFingerprintC2V.Font = new Font("Segoe UI", 9.8F, FontStyle.Bold);
            btnGetFingerprintC2V.ForeColor = Color.White;
            btnGetFingerprintC2V.GradientColorBottom = Color.FromArgb(83, 57, 215);
            btnGetFingerprintC2V.GradientColorTop = Color.FromArgb(123, 97, 255);
            btnGetFingerprintC2V.Location = new Point(593, 318);
            btnGetFingerprintC2V.Margin = new Padding(6);
            btnGetFingerprintC2V.Name = "btnGetFingerprintC2V";
            btnGetFingerprintC2V.Size = new Size(171, 48);
            btnGetFingerprintC2V.TabIndex = 10;
            btnGetFingerprintC2V.Text = "Get Fingerprint";
            btnGetFingerprintC2V.UseVisualStyleBackColor = false;
            btnGetFingerprintC2V.Click += btnGetFingerprintC2V_Click;
            // 
            // lnkHelp
            // 
            lnkHelp.AutoSize = true;
            lnkHelp.Font = new Font("Segoe UI", 10F);
            lnkHelp.LinkColor = Color.FromArgb(100, 180, 255);
            lnkHelp.ActiveLinkColor = Color.FromArgb(150, 200, 255);
            lnkHelp.VisitedLinkColor = Color.FromArgb(100, 180, 255);
            lnkHelp.Location = new Point(873, 12);
            lnkHelp.Name = "lnkHelp";
            lnkHelp.Size = new Size(80, 23);
            lnkHelp.TabIndex = 11;
            lnkHelp.Text = "Help Guide";
            lnkHelp.LinkClicked += lnkHelp_LinkClicked;
            // 
            // lnkOfflineActivation
            // 
            lnkOfflineActivation.AutoSize = true;
            lnkOfflineActivation.BackColor = Color.Transparent;
            lnkOfflineActivation.Font = new Font("Segoe UI", 10F);
            lnkOfflineActivation.LinkColor = Color.FromArgb(100, 180, 255);
            lnkOfflineActivation.ActiveLinkColor = Color.FromArgb(150, 200, 255);
            lnkOfflineActivation.VisitedLinkColor = Color.FromArgb(100, 180, 255);
            lnkOfflineActivation.Location = new Point(35, 375);
            lnkOfflineActivation.Name = "lnkOfflineActivation";
            lnkOfflineActivation.Size = new Size(300, 23);
            lnkOfflineActivation.TabIndex = 12;
            lnkOfflineActivation.Text = "No internet connection? Click here for offline activation";
            lnkOfflineActivation.LinkClicked += lnkOfflineActivation_LinkClicked;
            // 
            // Form1
            // 
            AutoScaleDimensions = new SizeF(17F, 41F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            BackColor = Color.FromArgb(30, 39, 73);
            ClientSize = new Size(966, 420);
            Controls.Add(lnkOfflineActivation);
            Controls.Add(lnkHelp);
            Controls.Add(btnGetFingerprintC2V);
            Controls.Add(btnTransfer);
            Controls.Add(btnGetFingerprint);
            Controls.Add(btnApplyV2C);
            Controls.Add(btnCreateC2V);
            Controls.Add(btnActivate);
            Controls.Add(btnInstallLicense);
            Controls.Add(lblMaintenanceInfo);
            Controls.Add(txtOutput);
            Controls.Add(btnUpdate);
            Controls.Add(btnRegister);
            Font = new Font("Segoe UI", 18F);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(3, 4, 3, 4);
            MaximizeBox = false;
            Name = "Form1";
            Text = "IDA ICE License Connector";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
