using System;
using System.Text;
using Encore.DataContainers;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Globalization;

namespace EncoreLite.DataContainers
{
    /// <summary>
    /// Summary object of a Accessory Prescription, which contains Accessory Prescription specific metadata from a FMT interaction
    /// </summary>
    [Serializable]
    public class AccessoryRxSummary : IInteractionSummary, IEquatable<AccessoryRxSummary>
    {
        /// <summary>
        /// These versions are stored under their own keys so that this class and its base class can
        /// change their schemas independently of each other.
        /// </summary>
        private const int SCHEMA_VERSION_MAJOR = 1;    // Schema major version specific to this Prescription Summary object 
        private const int SCHEMA_VERSION_MINOR = 0;    // Schema minor version specific to this Prescription Summary object 

        /// <summary>
        /// Default constructor to create an Accessory Prescription Summary object
        /// </summary>
        public AccessoryRxSummary()
            : base(InteractionTypes.AccessoryRx)
        {
        }

        /// <summary>
        /// Constructor used for deserialization
        /// </summary>
        protected AccessoryRxSummary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            //--- Parameter Check ---
            if (info == null)
            {
                // The base constructor has already read the shared fields and thrown on a null
                // info, so this check can only be reached when the base accepted it.
                throw new ArgumentNullException("info");
            }

            // Get schema versions
            int schemaVersionMajor = info.GetInt32("accessoryRxSummaryMajorVersion");
            int schemaVersionMinor = info.GetInt32("accessoryRxSummaryMinorVersion");

            switch (schemaVersionMajor)
            {
                case 1:
                    SerialNumber = info.GetString("serialNumber");
                    ModelGuid = (Guid)info.GetValue("modelGUID", typeof(Guid));
                    DateIssued = info.GetDateTime("dateIssued");
                    PrescribedBy = (Guid)info.GetValue("prescribedBy", typeof(Guid));
                    break;
                default:
                    throw new SerializationException(String.Format(CultureInfo.CurrentCulture, "Unable to deserialize Accessory Prescription Summary object, version {0}.{1}", schemaVersionMajor, schemaVersionMinor));
            }
        }

        /// <summary>
        /// Serial number of the accessory
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Model GUID of the accessory
        /// </summary>
        public Guid ModelGuid { get; set; }

        /// <summary>
        /// Accessory Rx date issued
        /// </summary>
        public DateTime DateIssued { get; set; }

        /// <summary>
        /// Prescribing listener's GUID
        /// </summary>
        public Guid PrescribedBy { get; set; }

        /// <summary>
        /// Override for the ISerializable interface GetObjectData method
        /// </summary>
        /// <param name="info">Serialization info representing the object being serialized</param>
        /// <param name="context">Streaming context for the serialization request</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            //--- Parameter check ---
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Serialize base class
            base.GetObjectData(info, context);

            // Serialize version numbers
            info.AddValue("accessoryRxSummaryMajorVersion", SCHEMA_VERSION_MAJOR);
            info.AddValue("accessoryRxSummaryMinorVersion", SCHEMA_VERSION_MINOR);

            info.AddValue("serialNumber", SerialNumber);
            info.AddValue("modelGUID", ModelGuid, typeof(Guid));
            info.AddValue("dateIssued", DateIssued);
            info.AddValue("prescribedBy", PrescribedBy, typeof(Guid));
        }

        /// <summary>
        /// This overload is used only when the static type is AccessoryRxSummary; a call through
        /// the base type runs the base Equals and skips the fields below.
        /// </summary>
        public bool Equals(AccessoryRxSummary other)
        {
            bool succeeded = true;
            if (other == null)
            {
                succeeded = false;
            }
            else
            {
                succeeded = base.Equals(other);
                // The serial number is compared ignoring case under the UI culture, while the base
                // class uses the current culture, so the two cultures can give different results.
                succeeded = succeeded && (String.Compare(this.SerialNumber, other.SerialNumber, true, CultureInfo.CurrentUICulture) == 0);
                succeeded = succeeded && (this.ModelGuid == other.ModelGuid);
                succeeded = succeeded && (this.DateIssued == other.DateIssued);
                succeeded = succeeded && (this.PrescribedBy == other.PrescribedBy);
            }

            return succeeded;
        }
    }
}
