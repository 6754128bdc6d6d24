/*
 * Tests the full interaction records behind the summaries. Each record type is stamped with the
 * same base fields, sent through a BinaryFormatter round trip, compared with its own Equals and
 * turned into its summary, and AssertSummaryOf checks the summary's shared fields against the
 * record. Equality tests change one field at a time on a read-back copy to show that each field
 * takes part. The rest builds older base streams by hand: base majors 1 to 4 still read, major 5
 * is refused, and the obsolete DownloadSummary reads old base versions and still yields a device
 * download summary.
 */
using System;
using System.Collections.Generic;
using Encore.DataContainers;
using Encore.PatientDeviceMessage.Contract;
using EncoreLite.DataContainers.Prescription;
using Xunit;

namespace EncoreLite.DataContainers.Tests
{
    public class InteractionTests
    {
        /// <summary>
        /// A fixed time makes every expected date exact across a round trip.
        /// </summary>
        private static readonly DateTime When = new DateTime(2026, 3, 4, 5, 6, 7);

        /// <summary>
        /// Fills every base field with a distinct value, with created and updated times one and two
        /// hours after the interaction time, so a field read into the wrong slot shows up as a
        /// mismatch.
        /// </summary>
        private static T Stamped<T>(T interaction) where T : InteractionBaseDT
        {
            interaction.InteractionGUID = Guid.NewGuid();
            interaction.InteractionTime = When;
            interaction.EntityId = "facility";
            interaction.CreatedTime = When.AddHours(1);
            interaction.CreatedBy = "nurse";
            interaction.UpdatedTime = When.AddHours(2);
            interaction.UpdatedBy = "doctor";
            return interaction;
        }

        /// <summary>
        /// Checks the type and the three shared identity and time fields; CreatedBy is asserted
        /// separately by the tests that need it.
        /// </summary>
        private static void AssertSummaryOf(InteractionBaseDT interaction, IInteractionSummary summary, InteractionTypes type)
        {
            Assert.Equal(type, summary.InteractionType);
            Assert.Equal(interaction.InteractionGUID, summary.InteractionGuid);
            Assert.Equal(interaction.InteractionTime, summary.InteractionDate);
            Assert.Equal(interaction.CreatedTime, summary.CreatedTime);
        }

        [Fact]
        public void DownloadInteractionSurvivesRoundTripAndSummarizes()
        {
            var download = Stamped(new DownloadInteractionData
            {
                RawTherapyStartDate = When.AddDays(-30), RawTherapyEndDate = When, ModelNumber = "M-100",
                SerialNumber = "SN-1", HasOximetryData = true, HasWaveFormData = true, FirmwareVersion = "1.2",
            });

            var back = Formatter.RoundTrip(download);
            // EntityId and UpdatedBy are also asserted directly, so their survival does not depend
            // on what Equals compares.
            Assert.True(back.Equals(download));
            Assert.Equal("facility", back.EntityId);
            Assert.Equal("doctor", back.UpdatedBy);

            // A DownloadInteractionData summarizes as DeviceData, not Download; Download is the
            // stored type of the legacy DownloadSummary streams further down.
            var summary = (DeviceDownloadSummary)back.AsInteractionSummary;
            AssertSummaryOf(download, summary, InteractionTypes.DeviceData);
            Assert.Equal("nurse", summary.CreatedBy);
            Assert.Equal(download.RawTherapyStartDate, summary.RawTherapyStartDate);
            Assert.Equal(download.RawTherapyEndDate, summary.RawTherapyEndDate);
            Assert.Equal("M-100", summary.ModelNumber);
            Assert.Equal("SN-1", summary.SerialNumber);
            // The record spells the flag HasWaveFormData and the summary HasWaveformData; both
            // flags were set true, so one AND covers them.
            Assert.True(summary.HasOximetryData && summary.HasWaveformData);
            Assert.Equal("1.2", summary.FirmwareVersion);
        }

        [Fact]
        public void PatientMessageInteractionSurvivesRoundTripAndSummarizes()
        {
            var message = Stamped(new PatientMessageInteractionData
            {
                ClearFactoryMessages = true, DeliveryStateTime = When, IsMessagesClearedOnDevice = true,
            });
            // Messages is added to without being assigned, so the record must create the list
            // itself.
            message.Messages.Add(new Message());

            var back = Formatter.RoundTrip(message);
            Assert.True(back.Equals(message));
            // Message equality holds for any two messages, so Single is what checks that exactly
            // one message came back.
            Assert.Single(back.Messages);

            var summary = (PatientMessageSummary)back.AsInteractionSummary;
            AssertSummaryOf(message, summary, InteractionTypes.PatientMessage);
            Assert.Equal("nurse", summary.CreatedBy);
            // MessageStatus has the single member Unknown, so that is the only delivery status the
            // summary can show here.
            Assert.Equal(MessageStatus.Unknown, summary.DeliveryStatus);
            Assert.True(summary.IsMessagesClearedOnDevice);
        }

