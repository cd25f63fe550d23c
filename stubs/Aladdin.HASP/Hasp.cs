// Stand-in for the key run-time's .NET API (namespace Aladdin.HASP), which no registry serves.
// It plays a computer whose licence manager holds no key. As a licence server's stand-in it
// refuses everything a key would grant: login, session queries, memory, updates, transfers and
// key queries. Only this computer's own license_manager data is answered, from this machine.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Aladdin.HASP
{
    public enum HaspStatus
    {
        StatusOk,
        KeyNotFound,
        NotLoggedIn,
        InvalidScope,
        InvalidFormat,
        InvalidUpdateData
    }

    public enum HaspFileId
    {
        ReadWrite
    }

    public class HaspFeature
    {
        public static HaspFeature Default { get; } = new HaspFeature();
    }

    public class HaspFile
    {
        // Memory belongs to a logged-in key, and Login never succeeds here.
        public HaspStatus Read(byte[] buffer, int offset, int length) => HaspStatus.NotLoggedIn;

        public HaspStatus Write(byte[] buffer, int offset, int length) => HaspStatus.NotLoggedIn;
    }

    public class Hasp
    {
        public const string UpdateInfo = "<haspformat format=\"updateinfo\"/>";

        /// <summary>
        /// The feature passed in is ignored here, while in the run-time API it selects the feature
        /// that Login opens a session for.
        /// </summary>
        public Hasp(HaspFeature feature)
        {
        }

        public HaspStatus Login(string vendorCode) => HaspStatus.KeyNotFound;

        public HaspStatus Logout() => HaspStatus.NotLoggedIn;

        public HaspStatus GetSessionInfo(string format, ref string info) => HaspStatus.NotLoggedIn;

        public HaspFile GetFile(HaspFileId fileId) => new HaspFile();

        public static HaspStatus Update(string updateData, ref string acknowledge)
        {
            return Parse(updateData) == null ? HaspStatus.InvalidUpdateData : HaspStatus.KeyNotFound;
        }

        public static HaspStatus Transfer(string action, string scope, string vendorCode, string recipient, ref string info)
        {
            return Parse(scope) == null ? HaspStatus.InvalidScope : HaspStatus.KeyNotFound;
        }

        public static HaspStatus GetInfo(string scope, string format, string vendorCode, ref string info)
        {
            XElement scopeRoot = Parse(scope);
            if (scopeRoot == null)
                return HaspStatus.InvalidScope;
            XElement formatRoot = Parse(format);
            if (formatRoot == null)
                return HaspStatus.InvalidFormat;

            // Update information and any scope naming a key describe a key, and there is none.
            if ((string)formatRoot.Attribute("format") == "updateinfo" || scopeRoot.Descendants("hasp").Any())
                return HaspStatus.KeyNotFound;

            var result = new XElement((string)formatRoot.Attribute("root") ?? "hasp_info");
            foreach (XElement manager in formatRoot.Elements("license_manager"))
                result.Add(DescribeLicenseManager(manager));

            info = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\n" + result;
            return HaspStatus.StatusOk;
        }

        private static XElement Parse(string xml)
        {
            try
            {
                return XDocument.Parse(xml ?? "").Root;
            }
            catch (XmlException)
            {
                return null;
            }
        }

        private static XElement DescribeLicenseManager(XElement request)
        {
            byte[] fingerprint;
            using (var sha = SHA256.Create())
                fingerprint = sha.ComputeHash(Encoding.UTF8.GetBytes(MachineIdentity() + "|" + Environment.MachineName));

            string Value(string name)
            {
                switch (name)
                {
                    case "id": return BitConverter.ToUInt64(fingerprint, 0).ToString();
                    case "time": return DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
                    case "hostname": return Environment.MachineName;
                    case "version": return typeof(Hasp).Assembly.GetName().Version.ToString();
                    case "host_fingerprint": return Convert.ToBase64String(fingerprint);
                    default: return null;
                }
            }

            var manager = new XElement("license_manager");
            foreach (XElement asked in request.Elements())
            {
                string name = (string)asked.Attribute("name");
                string value = Value(name);
                if (value == null)
                    continue;
                if (asked.Name == "attribute")
                    manager.SetAttributeValue(name, value);
                else if (asked.Name == "element")
                    manager.Add(new XElement(name, value));
            }
            return manager;
        }

        private static string MachineIdentity()
        {
            foreach (string path in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
            {
                if (File.Exists(path))
                    return File.ReadAllText(path).Trim();
            }
            return Environment.OSVersion + "|" + Environment.ProcessorCount;
        }
    }
}
