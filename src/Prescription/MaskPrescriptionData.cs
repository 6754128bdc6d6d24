/*
 * Records a mask prescription as an interaction on InteractionBaseDT: mask model id, comments, lot
 * number, prescriber id and issue date. GetObjectData writes the base's entries first and then
 * mask-prefixed schema 1.1 entries, and the serialization constructor reads in the same layers,
 * base first. AsInteractionSummary copies the record into a MaskRxSummary, and Equals adds the
 * local fields to the base comparison.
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
    public class MaskPrescriptionData : InteractionBaseDT, ISerializable, IEquatable<MaskPrescriptionData>
    {
        #region Properties

        public Guid MaskModelGuid { get; set; }

        public string Comments { get; set; }

        public string LotNumber { get; set; }

        public Guid PrescribedBy { get; set; }

        public DateTime DateIssued { get; set; }

        /// <summary>
        /// Creates a new MaskRxSummary on each read; LotNumber and the mask model Guid carry over,
        /// but Comments does not.
        /// </summary>
        public override IInteractionSummary AsInteractionSummary
        {
            get
            {
                var prescription = new MaskRxSummary();

                prescription.CreatedBy = this.CreatedBy;
                prescription.CreatedTime = this.CreatedTime;
                prescription.DateIssued = this.DateIssued;
                prescription.InteractionDate = this.InteractionTime;
                prescription.InteractionGuid = this.InteractionGUID;
                prescription.ModelGuid = this.MaskModelGuid;
                prescription.PrescribedBy = this.PrescribedBy;
                prescription.LotNumber = this.LotNumber;

                return prescription;
            }
        }

        #endregion

        /// <summary>
        /// Minor 1 marks streams that include dateIssued; the reader accepts both 1.0 and 1.1 under
        /// major 1.
        /// </summary>
        private const int SCHEMA_VERSION_MAJOR = 1;
        private const int SCHEMA_VERSION_MINOR = 1;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public MaskPrescriptionData()
            : base(InteractionTypes.MaskPrescription)
        {
        }

        #region ISerializable Implementation And Constructor

        /// <summary>
        /// Special constructor needed for the ISerializable interface
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected MaskPrescriptionData(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // The version names carry the mask prefix because the base's entries share this
            // SerializationInfo, where names must be unique.
            Int32 schemaVersionMajor = info.GetInt32("maskPrescriptionDataSchemaVersionMajor");
            Int32 schemaVersionMinor = info.GetInt32("maskPrescriptionDataSchemaVersionMinor");

            // Any major other than 1, for example 2, throws a SerializationException naming the
            // version found.
            switch (schemaVersionMajor)
            {
                case 1:
                    this.MaskModelGuid = (Guid)info.GetValue("maskModelGuid", typeof(Guid));
                    this.Comments = info.GetString("comments");
                    this.LotNumber = info.GetString("lotNumber");
                    this.PrescribedBy = (Guid)info.GetValue("prescribedBy", typeof(Guid));

                    // For a 1.0 stream the dateIssued lookup is skipped and DateIssued stays
                    // DateTime.MinValue.
                    if (schemaVersionMinor >= 1)
                    {
                        this.DateIssued = info.GetDateTime("dateIssued");
                    }
                    break;
                default:
                    throw new SerializationException(String.Format(CultureInfo.CurrentCulture, "Unable to deserialize Mask Prescription Data object, version {0}.{1}", schemaVersionMajor, schemaVersionMinor));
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

            // The base's entries go into the shared info before any mask entry.
            base.GetObjectData(info, context);

            info.AddValue("maskPrescriptionDataSchemaVersionMajor", MaskPrescriptionData.SCHEMA_VERSION_MAJOR);
            info.AddValue("maskPrescriptionDataSchemaVersionMinor", MaskPrescriptionData.SCHEMA_VERSION_MINOR);
            info.AddValue("maskModelGuid", this.MaskModelGuid, typeof(Guid));
            info.AddValue("comments", this.Comments);
            info.AddValue("lotNumber", this.LotNumber);
            info.AddValue("prescribedBy", this.PrescribedBy, typeof(Guid));
            // Written unconditionally, which is why the written minor is 1 rather than 0.
            info.AddValue("dateIssued", this.DateIssued);
        }

        #endregion

        #region IEquatable Implementation
        
        public bool Equals(MaskPrescriptionData other)
        {
            var same = true;
            if (other == null)
            {
                same = false;
            }
            else
            {
                // The base comparison gates the rest; a base mismatch leaves same false and skips
                // every later test.
                same = same && base.Equals(other);
                same = same && (this.MaskModelGuid == other.MaskModelGuid);
                // Comments must match exactly, including case, while LotNumber ignores case under
                // the current culture, so lot "l-7" equals "L-7".
                same = same && (String.Compare(this.Comments, other.Comments, false, CultureInfo.CurrentCulture) == 0);
                same = same && (String.Compare(this.LotNumber, other.LotNumber, true, CultureInfo.CurrentCulture) == 0);
                same = same && (this.PrescribedBy == other.PrescribedBy);
                // Issue dates match when their ticks match, regardless of DateTimeKind.
                same = same && (this.DateIssued == other.DateIssued);
            }

            return same;
        }

        #endregion
    }
}