        [Fact]
        public void PatientMessageInteractionsTellEqualFromUnequal()
        {
            var message = Stamped(new PatientMessageInteractionData { DeliveryStateTime = When });
            // The round-tripped copy starts equal, and each change below is undone before the
            // next, so every assertion isolates one field.
            var other = Formatter.RoundTrip(message);

            // Equals(null) must return false rather than throw.
            Assert.False(message.Equals(null));
            other.ClearFactoryMessages = true;
            Assert.False(other.Equals(message));
            other.ClearFactoryMessages = false;
            // Any two messages are equal, so only the extra count breaks equality here.
            other.Messages.Add(new Message());
            Assert.False(other.Equals(message));
            other.Messages.Clear();
            // EntityId is a base field, so this shows that the base comparison is part of the
            // record's Equals.
            other.EntityId = "elsewhere";
            Assert.False(other.Equals(message));
        }

        [Fact]
        public void PerformanceCheckCodeSurvivesRoundTripAndSummarizes()
        {
            // The string and number properties get distinct values so a swap between them would
            // fail equality; RawCode1 is added to, not assigned, so the record creates it as a
            // list.
            var code = Stamped(new PerformanceCheckCodeData
            {
                CreatedDate = When, Obfuscated0 = "A1", Obfuscated4 = "Z9", CodeNumber2 = 3, Sequence3 = 4,
            });
            code.RawCode1.AddRange(new byte[] { 1, 2, 3 });

            var back = Formatter.RoundTrip(code);
            Assert.True(back.Equals(code));
            // The bytes must come back in the same order.
            Assert.Equal(new byte[] { 1, 2, 3 }, back.RawCode1);

            // A performance check code summarizes as DevicePerformanceCheck.
            AssertSummaryOf(code, (PerformanceCheckCodeSummary)back.AsInteractionSummary, InteractionTypes.DevicePerformanceCheck);
        }

        [Fact]
        public void PerformanceCheckCodesTellEqualFromUnequal()
        {
            var code = Stamped(new PerformanceCheckCodeData { Obfuscated0 = "A1" });
            // RawCode0 gets one byte so the copy can change it in place.
            code.RawCode0.Add(7);
            var other = Formatter.RoundTrip(code);

            Assert.False(code.Equals(null));
            // Changing one byte inside the list must break equality, so the byte lists are
            // compared by content, not by reference.
            other.RawCode0[0] = 8;
            Assert.False(other.Equals(code));
            other.RawCode0[0] = 7;
            // Sequence4 was left at its default of 0, so 1 is a change and setting 0 restores
            // equality.
            other.Sequence4 = 1;
            Assert.False(other.Equals(code));
            other.Sequence4 = 0;
            other.Obfuscated0 = "B2";
            Assert.False(other.Equals(code));
            other.Obfuscated0 = "A1";
            // The base CreatedBy also takes part in equality.
            other.CreatedBy = "someone else";
            Assert.False(other.Equals(code));
        }

        [Fact]
        public void AccessoryPrescriptionSurvivesRoundTripAndSummarizes()
        {
            var prescription = Stamped(new AccessoryPrescriptionData
            {
                AccessoryModelGuid = Guid.NewGuid(), Comments = "spare", SerialNumber = "A-1",
                PrescribedBy = Guid.NewGuid(), DateIssued = When,
            });

            var back = Formatter.RoundTrip(prescription);
            Assert.True(back.Equals(prescription));

            var summary = (AccessoryRxSummary)back.AsInteractionSummary;
            // The summary reports AccessoryRx, while the old record streams below store
            // AccessoryPrescription as the record's own type.
            AssertSummaryOf(prescription, summary, InteractionTypes.AccessoryRx);
            Assert.Equal("nurse", summary.CreatedBy);
            // The record's AccessoryModelGuid becomes the summary's ModelGuid.
            Assert.Equal(prescription.AccessoryModelGuid, summary.ModelGuid);
            Assert.Equal(prescription.PrescribedBy, summary.PrescribedBy);
            Assert.Equal("A-1", summary.SerialNumber);
            Assert.Equal(When, summary.DateIssued);
        }

