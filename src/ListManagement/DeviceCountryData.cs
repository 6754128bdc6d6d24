namespace EncoreLite.DataContainers.ListManagement
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    /// <summary>
    /// Provides information about devices that are supported in a given country.  This information is filtered upon entry and retrieval
    /// based on the unit's country.
    /// </summary>
    [Serializable]
    public class DeviceCountryData : ISerializable, IEquatable<DeviceCountryData>
    {
        /// <summary>
        /// Schema version for serialization.
        /// </summary>
        private const int SCHEMA_VERSION_MAJOR = 1;

        /// <summary>
        /// Schema version for serialization.
        /// </summary>
        private const int SCHEMA_VERSION_MINOR = 0;

        /// <summary>
        /// Initializes a new instance of the DeviceCountryData class.
        /// </summary>
        public DeviceCountryData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DeviceCountryData class.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> populated with data.</param>
        /// <param name="context">The source for this deserialization.</param>
        protected DeviceCountryData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // These keys start with an upper-case letter, unlike most other classes here; changing
            // the case would stop old streams from loading.
            int major = info.GetInt32("DeviceCountryDataSchemaVersionMajor");
            int minor = info.GetInt32("DeviceCountryDataSchemaVersionMinor");

            switch (major)
            {
            // Minor is read only for the error message; there are no minor-dependent fields yet.
            case 1:
                this.CountryCode = info.GetString("countryCode");
                this.Supported = info.GetBoolean("supported");
                break;
            default:
                string exceptionString = string.Format(CultureInfo.CurrentCulture, "Unable to deserialize Device Country Data object, version {0}.{1}", major, minor);
                throw new SerializationException(exceptionString);
            }
        }

        /// <summary>
        /// Gets or sets the Country code for which the device is supported.
        /// </summary>
        /// <value>The Country Code</value>
        public string CountryCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the device is supported in the country it applies to.
        /// </summary>
        /// <value>True is the device is supported, false otherwise.</value>
        public bool Supported { get; set; }

        /// <summary>
        /// Serializes the specified instance.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> populated with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            info.AddValue("DeviceCountryDataSchemaVersionMajor", SCHEMA_VERSION_MAJOR);
            info.AddValue("DeviceCountryDataSchemaVersionMinor", SCHEMA_VERSION_MINOR);

            info.AddValue("countryCode", this.CountryCode);
            info.AddValue("supported", this.Supported);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>True if equal, false otherwise.</returns>
        public bool Equals(DeviceCountryData other)
        {
            bool equal = true;
            if (other == null)
            {
                equal = false;
            }
            else
            {
                // Country codes compare without regard to case in the current culture, so "us" and
                // "US" are equal.
                equal = equal && string.Compare(this.CountryCode, other.CountryCode, true, CultureInfo.CurrentCulture) == 0;
                equal = equal && this.Supported == other.Supported;
            }

            return equal;
        }
    }
}
