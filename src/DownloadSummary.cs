/*
 * Reads download records stored in several older layouts and exposes them in the
 * DeviceDownloadSummary shape. The deserializing constructor branches on the interaction base
 * version that InteractionBaseDT has already read. Base majors 1 to 3 have no version pair of
 * their own and, from base minor 1 on, store the oximetry and waveform flags as integers. Base
 * major 4 adds a download-summary version pair and stores the flags as booleans. GetObjectData
 * writes that pair and boolean flags after the base entries, and AsInteractionSummary fills in
 * empty model and serial strings because this type stores neither.
 */
using System;
using Encore.DataContainers;
using System.Runtime.Serialization;
using System.Globalization;

namespace EncoreLite.DataContainers
{
    /// <summary>
    /// This class is obsolete. It uses a very old schema that should not be used to serialize new objects.
    /// It needs to remain so that old interactions can be deserialized.
    /// 
    /// The correct object one should use for Encore Lite is DeviceDownloadSummary.
    /// </summary>
#pragma warning disable 612,618
    [Serializable]
    [Obsolete("This class should not be used.  It needs to remain so that old download interactions can be deserialized correctly unitl all old interactions are updated. AKA Never.")]
    public class DownloadSummary : InteractionBaseDT, ISerializable, IEquatable<DownloadSummary>
    {
        #region Constructors
        public DownloadSummary() :
            base(InteractionTypes.Download)
        {
            
        }

        /// <summary>
        /// This body relies on the base constructor having already set InteractionBaseMajorVersion
        /// and InteractionBaseMinorVersion.
        /// </summary>
        protected DownloadSummary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // The layout of this class's entries is chosen by the base version, not by a version
            // of its own.
            switch (this.InteractionBaseMajorVersion)
            {
                case 1:
                case 2:
                case 3:
                    this.TherapyStartDate = info.GetDateTime("therapyStartDate");
                    this.TherapyEndDate = info.GetDateTime("therapyEndDate");
                    // Under base majors 1 to 3, minor 0 carries no flag entries, so both flags
                    // default to false. From minor 1 they are read as ints: 1 becomes true, while
                    // 0 or a negative value becomes false.
                    if (this.InteractionBaseMinorVersion >= 1)
                    {
                        int oxData = info.GetInt32("hasOximetryData");
                        this.HasOximetryData = oxData > 0 ? true : false;
                        int waveformData = info.GetInt32("hasWaveformData");
                        this.HasWaveFormData = waveformData > 0 ? true : false; 
                    }
                    else
                    {
                        this.HasOximetryData = false;
                        this.HasWaveFormData = false;
                    }
                    break;
                case 4:
                    {
                        // Only base major 4 has these entries; reading them for an older major
                        // would throw on the missing key.
                        int major = info.GetInt32("downloadSummarySchemaVersionMajor");
                        int minor = info.GetInt32("downloadSummarySchemaVersionMinor");

                        switch (major)
                        {
                            case SCHEMA_VERSION_MAJOR:
                                {
                                    this.TherapyStartDate = info.GetDateTime("therapyStartDate");
                                    this.TherapyEndDate = info.GetDateTime("therapyEndDate");
                                    this.HasOximetryData = info.GetBoolean("hasOximetryData");
                                    this.HasWaveFormData = info.GetBoolean("hasWaveformData");

                                    break;
                                }
                            default:
                                // An unknown download-summary major, such as 2, fails here even
                                // when the base version is accepted.
                                throw new SerializationException(String.Format(CultureInfo.CurrentCulture, @"Unable to deserialize Download Summary object, version {0}.{1}", major, minor));
                        }
                        break;
                    }
                default:
                    // Any other base major, such as 0 or 5, lands here, and the message reports
                    // the base version pair.
                    throw new SerializationException(String.Format(CultureInfo.CurrentCulture, @"Unable to deserialize Download Summary object, interaction base version {0}.{1}", this.InteractionBaseMajorVersion, this.InteractionBaseMinorVersion));
            }
        }

        #endregion

        #region Properties

        public DateTime TherapyStartDate
        {
            get;
            set;
        }

        public DateTime TherapyEndDate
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

        /// <summary>
        /// No model or serial is stored, so both are set to empty strings. The raw therapy dates
        /// come from TherapyStartDate and TherapyEndDate, and FirmwareVersion is left at whatever
        /// DeviceDownloadSummary sets it to.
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
                ddSummary.HasOximetryData = HasOximetryData;
                ddSummary.HasWaveformData = this.HasWaveFormData;
                ddSummary.ModelNumber = string.Empty;
                ddSummary.SerialNumber = string.Empty;
                ddSummary.RawTherapyEndDate = TherapyEndDate;
                ddSummary.RawTherapyStartDate = TherapyStartDate;

                return ddSummary;
            }
        }

        #endregion

        #region Methods

        #region IEquatable<DownloadSummary>
        /// <summary>
        /// This combines the base comparison with exact matches on both dates and both flags.
        /// </summary>
        public bool Equals(DownloadSummary other)
        {
            Boolean equal = true;

            if (other == null)
            {
                equal = false;
            }
            else
            {
                equal = equal && base.Equals(other);
                equal = equal && this.TherapyStartDate == other.TherapyStartDate;
                equal = equal && this.TherapyEndDate == other.TherapyEndDate;
                equal = equal && this.HasOximetryData == other.HasOximetryData;
                equal = equal && this.HasWaveFormData == other.HasWaveFormData;
            }

            return equal;
        }
        #endregion

        #endregion



        #region Constants

        /// <summary>
        /// These constants are used only by the base-major-4 branch and by GetObjectData.
        /// </summary>
        private const int SCHEMA_VERSION_MAJOR = 1;
        private const int SCHEMA_VERSION_MINOR = 0;

        #endregion

        #region ISerializable Members

        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            base.GetObjectData(info, context);

            // These are written as ints and read back with GetInt32 in the major-4 branch.
            info.AddValue("downloadSummarySchemaVersionMajor", SCHEMA_VERSION_MAJOR);
            info.AddValue("downloadSummarySchemaVersionMinor", SCHEMA_VERSION_MINOR);

            info.AddValue("therapyStartDate", this.TherapyStartDate);
            info.AddValue("therapyEndDate", this.TherapyEndDate);
            // The flags are stored as booleans here, unlike the ints that the base-major-1-to-3
            // branch reads.
            info.AddValue("hasOximetryData", this.HasOximetryData);
            info.AddValue("hasWaveformData", this.HasWaveFormData);
        }

        #endregion
    }
#pragma warning restore 612,618
}
