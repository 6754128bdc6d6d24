/*
 * Tests PhysicianData through its round trip, its read from a schema 1 stored form, and its
 * AsPhysician conversion to the core physician record, including how an undefined specialty number
 * is handled. Filled supplies the populated record that all four tests start from.
 */
using System;
using System.Linq;
using Encore.DataContainers.People;
using Xunit;
using Core = Encore.DataContainers;

namespace EncoreLite.DataContainers.Tests
{
    public class PhysicianDataTests
    {
        /// <summary>
        /// Every scalar field plus an address city is set, so the equality checks cover the whole
        /// record.
        /// </summary>
        private static PhysicianData Filled()
        {
            var physician = new PhysicianData
            {
                FirstName = "Greg", LastName = "House", Title = "Dr", PhysicianGuid = Guid.NewGuid(), UPin = "U-1",
                Group = "Princeton", Affiliation = "PPTH", Phone = "111", Fax = "222", Email = "house@example.org",
                Url = "example.org", SpecialtyId = 2,
            };
            physician.Address.City = "Princeton";
            return physician;
        }

        [Fact]
        public void PhysicianSurvivesRoundTrip()
        {
            var physician = Filled();

            var back = Formatter.RoundTrip(physician);

            Assert.True(back.Equals(physician));
            Assert.Equal("Princeton", back.Address.City);
        }

        [Fact]
        public void SchemaOnePhysicianReadsItsAddressData()
        {
            var physician = Filled();

            // The stored pairs repeat the Filled values and take the GUID and address from it, so
            // the read must equal the freshly built record.
            var back = Formatter.Old<PhysicianData>(
                "schemaVersionMajor", 1, "schemaVersionMinor", 0, "firstName", "Greg", "lastName", "House",
                "affiliation", "PPTH", "email", "house@example.org", "fax", "222", "phone", "111", "url", "example.org",
                "upin", "U-1", "title", "Dr", "specialtyId", 2, "physicianGUID", physician.PhysicianGuid,
                "group", "Princeton", "address", physician.Address);

            Assert.True(back.Equals(physician));
        }

        [Fact]
        public void AsPhysicianFillsTheCoreRecord()
        {
            var data = Filled();

            var physician = data.AsPhysician;

            var person = physician.AssociatedPerson;
            Assert.Equal(data.PhysicianGuid, person.GUID);
            Assert.Equal("Greg", person.FirstName);
            Assert.Equal("House", person.LastName);
            Assert.Equal("Dr", person.Title);
            Assert.True(person.Address.Equals(data.Address));
            // The sequence assertion checks the order of the contact methods (phone, fax, email,
            // web site) as well as each type and value.
            Assert.Equal(
                new[] { "PhoneOffice 111", "Facsimile 222", "Email house@example.org", "WebSite example.org" },
                person.ContactMethods.Select(c => c.ContactMethodType + " " + c.Value));
            Assert.Equal("Princeton", physician.GroupPractice.Name);
            Assert.Equal("PPTH", physician.HospitalAffiliation);
            Assert.Equal("U-1", physician.UniquePhysicianId);
            // SpecialtyId 2 is expected to come out as Pulmonology in the PhysicianSpecialty enum.
            Assert.Equal(PhysicianSpecialty.Pulmonology, physician.PhysicianSpecialtyID);
        }

        [Fact]
        public void UndefinedSpecialtyIdLeavesTheDefault()
        {
            var data = Filled();
            // 99 is outside PhysicianSpecialty, so the conversion must leave the enum's default
            // instead of casting the raw number.
            data.SpecialtyId = 99;

            Assert.Equal(default(PhysicianSpecialty), data.AsPhysician.PhysicianSpecialtyID);
        }
    }
}