        [Fact]
        public void DevicePrescriptionSurvivesRoundTripAndSummarizes()
        {
            var prescription = Stamped(new DevicePrescriptionData
            {
                Device = "CPAP", ModelNumber = "M-100", SerialNumber = "SN-1", PrescriptionType = PrescriptionTypes.Invalid,
                IsValid = true, DateIssued = When, PrescribedBy = Guid.NewGuid(), Checksum = 1234,
            });
            // DeviceSettings is a list of dictionaries keyed by setting name; each setting carries
            // its name, value type and current value.
            prescription.DeviceSettings.Add(new Dictionary<string, DevicePrescriptionSetting>
            {
                { "pressure", new DevicePrescriptionSetting("pressure", typeof(double), 10.5) },
            });

            var back = Formatter.RoundTrip(prescription);
            Assert.True(back.Equals(prescription));
            // The setting's value type survives the round trip as a Type.
            Assert.Equal(typeof(double), back.DeviceSettings[0]["pressure"].ValueType);
            // The extra key is added to the copy, and equality is checked from the original's
            // side, so both directions of Equals are exercised.
            back.DeviceSettings[0]["ramp"] = new DevicePrescriptionSetting("ramp", typeof(int), 5);
            Assert.False(prescription.Equals(back));
            back.DeviceSettings[0].Remove("ramp");
            // With the extra key gone, a changed current value alone must break equality, so
            // settings are compared by value and not just by key.
            back.DeviceSettings[0]["pressure"].CurrentValue = 11.0;
            Assert.False(back.Equals(prescription));

            var summary = (DeviceRxSummary)back.AsInteractionSummary;
            AssertSummaryOf(prescription, summary, InteractionTypes.DeviceRx);
            Assert.Equal("nurse", summary.CreatedBy);
            Assert.Equal("CPAP", summary.Device);
            Assert.Equal("M-100", summary.ModelNumber);
            Assert.Equal("SN-1", summary.SerialNumber);
            // PrescriptionType Invalid is carried over as is, and IsValid stays true; the two are
            // not tied to each other.
            Assert.Equal(PrescriptionTypes.Invalid, summary.PrescriptionType);
            Assert.True(summary.IsValid);
            Assert.Equal(When, summary.DateIssued);
            Assert.Equal(prescription.PrescribedBy, summary.PrescribedBy);
        }

        [Fact]
        public void HumidifierPrescriptionSurvivesRoundTripAndSummarizes()
        {
            var prescription = Stamped(new HumidifierPrescriptionData
            {
                HumidifierModelGuid = Guid.NewGuid(), Comments = "heated", SerialNumber = "H-1",
                PrescribedBy = Guid.NewGuid(), DateIssued = When,
            });

            var back = Formatter.RoundTrip(prescription);
            Assert.True(back.Equals(prescription));

            var summary = (HumidifierRxSummary)back.AsInteractionSummary;
            AssertSummaryOf(prescription, summary, InteractionTypes.HumidifierRx);
            Assert.Equal("nurse", summary.CreatedBy);
            // The record's HumidifierModelGuid becomes the summary's ModelGuid.
            Assert.Equal(prescription.HumidifierModelGuid, summary.ModelGuid);
            Assert.Equal(prescription.PrescribedBy, summary.PrescribedBy);
            Assert.Equal("H-1", summary.SerialNumber);
            Assert.Equal(When, summary.DateIssued);
        }

        [Fact]
        public void MaskPrescriptionSurvivesRoundTripAndSummarizes()
        {
            var prescription = Stamped(new MaskPrescriptionData
            {
                MaskModelGuid = Guid.NewGuid(), Comments = "medium", LotNumber = "L-1",
                PrescribedBy = Guid.NewGuid(), DateIssued = When,
            });

            var back = Formatter.RoundTrip(prescription);
            Assert.True(back.Equals(prescription));

            var summary = (MaskRxSummary)back.AsInteractionSummary;
            AssertSummaryOf(prescription, summary, InteractionTypes.MaskRx);
            Assert.Equal("nurse", summary.CreatedBy);
            // A mask carries a lot number where the other items carry a serial number;
            // MaskModelGuid becomes ModelGuid.
            Assert.Equal(prescription.MaskModelGuid, summary.ModelGuid);
            Assert.Equal(prescription.PrescribedBy, summary.PrescribedBy);
            Assert.Equal("L-1", summary.LotNumber);
            Assert.Equal(When, summary.DateIssued);
        }

