using System;
using System.Text;
using Encore.DataContainers;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Globalization;

namespace EncoreLite.DataContainers
{
    /// <summary>
    /// Summary object of an Interaction, which contains all meta data of an Interaction from a device interaction.
    /// </summary>
    [Serializable]
    public abstract class IInteractionSummary : IEquatable<IInteractionSummary>, ISerializable
    {
        /// <summary>
        /// These version numbers are written by GetObjectData and checked by the deserialization
        /// constructor; only major version 1 can be read back, so raising the major version without
        /// adding a matching case makes old and new data unreadable to each other.
        /// </summary>
        private const int SCHEMA_VERSION_MAJOR = 1;    // Schema major version specific to this Interaction Summary object 
        private const int SCHEMA_VERSION_MINOR = 0;    // Schema minor version specific to this Interaction Summary object 
        /// <summary>
        /// Constructor to create a base Interaction Summary object with given Interaction Type
        /// </summary>
        /// <param name="interactionType">Interaction type</param>
        protected IInteractionSummary(InteractionTypes interactionType)
        {
            // InteractionType has a private setter, so a derived class fixes its type here once
            // and callers cannot change it later.
            InteractionType = interactionType;
        }

        /// <summary>
        /// Constructor used for deserialization
        /// </summary>
        protected IInteractionSummary(SerializationInfo info, StreamingContext context)
        {
            //--- Parameter Check ---
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Get schema versions
            int schemaVersionMajor = info.GetInt32("schemaVersionMajor");
            int schemaVersionMinor = info.GetInt32("schemaVersionMinor");

            // The minor version is read but only used in the error message; every 1.x stream is
            // read with the same field list.
            switch (schemaVersionMajor)
            {
                case 1:
                    // The type is stored as a plain integer, so a value this build does not know
                    // is accepted instead of failing the whole read.
                    int interactionTypeValue = info.GetInt32("interactionType");
                    if (Enum.IsDefined(typeof(InteractionTypes), interactionTypeValue))
                    {
                        InteractionType = (InteractionTypes)interactionTypeValue;
                    }
                    else
                    {
                        // An unknown stored type falls back to the enum's zero value and is not
                        // rejected, so the real type of such a record is lost after a round trip.
                        InteractionType = default(InteractionTypes);
                    }
                    InteractionGuid = (Guid)info.GetValue("interactionGuid", typeof(Guid));
                    InteractionDate = info.GetDateTime("interactionDate");
                    CreatedTime = info.GetDateTime("createdTime");
                    CreatedBy = info.GetString("createdBy");
                    break;

                default:
                    throw new SerializationException(String.Format(CultureInfo.CurrentCulture, "Unable to deserialize Interaction Summary Base object, version {0}.{1}", schemaVersionMajor, schemaVersionMinor));
            }
        }

        /// <summary>
        /// Interaction Type
        /// </summary>
        public InteractionTypes InteractionType { get; private set; }

        /// <summary>
        /// Globally unique Interaction Guid
        /// </summary>
        public Guid InteractionGuid { get; set; }

        /// <summary>
        /// Interaction date and time
        /// </summary>
        public DateTime InteractionDate { get; set; }

        /// <summary>
        /// Interaction created time
        /// </summary>
        public DateTime CreatedTime { get; set; }

        /// <summary>
        /// Interaction created by name
        /// </summary>
        public string CreatedBy { get; set; }

        /// <summary>
        /// Override for the ISerializable interface GetObjectData method
        /// </summary>
        /// <param name="info">Serialization info representing the object being serialized</param>
        /// <param name="context">Streaming context for the serialization request</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            //--- Parameter check ---
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Serialize version numbers
            info.AddValue("schemaVersionMajor", SCHEMA_VERSION_MAJOR);
            info.AddValue("schemaVersionMinor", SCHEMA_VERSION_MINOR);

            // Serialize
            info.AddValue("interactionType", InteractionType, typeof(int));
            info.AddValue("interactionGuid", InteractionGuid, typeof(Guid));
            info.AddValue("interactionDate", InteractionDate);
            info.AddValue("createdTime", CreatedTime);
            info.AddValue("createdBy", CreatedBy);
        }

        /// <summary>
        /// Equality ignores letter case in CreatedBy and uses the current culture, so the result
        /// can depend on the machine's culture settings; two null CreatedBy values compare equal.
        /// </summary>
        public virtual bool Equals(IInteractionSummary other)
        {
            bool succeeded = true;

            // A null argument gives false instead of throwing.
            if (other == null)
            {
                succeeded = false;
            }
            else
            {
                succeeded = succeeded && (InteractionType == other.InteractionType);
                succeeded = succeeded && (InteractionGuid == other.InteractionGuid);
                succeeded = succeeded && (InteractionDate == other.InteractionDate);
                succeeded = succeeded && (CreatedTime == other.CreatedTime);
                succeeded = succeeded && (String.Compare(CreatedBy, other.CreatedBy, true, CultureInfo.CurrentCulture) == 0);
            }

            return succeeded;
        }
    }
}
