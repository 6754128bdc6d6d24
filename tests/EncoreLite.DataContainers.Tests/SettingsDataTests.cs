/*
 * Tests SettingsData defaults, round trip, copy, and reads of schema 1 and 2 stored forms. Filled
 * sets non-default values for the scalars plus a nested address and one UISettings entry, so the
 * equality and copy tests can see a change in any of them. The stored-form tests show which fields
 * each minor supplies. They also show that out-of-range enum numbers leave the constructor
 * defaults in place, and that an unknown major is refused.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Encore.DataContainers;
using Xunit;

namespace EncoreLite.DataContainers.Tests
{
    public class SettingsDataTests
    {
        private static SettingsData Filled()
        {
            var settings = new SettingsData
            {
                Name = "Sleep Clinic", AlwaysPerformPostDownloadAction = true, VerifyPatientBeforeDownload = true,
                FirstRun = false, LSValue = 5, IncludeHistogram = 3, CultureName = "fr-FR",
                ShowDeviceSettingsOnTherpayReports = false,
            };
            settings.Address.City = "Leeds";
            settings.UISettings["width"] = 640;
            return settings;
        }

        [Fact]
        public void NewSettingsHoldTheDefaults()
        {
            var settings = new SettingsData();

            Assert.True(settings.FirstRun);
            Assert.Equal(UnitOfPressure.CmH2O, settings.UnitOfPressure);
            Assert.Equal(PostDownloadAction.GenerateReports, settings.PostDownloadAction);
            Assert.Equal(LeakDisplayed.FlowRateAt20CmH2O, settings.LeakDisplayed);
            Assert.Equal(88, settings.LSValue);
            Assert.Equal(0, settings.IncludeHistogram);
            // CultureName defaults to the UI culture of the thread that builds the record, so the
            // expected value is read from that same thread.
            Assert.Equal(Thread.CurrentThread.CurrentUICulture.Name, settings.CultureName);
            Assert.True(settings.ShowDeviceSettingsOnTherpayReports);
            Assert.Empty(settings.UISettings);
            Assert.NotNull(settings.Address);
        }

        [Fact]
        public void SettingsSurviveRoundTrip()
        {
            var settings = Filled();

            var back = Formatter.RoundTrip(settings);

            Assert.True(back.Equals(settings));
            Assert.Equal("Leeds", back.Address.City);
            Assert.Equal(640, back.UISettings["width"]);
            // UISettings values count in Equals: changing the width breaks equality, and restoring
            // it leaves the LSValue change as the only difference.
            back.UISettings["width"] = 800;
            Assert.False(back.Equals(settings));
            back.UISettings["width"] = 640;
            back.LSValue = 6;
            Assert.False(back.Equals(settings));
        }

        [Fact]
        public void SettingsCopyIsEqualButIndependent()
        {
            var settings = Filled();

            var copy = settings.Copy();
            Assert.True(copy.Equals(settings));

            // Changing the copy's address and adding a UISettings key leave the original
            // untouched, so Copy duplicates both the address and the dictionary.
            copy.Address.City = "York";
            copy.UISettings.Add("height", 480);
            Assert.Equal("Leeds", settings.Address.City);
            Assert.Single(settings.UISettings);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(3)]
        [InlineData(4)]
        public void SchemaOneSettingsReadTheFieldsOfTheirMinor(int minor)
        {
            var address = new AddressData { City = "Leeds" };

            var back = Formatter.Old<SettingsData>(
                "schemaVersionMajor", 1, "schemaVersionMinor", minor, "unitsOfPressure", 0,
                "alwaysPerformPostDownloadAction", true, "postDownloadAction", 0, "name", "Sleep Clinic",
                "verifyPatientBeforeDownload", true, "uiSettings", new Dictionary<string, object>(),
                "address", address, "firstRun", false, "leakDisplayed", 0, "lsValue", 5, "includeHistogram", 3);

            Assert.Equal("Sleep Clinic", back.Name);
            Assert.True(back.Address.Equals(address));
            // FirstRun is read from minor 1, so minor 0 keeps the default true. LSValue is read
            // from minor 3, defaulting to 88 before that, and IncludeHistogram from minor 4,
            // defaulting to 0. Minor 3, for example, gives FirstRun false, LSValue 5 and
            // IncludeHistogram 0.
            Assert.Equal(minor < 1, back.FirstRun);
            Assert.Equal(minor >= 3 ? 5 : 88, back.LSValue);
            Assert.Equal(minor >= 4 ? 3 : 0, back.IncludeHistogram);
        }

        [Fact]
        public void SchemaTwoSettingsKeepDefaultsForUndefinedNumbersAndMissingFields()
        {
            // The number 9 fits none of the pressure, post-download or leak enums, so each falls
            // back to its constructor default. The address is a blank instance, created by
            // reflection, of the type named EncoreLite.DataContainers.Address in the SettingsData
            // assembly.
            var back = Formatter.Old<SettingsData>(
                "schemaVersionMajor", 2, "schemaVersionMinor", 0, "unitsOfPressure", 9,
                "alwaysPerformPostDownloadAction", true, "postDownloadAction", 9, "name", "Sleep Clinic",
                "verifyPatientBeforeDownload", true, "uiSettings", new Dictionary<string, object>(),
                "address", Activator.CreateInstance(typeof(SettingsData).Assembly.GetType("EncoreLite.DataContainers.Address")), "firstRun", false, "leakDisplayed", 9,
                "lsValue", 5, "includeHistogram", 3, "cultureName", "fr-FR", "showDeviceSettingsOnTherapyReports", false);

            Assert.Equal(UnitOfPressure.CmH2O, back.UnitOfPressure);
            Assert.Equal(PostDownloadAction.GenerateReports, back.PostDownloadAction);
            Assert.Equal(LeakDisplayed.FlowRateAt20CmH2O, back.LeakDisplayed);
            Assert.Equal(5, back.LSValue);
            // The stored culture and therapy-reports values are not taken up by this read, so the
            // constructor defaults remain.
            Assert.Equal(Thread.CurrentThread.CurrentUICulture.Name, back.CultureName);
            Assert.True(back.ShowDeviceSettingsOnTherpayReports);
        }

        [Fact]
        public void UnknownSettingsMajorIsRefused()
        {
            Formatter.AssertRefused(() => Formatter.Old<SettingsData>("schemaVersionMajor", 3, "schemaVersionMinor", 0));
        }
    }
}
