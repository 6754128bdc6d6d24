namespace EncoreLite.DataContainers.Prescription
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using Encore.DataContainers;

    /// <summary>
    ///  Provides information about a prescribed accessory for a patient
    /// </summary>
    [Serializable]
    public class AccessoryPrescriptionData : InteractionBaseDT, ISerializable, IEquatable<AccessoryPrescriptionData>
    {
        /// <summary>
        /// Schema version for serialization.
        /// </summary>
        private const int SCHEMA_VERSION_MAJOR = 1;

        /// <summary>
        /// Schema version for serialization.
        /// </summary>
        private const int SCHEMA_VERSION_MINOR = 1;

        /// <summary>
        /// Initializes a new instance of the AccessoryPrescriptionData class
        /// </summary>
        public AccessoryPrescriptionData()
            : base(InteractionTypes.AccessoryPrescription)
        {
        }

        /// <summary>
        /// Initializes a new instance of the AccessoryPrescriptionData class.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> populated with data.</param>
        /// <param name="context">The source for this deserialization.</param>
        protected AccessoryPrescriptionData(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor runs first and already reads from info, so a null info fails
            // there before this check is reached.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Keys carry a class prefix because the base class writes its own fields into the same
            // SerializationInfo; a bare key could collide with a base key.
            int major = info.GetInt32("accessoryPrescriptionDataSchemaVersionMajor");
            int minor = info.GetInt32("accessoryPrescriptionDataSchemaVersionMinor");

            switch (major)
            {
            case SCHEMA_VERSION_MAJOR:
                AccessoryModelGuid = (Guid)info.GetValue("accessoryModelGuid", typeof(Guid));
                Comments = info.GetString("comments");
                SerialNumber = info.GetString("serialNumber");
                PrescribedBy = (Guid)info.GetValue("prescribedBy", typeof(Guid));

                // Minor version 0 streams have no dateIssued entry, so reading it unconditionally
                // would throw; such objects keep DateIssued at DateTime.MinValue.
                if (minor >= 1)
                {
                    DateIssued = info.GetDateTime("dateIssued");
                }

                break;
            default:
                // Any major other than 1 is rejected, so a change that breaks the layout must
                // raise the major and add a case here for the older one.
                string exceptionString = string.Format(CultureInfo.CurrentCulture, "Unable to deserialize Accessory Prescription Data object, version {0}.{1}", major, minor);
                throw new SerializationException(exceptionString);
            }
        }

        public Guid AccessoryModelGuid { get; set; }

        public string Comments { get; set; }

        public string SerialNumber { get; set; }

        public Guid PrescribedBy { get; set; }

        public DateTime DateIssued { get; set; }

        /// <summary>
        /// Gets the interaction summary.
        /// </summary>
        /// <value>The interaction summary.</value>
        public override IInteractionSummary AsInteractionSummary
        {
            get
            {
                var result = new AccessoryRxSummary();
                result.CreatedBy = this.CreatedBy;
                result.CreatedTime = this.CreatedTime;
                result.DateIssued = this.DateIssued;
                result.InteractionDate = this.InteractionTime;
                result.InteractionGuid = this.InteractionGUID;
                result.ModelGuid = this.AccessoryModelGuid;
                result.PrescribedBy = this.PrescribedBy;
                result.SerialNumber = this.SerialNumber;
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

            // The base writes first; the deserializing constructor reads the base through
            // base(info, context), so both sides stay in step.
            base.GetObjectData(info, context);
            info.AddValue("accessoryPrescriptionDataSchemaVersionMajor", SCHEMA_VERSION_MAJOR);
            info.AddValue("accessoryPrescriptionDataSchemaVersionMinor", SCHEMA_VERSION_MINOR);

            info.AddValue("accessoryModelGuid", this.AccessoryModelGuid, typeof(Guid));
            info.AddValue("comments", this.Comments);
            info.AddValue("serialNumber", this.SerialNumber);
            info.AddValue("prescribedBy", this.PrescribedBy, typeof(Guid));
            // DateIssued is always written, which is what lets the reader rely on minor >= 1 to
            // find it.
            info.AddValue("dateIssued", this.DateIssued);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>True if equal, false otherwise.</returns>
        public bool Equals(AccessoryPrescriptionData other)
        {
            bool equal = true;
            if (other == null)
            {
                equal = false;
            }
            else
            {
                equal = equal && base.Equals(other);

                equal = equal && this.AccessoryModelGuid == other.AccessoryModelGuid;
                // Comments compare case-sensitively while SerialNumber ignores case, so serials
                // that differ only in case count as equal.
                equal = equal && string.Compare(this.Comments, other.Comments, false, CultureInfo.CurrentCulture) == 0;
                equal = equal && string.Compare(this.SerialNumber, other.SerialNumber, true, CultureInfo.CurrentCulture) == 0;
                equal = equal && this.PrescribedBy == other.PrescribedBy;
                // DateTime equality compares ticks only, so the same instant stored with different
                // Kind values still compares equal.
                equal = equal && this.DateIssued == other.DateIssued;
            }

            return equal;
        }
    }
}
