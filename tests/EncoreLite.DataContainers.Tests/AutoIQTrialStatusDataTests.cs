/*
 * Tests AutoIQTrialStatusData against a device status. The record is built from a
 * DeviceStatusDataContainer and converted back, survives a BinaryFormatter round trip with its
 * nulls, reads streams written under older minor schema versions, and refuses newer ones. The
 * stored keys use auto-check names where the device status uses CPAP-check names, so these tests
 * also pin that mapping.
 */
using Encore.DataContainers;
using Xunit;

namespace EncoreLite.DataContainers.Tests
{
    public class AutoIQTrialStatusDataTests
    {
        private static DeviceStatusDataContainer Status()
        {
            // The mix of null, true, false and zero values lets the assertions tell a dropped or
            // defaulted value apart from a copied one.
            return new DeviceStatusDataContainer
            {
                DeviceSerialNumber = "SN-1", UnitModelNumber = "M-100", DeviceFirmwareVersion = "1.2",
                TotalAutoIQTrialDays = 30, AutoTrialRxDaysIssued = null, AutoTrialRxDaysUsed = 0,
                MinimumTherapyHoursAchieved = true, ContinuousTherapyHoursAchieved = false, IsInCPAPCheckMode = true,
                IsInAutoTrialMode = null, BiLevelTrialCapable = false, AutoBiLevelTrialCapable = true,
                CPAPCheckCapable = null, AutoTrialCapable = true, GPAPCapable = false,
            };
        }

        [Fact]
        public void DeviceStatusConvertsBothWays()
        {
            var status = Status();

            var trial = new AutoIQTrialStatusData(status);

            // The status has IsInCPAPCheckMode true and CPAPCheckCapable null, so these two lines
            // check that the rename to the auto-check names carries both a value and a null.
            Assert.True(trial.IsInAutoCheckMode);
            Assert.Null(trial.AutoCheckCapable);
            // Comparing every public property of the converted-back status shows that no field is
            // lost in either direction.
            Formatter.AssertSameProperties(status, trial.AsDeviceStatus);
        }

        [Fact]
        public void TrialStatusSurvivesRoundTripWithItsNulls()
        {
            var trial = new AutoIQTrialStatusData(Status());

            // Equals is checked, and the nulls are compared through AsDeviceStatus as well.
            var back = Formatter.RoundTrip(trial);

            Assert.True(back.Equals(trial));
            Formatter.AssertSameProperties(trial.AsDeviceStatus, back.AsDeviceStatus);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void OlderMinorsReadTheirPlainValues(int minor)
        {
            // Minor 0 and minor 1 streams carry the same keys, gpapCapable included, and every
            // flag is true.
            var back = Formatter.Old<AutoIQTrialStatusData>(
                "schemaVersionMajor", 1, "schemaVersionMinor", minor, "deviceSerialNumber", "SN-1", "unitModelNumber", "M-100",
                "deviceFirmwareVersion", "1.2", "totalAutoIQTrialDays", 30, "autoTrialRxDaysIssued", 14, "autoTrialRxDaysUsed", 3,
                "minimumTherapyHoursAchieved", true, "continuousTherapyHoursAchieved", true, "isInAutoCheckMode", true,
                "isInAutoTrialMode", true, "biLevelTrialCapable", true, "autoBiLevelTrialCapable", true,
                "autoCheckCapable", true, "autoTrialCapable", true, "gpapCapable", true);

            Assert.Equal("SN-1", back.DeviceSerialNumber);
            Assert.Equal(14, back.AutoTrialRxDaysIssued);
            Assert.True(back.IsInAutoCheckMode);
            Assert.True(back.AutoTrialCapable);
            // GPAPCapable is expected only from minor 1; at minor 0 it reads as null even though
            // the stream holds true.
            Assert.Equal(minor == 1 ? true : (bool?)null, back.GPAPCapable);
        }

        [Theory]
        [InlineData(1, 3)]
        [InlineData(2, 0)]
        public void NewerVersionsAreRefused(int major, int minor)
        {
            // Both a higher minor under major 1 and a higher major must make reading throw
            // SerializationException.
            Formatter.AssertRefused(() => Formatter.Old<AutoIQTrialStatusData>("schemaVersionMajor", major, "schemaVersionMinor", minor));
        }
    }
}
