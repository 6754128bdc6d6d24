/*
 * Carries a patient's name, phone numbers, identifier, email, address, physician link and two
 * integer settings, and converts between this form and Encore.DataContainers.PatientDemographics
 * in both directions. Serialization writes schema 2.0 and stores the address as an Address wrapper
 * built from the AddressData. The reading constructor accepts 2.x streams and older 1.x streams,
 * where each minor version adds fields. That constructor chains to the default constructor first,
 * so fields a 1.x stream lacks keep their defaults. Equals compares text fields case-insensitively
 * and passes the address to AddressData's equality.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Globalization;
using Encore.DataContainers;

namespace EncoreLite.DataContainers
{
    [Serializable]
    public class PatientDemographics : ISerializable, IEquatable<PatientDemographics>
    {
        #region Properties

        /// <summary>
        /// The private setter means only this class's constructors and Copy replace the address
        /// instance; other callers edit its members.
        /// </summary>
        public AddressData Address { get; private set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string HomePhone { get; set; }

        public string WorkPhone { get; set; }

        public string CellPhone { get; set; }

        public string Id { get; set; }

        public string Email { get; set; }

        public Guid PhysicianGuid { get; set; }

        public int LSValue { get; set; }

        /// <summary>
        /// Starts at -1 from the default constructor; the shown code only stores, copies,
        /// serializes and compares it.
        /// </summary>
        public int IncludeHistogram { get; set; }

        /// <summary>
        /// Builds a new core object on each read, always marked Active. PhysicianGuid and
        /// IncludeHistogram are not passed across, so a round trip through this property and the
        /// converting constructor leaves PhysicianGuid as Guid.Empty and IncludeHistogram as -1.
        /// </summary>
        public Encore.DataContainers.PatientDemographics AsPatientDemographics
        {
            get
            {
                var demog = new Encore.DataContainers.PatientDemographics();
                demog.Active = true;
                demog.FirstName = this.FirstName;
                demog.LastName = this.LastName;
                // Reads members of Address directly, so this depends on Address being non-null,
                // which the default constructor arranges.
                demog.Address = this.Address.Street1;
                demog.Address2 = this.Address.Street2;
                demog.City = this.Address.City;
                demog.State = this.Address.State;
                demog.PostalCode = this.Address.PostalCode;
                demog.Country = this.Address.Country;
                demog.HomePhone = this.HomePhone;
                demog.WorkPhone = this.WorkPhone;
                demog.AlternatePhone = this.CellPhone;
                demog.FacilityPatientID = this.Id;
                demog.Email = this.Email;
                demog.LsValue = this.LSValue;

                return demog;
            }
        }

        #endregion

        private const int SCHEMA_VERSION_MAJOR = 2;
        private const int SCHEMA_VERSION_MINOR = 0;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public PatientDemographics()
        {
            // Address starts as an empty AddressData so the converting constructor can set its
            // members directly. IncludeHistogram starts at -1, the value that remains when a 1.x
            // stream older than 1.4 is read.
            this.Address = new AddressData();
            this.IncludeHistogram = -1;
        }

        /// <summary>
        /// A null coreDemographics is accepted and gives the same state as the default constructor.
        /// </summary>
        public PatientDemographics(Encore.DataContainers.PatientDemographics coreDemographics)
            : this()
        {
            if (coreDemographics != null)
            {
                this.FirstName = coreDemographics.FirstName;
                this.LastName = coreDemographics.LastName;
                this.Address.Street1 = coreDemographics.Address;
                this.Address.Street2 = coreDemographics.Address2;
                this.Address.City = coreDemographics.City;
                this.Address.State = coreDemographics.State;
                this.Address.PostalCode = coreDemographics.PostalCode;
                this.Address.Country = coreDemographics.Country;
                this.HomePhone = coreDemographics.HomePhone;
                this.WorkPhone = coreDemographics.WorkPhone;
                // The core object's AlternatePhone feeds CellPhone, the reverse of the mapping in
                // AsPatientDemographics.
                this.CellPhone = coreDemographics.AlternatePhone;
                this.Id = coreDemographics.FacilityPatientID;
                this.Email = coreDemographics.Email;
                // No physician value is taken from the core object, so the link is set to
                // Guid.Empty.
                this.PhysicianGuid = System.Guid.Empty;
                this.LSValue = coreDemographics.LsValue;
            }
        }

        /// <summary>
        /// Returns a field-by-field duplicate; the address is rebuilt through the Address type and
        /// its AsAddressData property rather than assigned from this.Address.
        /// </summary>
        public PatientDemographics Copy()
        {
            var adr = new Address(this.Address);
            var demog = new PatientDemographics();
            demog.FirstName = this.FirstName;
            demog.LastName = this.LastName;
            demog.Address = adr.AsAddressData;
            demog.HomePhone = this.HomePhone;
            demog.WorkPhone = this.WorkPhone;
            demog.CellPhone = this.CellPhone;
            demog.Id = this.Id;
            demog.Email = this.Email;
            demog.PhysicianGuid = this.PhysicianGuid;
            demog.LSValue = this.LSValue;
            demog.IncludeHistogram = this.IncludeHistogram;

            return demog;
        }

        #region ISerializable Implementation And Constructor

        /// <summary>
        /// Special constructor needed for the ISerializable interface
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected PatientDemographics(SerializationInfo info, StreamingContext context)
            : this()
        {
            // The default constructor has already run at this point, so Address is non-null and
            // IncludeHistogram is -1 before any stream value is read.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            Int32 schemaVersionMajor = info.GetInt32("schemaVersionMajor");
            Int32 schemaVersionMinor = info.GetInt32("schemaVersionMinor");

            switch (schemaVersionMajor)
            {
                // Major 1 stored the address as an AddressData, and later fields were gated by
                // minor version. For example, a 1.3 stream sets PhysicianGuid and LSValue, while
                // IncludeHistogram keeps its -1 default.
                case 1:
                    this.FirstName = info.GetString("firstName");
                    this.LastName = info.GetString("lastName");
                    this.HomePhone = info.GetString("homePhone");
                    this.WorkPhone = info.GetString("workPhone");
                    this.CellPhone = info.GetString("cellPhone");
                    this.Id = info.GetString("Id");
                    this.Email = info.GetString("email");
                    this.Address = (AddressData)info.GetValue("address", typeof(AddressData));

                    if (schemaVersionMinor >= 2)
                    {
                        this.PhysicianGuid = (Guid)info.GetValue("physicianGuid", typeof(Guid));
                    }

                    if (schemaVersionMinor >= 3)
                    {
                        this.LSValue = info.GetInt32("lsValue");
                    }

                    if (schemaVersionMinor >= 4)
                    {
                        this.IncludeHistogram = info.GetInt32("includeHistogram");
                    }

                    break;
                // Major 2 stores the address as an Address and converts it back through
                // AsAddressData; every field is required and the minor version is not consulted.
                case 2:
                    this.FirstName = info.GetString("firstName");
                    this.LastName = info.GetString("lastName");
                    this.HomePhone = info.GetString("homePhone");
                    this.WorkPhone = info.GetString("workPhone");
                    this.CellPhone = info.GetString("cellPhone");
                    this.Id = info.GetString("Id");
                    this.Email = info.GetString("email");
                    var adr = (Address)info.GetValue("address", typeof(Address));
                    this.Address = adr.AsAddressData;
                    this.PhysicianGuid = (Guid)info.GetValue("physicianGuid", typeof(Guid));
                    this.LSValue = info.GetInt32("lsValue");
                    this.IncludeHistogram = info.GetInt32("includeHistogram");
                    break;
                default:
                    throw new SerializationException(String.Format(CultureInfo.CurrentCulture, "Unable to deserialize Patient Demographics object, version {0}.{1}", schemaVersionMajor, schemaVersionMinor));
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

            // The AddressData is wrapped in an Address before writing, because the major-2 reader
            // casts the "address" entry to Address.
            var adr = new Address(this.Address);

            // Always writes 2.0, so 1.x streams can be read but are never produced by this class.
            info.AddValue("schemaVersionMajor", PatientDemographics.SCHEMA_VERSION_MAJOR);
            info.AddValue("schemaVersionMinor", PatientDemographics.SCHEMA_VERSION_MINOR);
            info.AddValue("firstName", this.FirstName);
            info.AddValue("lastName", this.LastName);
            info.AddValue("homePhone", this.HomePhone);
            info.AddValue("workPhone", this.WorkPhone);
            info.AddValue("cellPhone", this.CellPhone);
            info.AddValue("Id", this.Id);
            info.AddValue("email", this.Email);
            info.AddValue("address", adr, typeof(Address));
            info.AddValue("physicianGuid", this.PhysicianGuid, typeof(Guid));
            info.AddValue("lsValue", this.LSValue);
            info.AddValue("includeHistogram", this.IncludeHistogram);
        }

        #endregion

        #region IEquatable implementation

        public bool Equals(PatientDemographics other)
        {
            bool same = true;

            if (other == null)
            {
                same = false;
            }
            else
            {
                // The true argument makes each text comparison ignore case under the current
                // culture, so "Smith" and "SMITH" match; two null strings also match.
                same = same && String.Compare(this.FirstName, other.FirstName, true, CultureInfo.CurrentCulture) == 0;
                same = same && String.Compare(this.LastName, other.LastName, true, CultureInfo.CurrentCulture) == 0;
                same = same && String.Compare(this.HomePhone, other.HomePhone, true, CultureInfo.CurrentCulture) == 0;
                same = same && String.Compare(this.WorkPhone, other.WorkPhone, true, CultureInfo.CurrentCulture) == 0;
                same = same && String.Compare(this.CellPhone, other.CellPhone, true, CultureInfo.CurrentCulture) == 0;
                same = same && String.Compare(this.Id, other.Id, true, CultureInfo.CurrentCulture) == 0;
                same = same && String.Compare(this.Email, other.Email, true, CultureInfo.CurrentCulture) == 0;
                // Guid and integer fields are compared by value. IncludeHistogram counts toward
                // equality, so an object read from a pre-1.4 stream (-1) differs from one that
                // stored 0.
                same = same && this.PhysicianGuid == other.PhysicianGuid;
                same = same && this.LSValue == other.LSValue;
                same = same && this.IncludeHistogram == other.IncludeHistogram;
                // Address equality comes from AddressData.Equals; if an earlier field already
                // differed, the && skips this call.
                same = same && this.Address.Equals(other.Address);
            }

            return same;
        }

        #endregion
    }
}
