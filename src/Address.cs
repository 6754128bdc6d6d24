using System;
using System.Text;
using Encore.DataContainers;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Globalization;

namespace EncoreLite.DataContainers
{
    /// <summary>
    /// Address data
    /// </summary>
    [Serializable]
    internal class Address : ISerializable, IEquatable<Address>
    {
        /// <summary>
        /// Only major version 1 can be read back; the minor version is written but never checked.
        /// </summary>
        private const int SCHEMA_VERSION_MAJOR = 1;    // Schema major version specific to this Address object 
        private const int SCHEMA_VERSION_MINOR = 0;    // Schema minor version specific to this Address object 
        /// <summary>
        /// Default constructor
        /// </summary>
        public Address()
        {
        }

        /// <summary>
        /// Create from an Address object
        /// </summary>
        /// <param name="coreAddress">AddressData from Core</param>
        public Address(AddressData coreAddress)
        {
            // A null coreAddress throws a NullReferenceException here, because there is no
            // parameter check.
            Street1 = coreAddress.Street1;
            Street2 = coreAddress.Street2;
            City = coreAddress.City;
            State = coreAddress.State;
            PostalCode = coreAddress.PostalCode;
            Country = coreAddress.Country;
        }

        /// <summary>
        /// Street 1 address
        /// </summary>
        public string Street1 { get; set; }

        /// <summary>
        /// Street 2 address
        /// </summary>
        public string Street2 { get; set; }

        /// <summary>
        /// City
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// State
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// Postal code
        /// </summary>
        public string PostalCode { get; set; }

        /// <summary>
        /// Country
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// Returns address data as a AddressData container object.
        /// </summary>
        public AddressData AsAddressData
        {
            // Each read builds a new AddressData, so a change made to the result does not change
            // this Address.
            get
            {
                AddressData address = new AddressData();

                address.Street1 = Street1;
                address.Street2 = Street2;
                address.City = City;
                address.State = State;
                address.PostalCode = PostalCode;
                address.Country = Country;

                return address;
            }
        }

        /// <summary>
        /// Copy method
        /// </summary>
        /// <returns>Deep copied object</returns>
        public Address Copy()
        {
            // Strings cannot be changed once made, so copying the references gives a copy that is
            // fully independent of the original.
            Address copy = new Address();

            copy.Street1 = Street1;
            copy.Street2 = Street2;
            copy.City = City;
            copy.State = State;
            copy.PostalCode = PostalCode;
            copy.Country = Country;

            return copy;
        }

        /// <summary>
        /// Override for the ISerializable interface GetObjectData method
        /// </summary>
        /// <param name="info">Serialization info representing the object being serialized</param>
        /// <param name="context">Streaming context for the serialization request</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            //--- Parameter check ---
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Serialize version numbers
            info.AddValue("schemaVersionMajor", SCHEMA_VERSION_MAJOR);
            info.AddValue("schemaVersionMinor", SCHEMA_VERSION_MINOR);

            info.AddValue("street1", Street1);
            info.AddValue("street2", Street2);
            info.AddValue("city", City);
            info.AddValue("state", State);
            info.AddValue("postalCode", PostalCode);
            info.AddValue("country", Country);
        }

        /// <summary>
        /// Constructor used for deserialization
        /// </summary>
        protected Address(SerializationInfo info, StreamingContext context)
        {
            //--- Parameter Check ---
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Get schema versions
            int schemaVersionMajor = info.GetInt32("schemaVersionMajor");
            int schemaVersionMinor = info.GetInt32("schemaVersionMinor");

            // Every 1.x version reads the same six fields.
            switch (schemaVersionMajor)
            {
                case 1:
                    Street1 = info.GetString("street1");
                    Street2 = info.GetString("street2");
                    City = info.GetString("city");
                    State = info.GetString("state");
                    PostalCode = info.GetString("postalCode");
                    Country = info.GetString("country");
                    break;

                default:
                    throw new SerializationException(String.Format(CultureInfo.CurrentCulture, "Unable to deserialize Address object, version {0}.{1}", schemaVersionMajor, schemaVersionMinor));
            }
        }

        /// <summary>
        /// All fields are compared ignoring case under the current culture, so "Main St" and "MAIN
        /// ST" count as equal; two null values count as equal, and null against "" does not.
        /// </summary>
        public bool Equals(Address other)
        {
            bool succeeded = true;
            if (other == null)
            {
                succeeded = false;
            }
            else
            {
                succeeded = succeeded && (String.Compare(this.Street1, other.Street1, true, CultureInfo.CurrentCulture) == 0);
                succeeded = succeeded && (String.Compare(this.Street2, other.Street2, true, CultureInfo.CurrentCulture) == 0);
                succeeded = succeeded && (String.Compare(this.City, other.City, true, CultureInfo.CurrentCulture) == 0);
                succeeded = succeeded && (String.Compare(this.State, other.State, true, CultureInfo.CurrentCulture) == 0);
                succeeded = succeeded && (String.Compare(this.Country, other.Country, true, CultureInfo.CurrentCulture) == 0);
                succeeded = succeeded && (String.Compare(this.PostalCode, other.PostalCode, true, CultureInfo.CurrentCulture) == 0);
            }

            return succeeded;
        }
    }
}
