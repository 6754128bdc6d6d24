/*
 * Holds one named device setting as an ID, a declared value Type and the current value object, and
 * writes and reads them through ISerializable under version-tagged keys. Equals compares all
 * three, and DevicePrescriptionData relies on it to compare its settings dictionaries.
 */
namespace EncoreLite.DataContainers.Prescription
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    /// <summary>
    /// A container to encapsulate a setting for a device.
    /// </summary>
    [Serializable]
    public class DevicePrescriptionSetting : ISerializable, IEquatable<DevicePrescriptionSetting>
    {
        /// <summary>
        /// Schema version for serialization.
        /// </summary>
        private const int SCHEMA_VERSION_MAJOR = 1;

        /// <summary>
        /// Schema version for serialization.
        /// </summary>
        private const int SCHEMA_VERSION_MINOR = 0;

        public DevicePrescriptionSetting()
        {
        }

        /// <summary>
        /// Stores the arguments as given; nothing checks that currentValue is an instance of
        /// valueType.
        /// </summary>
        public DevicePrescriptionSetting(string id, Type valueType, object currentValue)
        {
            this.ID = id;
            this.ValueType = valueType;
            this.CurrentValue = currentValue;
        }

        protected DevicePrescriptionSetting(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            int major = info.GetInt32("devicePrescriptionSettingSchemaVersionMajor");
            // The minor-version key must stay spelled exactly as GetObjectData writes it, or
            // GetInt32 throws because the name is not found.
            int minor = info.GetInt32("devicePrescriptionSettingchemaVersionMinor");

            switch (major)
            {
            case 1:
                this.ID = info.GetString("settingID");
                this.ValueType = (Type)info.GetValue("valueType", typeof(Type));
                // Read as object, so the value comes back as whatever runtime type the formatter
                // recorded for it.
                this.CurrentValue = info.GetValue("currentValue", typeof(object));
                break;
            default:
                throw new SerializationException(string.Format("Unknown Device Prescription Setting version. Major {0} Minor {1}", major, minor));
            }
        }

        public Type ValueType { get; set; }

        public string ID { get; set; }

        public object CurrentValue { get; set; }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            info.AddValue("devicePrescriptionSettingSchemaVersionMajor", SCHEMA_VERSION_MAJOR);
            info.AddValue("devicePrescriptionSettingchemaVersionMinor", SCHEMA_VERSION_MINOR);

            info.AddValue("settingID", this.ID);
            info.AddValue("valueType", this.ValueType);
            info.AddValue("currentValue", this.CurrentValue);
        }

        public bool Equals(DevicePrescriptionSetting other)
        {
            bool equal = true;
            if (other == null)
            {
                equal = false;
            }
            else
            {
                // Type objects compare with ==, so both sides must hold the same declared Type.
                equal = equal && this.ValueType == other.ValueType;
                equal = equal && string.Compare(this.ID, other.ID, true, CultureInfo.CurrentCulture) == 0;
                // object.Equals treats two nulls as equal and otherwise uses the value's own
                // Equals. A boxed int 5 therefore equals another boxed int 5 but not a boxed long
                // 5.
                equal = equal && object.Equals(this.CurrentValue, other.CurrentValue);
            }

            return equal;
        }
    }
}
