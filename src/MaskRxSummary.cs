/*
 * Holds a mask prescription summary (lot number, model GUID, issue date and prescriber GUID) on
 * top of the IInteractionSummary base, and is created with InteractionTypes.MaskRx. Writing calls
 * the base first, then adds a mask-specific version pair and the four values. Reading lets the
 * base constructor take its part, then accepts only major 1 and reads the same keys back. Equals
 * requires base equality, a case-insensitive lot-number match and identical GUIDs and date.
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
    /// InteractionSummary for Mask Prescriptions
    /// </summary>
    [Serializable]
    public class MaskRxSummary : IInteractionSummary, IEquatable<MaskRxSummary>, ISerializable
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public MaskRxSummary() :
            base(InteractionTypes.MaskRx)
        {

        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">SerializationInfo from which to load object.</param>
        /// <param name="context">SerializationContext that is used to save the data.</param>
        protected MaskRxSummary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            // The class-prefixed keys keep this version pair apart from the base's entries, and
            // the minor is used only in the error text.
            int major = info.GetInt32("maskRxSummaryMajorVersion");
            int minor = info.GetInt32("maskRxSummaryMinorVersion");

            switch (major)
            {
                case SCHEMA_VERSION_MAJOR:
                    {
                        this.LotNumber = info.GetString("lotNumber");
                        // The Guid is read with GetValue and a cast because SerializationInfo has
                        // no dedicated Guid getter.
                        this.ModelGuid = (Guid)info.GetValue("modelGUID", typeof(Guid));
                        this.DateIssued = info.GetDateTime("dateIssued");
                        this.PrescribedBy = (Guid)info.GetValue("prescribedBy", typeof(Guid));
                        break;
                    }
                default:
                    // For example, a stream at major 3, minor 1 stops here with a message naming
                    // version 3.1.
                    throw new SerializationException(String.Format(CultureInfo.CurrentCulture, @"Unable to deserialize Mask Prescription Summary object, version {0}.{1}", major, minor));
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

        public string LotNumber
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
            // The base writes into the same info first, so the keys below must not repeat any base
            // key.
            base.GetObjectData(info, context);

            info.AddValue("maskRxSummaryMajorVersion", SCHEMA_VERSION_MAJOR);
            info.AddValue("maskRxSummaryMinorVersion", SCHEMA_VERSION_MINOR);

            info.AddValue("lotNumber", this.LotNumber);
            info.AddValue("modelGUID", this.ModelGuid, typeof(Guid));
            info.AddValue("dateIssued", this.DateIssued);
            // Unlike modelGUID, this entry is added without a declared type, so it is stored as
            // the value's runtime type, Guid, which matches the constructor's cast.
            info.AddValue("prescribedBy", this.PrescribedBy);
        }

        #endregion


        #region IEquatable<MaskRxSummary>

        public bool Equals(MaskRxSummary other)
        {
            Boolean equal = true;

            if (other == null)
            {
                equal = false;
            }
            else
            {
                equal = base.Equals(other);

                // The lot number is compared ignoring case under CurrentUICulture, and two null
                // lot numbers count as equal.
                equal = equal && String.Compare(this.LotNumber, other.LotNumber, true, CultureInfo.CurrentUICulture) == 0;
                equal = equal && this.ModelGuid == other.ModelGuid;
                equal = equal && this.DateIssued == other.DateIssued;
                equal = equal && this.PrescribedBy == other.PrescribedBy;
            }

            return equal;
        }

        #endregion // IEquatable<MaskRxSummary>
        #endregion Public Methods
    }
}