        /// <summary>
        /// The fields of an interaction base stream of the given version, as the readers take them.
        /// </summary>
        private static List<object> OldBase(int major, int minor, int interactionType)
        {
            // The base stream holds lastUpdate, which the readers take as UpdatedTime, and has no
            // createdTime or updatedBy keys. Each test appends its derived record's keys after
            // these.
            return new List<object>
            {
                "schemaVersionMajor", major, "schemaVersionMinor", minor, "interactionType", interactionType,
                "interactionGUID", Guid.Empty, "interactionTime", When, "entityId", "facility",
                "createdBy", "nurse", "lastUpdate", When.AddHours(2),
            };
        }

        /// <summary>
        /// Majors 1 to 3 store a valid AccessoryPrescription type. The major 4 row stores 99, which
        /// must fall back to Undefined.
        /// </summary>
        [Theory]
        [InlineData(1, (int)InteractionTypes.AccessoryPrescription, InteractionTypes.AccessoryPrescription)]
        [InlineData(2, (int)InteractionTypes.AccessoryPrescription, InteractionTypes.AccessoryPrescription)]
        [InlineData(3, (int)InteractionTypes.AccessoryPrescription, InteractionTypes.AccessoryPrescription)]
        [InlineData(4, 99, InteractionTypes.Undefined)]
        public void OlderInteractionBaseVersionsStillRead(int major, int interactionType, InteractionTypes expected)
        {
            var stream = OldBase(major, 0, interactionType);
            // The accessory record's own version keys and fields follow the base. No dateIssued
            // key is given, and none of the assertions reads it.
            stream.AddRange(new object[]
            {
                "accessoryPrescriptionDataSchemaVersionMajor", 1, "accessoryPrescriptionDataSchemaVersionMinor", 0,
                "accessoryModelGuid", Guid.Empty, "comments", "spare", "serialNumber", "A-1", "prescribedBy", Guid.Empty,
            });

            var back = Formatter.Old<AccessoryPrescriptionData>(stream.ToArray());

            Assert.Equal(expected, back.InteractionType);
            Assert.Equal("facility", back.EntityId);
            Assert.Equal("nurse", back.CreatedBy);
            // The stream's lastUpdate lands in UpdatedTime.
            Assert.Equal(When.AddHours(2), back.UpdatedTime);
            Assert.Equal("A-1", back.SerialNumber);
        }

        [Fact]
        public void UnknownInteractionBaseMajorIsRefused()
        {
            // Base major 5 is one above the highest major the rows above read, and must throw
            // SerializationException.
            Formatter.AssertRefused(() => Formatter.Old<DownloadInteractionData>(OldBase(5, 0, 0).ToArray()));
        }

#pragma warning disable 618
        /// <summary>
        /// DownloadSummary is marked obsolete, so warning 618 is off around these tests. The flags
        /// are stored as integers: base 1.0 and 3.0 read both flags as false, and 3.1 reads them as
        /// true.
        /// </summary>
        [Theory]
        [InlineData(1, 0, false)]
        [InlineData(3, 0, false)]
        [InlineData(3, 1, true)]
        public void LegacyDownloadSummaryReadsOldBaseVersions(int major, int minor, bool flags)
        {
            var stream = OldBase(major, minor, (int)InteractionTypes.Download);
            stream.AddRange(new object[]
            {
                "therapyStartDate", When.AddDays(-7), "therapyEndDate", When, "hasOximetryData", 1, "hasWaveformData", 2,
            });

            var back = Formatter.Old<DownloadSummary>(stream.ToArray());

            Assert.Equal(When.AddDays(-7), back.TherapyStartDate);
            Assert.Equal(flags, back.HasOximetryData);
            Assert.Equal(flags, back.HasWaveFormData);
            // The legacy record still summarizes as a DeviceDownloadSummary; it has no serial
            // number, so the summary gets an empty string.
            var summary = (DeviceDownloadSummary)back.AsInteractionSummary;
            Assert.Equal(When, summary.RawTherapyEndDate);
            // The summary's two flags are checked together with one AND: for true both must be
            // true, for false at least one must be false.
            Assert.Equal(flags, summary.HasOximetryData && summary.HasWaveformData);
            Assert.Equal(string.Empty, summary.SerialNumber);
            Assert.Equal("nurse", summary.CreatedBy);
        }

        [Fact]
        public void LegacyDownloadSummaryReadsBaseVersionFour()
        {
            // A legacy record written now round-trips and summarizes as DeviceData, like the newer
            // download record, even though old streams store it as Download.
            var download = Stamped(new DownloadSummary { TherapyStartDate = When.AddDays(-7), TherapyEndDate = When, HasWaveFormData = true });

            var back = Formatter.RoundTrip(download);

            Assert.True(back.Equals(download));
            AssertSummaryOf(download, (DeviceDownloadSummary)back.AsInteractionSummary, InteractionTypes.DeviceData);
        }
#pragma warning restore 618
    }
}
