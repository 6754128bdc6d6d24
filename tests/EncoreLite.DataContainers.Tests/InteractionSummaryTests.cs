/*
 * Tests the interaction summary records. Each summary type is stamped with the same common fields,
 * and all of them must come back property for property after one patient holding them goes through
 * a BinaryFormatter round trip. Hand-built older streams then check three things: stored enum
 * numbers with no member fall back to a default, an old device download summary gets an empty
 * firmware version, and an unknown major version is refused. These streams are OldBase plus
 * per-type keys, so the key names listed must match what each reader takes.
 */
using System;
using System.Collections.Generic;
using Encore.DataContainers;
using Encore.PatientDeviceMessage.Contract;
using Xunit;

namespace EncoreLite.DataContainers.Tests
{
    public class InteractionSummaryTests
    {
        /// <summary>
        /// A fixed time keeps every expected date identical between what is written and what is
        /// read.
        /// </summary>
        private static readonly DateTime When = new DateTime(2026, 3, 4, 5, 6, 7);

        /// <summary>
        /// Sets the fields every summary shares through the interface and returns the same object,
        /// so it can wrap an initializer inline. CreatedTime is an hour after InteractionDate, so a
        /// swap of the two would be caught.
        /// </summary>
        private static T Stamped<T>(T summary) where T : IInteractionSummary
        {
            summary.InteractionGuid = Guid.NewGuid();
            summary.InteractionDate = When;
            summary.CreatedTime = When.AddHours(1);
            summary.CreatedBy = "nurse";
            return summary;
        }

        [Fact]
        public void SummariesSurviveRoundTripInsideAPatient()
        {
            var summaries = new IInteractionSummary[]
            {
                Stamped(new AccessoryRxSummary { SerialNumber = "A-1", ModelGuid = Guid.NewGuid(), DateIssued = When, PrescribedBy = Guid.NewGuid() }),
                Stamped(new DeviceRxSummary
                {
                    Device = "CPAP", ModelNumber = "M-100", SerialNumber = "SN-1", IsValid = true, DateIssued = When,
                    PrescriptionType = PrescriptionTypes.Invalid, PrescribedBy = Guid.NewGuid(),
                }),
                Stamped(new HumidifierRxSummary { SerialNumber = "H-1", ModelGuid = Guid.NewGuid(), DateIssued = When, PrescribedBy = Guid.NewGuid() }),
                Stamped(new MaskRxSummary { LotNumber = "L-1", ModelGuid = Guid.NewGuid(), DateIssued = When, PrescribedBy = Guid.NewGuid() }),
                Stamped(new DeviceDownloadSummary
                {
                    RawTherapyStartDate = When.AddDays(-7), RawTherapyEndDate = When, ModelNumber = "M-100", SerialNumber = "SN-1",
                    HasOximetryData = true, HasWaveformData = true, FirmwareVersion = "1.2",
                }),
                Stamped(new PatientMessageSummary { IsMessagesClearedOnDevice = true }),
                Stamped(new PerformanceCheckCodeSummary()),
            };
            var patient = new PatientData();
            foreach (var summary in summaries)
            {
                // Keyed by each summary's own GUID, which Stamped made new for each, so Add never
                // meets a duplicate key.
                patient.Interactions.Add(summary.InteractionGuid, summary);
            }

            var back = Formatter.RoundTrip(patient);

            // The count is checked first, so a lost entry fails here rather than as a missing key
            // in the loop below.
            Assert.Equal(summaries.Length, back.Interactions.Count);
            foreach (var summary in summaries)
            {
                // AssertSameProperties first asserts that the runtime types match, so this also
                // checks that each summary comes back as its own subclass.
                Formatter.AssertSameProperties(summary, back.Interactions[summary.InteractionGuid]);
            }
        }

        /// <summary>
        /// The fields of a summary base stream, as the base reader takes them.
        /// </summary>
        private static List<object> OldBase(int interactionType)
        {
            // Major 1, minor 0 base fields. The interaction type number is passed in so a caller
            // can supply one that has no enum member.
            return new List<object>
            {
                "schemaVersionMajor", 1, "schemaVersionMinor", 0, "interactionType", interactionType,
                "interactionGuid", Guid.Empty, "interactionDate", When, "createdTime", When, "createdBy", "nurse",
            };
        }

        [Fact]
        public void UndefinedStoredNumbersFallBack()
        {
            // 99 has no member in InteractionTypes or MessageStatus, so they read back as
            // Undefined and Unknown, while the valid boolean still comes through.
            var message = OldBase(99);
            message.AddRange(new object[] { "deliveryStatus", 99, "isMessagesClearedOnDevice", true });
            var messageBack = Formatter.Old<PatientMessageSummary>(message.ToArray());
            Assert.Equal(InteractionTypes.Undefined, messageBack.InteractionType);
            Assert.Equal(MessageStatus.Unknown, messageBack.DeliveryStatus);
            Assert.True(messageBack.IsMessagesClearedOnDevice);

            // Here the interaction type is valid and kept as is, while prescriptionType 99 falls
            // back to Retail, the zero member of PrescriptionTypes.
            var device = OldBase((int)InteractionTypes.DeviceRx);
            device.AddRange(new object[]
            {
                "deviceRxSummaryMajorVersion", 1, "deviceRxSummaryMinorVersion", 0, "device", "CPAP", "modelNumber", "M-100",
                "serialNumber", "SN-1", "isValid", true, "dateIssued", When, "prescriptionType", 99, "prescribedBy", Guid.Empty,
            });
            var deviceBack = Formatter.Old<DeviceRxSummary>(device.ToArray());
            Assert.Equal(InteractionTypes.DeviceRx, deviceBack.InteractionType);
            Assert.Equal(PrescriptionTypes.Retail, deviceBack.PrescriptionType);
        }

        [Fact]
        public void DeviceDownloadSummaryOneZeroGetsAnEmptyFirmwareVersion()
        {
            // Version 1.0 of the download summary has no firmwareVersion key.
            var stream = OldBase((int)InteractionTypes.DeviceData);
            stream.AddRange(new object[]
            {
                "deviceDownloadSummaryMajorVersion", 1, "deviceDownloadSummaryMinorVersion", 0, "therapyStartDate", When,
                "therapyEndDate", When, "modelNumber", "M-100", "serialNumber", "SN-1", "hasWaveformData", true,
                "hasOximetryData", false,
            });

            var back = Formatter.Old<DeviceDownloadSummary>(stream.ToArray());

            Assert.Equal("SN-1", back.SerialNumber);
            // The missing firmware version reads as an empty string, not null.
            Assert.Equal(string.Empty, back.FirmwareVersion);
        }

        [Fact]
        public void UnknownSummaryMajorIsRefused()
        {
            // A summary base major of 2 must make reading throw SerializationException; the stream
            // holds nothing but the two version keys.
            Formatter.AssertRefused(() => Formatter.Old<PerformanceCheckCodeSummary>("schemaVersionMajor", 2, "schemaVersionMinor", 0));
        }
    }
}
