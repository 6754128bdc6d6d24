namespace EncoreLite.DataContainers
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    /// <summary>
    /// Provides summary information about a patient.
    /// </summary>
    [Serializable]
    public class ListData : ISerializable, IEquatable<ListData>
    {
        /// <summary>
        /// Schema version for serialization.
        /// </summary>
        private const int SCHEMA_VERSION_MAJOR = 1;

        /// <summary>
        /// Schema version for serialization.
        /// </summary>
        private const int SCHEMA_VERSION_MINOR = 0;

        /// <summary>
        /// Initializes a new instance of the ListData class
        /// </summary>
        public ListData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ListData class.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> populated with data.</param>
        /// <param name="context">The source for this deserialization.</param>
        protected ListData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // The unprefixed key names are shared with PatientData; that is fine only while the
            // two are never written into one SerializationInfo.
            int major = info.GetInt32("schemaVersionMajor");
            int minor = info.GetInt32("schemaVersionMinor");

            switch (major)
            {
            case 1:
                this.Name = info.GetString("name");
                this.PatientID = info.GetString("patientID");
                this.Address1 = info.GetString("address1");
                this.HomePhone = info.GetString("homePhone");
                this.CellPhone = info.GetString("cellPhone");
                this.EMail = info.GetString("email");
                // The key here is "Guid" with a capital G, as GetObjectData writes it, while
                // PatientData uses "guid".
                this.GUID = (Guid)info.GetValue("Guid", typeof(Guid));
                break;
            default:
                string exceptionString = string.Format(CultureInfo.CurrentCulture, "Unable to deserialize List Data object, version {0}.{1}", major, minor);
                throw new SerializationException(exceptionString);
            }
        }

        /// <summary>
        /// Gets or sets the name of the patient.
        /// </summary>
        /// <value>The name of the patient.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the patient ID.
        /// </summary>
        /// <value>The patient ID.</value>
        public string PatientID { get; set; }

        /// <summary>
        /// Gets or sets the address part 1.
        /// </summary>
        /// <value>The address part 1.</value>
        public string Address1 { get; set; }

        /// <summary>
        /// Gets or sets the patient's home phone.
        /// </summary>
        /// <value>The patient's home phone.</value>
        public string HomePhone { get; set; }

        /// <summary>
        /// Gets or sets the patient's cell phone.
        /// </summary>
        /// <value>The patient's cell phone.</value>
        public string CellPhone { get; set; }

        /// <summary>
        /// Gets or sets the patient's email.
        /// </summary>
        /// <value>The patient's email.</value>
        public string EMail { get; set; }

        /// <summary>
        /// Gets or sets the GUID.
        /// </summary>
        /// <value>The GUID.</value>
        public Guid GUID { get; set; }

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

            info.AddValue("name", this.Name);
            info.AddValue("patientID", this.PatientID);
            info.AddValue("address1", this.Address1);
            info.AddValue("homePhone", this.HomePhone);
            info.AddValue("cellPhone", this.CellPhone);
            info.AddValue("email", this.EMail);
            info.AddValue("Guid", this.GUID, typeof(Guid));
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>True if equal, false otherwise.</returns>
        public bool Equals(ListData other)
        {
            bool equal = true;
            if (other == null)
            {
                equal = false;
            }
            else
            {
                // Every text field, including the email and phone numbers, compares without regard
                // to case in the current culture.
                equal = equal && string.Compare(this.Name, other.Name, true, CultureInfo.CurrentCulture) == 0;
                equal = equal && string.Compare(this.PatientID, other.PatientID, true, CultureInfo.CurrentCulture) == 0;
                equal = equal && string.Compare(this.Address1, other.Address1, true, CultureInfo.CurrentCulture) == 0;
                equal = equal && string.Compare(this.HomePhone, other.HomePhone, true, CultureInfo.CurrentCulture) == 0;
                equal = equal && string.Compare(this.CellPhone, other.CellPhone, true, CultureInfo.CurrentCulture) == 0;
                equal = equal && string.Compare(this.EMail, other.EMail, true, CultureInfo.CurrentCulture) == 0;
                equal = equal && this.GUID == other.GUID;
            }

            return equal;
        }
    }
}
