/*
 * Holds one device download: therapy start and end dates, model and serial strings, oximetry and
 * waveform flags and a firmware version, on top of the InteractionBaseDT fields. It serializes
 * these after the base entries, under its own version pair. Reading accepts only major 1, and
 * fills FirmwareVersion from the stream only when the minor is 1. AsInteractionSummary copies the
 * base and download fields into a new DeviceDownloadSummary, and Equals compares the base data
 * plus every download field.
 */
using System;
using System.Text;
using Encore.DataContainers;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace EncoreLite.DataContainers
{
    [Serializable]
    public class DownloadInteractionData : InteractionBaseDT, ISerializable, IEquatable<DownloadInteractionData>
    {
        /// <summary>
        /// Passing InteractionTypes.Download tells the base which kind of interaction this is.
        /// </summary>
        public DownloadInteractionData()
            : base(InteractionTypes.Download)
        {
        }


        /// <summary>
        /// The base constructor runs before this body and reads its own entries from the same info.
        /// </summary>
        protected DownloadInteractionData(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            // These keys carry a class prefix so they stay distinct from the base's entries in the
            // same info, where duplicate names are not allowed.
            int major = info.GetInt32("downloadInteractionDataVersionMajor");
            int minor = info.GetInt32("downloadInteractionDataVersionMinor");

            switch (major)
            {
                case SCHEMA_VERSION_MAJOR:
                    {
                        this.RawTherapyStartDate = info.GetDateTime("therapyStartDate");
                        this.RawTherapyEndDate = info.GetDateTime("therapyEndDate");
                        this.ModelNumber = info.GetString("modelNumber");
                        this.SerialNumber = info.GetString("serialNumber");
                        this.HasOximetryData = info.GetBoolean("hasOximetryData");
                        this.HasWaveFormData = info.GetBoolean("hasWaveformData");

                        // A stream at 1.0 has no firmwareVersion entry, and GetString would throw
                        // for the missing key. So minor 0 gets String.Empty; a minor of 2 would
                        // also take the else branch and drop any stored firmware value.
                        if (1 == minor)
                        {
                            this.FirmwareVersion = info.GetString("firmwareVersion");
                        }
                        else
                        {
                            this.FirmwareVersion = String.Empty;
                        }

                        break;
                    }
                default:
                    throw new SerializationException(String.Format(CultureInfo.CurrentCulture, @"Unable to deserialize Download Interaction Data object, version {0}.{1}", major, minor));
            }
        }

        public DateTime RawTherapyStartDate
        {
            get;
            set;
        }

        public DateTime RawTherapyEndDate
        {
            get;
            set;
        }

        public String ModelNumber
        {
            get;
            set;
        }

        public String SerialNumber
        {
            get;
            set;
        }

        public bool HasOximetryData
        {
            get;
            set;
        }

        public bool HasWaveFormData
        {
            get;
            set;
        }

        // Added in schema version 1.1
        public String FirmwareVersion
        {
            get;
            set;
        }

        /// <summary>
        /// A new DeviceDownloadSummary is built on each read. InteractionTime maps to
        /// InteractionDate and InteractionGUID maps to InteractionGuid.
        /// </summary>
        public override IInteractionSummary AsInteractionSummary
        {
            get
            {
                DeviceDownloadSummary ddSummary = new DeviceDownloadSummary();
                ddSummary.CreatedBy = this.CreatedBy;
                ddSummary.CreatedTime = this.CreatedTime;
                ddSummary.InteractionDate = this.InteractionTime;
                ddSummary.InteractionGuid = this.InteractionGUID;
                ddSummary.HasOximetryData = this.HasOximetryData;
                ddSummary.HasWaveformData = this.HasWaveFormData;
                ddSummary.ModelNumber = this.ModelNumber;
                ddSummary.SerialNumber = this.SerialNumber;
                ddSummary.RawTherapyEndDate = this.RawTherapyEndDate;
                ddSummary.RawTherapyStartDate = this.RawTherapyStartDate;
                ddSummary.FirmwareVersion = this.FirmwareVersion;

                return ddSummary;
            }
        }

        #region Constants

        private const int SCHEMA_VERSION_MAJOR = 1;
        /// <summary>
        /// Writing always uses 1.1, so every stream this code produces includes firmwareVersion.
        /// </summary>
        private const int SCHEMA_VERSION_MINOR = 1;

        #endregion

        #region ISerializable Members

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            base.GetObjectData(info, context);

            info.AddValue("downloadInteractionDataVersionMajor", SCHEMA_VERSION_MAJOR);
            info.AddValue("downloadInteractionDataVersionMinor", SCHEMA_VERSION_MINOR);

            info.AddValue("therapyStartDate", this.RawTherapyStartDate);
            info.AddValue("therapyEndDate", this.RawTherapyEndDate);
            info.AddValue("modelNumber", this.ModelNumber);
            info.AddValue("serialNumber", this.SerialNumber);
            info.AddValue("hasOximetryData", this.HasOximetryData);
            info.AddValue("hasWaveformData", this.HasWaveFormData);
            // The firmware entry is the one that the minor-1 branch of the constructor reads.
            info.AddValue("firmwareVersion", this.FirmwareVersion); // Added in schema version 1.1
        }

        #endregion

        #region IEquatable<DownloadInteractionData>

        /// <summary>
        /// Model, serial and firmware are compared ignoring case under the current culture. The two
        /// dates must be equal as DateTime values, and both flags must match.
        /// </summary>
        public bool Equals(DownloadInteractionData other)
        {
            Boolean equal = true;

            if (other == null)
            {
                equal = false;
            }
            else
            {
                equal = equal && base.Equals(other);
                equal = equal && this.RawTherapyStartDate == other.RawTherapyStartDate;
                equal = equal && this.RawTherapyEndDate == other.RawTherapyEndDate;
                equal = equal && 0 == String.Compare(this.ModelNumber, other.ModelNumber, true, CultureInfo.CurrentCulture);
                equal = equal && 0 == String.Compare(this.SerialNumber, other.SerialNumber, true, CultureInfo.CurrentCulture);
                equal = equal && this.HasOximetryData == other.HasOximetryData;
                equal = equal && this.HasWaveFormData == other.HasWaveFormData;
                equal = equal && 0 == String.Compare(this.FirmwareVersion, other.FirmwareVersion, true, CultureInfo.CurrentCulture);
            }

            return equal;
        }

        #endregion // IEquatable<DownloadInteractionData>
    }
}
