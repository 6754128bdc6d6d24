/*
 * Holds a physician's name, title, contact details, practice data, specialty number and address,
 * and converts them into an Encore.DataContainers.People.Physician through the AsPhysician
 * property. Serialization writes schema 2.0 with the address wrapped in an Address. The reading
 * constructor accepts major 1, where the address was stored as an AddressData, and major 2, where
 * it converts the wrapper back with AsAddressData. The serialization constructor does not chain to
 * the default constructor, so every field comes from the stream. Equals compares text
 * case-insensitively and includes the address.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Globalization;
using Encore.DataContainers;
using Encore.DataContainers.People;
using EncoreLite.DataContainers;

namespace EncoreLite.DataContainers
{
    [Serializable]
    public class PhysicianData : ISerializable, IEquatable<PhysicianData>
    {
        #region Properties

        /// <summary>
        /// The private setter means only the default and serialization constructors assign this
        /// instance.
        /// </summary>
        public AddressData Address { get; private set; }

        public string Email { get; set; }

        public string Fax { get; set; }

        public string Phone { get; set; }

        public string Url { get; set; }

        public string Title { get; set; }

        public Guid PhysicianGuid { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string UPin { get; set; }

        public string Group { get; set; }

        public string Affiliation { get; set; }

        /// <summary>
        /// Stored as a plain int; AsPhysician maps it to PhysicianSpecialty only when it names a
        /// defined member.
        /// </summary>
        public int SpecialtyId { get; set; }

        public Encore.DataContainers.People.Physician AsPhysician
        {
            get
            {
                // Each read builds a new Person and wraps it in a new Physician; the Person is
                // reached afterwards through AssociatedPerson.
                var dc = new Encore.DataContainers.People.Person();
                var physician = new Encore.DataContainers.People.Physician(dc);
                physician.AssociatedPerson.GUID = this.PhysicianGuid;
                physician.AssociatedPerson.FirstName = this.FirstName;
                physician.AssociatedPerson.LastName = this.LastName;
                physician.UniquePhysicianId = this.UPin;
                physician.GroupPractice.Name = this.Group;
                physician.HospitalAffiliation = this.Affiliation;
                physician.AssociatedPerson.Title = this.Title;
                // this.Address is assigned as it is, with none of the conversion through Address
                // that serialization uses.
                physician.AssociatedPerson.Address = this.Address;
                // All four contact methods are added on every read, with no check here for null or
                // empty values.
                physician.AssociatedPerson.ContactMethods.Add(
                    new ContactMethodData(ContactMethodTypes.PhoneOffice, this.Phone));
                physician.AssociatedPerson.ContactMethods.Add(
                    new ContactMethodData(ContactMethodTypes.Facsimile, this.Fax));
                physician.AssociatedPerson.ContactMethods.Add(
                    new ContactMethodData(ContactMethodTypes.Email, this.Email));
                physician.AssociatedPerson.ContactMethods.Add(
                    new ContactMethodData(ContactMethodTypes.WebSite, this.Url));

                // Enum.IsDefined guards the cast, so a SpecialtyId with no matching
                // PhysicianSpecialty member leaves PhysicianSpecialtyID unassigned here.
                if (Enum.IsDefined(typeof(PhysicianSpecialty), this.SpecialtyId))
                {
                    physician.PhysicianSpecialtyID = (PhysicianSpecialty)this.SpecialtyId;
                }

                return physician;
            }
        }

        #endregion

        private const int SCHEMA_VERSION_MAJOR = 2;
        private const int SCHEMA_VERSION_MINOR = 0;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public PhysicianData()
        {
            // Only the address is created here; strings stay null, SpecialtyId stays 0 and
            // PhysicianGuid stays Guid.Empty until set.
            this.Address = new AddressData();
        }

        #region ISerializable Implementation

        /// <summary>
        /// Special constructor needed for the ISerializable interface
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected PhysicianData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // The minor version is read but used only in the error message; neither branch checks
            // it.
            Int32 schemaVersionMajor = info.GetInt32("schemaVersionMajor");
            Int32 schemaVersionMinor = info.GetInt32("schemaVersionMinor");

            switch (schemaVersionMajor)
            {
                // Major 1 and major 2 read the same entries except the address, which major 1
                // stored as AddressData and major 2 as Address.
                case 1:
                    this.FirstName = info.GetString("firstName");
                    this.LastName = info.GetString("lastName");
                    this.Affiliation = info.GetString("affiliation");
                    this.Email = info.GetString("email");
                    this.Fax = info.GetString("fax");
                    this.Phone = info.GetString("phone");
                    this.Url = info.GetString("url");
                    this.UPin = info.GetString("upin");
                    this.Title = info.GetString("title");
                    this.SpecialtyId = info.GetInt32("specialtyId");
                    // This entry is named "physicianGUID" here and in GetObjectData, while
                    // PatientDemographics uses "physicianGuid" in its own stream, so names must
                    // not be copied between the two classes.
                    this.PhysicianGuid = (Guid)info.GetValue("physicianGUID", typeof(Guid));
                    this.Group = info.GetString("group");
                    this.Address = (AddressData)info.GetValue("address", typeof(AddressData));
                    break;
                case 2:
                    this.FirstName = info.GetString("firstName");
                    this.LastName = info.GetString("lastName");
                    this.Affiliation = info.GetString("affiliation");
                    this.Email = info.GetString("email");
                    this.Fax = info.GetString("fax");
                    this.Phone = info.GetString("phone");
                    this.Url = info.GetString("url");
                    this.UPin = info.GetString("upin");
                    this.Title = info.GetString("title");
                    this.SpecialtyId = info.GetInt32("specialtyId");
                    this.PhysicianGuid = (Guid)info.GetValue("physicianGUID", typeof(Guid));
                    this.Group = info.GetString("group");
                    var adr = (Address)info.GetValue("address", typeof(Address));
                    // The default constructor is not chained, so for major-2 streams this line is
                    // what makes Address non-null.
                    this.Address = adr.AsAddressData;
                    break;
                default:
                    throw new SerializationException(String.Format(CultureInfo.CurrentCulture, "Unable to deserialize Physician Data object, version {0}.{1}", schemaVersionMajor, schemaVersionMinor));
            }
        }

        /// <summary>
        /// Implementation of the ISerialization interface.  Used by the serialization services
        /// to serialize this object to a file.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Wrapped before writing because the major-2 reader casts the "address" entry to
            // Address.
            var adr = new Address(this.Address);

            // Always writes 2.0, so major-1 streams are read but never produced.
            info.AddValue("schemaVersionMajor", PhysicianData.SCHEMA_VERSION_MAJOR);
            info.AddValue("schemaVersionMinor", PhysicianData.SCHEMA_VERSION_MINOR);
            info.AddValue("firstName", this.FirstName);
            info.AddValue("lastName", this.LastName);
            info.AddValue("affiliation", this.Affiliation);
            info.AddValue("email", this.Email);
            info.AddValue("fax", this.Fax);
            info.AddValue("phone", this.Phone);
            info.AddValue("url", this.Url);
            info.AddValue("upin", this.UPin);
            info.AddValue("title", this.Title);
            info.AddValue("specialtyId", this.SpecialtyId);
            info.AddValue("physicianGUID", this.PhysicianGuid, typeof(Guid));
            info.AddValue("group", this.Group);
            info.AddValue("address", adr, typeof(Address));
        }

        #endregion

        #region IEquatable implementation

        public bool Equals(PhysicianData other)
        {
            bool same = true;

            if (other == null)
            {
                same = false;
            }
            else
            {
                // Text comparisons pass true to ignore case under the current culture, so "Dr."
                // and "dr." match; two null strings also match.
                same = same && String.Compare(this.FirstName, other.FirstName, true, CultureInfo.CurrentCulture) == 0;
                same = same && String.Compare(this.LastName, other.LastName, true, CultureInfo.CurrentCulture) == 0;
                same = same && String.Compare(this.Affiliation, other.Affiliation, true, CultureInfo.CurrentCulture) == 0;
                same = same && String.Compare(this.Email, other.Email, true, CultureInfo.CurrentCulture) == 0;
                same = same && String.Compare(this.Fax, other.Fax, true, CultureInfo.CurrentCulture) == 0;
                same = same && String.Compare(this.Phone, other.Phone, true, CultureInfo.CurrentCulture) == 0;
                same = same && String.Compare(this.Url, other.Url, true, CultureInfo.CurrentCulture) == 0;
                same = same && String.Compare(this.UPin, other.UPin, true, CultureInfo.CurrentCulture) == 0;
                same = same && String.Compare(this.Title, other.Title, true, CultureInfo.CurrentCulture) == 0;
                // SpecialtyId is compared as the raw int, so two different undefined values, both
                // of which AsPhysician would skip, still differ.
                same = same && this.SpecialtyId == other.SpecialtyId;
                same = same && this.PhysicianGuid == other.PhysicianGuid;
                same = same && String.Compare(this.Group, other.Group, true, CultureInfo.CurrentCulture) == 0;
                // The address is compared last using AddressData.Equals; an earlier mismatch stops
                // the chain before it.
                same = same && this.Address.Equals(other.Address);
            }

            return same;
        }

        #endregion
    }
}
