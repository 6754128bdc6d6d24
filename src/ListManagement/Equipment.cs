/*
 * Models equipment list entries. EquipmentData holds a description, active flag, sort order,
 * cross-reference GUID and an EquipmentType that is fixed at construction; AccessoryData is a
 * subclass whose type is always Accessory. Serialization chains through GetObjectData: the base
 * writes its version pair and fields, then AccessoryData adds only its own version pair. When
 * reading, the base constructor restores every field and maps an unknown stored type number to
 * Headgear, and the subclass constructor only checks its version. TypeDescription turns Type into
 * text through the TypeConverter registered for EquipmentType.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using Encore.DataContainers;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace EncoreLite.DataContainers.ListManagement
{
    [Serializable]
    public class EquipmentData : ISerializable, IEquatable<EquipmentData>
    {
        #region Constructors

        /// <summary>
        /// New items start active. Type can be set only here or during deserialization, because its
        /// setter is private.
        /// </summary>
        public EquipmentData(EquipmentType type)
        {
            this.Type = type;
            this.Active = true;
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">SerializationInfo from which to load object.</param>
        /// <param name="context">SerializationContext that is used to save the data.</param>
        protected EquipmentData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            int major = info.GetInt32("schemaVersionMajor");
            // The minor number appears only in the error message; every 1.x stream is read the
            // same way.
            int minor = info.GetInt32("schemaVersionMinor");

            switch (major)
            {
                case SCHEMA_VERSION_MAJOR:
                    {
                        this.Description = info.GetString("description");
                        this.SortOrder = info.GetInt32("sortOrder");
                        this.Active = info.GetBoolean("active");
                        this.EquipmentGuid = (Guid)info.GetValue("equipmentGuid", typeof(Guid));

                        // Type is stored as an int. A stored number that matches no EquipmentType
                        // member falls back to Headgear instead of failing.
                        int index = info.GetInt32("type");
                        if (Enum.IsDefined(typeof(EquipmentType), index))
                        {
                            this.Type = (EquipmentType)index;
                        }
                        else
                        {
                            this.Type = EquipmentType.Headgear;
                        }

                        break;
                    }
                default:
                    // For example, a major of 2 ends here with a message naming version 2.0.
                    throw new SerializationException(String.Format(CultureInfo.CurrentCulture, @"Unable to deserialize Equipment Data object, version {0}.{1}", major, minor));
            }
        }

        #endregion // Constructors

        #region Constants

        private const int SCHEMA_VERSION_MAJOR = 1;
        private const int SCHEMA_VERSION_MINOR = 0;

        #endregion


        #region Public Properties

        public string Description
        {
            get;
            set;
        }

        public bool Active
        {
            get;
            set;
        }

        public EquipmentType Type
        {
            get;
            // The private setter keeps Type fixed after construction, which is why AccessoryData
            // passes it through the base constructor.
            private set;
        }

        //GUID that represents the underlying concrete enumerated type.  Used to cross-reference interactions
        //against underlying types
        public Guid EquipmentGuid
        {
            get;
            set;
        }

        //Order this appears in the list
        public int SortOrder
        {
            get;
            set;
        }

        /// <summary>
        /// This is computed on every read and never serialized, and the converter is looked up by
        /// type each time.
        /// </summary>
        public string TypeDescription
        {
            get 
            {
                TypeConverter typeConverter = TypeDescriptor.GetConverter(typeof(EquipmentType));
                return typeConverter.ConvertToString(this.Type);
            }
        }

        #endregion Public Properties

        #region Public Methods

        #region ISerializable Members

        /// <summary>
        /// This is virtual so AccessoryData can override it, call it, and then add its own version
        /// entries.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            info.AddValue("schemaVersionMajor", SCHEMA_VERSION_MAJOR);
            info.AddValue("schemaVersionMinor", SCHEMA_VERSION_MINOR);

            info.AddValue("description", this.Description);
            // The enum is written as an int so the reader can use GetInt32 and apply the
            // Enum.IsDefined check.
            info.AddValue("type", this.Type, typeof(int));
            info.AddValue("sortOrder", this.SortOrder);
            info.AddValue("active", this.Active);
            info.AddValue("equipmentGuid", this.EquipmentGuid, typeof(Guid));
        }

        #endregion

        #region IEquatable<EquipmentData>

        /// <summary>
        /// Description is compared ignoring case under the current culture; the GUID, sort order,
        /// active flag and type must match exactly.
        /// </summary>
        public bool Equals(EquipmentData other)
        {
            Boolean equal = true;

            if (other == null)
            {
                equal = false;
            }
            else
            {
                equal = equal && this.EquipmentGuid.Equals(other.EquipmentGuid);
                equal = equal && 0 == String.Compare(this.Description, other.Description, true, CultureInfo.CurrentCulture);
                equal = equal && this.SortOrder == other.SortOrder;
                equal = equal && this.Active == other.Active;
                equal = equal && this.Type == other.Type;
            }

            return equal;
        }

        #endregion // IEquatable<EquipmentData>

        #endregion Public Methods
    }

    [Serializable]
    public class AccessoryData : EquipmentData, IEquatable<AccessoryData>, ISerializable
    {
        /// <summary>
        /// This fixes Type to Accessory, and the subclass offers no other way to change it.
        /// </summary>
        public AccessoryData() :
            base(EquipmentType.Accessory)
        {
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">SerializationInfo from which to load object.</param>
        /// <param name="context">SerializationContext that is used to save the data.</param>
        protected AccessoryData(SerializationInfo info, StreamingContext context)
            : base(info, context )
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            // These keys carry a class prefix so they differ from the base's schemaVersionMajor
            // and schemaVersionMinor in the same info.
            int major = info.GetInt32("AccessoryDataSchemaVersionMajor");
            int minor = info.GetInt32("AccessoryDataSchemaVersionMinor");

            switch (major)
            {
                // Major 1 has nothing extra to read, because the base constructor has already
                // loaded every field.
                case SCHEMA_VERSION_MAJOR:
                    {
                        break;
                    }
                default:
                    // A stream that the base read successfully still fails here if its accessory
                    // major is not 1.
                    throw new SerializationException(String.Format(CultureInfo.CurrentCulture, @"Unable to deserialize Accessory Data object, version {0}.{1}", major, minor));
            }
        }
        
        #region ISerializable Members

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            
            // The base call writes all the equipment fields; without it only the accessory version
            // pair would be stored.
            base.GetObjectData(info, context);

            info.AddValue("AccessoryDataSchemaVersionMajor", SCHEMA_VERSION_MAJOR);
            info.AddValue("AccessoryDataSchemaVersionMinor", SCHEMA_VERSION_MINOR);
        }

        #endregion

#region IEquatable<AccessoryData>

        public bool Equals(AccessoryData other)
                {
                    Boolean equal = true;

                    if (other == null)
                    {
                        equal = false;
                    }
                    else
                    {
                        // Only base fields are compared because the subclass adds none. The call
                        // binds to EquipmentData.Equals(EquipmentData), not to object.Equals.
                        equal = equal && base.Equals(other);
                    }

                    return equal;
                }

        #endregion // IEquatable<AccessoryData>

        #region Constants

        /// <summary>
        /// These are separate from the base's constants of the same names, which are private to
        /// EquipmentData.
        /// </summary>
        private const int SCHEMA_VERSION_MAJOR = 1;
        private const int SCHEMA_VERSION_MINOR = 0;

        #endregion
    }

}
