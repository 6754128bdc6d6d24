/*
 * Stores a patient GUID, a serial-number string and an issued date, and round-trips them through
 * ISerializable using named entries plus a schema version pair. GetObjectData writes the version
 * pair and then the three values. The protected constructor reads the major version back and loads
 * the fields only when it equals 1, throwing otherwise. Equality looks only at the GUID and the
 * serial number.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace EncoreLite.DataContainers
{
    /// <summary>
    /// Tracking information for device serial numbers that have been discovered on a patient's media device (SD card or similar).
    /// </summary>
    [Serializable]
    public class DeviceSerialNumberUsageTrackingData : ISerializable, IEquatable<DeviceSerialNumberUsageTrackingData>
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public DeviceSerialNumberUsageTrackingData()
        {
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">SerializationInfo from which to load object.</param>
        /// <param name="context">SerializationContext that is used to save the data.</param>
        protected DeviceSerialNumberUsageTrackingData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // The minor number is read but used only in the error message, so every 1.x stream
            // loads the same way.
            int major = info.GetInt32("schemaVersionMajor");
            int minor = info.GetInt32("schemaVersionMinor");

            switch (major)
            {
                // These keys must match the ones GetObjectData writes; renaming either side stops
                // stored data from loading.
                case SCHEMA_VERSION_MAJOR:
                    {
                        this.PatientGUID = (Guid)info.GetValue("patientGuid", typeof (Guid));
                        this.SerialNumber = info.GetString("serialNumber");
                        this.IssuedDate = info.GetDateTime("issuedDate");
                        break;
                    }
                default:
                    // For example, a stream written at major 2 and minor 0 ends here with a
                    // message naming version 2.0.
                    throw new SerializationException(String.Format(CultureInfo.CurrentCulture, @"Unable to deserialize Device Serial Number Tracking Data object, version {0}.{1}", major, minor));
            }
        }

        #endregion // Constructors
        #region Constants

        /// <summary>
        /// The constructor rejects every other major, so raising this makes all previously written
        /// streams unreadable.
        /// </summary>
        private const int SCHEMA_VERSION_MAJOR = 1;
        private const int SCHEMA_VERSION_MINOR = 0;

        #endregion
        #region Public Properties

        public Guid PatientGUID
        {
            get;
            set;
        }

        public string SerialNumber
        {
            get;
            set;
        }

        public DateTime IssuedDate
        {
            get;
            set;
        }

        #endregion Public Properties

        #region Public Methods

        #region ISerializable Members

        /// <summary>
        /// This is virtual, so a subclass can override it and add its own entries.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // The version pair is written before the data so the reader can check it before
            // choosing which keys to read.
            info.AddValue("schemaVersionMajor", SCHEMA_VERSION_MAJOR);
            info.AddValue("schemaVersionMinor", SCHEMA_VERSION_MINOR);

            info.AddValue("patientGuid", this.PatientGUID);
            info.AddValue("serialNumber", this.SerialNumber);
            info.AddValue("issuedDate", this.IssuedDate);

        }

        #endregion

        #region IEquatable<DeviceSerialNumberUsageTrackingData>

        /// <summary>
        /// IssuedDate plays no part in the comparison.
        /// </summary>
        public bool Equals(DeviceSerialNumberUsageTrackingData other)
        {
            Boolean equal = true;

            if (other == null)
            {
                equal = false;
            }
            else
            {
                // equal starts as true, so this first && simply takes the GUID result.
                equal = equal && this.PatientGUID.Equals(other.PatientGUID);
                // The serial number is compared case-sensitively (ignoreCase is false) under the
                // current culture; two null serials compare as 0 and count as equal.
                equal = equal && 0 == String.Compare(this.SerialNumber, other.SerialNumber, false, CultureInfo.CurrentCulture);
            }

            return equal;
        }

        #endregion // IEquatable<DeviceSerialNumberUsageTrackingData>

        #endregion Public Methods
    }
}
