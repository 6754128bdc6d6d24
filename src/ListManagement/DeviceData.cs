namespace EncoreLite.DataContainers.ListManagement
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using Encore.DataContainers;

    /// <summary>
    /// A device entry in the list, built on EquipmentData with EquipmentType.Device and adding a
    /// device code and a country-support flag.
    /// </summary>
    [Serializable]
    public class DeviceData : EquipmentData, IEquatable<DeviceData>, ISerializable
    {
        /// <summary>
        /// Schema version for serialization.
        /// </summary>
        private const int SCHEMA_VERSION_MAJOR = 1;

        /// <summary>
        /// Schema version for serialization.
        /// </summary>
        private const int SCHEMA_VERSION_MINOR = 0;

        public DeviceData()
            : base(EquipmentType.Device)
        {
        }

        protected DeviceData(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Prefixed keys keep these entries apart from the ones EquipmentData writes into the
            // same info.
            int major = info.GetInt32("DeviceDataSchemaVersionMajor");
            int minor = info.GetInt32("DeviceDataSchemaVersionMinor");

            switch (major)
            {
            case 1:
                this.DeviceCode = info.GetString("deviceCode");
                this.SupportedInCountry = info.GetBoolean("supportedInCountry");
                break;
            default:
                string exceptionString = string.Format(CultureInfo.CurrentCulture, "Unable to deserialize Device Data object, version {0}.{1}", major, minor);
                throw new SerializationException(exceptionString);
            }
        }

        /// <summary>
        /// Gets or sets the device's device code.
        /// </summary>
        /// <value>The device's device code.</value>
        public string DeviceCode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the device is supported in the country it applies to.
        /// </summary>
        /// <value><c>true</c> if the device is supported, false otherwise.</value>
        public bool SupportedInCountry { get; set; }

        /// <summary>
        /// Serializes the specified instance.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> populated with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // The base fields must be written to match the base(info, context) read in the
            // deserializing constructor.
            base.GetObjectData(info, context);

            info.AddValue("DeviceDataSchemaVersionMajor", SCHEMA_VERSION_MAJOR);
            info.AddValue("DeviceDataSchemaVersionMinor", SCHEMA_VERSION_MINOR);

            info.AddValue("deviceCode", this.DeviceCode);
            info.AddValue("supportedInCountry", this.SupportedInCountry);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>True if equal, false otherwise.</returns>
        public bool Equals(DeviceData other)
        {
            bool equal = true;
            if (other == null)
            {
                equal = false;
            }
            else
            {
                equal = equal && base.Equals(other);
                // SupportedInCountry is left out of equality, so two devices differing only in
                // that flag compare equal.
                equal = equal && string.Compare(this.DeviceCode, other.DeviceCode, false, CultureInfo.CurrentCulture) == 0;
            }

            return equal;
        }
    }
}
