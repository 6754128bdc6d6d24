/*
 * Holds a humidifier prescription summary (serial number, model GUID, issue date and prescriber
 * GUID) on top of the IInteractionSummary base, and is created with InteractionTypes.HumidifierRx.
 * GetObjectData calls the base first, then writes a humidifier-specific version pair and the four
 * values. The protected constructor lets the base read its part, then accepts only major 1 and
 * reads the same keys back. Equals combines the base comparison with a case-insensitive serial
 * match and exact GUID and date checks.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Encore.DataContainers;
using System.Diagnostics.CodeAnalysis;
using System.Xml.XPath;
using System.Globalization;

namespace EncoreLite.DataContainers
{
    /// <summary>
    /// InteractionSummary for Humidifier Prescriptions
    /// </summary>
    [Serializable]
    public class HumidifierRxSummary : IInteractionSummary, IEquatable<HumidifierRxSummary>, ISerializable
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public HumidifierRxSummary() :
            base(InteractionTypes.HumidifierRx)
        {

        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">SerializationInfo from which to load object.</param>
        /// <param name="context">SerializationContext that is used to save the data.</param>
        protected HumidifierRxSummary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            // These keys carry a class prefix so they cannot collide with entries the base writes
            // into the same info.
            int major = info.GetInt32("humidifierRxSummaryMajorVersion");
            int minor = info.GetInt32("humidifierRxSummaryMinorVersion");

            // The minor is not used when reading, so any 1.x stream loads through the first case.
            switch (major)
            {
                case SCHEMA_VERSION_MAJOR:
                    {
                        this.SerialNumber = info.GetString("serialNumber");
                        // SerializationInfo has no Guid getter, so Guids are read with GetValue
                        // and then cast.
                        this.ModelGuid = (Guid)info.GetValue("modelGUID", typeof(Guid));
                        this.DateIssued = info.GetDateTime("dateIssued");
                        this.PrescribedBy = (Guid)info.GetValue("prescribedBy", typeof(Guid));
                        break;
                    }
                default:
                    // For example, a stream at major 2, minor 0 fails here with a message naming
                    // version 2.0.
                    throw new SerializationException(String.Format(CultureInfo.CurrentCulture, @"Unable to deserialize Humidifier Prescription Summary object, version {0}.{1}", major, minor));
            }
        }

        #endregion
        #region Constants

        /// <summary>
        /// GetObjectData writes this value, and it is the only major the constructor accepts.
        /// </summary>
        private const int SCHEMA_VERSION_MAJOR = 1;
        private const int SCHEMA_VERSION_MINOR = 0;

        #endregion

        #region Public Properties

        public string SerialNumber
        {
            get;
            set;
        }

        public Guid ModelGuid
        {
            get;
            set;
        }

        public DateTime DateIssued
        {
            get;
            set;
        }

        public Guid PrescribedBy
        {
            get;
            set;
        }
        #endregion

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
            // The base writes into the same info, so none of the key names below may repeat a base
            // key.
            base.GetObjectData(info, context);

            info.AddValue("humidifierRxSummaryMajorVersion", SCHEMA_VERSION_MAJOR);
            info.AddValue("humidifierRxSummaryMinorVersion", SCHEMA_VERSION_MINOR);

            info.AddValue("serialNumber", this.SerialNumber);
            info.AddValue("modelGUID", this.ModelGuid, typeof(Guid));
            info.AddValue("dateIssued", this.DateIssued);
            info.AddValue("prescribedBy", this.PrescribedBy, typeof(Guid));
        }

        #endregion


        #region IEquatable<HumidifierRxSummary>

        /// <summary>
        /// The serial number is compared ignoring case under CurrentUICulture, and two null serials
        /// count as equal. The GUIDs and the date must match exactly.
        /// </summary>
        public bool Equals(HumidifierRxSummary other)
        {
            Boolean equal = true;

            if (other == null)
            {
                equal = false;
            }
            else
            {
                // This assigns the base result rather than combining it, which is equivalent
                // because equal is still true at this point.
                equal = base.Equals(other);

                equal = equal && String.Compare(this.SerialNumber, other.SerialNumber, true, CultureInfo.CurrentUICulture) == 0;
                equal = equal && this.ModelGuid == other.ModelGuid;
                equal = equal && this.DateIssued == other.DateIssued;
                equal = equal && this.PrescribedBy == other.PrescribedBy;
            }

            return equal;
        }

        #endregion // IEquatable<HumidifierRxSummary>

        #endregion Public Methods
    }
}
