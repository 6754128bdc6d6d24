namespace EncoreLite.DataContainers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    /// <summary>
    /// Provides summary information about a patient.
    /// </summary>
    [Serializable]
    public class PatientData : ISerializable, IEquatable<PatientData>
    {
        /// <summary>
        /// Schema version for serialization.
        /// </summary>
        private const int SCHEMA_VERSION_MAJOR = 2;

        /// <summary>
        /// Schema version for serialization.
        /// </summary>
        private const int SCHEMA_VERSION_MINOR = 3;

        /// <summary>
        /// Constructor for PatientData
        /// </summary>
        public PatientData()
        {
            // Both are created so Equals, which dereferences Demographics and Interactions, does
            // not hit null on a new instance.
            this.Interactions = new Dictionary<Guid, IInteractionSummary>();
            this.Demographics = new PatientDemographics();
        }

        /// <summary>
        /// Initializes a new instance of the PatientData class.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> populated with data.</param>
        /// <param name="context">The source for this deserialization.</param>
        protected PatientData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            int major = info.GetInt32("schemaVersionMajor");
            int minor = info.GetInt32("schemaVersionMinor");

            switch (major)
            {
            // Version 1 streams have no interactions, so an empty dictionary is made to keep
            // Interactions non-null.
            case 1:
                this.Guid = (Guid)info.GetValue("guid", typeof(Guid));
                this.Demographics = (PatientDemographics)info.GetValue("patientDemographics", typeof(PatientDemographics));
                this.Interactions = new Dictionary<Guid, IInteractionSummary>();
                break;
            case 2:
                this.Guid = (Guid)info.GetValue("guid", typeof(Guid));
                this.Demographics = (PatientDemographics)info.GetValue("patientDemographics", typeof(PatientDemographics));
                // Each minor adds fields on top of the earlier ones: 1 adds audit fields, 2 adds
                // interactions, 3 adds the date-range flag.
                if (minor >= 1)
                {
                    this.CreatedBy = info.GetString("createdBy");
                    this.CreatedTime = info.GetDateTime("createdTime");
                    this.UpdatedBy = info.GetString("updatedBy");
                    this.UpdatedTime = info.GetDateTime("updatedTime");
                }

                if (minor >= 2)
                {
                    this.Interactions = (Dictionary<Guid, IInteractionSummary>)info.GetValue("interactions", typeof(Dictionary<Guid, IInteractionSummary>));

                    // Nested under minor >= 2, which already holds whenever minor >= 3 is true.
                    if (minor >= 3)
                    {
                        this.DateRangeFiltered = info.GetBoolean("dateRangeFiltered");
                    }
                }
                else
                {
                    // 2.0 and 2.1 streams have no interactions entry, so an empty dictionary
                    // stands in.
                    this.Interactions = new Dictionary<Guid, IInteractionSummary>();
                }

                break;
            default:
                string exceptionString = string.Format(CultureInfo.CurrentCulture, "Unable to deserialize Patient Data object, version {0}.{1}", major, minor);
                throw new SerializationException(exceptionString);
            }
        }

        /// <summary>
        /// The primary GUID of this patient.
        /// </summary>
        public Guid Guid { get; set; }

        /// <summary>
        /// Gets or sets the demographics.
        /// </summary>
        /// <value>The demographics.</value>
        public PatientDemographics Demographics { get; set; }

        public IDictionary<Guid, IInteractionSummary> Interactions { get; private set; }

        /// <summary>
        /// Gets or sets the created GMT time.
        /// </summary>
        /// <value>The created time.</value>
        public DateTime CreatedTime { get; set; }

        /// <summary>
        /// Gets or sets who created this patient.
        /// </summary>
        /// <value>The created by.</value>
        public string CreatedBy { get; set; }

        /// <summary>
        /// Gets or sets the updated GMT time.
        /// </summary>
        /// <value>The updated time.</value>
        public DateTime UpdatedTime { get; set; }

        /// <summary>
        /// Gets or sets who did the last update.
        /// </summary>
        /// <value>The updated by.</value>
        public string UpdatedBy { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance's interactions only show a subset for a given time range.
        /// </summary>
        /// <value>
        /// <c>true</c> if [date range filtered]; otherwise, <c>false</c>.
        /// </value>
        public bool DateRangeFiltered { get; set; }

        /// <summary>
        /// Serializes the specified instance.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> populated with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            info.AddValue("schemaVersionMajor", SCHEMA_VERSION_MAJOR);
            info.AddValue("schemaVersionMinor", SCHEMA_VERSION_MINOR);

            info.AddValue("guid", this.Guid, typeof(Guid));
            info.AddValue("patientDemographics", this.Demographics, typeof(PatientDemographics));
            // Written as Dictionary so the reader's cast at minor >= 2 matches the stored type.
            info.AddValue("interactions", this.Interactions, typeof(Dictionary<Guid, IInteractionSummary>));

            info.AddValue("createdBy", this.CreatedBy);
            info.AddValue("createdTime", this.CreatedTime);
            info.AddValue("updatedBy", this.UpdatedBy);
            info.AddValue("updatedTime", this.UpdatedTime);
            info.AddValue("dateRangeFiltered", this.DateRangeFiltered);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>True if equal, false otherwise.</returns>
        public bool Equals(PatientData other)
        {
            bool equal = true;
            if (other == null)
            {
                equal = false;
            }
            else
            {
                equal = equal && this.Guid == other.Guid;
                // Demographics must not be null here; a deserialized null would throw instead of
                // returning false.
                equal = equal && this.Demographics.Equals(other.Demographics);
                // Only the number of interactions is compared, not their keys or contents, and the
                // audit fields and DateRangeFiltered are ignored.
                equal = equal && this.Interactions.Count == other.Interactions.Count;
            }

            return equal;
        }
    }
}
