/*
 * Checks that the list-management records come back equal after a trip through the test Formatter
 * helper, and that their Equals compares the fields that matter. Each test builds a record,
 * round-trips it and asserts equality. It then changes one field on the copy to show that Equals
 * notices the change. One test reads an equipment record from stored name and value pairs to pin
 * what happens to an undefined type number.
 */
using System;
using Encore.DataContainers;
using Encore.PatientDeviceMessage.Contract;
using EncoreLite.DataContainers.ListManagement;
using Xunit;

namespace EncoreLite.DataContainers.Tests
{
    public class ListManagementTests
    {
        [Fact]
        public void EquipmentSurvivesRoundTrip()
        {
            // Equipment gets its type through the constructor; the accessory is built without one
            // and must still report EquipmentType.Accessory after reading back.
            var equipment = new EquipmentData(EquipmentType.Headgear) { Description = "Strap", SortOrder = 2, Active = false, EquipmentGuid = Guid.NewGuid() };
            var accessory = new AccessoryData { Description = "Filter", SortOrder = 1, EquipmentGuid = Guid.NewGuid() };

            var equipmentBack = Formatter.RoundTrip(equipment);
            var accessoryBack = Formatter.RoundTrip(accessory);

            Assert.True(equipmentBack.Equals(equipment));
            Assert.Equal(EquipmentType.Headgear, equipmentBack.Type);
            Assert.True(accessoryBack.Equals(accessory));
            Assert.Equal(EquipmentType.Accessory, accessoryBack.Type);
            // Changing only the description must break equality, so Description takes part in the
            // comparison.
            accessoryBack.Description = "Tube";
            Assert.False(accessoryBack.Equals(accessory));
        }

        [Fact]
        public void DeviceSurvivesRoundTripWithItsTypeDescription()
        {
            var device = new DeviceData { Description = "CPAP", EquipmentGuid = Guid.NewGuid(), DeviceCode = "D1", SupportedInCountry = true };

            var back = Formatter.RoundTrip(device);

            Assert.True(back.Equals(device));
            Assert.True(back.SupportedInCountry);
            // TypeDescription is never set before the round trip, so the text "Device" comes from
            // the record itself.
            Assert.Equal("Device", back.TypeDescription);
            // Only the letter case of DeviceCode changes, so device codes compare case
            // sensitively.
            back.DeviceCode = "d1";
            Assert.False(back.Equals(device));
        }

        [Fact]
        public void UndefinedStoredEquipmentTypeBecomesHeadgear()
        {
            // Type 99 is outside EquipmentType, and the read must fall back to Headgear rather
            // than keep the raw number.
            var back = Formatter.Old<EquipmentData>(
                "schemaVersionMajor", 1, "schemaVersionMinor", 0, "description", "Strap", "sortOrder", 0,
                "active", true, "equipmentGuid", Guid.Empty, "type", 99);

            Assert.Equal(EquipmentType.Headgear, back.Type);
        }

        [Fact]
        public void MasterDeviceSurvivesRoundTrip()
        {
            var master = new MasterDeviceData { DeviceCode = "D1", DeviceType = "CPAP" };
            master.CountryData.Add(new DeviceCountryData { CountryCode = "US", Supported = true });
            master.CountryData.Add(new DeviceCountryData { CountryCode = "GB" });
            master.SupportedModes.Add("Auto");
            master.SupportedTransportTypes.Add("SD");

            var back = Formatter.RoundTrip(master);

            Assert.True(back.Equals(master));
            Assert.True(back.CountryData[0].Equals(master.CountryData[0]));
            back.CountryData[1].Supported = true;
            Assert.False(back.Equals(master));
        }

        [Fact]
        public void PatientMessageSurvivesRoundTrip()
        {
            var message = new PatientMessageData();
            message.CountryData.Add(new MessageCountryData { CountryCode = "US", Supported = true });

            var back = Formatter.RoundTrip(message);

            Assert.True(back.Equals(message));
            Assert.IsType<Message>(back.message);
            // The country code differs from the stored one only in case and still matches, so
            // country codes compare without regard to case while Supported still counts.
            Assert.True(back.CountryData[0].Equals(new MessageCountryData { CountryCode = "us", Supported = true }));
            Assert.False(new PatientMessageData { message = null }.Equals(new PatientMessageData()));
            back.CountryData[0].Supported = false;
            Assert.False(back.Equals(message));
        }
    }
}
