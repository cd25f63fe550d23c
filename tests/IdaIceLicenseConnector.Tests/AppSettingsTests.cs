/*
 * Checks how AppSettings stores, loads and migrates the product key and HASP ID. It covers a
 * save-then-load round trip, malformed or null JSON, and migration from older user.config files.
 * Each test runs through Ui.Run, which deletes the settings folder first. So Exists starts out
 * false, and migration sees only the user.config files the test itself writes.
 */
using System;
using System.IO;
using Xunit;

namespace IdaIceLicenseConnector.Tests
{
    public class AppSettingsTests
    {
        /// <summary>
        /// The file the malformed-input test writes over, taken as the JSON file AppSettings keeps
        /// in Ui.SettingsDir.
        /// </summary>
        private static string SettingsFile => Path.Combine(Ui.SettingsDir, "settings.json");

        [Fact]
        public void SaveThenLoadKeepsBothValues()
        {
            Ui.Run(() =>
            {
                new AppSettings { ProductKey = "PK-1", HaspId = "42" }.Save();

                AppSettings loaded = AppSettings.Load();

                Assert.True(AppSettings.Exists());
                Assert.Equal(("PK-1", "42"), (loaded.ProductKey, loaded.HaspId));
            });
        }

        /// <summary>
        /// One case is a truncated object, which cannot parse, and the other is the literal null,
        /// which parses to no object. Both must load as empty strings, not as null values or an
        /// exception.
        /// </summary>
        [Theory]
        [InlineData("{ \"ProductKey\": ")]
        [InlineData("null")]
        public void LoadOfMalformedOrNullFileGivesEmptyValues(string content)
        {
            Ui.Run(() =>
            {
                // Ui.Run has just deleted this folder, so it has to exist again before the file
                // can be written.
                Directory.CreateDirectory(Ui.SettingsDir);
                File.WriteAllText(SettingsFile, content);

                AppSettings loaded = AppSettings.Load();

                Assert.Equal(("", ""), (loaded.ProductKey, loaded.HaspId));
            });
        }

        [Fact]
        public void MigrationTakesEachValueFromTheNewestFileThatHasItAndSkipsBrokenFiles()
        {
            Ui.Run(() =>
            {
                // Three files are dated two days ago, one day ago and now. The newest is broken
                // and is skipped, the middle one gives PK-NEW, and only the oldest has a HaspId,
                // so the result is (PK-NEW, 111).
                WriteUserConfig("old", DateTime.Now.AddDays(-2), Setting("ProductKey", "PK-OLD") + Setting("HaspId", "111"));
                WriteUserConfig("new", DateTime.Now.AddDays(-1), Setting("ProductKey", "PK-NEW"));
                WriteUserConfig("broken", DateTime.Now, "<setting name=\"HaspId\"><value>999</value>");

                AppSettings migrated = AppSettings.MigrateFromUserConfig();

                Assert.Equal(("PK-NEW", "111"), (migrated.ProductKey, migrated.HaspId));
                // Migration also saves what it found, so a later Load gives the same pair back.
                Assert.True(AppSettings.Exists());
                AppSettings stored = AppSettings.Load();
                Assert.Equal(("PK-NEW", "111"), (stored.ProductKey, stored.HaspId));
            });
        }

        [Fact]
        public void MigrationWithoutValuesSavesNothing()
        {
            Ui.Run(() =>
            {
                // An empty ProductKey and an unrelated setting count as no values, so nothing is
                // written and Exists stays false.
                WriteUserConfig("empty", DateTime.Now, Setting("ProductKey", "") + Setting("Other", "x"));

                AppSettings migrated = AppSettings.MigrateFromUserConfig();

                Assert.Equal(("", ""), (migrated.ProductKey, migrated.HaspId));
                Assert.False(AppSettings.Exists());
            });
        }

        private static string Setting(string name, string value)
        {
            return $"<setting name=\"{name}\" serializeAs=\"String\"><value>{value}</value></setting>";
        }

        private static void WriteUserConfig(string folder, DateTime written, string settings)
        {
            // Builds the per-user config layout of an executable folder holding a version folder
            // with user.config; the suffix only keeps the three folders apart.
            string dir = Path.Combine(Ui.SettingsDir, "IdaIceLicenseConnector.exe_Url_" + folder, "1.0.0.0");
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "user.config");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><userSettings>"
                + "<IdaIceLicenseConnector.Properties.Settings>" + settings
                + "</IdaIceLicenseConnector.Properties.Settings></userSettings></configuration>");
            // The write time is set after writing because writing would stamp the current time,
            // and migration picks values by this time.
            File.SetLastWriteTime(file, written);
        }
    }
}
