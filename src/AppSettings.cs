/*
 * Keeps a product key and a HaspId in a JSON file under the user's local application data folder.
 * Load returns defaults when the file is absent, holds null or cannot be read, and Save writes the
 * current instance back. MigrateFromUserConfig fills a fresh instance from XML user.config files
 * found anywhere below that same folder, saves it if either value turned up, and returns it.
 * Exists only reports whether the JSON file is there. Save, Load and the migration log failures
 * instead of throwing them.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json;
using NLog;

namespace IdaIceLicenseConnector
{
    /// <summary>
    /// Simple JSON-based settings to replace .NET Framework 4.8's SettingsBase / LocalFileSettingsProvider.
    /// Stored at %LocalAppData%\IdaIceLicenseConnector\settings.json
    /// </summary>
    public class AppSettings
    {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        private static readonly string SettingsDir =
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "IdaIceLicenseConnector");

        private static readonly string SettingsFilePath = Path.Combine(SettingsDir, "settings.json");

        public string ProductKey { get; set; } = "";
        public string HaspId { get; set; } = "";

        public void Save()
        {
            try
            {
                Directory.CreateDirectory(SettingsDir);
                // Every public property is serialized, so a property added to this class also
                // appears in the file.
                var json = JsonConvert.SerializeObject(this, Formatting.Indented);
                File.WriteAllText(SettingsFilePath, json);
            }
            catch (Exception ex)
            {
                // The error is swallowed, so a caller cannot tell that the file was not written.
                Logger.Error(ex, "Failed to save settings.");
            }
        }

        public static AppSettings Load()
        {
            try
            {
                if (File.Exists(SettingsFilePath))
                {
                    var json = File.ReadAllText(SettingsFilePath);
                    // A file holding the JSON literal null deserializes to null, hence the
                    // fallback. Properties missing from the JSON keep their empty-string defaults.
                    return JsonConvert.DeserializeObject<AppSettings>(json) ?? new AppSettings();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failed to load settings, using defaults.");
            }

            // Reached both when no file exists and when reading or parsing failed.
            return new AppSettings();
        }

        public static bool Exists()
        {
            return File.Exists(SettingsFilePath);
        }

        /// <summary>
        /// One-time migration: read %LocalAppData%\IdaIceLicenseConnector\*\user.config
        /// and import ProductKey and HaspId into new settings.
        /// </summary>
        public static AppSettings MigrateFromUserConfig()
        {
            var settings = new AppSettings();

            try
            {
                var baseDir = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "IdaIceLicenseConnector");

                if (!Directory.Exists(baseDir))
                    return settings;

                // Search for any user.config files
                var configFiles = Directory.GetFiles(baseDir, "user.config", SearchOption.AllDirectories)
                    .OrderByDescending(f => File.GetLastWriteTime(f))
                    .ToList();

                if (configFiles.Count == 0)
                    return settings;

                Logger.Info($"Found {configFiles.Count} old user.config file(s) to migrate from.");

                foreach (var configFile in configFiles)
                {
                    try
                    {
                        var xml = XDocument.Parse(File.ReadAllText(configFile));
                        var settingElements = xml.Descendants("setting");
                        foreach (var se in settingElements)
                        {
                            var name = se.Attribute("name")?.Value;
                            var value = se.Element("value")?.Value;
                            // Empty values are skipped, so an older file can still supply that
                            // setting.
                            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(value))
                                continue;

                            switch (name)
                            {
                                case "ProductKey":
                                    // Inside the switch, continue moves to the next setting
                                    // element, which here has the same effect as break.
                                    if (!string.IsNullOrEmpty(settings.ProductKey))
                                        continue;
                                    settings.ProductKey = value;
                                    // Only up to the first four characters are logged. Math.Min
                                    // keeps Substring from throwing on keys shorter than four.
                                    Logger.Info($"Migrated ProductKey: {value.Substring(0, Math.Min(4, value.Length))}...");
                                    break;
                                case "HaspId":
                                    if (!string.IsNullOrEmpty(settings.HaspId))
                                        continue;
                                    settings.HaspId = value;
                                    Logger.Info($"Migrated HaspId: {value}");
                                    break;
                            }
                        }

                        // If we got both values, stop searching
                        if (!string.IsNullOrEmpty(settings.ProductKey) && !string.IsNullOrEmpty(settings.HaspId))
                            break;
                    }
                    catch (Exception ex)
                    {
                        // A bad file is only logged, and the loop goes on to the next, older one.
                        Logger.Warn(ex, $"Failed to parse config file: {configFile}");
                    }
                }

                // Nothing is saved when neither value was found, so no settings.json is created in
                // that case.
                if (!string.IsNullOrEmpty(settings.ProductKey) || !string.IsNullOrEmpty(settings.HaspId))
                {
                    settings.Save();
                    Logger.Info("Settings migration completed successfully.");
                }
                else
                {
                    Logger.Info("No settings found to migrate.");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failed to migrate settings from user.config.");
            }

            // May be partly filled or empty after an error, and it is returned even if Save
            // failed.
            return settings;
        }
    }
}
