/*
 * Records a humidifier prescription as an interaction: model id, comments, serial number,
 * prescriber id and issue date, added to the fields InteractionBaseDT provides. Serialization
 * builds on the base. GetObjectData calls the base first and then adds prefixed version entries
 * and this class's fields. The serialization constructor lets the base read its part before
 * reading schema 1.x here. AsInteractionSummary projects the record into a HumidifierRxSummary,
 * and Equals combines the base comparison with the local fields.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Globalization;
using Encore.DataContainers;
using Encore.DataContainers.People;
using Encore.DataContainers.BusinessUnits;
using EncoreLite.DataContainers;

namespace EncoreLite.DataContainers.Prescription
{
    [Serializable]
    public class HumidifierPrescriptionData : InteractionBaseDT, ISerializable, IEquatable<HumidifierPrescriptionData>
    {
        #region Properties

        public Guid HumidifierModelGuid { get; set; }

        public string Comments { get; set; }

        public string SerialNumber { get; set; }

        public Guid PrescribedBy { get; set; }

        public DateTime DateIssued { get; set; }

        /// <summary>
        /// Builds a new summary on each read; InteractionTime becomes InteractionDate and the model
        /// Guid becomes ModelGuid, while Comments is not carried into the summary.
        /// </summary>
        public override IInteractionSummary AsInteractionSummary
        {
            get
            {
                var prescription = new HumidifierRxSummary();

                prescription.CreatedBy = this.CreatedBy;
                prescription.CreatedTime = this.CreatedTime;
                prescription.DateIssued = this.DateIssued;
                prescription.InteractionDate = this.InteractionTime;
                prescription.InteractionGuid = this.InteractionGUID;
                prescription.ModelGuid = this.HumidifierModelGuid;
                prescription.PrescribedBy = this.PrescribedBy;
                prescription.SerialNumber = this.SerialNumber;

                return prescription;
            }
        }

        #endregion

        /// <summary>
        /// Minor 1 marks streams that include dateIssued; the reader stays on major 1 and checks
        /// the minor for that field.
        /// </summary>
        private const int SCHEMA_VERSION_MAJOR = 1;
        private const int SCHEMA_VERSION_MINOR = 1;
        
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public HumidifierPrescriptionData()
            : base(InteractionTypes.HumidifierPrescription)
        {
        }

        #region ISerializable Implementation And Constructor

        /// <summary>
        /// Special constructor needed for the ISerializable interface
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected HumidifierPrescriptionData(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // This check runs only after base(info, context) has already been called with the same
            // info.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Entry names carry a class prefix because base.GetObjectData writes into the same
            // SerializationInfo, and names must be unique within it.
            Int32 schemaVersionMajor = info.GetInt32("humidifierPrescriptionDataSchemaVersionMajor");
            Int32 schemaVersionMinor = info.GetInt32("humidifierPrescriptionDataSchemaVersionMinor");

            switch (schemaVersionMajor)
            {
                case 1:
                    this.HumidifierModelGuid = (Guid)info.GetValue("humidifierModelGuid", typeof(Guid));
                    this.Comments = info.GetString("comments");
                    this.SerialNumber = info.GetString("serialNumber");
                    this.PrescribedBy = (Guid)info.GetValue("prescribedBy", typeof(Guid));

                    // A 1.0 stream has no dateIssued entry, so DateIssued keeps default(DateTime),
                    // which is DateTime.MinValue.
                    if (schemaVersionMinor >= 1)
                    {
                        this.DateIssued = info.GetDateTime("dateIssued");
                    }
                    break;
                default:
                    throw new SerializationException(String.Format("Unknown Humidifier Prescription Data version. Major {0} Minor {1}", schemaVersionMajor, schemaVersionMinor));
            }
        }

        /// <summary>
        /// Implementation of the ISerialization interface.  Used by the serialization services
        /// to serialize this object to a file.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // The base's entries go in before this class's; both share one info, so no name here
            // may repeat one the base uses.
            base.GetObjectData(info, context);

            info.AddValue("humidifierPrescriptionDataSchemaVersionMajor", HumidifierPrescriptionData.SCHEMA_VERSION_MAJOR);
            info.AddValue("humidifierPrescriptionDataSchemaVersionMinor", HumidifierPrescriptionData.SCHEMA_VERSION_MINOR);
            info.AddValue("humidifierModelGuid", this.HumidifierModelGuid, typeof(Guid));
            info.AddValue("comments", this.Comments);
            info.AddValue("serialNumber", this.SerialNumber);
            info.AddValue("prescribedBy", this.PrescribedBy, typeof(Guid));
            // dateIssued is always written, so every stream from this class is 1.1 and carries it.
            info.AddValue("dateIssued", this.DateIssued);
        }

        #endregion

        #region IEquatable Implementation

        public bool Equals(HumidifierPrescriptionData other)
        {
            var same = true;
            if (other == null)
            {
                same = false;
            }
            else
            {
                // base.Equals(other) runs first, and when it reports a difference no local field
                // is compared.
                same = same && base.Equals(other);
                same = same && (this.HumidifierModelGuid == other.HumidifierModelGuid);
                // Comments compare case-sensitively (false) while SerialNumber ignores case
                // (true), so serials "ab12" and "AB12" match but comments that differ only in case
                // do not.
                same = same && (String.Compare(this.Comments, other.Comments, false, CultureInfo.CurrentCulture) == 0);
                same = same && (String.Compare(this.SerialNumber, other.SerialNumber, true, CultureInfo.CurrentCulture) == 0);
                same = same && (this.PrescribedBy == other.PrescribedBy);
                // DateTime == compares ticks only, so equal times with different DateTimeKind
                // values still match.
                same = same && (this.DateIssued == other.DateIssued);
            }

            return same;
        }

        #endregion
    }
}
