/*
 * Holds one device prescription for a patient as an interaction record: device identity, a list of
 * setting dictionaries, prescription type, validity, issue date, prescriber and a checksum. The
 * serialization constructor restores these after the base interaction data, reading the same keys
 * that GetObjectData writes. AsInteractionSummary copies a subset into a DeviceRxSummary. Equals
 * builds on the base comparison, then walks the settings list position by position and compares
 * each dictionary's entries through DevicePrescriptionSetting.Equals.
 */
namespace EncoreLite.DataContainers.Prescription
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using Encore.DataContainers;

    /// <summary>
    /// Provides information about a prescribed device for a patient
    /// </summary>
    [Serializable]
    public class DevicePrescriptionData : InteractionBaseDT, ISerializable, IEquatable<DevicePrescriptionData>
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
        /// Initializes a new instance of the DevicePrescriptionData class
        /// </summary>
        public DevicePrescriptionData()
            : base(InteractionTypes.DevicePrescription)
        {
            // Starts with an empty list so that Count and indexing in Equals work on objects that
            // were never deserialized. The setter is private, so callers add to this list rather
            // than replace it.
            this.DeviceSettings = new List<Dictionary<string, DevicePrescriptionSetting>>();
        }

        /// <summary>
        /// Initializes a new instance of the DevicePrescriptionData class.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> populated with data.</param>
        /// <param name="context">The source for this deserialization.</param>
        protected DevicePrescriptionData(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // The version keys carry a class prefix because base.GetObjectData writes into the
            // same SerializationInfo, and AddValue rejects a name that is already present.
            int major = info.GetInt32("devicePrescriptionDataSchemaVersionMajor");
            int minor = info.GetInt32("devicePrescriptionDataSchemaVersionMinor");

            // Only major version 1 can be read. The minor number is read but used only in the
            // error message, since version 1.0 has no optional fields.
            switch (major)
            {
            case SCHEMA_VERSION_MAJOR:
                this.Device = info.GetString("device");
                this.ModelNumber = info.GetString("modelNumber");
                this.SerialNumber = info.GetString("serialNumber");
                // The cast requires the stored value to be a concrete List of Dictionary, which
                // matches the type GetObjectData declares for this key.
                this.DeviceSettings = (List<Dictionary<string, DevicePrescriptionSetting>>)info.GetValue("deviceSettings", typeof(List<Dictionary<string, DevicePrescriptionSetting>>));
                // The type is stored as an int (see GetObjectData), so it is checked against the
                // enum first. An integer that names no member becomes Invalid rather than an
                // out-of-range enum value.
                var prescriptionDesc = info.GetInt32("prescriptionType");
                if (Enum.IsDefined(typeof(PrescriptionTypes), prescriptionDesc))
                {
                    this.PrescriptionType = (PrescriptionTypes)prescriptionDesc;
                }
                else
                {
                    this.PrescriptionType = PrescriptionTypes.Invalid;
                }

                this.IsValid = info.GetBoolean("isValid");
                this.DateIssued = info.GetDateTime("dateIssued");
                this.PrescribedBy = (Guid)info.GetValue("prescribedBy", typeof(Guid));
                this.Checksum = info.GetInt32("checksum");
                break;
            default:
                string exceptionString = string.Format(CultureInfo.CurrentCulture, "Unable to deserialize Device Prescription Data object, version {0}.{1}", major, minor);
                throw new SerializationException(exceptionString);
            }
        }

        public string Device { get; set; }

        public string ModelNumber { get; set; }

        public string SerialNumber { get; set; }

        /// <summary>
        /// Each list entry is one dictionary of settings keyed by string. Equals compares the
        /// entries in list order, so the same dictionaries in a different order are not equal.
        /// </summary>
        public IList<Dictionary<string, DevicePrescriptionSetting>> DeviceSettings { get; private set; }
        public PrescriptionTypes PrescriptionType { get; set; }

        public bool IsValid { get; set; }

        public DateTime DateIssued { get; set; }

        public Guid PrescribedBy { get; set; }

        /// <summary>
        /// Stored, serialized and compared as given; nothing in this class computes it or checks it
        /// against the other fields.
        /// </summary>
        public int Checksum { get; set; }

        /// <summary>
        /// Gets the interaction summary.
        /// </summary>
        /// <value>The interaction summary.</value>
        public override IInteractionSummary AsInteractionSummary
        {
            get
            {
                // A new summary is built on every get, so changes made to it do not flow back.
                // DeviceSettings and Checksum are not carried into it.
                var result = new DeviceRxSummary();
                result.CreatedBy = this.CreatedBy;
                result.CreatedTime = this.CreatedTime;
                result.DateIssued = this.DateIssued;
                result.InteractionDate = this.InteractionTime;
                result.InteractionGuid = this.InteractionGUID;
                result.Device = this.Device;
                result.PrescribedBy = this.PrescribedBy;
                result.SerialNumber = this.SerialNumber;
                result.IsValid = this.IsValid;
                result.ModelNumber = this.ModelNumber;
                result.PrescriptionType = this.PrescriptionType;
                return result;
            }
        }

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

            // The base writes its own values into the same info so that base(info, context) in the
            // serialization constructor can find them there.
            base.GetObjectData(info, context);
            info.AddValue("devicePrescriptionDataSchemaVersionMajor", SCHEMA_VERSION_MAJOR);
            info.AddValue("devicePrescriptionDataSchemaVersionMinor", SCHEMA_VERSION_MINOR);

            info.AddValue("device", this.Device);
            info.AddValue("modelNumber", this.ModelNumber);
            info.AddValue("serialNumber", this.SerialNumber);
            info.AddValue("deviceSettings", this.DeviceSettings, typeof(List<Dictionary<string, DevicePrescriptionSetting>>));
            // Passing typeof(int) stores the enum as its integer value, which the constructor
            // reads back with GetInt32.
            info.AddValue("prescriptionType", this.PrescriptionType, typeof(int));
            info.AddValue("isValid", this.IsValid);
            info.AddValue("dateIssued", this.DateIssued);
            info.AddValue("prescribedBy", this.PrescribedBy, typeof(Guid));
            info.AddValue("checksum", this.Checksum);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>True if equal, false otherwise.</returns>
        public bool Equals(DevicePrescriptionData other)
        {
            bool equal = true;
            if (other == null)
            {
                equal = false;
            }
            else
            {
                // Each step is combined with &&, so once one test fails the remaining comparisons
                // are skipped.
                equal = equal && base.Equals(other);

                equal = equal && this.Checksum == other.Checksum;
                equal = equal && this.PrescriptionType == other.PrescriptionType;
                equal = equal && this.IsValid == other.IsValid;
                // ModelNumber and SerialNumber compare without regard to case, so "ab12" equals
                // "AB12". Device, below, is compared case-sensitively.
                equal = equal && string.Compare(this.ModelNumber, other.ModelNumber, true, CultureInfo.CurrentCulture) == 0;
                equal = equal && string.Compare(this.SerialNumber, other.SerialNumber, true, CultureInfo.CurrentCulture) == 0;
                equal = equal && string.Compare(this.Device, other.Device, false, CultureInfo.CurrentCulture) == 0;
                // Matching list lengths are checked before the loop so that
                // other.DeviceSettings[i] stays in range for every i.
                equal = equal && this.DeviceSettings.Count == other.DeviceSettings.Count;
                equal = equal && this.PrescribedBy == other.PrescribedBy;
                equal = equal && this.DateIssued == other.DateIssued;
                for (int i = 0; equal && i < this.DeviceSettings.Count; i++)
                {
                    var dict = this.DeviceSettings[i];
                    var otherDict = other.DeviceSettings[i];
                    // Equal counts together with every key of this side make the key sets the
                    // same, so the test holds both ways.
                    equal = equal && dict.Count == otherDict.Count;
                    foreach (var setting in dict)
                    {
                        // A key missing from the other dictionary fails the test. Keys present on
                        // both sides compare their settings through
                        // DevicePrescriptionSetting.Equals.
                        if (otherDict.ContainsKey(setting.Key))
                        {
                            equal = equal && setting.Value.Equals(otherDict[setting.Key]);
                        }
                        else
                        {
                            equal = false;
                        }
                    }
                }
            }

            return equal;
        }
    }
}
