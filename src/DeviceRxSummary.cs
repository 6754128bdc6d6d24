using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Encore.DataContainers;
using System.Globalization;

namespace EncoreLite.DataContainers
{
#if !EMBEDDED
    /// <summary>
    /// InteractionSummary for Device Prescriptions
    /// </summary>
    [Serializable]
    public class DeviceRxSummary : IInteractionSummary, IEquatable<DeviceRxSummary>, ISerializable
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public DeviceRxSummary() :
            base(InteractionTypes.DeviceRx)
        {

        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">SerializationInfo from which to load object.</param>
        /// <param name="context">SerializationContext that is used to save the data.</param>
        protected DeviceRxSummary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            int major = info.GetInt32("deviceRxSummaryMajorVersion");
            int minor = info.GetInt32("deviceRxSummaryMinorVersion");

            switch (major)
            {
                case SCHEMA_VERSION_MAJOR:
                    {
                        this.Device = info.GetString("device");
                        this.ModelNumber = info.GetString("modelNumber");
                        this.SerialNumber = info.GetString("serialNumber");
                        this.IsValid = info.GetBoolean("isValid");
                        this.DateIssued = info.GetDateTime("dateIssued");
                        int index = info.GetInt32("prescriptionType");
                        if (Enum.IsDefined(typeof(PrescriptionTypes), index))
                        {
                            this.PrescriptionType = (PrescriptionTypes)index;
                        }
                        else
                        {
                            this.PrescriptionType = PrescriptionTypes.Retail;
                        }

                        this.PrescribedBy = (Guid)info.GetValue("prescribedBy", typeof(Guid));

                        break;
                    }
                default:
                    throw new SerializationException(String.Format(CultureInfo.CurrentCulture, @"Unable to deserialize Device Prescription Summary object, version {0}.{1}", major, minor));
            }
        }

        #endregion
        #region Constants

        private const int SCHEMA_VERSION_MAJOR = 1;
        private const int SCHEMA_VERSION_MINOR = 0;

        #endregion Constants

        #region Public Properties

        public string Device
        {
            get;
            set;
        }

        public string ModelNumber
        {
            get;
            set;
        }

        public string SerialNumber
        {
            get;
            set;
        }

        public bool IsValid
        {
            get;
            set;
        }

        public DateTime DateIssued
        {
            get;
            set;
        }

        public PrescriptionTypes PrescriptionType
        {
            get;
            set;
        }

        public Guid PrescribedBy
        {
            get;
            set;
        }

        #endregion Public Properties

        #region Public Methods

        #region ISerializable Members
        /// <summary>
        /// Writes object data into SerializationInfo.
        /// </summary>
        /// <param name="context">StreamingContext.</param>
        /// <param name="info">SerializationInfo.</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            base.GetObjectData(info, context);

            info.AddValue("deviceRxSummaryMajorVersion", SCHEMA_VERSION_MAJOR);
            info.AddValue("deviceRxSummaryMinorVersion", SCHEMA_VERSION_MINOR);

            info.AddValue("device", this.Device);
            info.AddValue("modelNumber", this.ModelNumber);
            info.AddValue("serialNumber", this.SerialNumber);
            info.AddValue("isValid", this.IsValid);
            info.AddValue("dateIssued", this.DateIssued);
            info.AddValue("prescriptionType", this.PrescriptionType, typeof(int));
            info.AddValue("prescribedBy", this.PrescribedBy, typeof(Guid));
        }

        #endregion


        #region IEquatable<DeviceRxSummary>

        public bool Equals(DeviceRxSummary other)
        {
            Boolean equal = true;

            if (other == null)
            {
                equal = false;
            }
            else
            {
                equal = base.Equals(other);

                equal = equal && String.Compare(this.Device, other.Device, true, CultureInfo.CurrentCulture) == 0;
                equal = equal && String.Compare(this.ModelNumber, other.ModelNumber, true, CultureInfo.CurrentCulture) == 0;
                equal = equal && String.Compare(this.SerialNumber, other.SerialNumber, true, CultureInfo.CurrentCulture) == 0;
                equal = equal && this.IsValid == other.IsValid;
                equal = equal && this.DateIssued == other.DateIssued;
                equal = equal && this.PrescriptionType == other.PrescriptionType;
                equal = equal && this.PrescribedBy == other.PrescribedBy;
            }

            return equal;
        }

        #endregion // IEquatable<DeviceRxSummary>
        
        #endregion Public Methods
    }
#endif
}
