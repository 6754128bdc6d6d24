/*
 * Covers round-trip and equality checks for the channel list, the serial-number tracking record
 * and the list record, plus the display texts of ListTypes. After each round trip, the copy is
 * edited to show which fields Equals compares and which it ignores.
 */
using System;
using Xunit;

namespace EncoreLite.DataContainers.Tests
{
    public class OtherRecordTests
    {
        [Fact]
        public void ChannelListSurvivesRoundTrip()
        {
            var channels = new ChannelListData();
            channels.Channels.Add(Guid.NewGuid(), 7);

            var back = Formatter.RoundTrip(channels);

            Assert.True(back.Equals(channels));
            // The loop reaches the single random key without naming it. It replaces the stored 7
            // with 8, so equality must fail on the dictionary value alone.
            foreach (var key in channels.Channels.Keys)
            {
                back.Channels[key] = 8;
            }

            Assert.False(back.Equals(channels));
        }

        [Fact]
        public void SerialNumberTrackingSurvivesRoundTripAndIgnoresTheDate()
        {
            var tracking = new DeviceSerialNumberUsageTrackingData { PatientGUID = Guid.NewGuid(), SerialNumber = "SN-1", IssuedDate = new DateTime(2026, 1, 1) };

            var back = Formatter.RoundTrip(tracking);

            Assert.True(back.Equals(tracking));
            Assert.Equal(tracking.IssuedDate, back.IssuedDate);
            // Moving IssuedDate by a day keeps equality, so the date survives the round trip but
            // is left out of Equals. SerialNumber, by contrast, compares case sensitively.
            back.IssuedDate = back.IssuedDate.AddDays(1);
            Assert.True(back.Equals(tracking));
            back.SerialNumber = "sn-1";
            Assert.False(back.Equals(tracking));
        }

        [Fact]
        public void ListDataSurvivesRoundTrip()
        {
            var list = new ListData
            {
                Name = "Ada Lovelace", PatientID = "P-9", Address1 = "1 Square", HomePhone = "111",
                CellPhone = "333", EMail = "ada@example.org", GUID = Guid.NewGuid(),
            };

            var back = Formatter.RoundTrip(list);

            Assert.True(back.Equals(list));
            Assert.Equal("333", back.CellPhone);
            // An upper-case Name still matches, so Name compares without regard to case, while the
            // GUID change below must break equality.
            back.Name = "ADA LOVELACE";
            Assert.True(back.Equals(list));
            back.GUID = Guid.NewGuid();
            Assert.False(back.Equals(list));
        }

        [Fact]
        public void ListTypesShowTheirResourceTexts()
        {
            // Each member must convert to a plural display text rather than its member name, so
            // these strings come from the converter attached to ListTypes.
            var converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(ListTypes));

            Assert.Equal("Accessories", converter.ConvertToString(ListTypes.Accessory));
            Assert.Equal("Devices", converter.ConvertToString(ListTypes.Device));
            Assert.Equal("Humidifiers", converter.ConvertToString(ListTypes.Humidifier));
            Assert.Equal("Masks", converter.ConvertToString(ListTypes.Mask));
            Assert.Equal("Physicians", converter.ConvertToString(ListTypes.Physician));
        }
    }
}
