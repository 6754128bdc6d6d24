/*
 * Tests the patient record, its demographics and the conversion of demographics to and from the
 * core type, which is reached through the Core alias. Round trips check that the nested address
 * and interaction data come back equal. Older stored forms are read from name and value pairs to
 * show which fields each schema version supplies and which defaults fill the rest. An unknown
 * major version must be refused. The copy test shows that Copy duplicates the nested address
 * rather than sharing it.
 */
using System;
using Xunit;
using Core = Encore.DataContainers;

namespace EncoreLite.DataContainers.Tests
{
    public class PatientRecordTests
    {
        [Fact]
        public void FilledPatientSurvivesRoundTrip()
        {
            var patient = new PatientData { Guid = Guid.NewGuid(), CreatedBy = "nurse", DateRangeFiltered = true };
            patient.Demographics.FirstName = "Ada";
            patient.Demographics.Address.City = "London";
            var summary = new DeviceDownloadSummary { InteractionGuid = Guid.NewGuid(), SerialNumber = "SN1" };
            // Interactions is keyed by the summary's own interaction GUID, and its values need a
            // cast back to DeviceDownloadSummary when read.
            patient.Interactions.Add(summary.InteractionGuid, summary);

            var back = Formatter.RoundTrip(patient);

            Assert.True(back.Equals(patient));
            Assert.Equal("London", back.Demographics.Address.City);
            Assert.Equal("nurse", back.CreatedBy);
            Assert.True(back.DateRangeFiltered);
            Assert.True(((DeviceDownloadSummary)back.Interactions[summary.InteractionGuid]).Equals(summary));
            back.Demographics.LastName = "Byron";
            Assert.False(back.Equals(patient));
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void OlderPatientStreamsReadWithNoInteractions(int major)
        {
            var guid = Guid.NewGuid();
            // Majors 1 and 2 store no interactions, so the read must still yield an empty
            // Interactions collection that is not null.
            var back = Formatter.Old<PatientData>(
                "schemaVersionMajor", major, "schemaVersionMinor", 0, "guid", guid,
                "patientDemographics", new PatientDemographics { FirstName = "Ada" });

            Assert.Equal(guid, back.Guid);
            Assert.Equal("Ada", back.Demographics.FirstName);
            Assert.Empty(back.Interactions);
        }

        [Fact]
        public void UnknownPatientMajorIsRefused()
        {
            Formatter.AssertRefused(() => Formatter.Old<PatientData>("schemaVersionMajor", 3, "schemaVersionMinor", 0));
        }

        [Fact]
        public void DemographicsConvertToAndFromTheCoreRecord()
        {
            var core = new Core.PatientDemographics
            {
                Active = true, FirstName = "Ada", LastName = "Lovelace", Address = "1 Square", Address2 = "Flat 2",
                City = "London", State = "LDN", PostalCode = "SW1", Country = "UK", HomePhone = "111",
                WorkPhone = "222", AlternatePhone = "333", FacilityPatientID = "P-9", Email = "ada@example.org", LsValue = 42,
            };

            var demographics = new PatientDemographics(core);

            // Field names differ between the two types: AlternatePhone becomes CellPhone,
            // FacilityPatientID becomes Id and Address2 becomes Address.Street2.
            // AssertSameProperties then checks the reverse conversion.
            Assert.Equal("333", demographics.CellPhone);
            Assert.Equal("P-9", demographics.Id);
            Assert.Equal("Flat 2", demographics.Address.Street2);
            Formatter.AssertSameProperties(core, demographics.AsPatientDemographics);
        }

        [Fact]
        public void NullCoreRecordGivesBlankDemographics()
        {
            var blank = new PatientDemographics(null);

            Assert.True(blank.Equals(new PatientDemographics()));
            // A null core record is accepted, and IncludeHistogram is -1 rather than 0.
            Assert.Equal(-1, blank.IncludeHistogram);
        }

        [Fact]
        public void DemographicsCopyIsEqualButIndependent()
        {
            var demographics = new PatientDemographics { FirstName = "Ada", PhysicianGuid = Guid.NewGuid(), IncludeHistogram = 1 };
            demographics.Address.City = "London";

            var copy = demographics.Copy();
            Assert.True(copy.Equals(demographics));

            // Editing the copy's address leaves the original's city unchanged, so Copy creates a
            // separate address object.
            copy.Address.City = "Leeds";
            Assert.Equal("London", demographics.Address.City);
            Assert.False(copy.Equals(demographics));
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        public void SchemaOneDemographicsReadTheFieldsOfTheirMinor(int minor)
        {
            var physician = Guid.NewGuid();
            var address = new Core.AddressData { Street1 = "1 Square", City = "London" };

            // Every field is stored whatever the minor, and only the fields that minor knows about
            // are expected to be read.
            var back = Formatter.Old<PatientDemographics>(
                "schemaVersionMajor", 1, "schemaVersionMinor", minor, "firstName", "Ada", "lastName", "Lovelace",
                "homePhone", "111", "workPhone", "222", "cellPhone", "333", "Id", "P-9", "email", "ada@example.org",
                "address", address, "physicianGuid", physician, "lsValue", 7, "includeHistogram", 1);

            Assert.Equal("333", back.CellPhone);
            Assert.True(back.Address.Equals(address));
            // The ternaries give the minor from which each field is read: PhysicianGuid from 2,
            // LSValue from 3 and IncludeHistogram from 4. Before that, they fall back to
            // Guid.Empty, 0 and -1. For example, minor 3 reads the physician and 7 but leaves
            // IncludeHistogram at -1.
            Assert.Equal(minor >= 2 ? physician : Guid.Empty, back.PhysicianGuid);
            Assert.Equal(minor >= 3 ? 7 : 0, back.LSValue);
            Assert.Equal(minor >= 4 ? 1 : -1, back.IncludeHistogram);
        }
    }
}
