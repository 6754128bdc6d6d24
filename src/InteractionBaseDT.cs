using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using Encore.DataContainers;

namespace EncoreLite.DataContainers
{
  /// <summary>
  /// A Data Transfer Object representing the fields common to all Interactions.
  /// This class provides an override for the ISerializable.GetObjectData method.
  /// </summary>
  [Serializable]
  public class InteractionBaseDT : ISerializable, IEquatable<InteractionBaseDT>
  {
    /// <summary>
    /// Written as "schemaVersionMajor" and "schemaVersionMinor". The deserialization constructor
    /// accepts majors 1 to 4 only, so a higher major written here could not be read back by it.
    /// </summary>
    private const int SCHEMA_VERSION_MAJOR = 4;
    private const int SCHEMA_VERSION_MINOR = 1;

    /// <summary>
    /// Initializes a new instance of the InteractionBaseDT class.
    /// </summary>
    /// <param name="interactionType">The type of the interaction which inherits from this class.</param>
    public InteractionBaseDT(InteractionTypes interactionType)
    {
      // A new instance reports the current schema. A deserialized one keeps the version it was
      // stored with, which derived classes can inspect.
      this.InteractionBaseMajorVersion = SCHEMA_VERSION_MAJOR;
      this.InteractionBaseMinorVersion = SCHEMA_VERSION_MINOR;

      this.InteractionType = interactionType;
    }

    /// <summary>
    /// Initializes a new instance of the InteractionBaseDT class from serialized data.
    /// </summary>
    /// <param name="info">Serialization constructor.</param>
    /// <param name="context">Streaming context for info.</param>
    protected InteractionBaseDT(SerializationInfo info, StreamingContext context)
    {
      if (info == null)
      {
        throw new ArgumentNullException("info");
      }

      // These hold the stored version, not the current one. GetObjectData always writes the
      // constants, so a round trip upgrades the data to 4.1.
      this.InteractionBaseMajorVersion = info.GetInt32("schemaVersionMajor");
      this.InteractionBaseMinorVersion = info.GetInt32("schemaVersionMinor");

      int enumAsInt;
      switch (this.InteractionBaseMajorVersion)
      {
        // Majors 1 to 3 share one layout. It has only "lastUpdate", so CreatedTime and UpdatedBy
        // keep their defaults of DateTime.MinValue and null.
        case 1:
        case 2:
        case 3:
          enumAsInt = info.GetInt32("interactionType");
          // The type is stored as an int. A value with no matching member becomes Undefined
          // instead of failing the whole read.
          if (Enum.IsDefined(typeof(InteractionTypes), enumAsInt))
          {
            this.InteractionType = (InteractionTypes)enumAsInt;
          }
          else
          {
            // There was a bug in serialization change of this enum, and this should
            // never happen.
            this.InteractionType = InteractionTypes.Undefined;
          }

          this.InteractionGUID = (Guid)info.GetValue("interactionGUID", typeof(Guid));
          this.InteractionTime = info.GetDateTime("interactionTime");
          this.EntityId = info.GetString("entityId");
          this.CreatedBy = info.GetString("createdBy");

          this.UpdatedTime = info.GetDateTime("lastUpdate");
          break;

        case 4:
          enumAsInt = info.GetInt32("interactionType");
          if (Enum.IsDefined(typeof(InteractionTypes), enumAsInt))
          {
            this.InteractionType = (InteractionTypes)enumAsInt;
          }
          else
          {
            // There was a bug in serialization change of this enum, and this should
            // never happen.
            this.InteractionType = InteractionTypes.Undefined;
          }

          this.InteractionGUID = (Guid)info.GetValue("interactionGUID", typeof(Guid));
          this.InteractionTime = info.GetDateTime("interactionTime");
          this.EntityId = info.GetString("entityId");
          this.CreatedBy = info.GetString("createdBy");

          // Data at 4.0 still uses "lastUpdate". From 4.1 on, the same time is stored as
          // "updatedTime".
          if (this.InteractionBaseMinorVersion < 1)
          {
            this.UpdatedTime = info.GetDateTime("lastUpdate");
          }

          // This data added in serialization minor version 1.
          if (this.InteractionBaseMinorVersion >= 1)
          {
            this.CreatedTime = info.GetDateTime("createdTime");
            this.UpdatedTime = info.GetDateTime("updatedTime");
            this.UpdatedBy = info.GetString("updatedBy");
          }
          break;

        default:
          throw new SerializationException(
            String.Format(System.Globalization.CultureInfo.CurrentCulture,
            "Unable to deserialize Interaction Base object, version {0}.{1}",
            this.InteractionBaseMajorVersion, this.InteractionBaseMinorVersion));
      }
    }

    /// <summary>
    /// Gets the major schema version number of the interaction base data.
    /// </summary>
    protected int InteractionBaseMajorVersion
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets the minor schema version number of the interaction base data.
    /// </summary>
    protected int InteractionBaseMinorVersion
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets the InteractionTypes for this interaction.
    /// </summary>
    public InteractionTypes InteractionType
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets or sets the interaction GUID.
    /// </summary>
    public Guid InteractionGUID
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the interaction time.
    /// </summary>
    public DateTime InteractionTime
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the entity (facility, device) ID.
    /// </summary>
    public String EntityId
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets when this interaction was created.
    /// </summary>
    public DateTime CreatedTime
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets who created this interaction.
    /// </summary>
    public String CreatedBy
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets when this interaction was updated
    /// </summary>
    public DateTime UpdatedTime
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets who updated this interaction.
    /// </summary>
    public String UpdatedBy
    {
      get;
      set;
    }

    /// <summary>
    /// Gets this interaction represented as an InteractionSummary.
    /// </summary>
    public virtual IInteractionSummary AsInteractionSummary
    {
      // Derived classes that have a summary override this. The base returns null, so callers must
      // allow for null.
      get { return null; }
    }

    /// <summary>
    /// Fills the SerializationInfo object with the parameter values and 
    /// the class name necessary to serialize the target object.
    /// </summary>
    /// <param name="info">Contains fields to be serialized.</param>
    /// <param name="context">Context source and destination.</param>
    [SecurityPermissionAttribute(SecurityAction.LinkDemand,
      Flags = SecurityPermissionFlag.SerializationFormatter)]
    public virtual void GetObjectData(SerializationInfo info,
      StreamingContext context)
    {
      if (info == null)
      {
        throw new ArgumentNullException("info");
      }

      info.AddValue("schemaVersionMajor", SCHEMA_VERSION_MAJOR);
      info.AddValue("schemaVersionMinor", SCHEMA_VERSION_MINOR);
      // Declared as int to match the GetInt32 read in the deserialization constructor. Both ends
      // must change together.
      info.AddValue("interactionType", this.InteractionType, typeof(int));
      info.AddValue("interactionGUID", this.InteractionGUID, typeof(Guid));
      info.AddValue("interactionTime", this.InteractionTime);
      info.AddValue("entityId", this.EntityId);

      // "lastUpdate" is never written. Data produced here always has the 4.1 layout.
      info.AddValue("createdTime", this.CreatedTime);
      info.AddValue("createdBy", this.CreatedBy);
      info.AddValue("updatedTime", this.UpdatedTime);
      info.AddValue("updatedBy", this.UpdatedBy);
    }

    /// <summary>
    /// Determines whether this interaction is the same as another interaction 
    /// passed in to this method.
    /// </summary>
    /// <param name="other">An instance of the InteractionBaseDT class.</param>
    /// <returns>True if the interactions are equal else false.</returns>
    public Boolean Equals(InteractionBaseDT other)
    {
      Boolean isEqual = true;

      if (other == null)
      {
        isEqual = false;
      }
      else
      {
        // The schema version properties are not compared, so an instance read from 3.x data can
        // equal a new one with the same values. Text fields compare case-insensitively under the
        // current culture.
        isEqual = isEqual && this.InteractionType == other.InteractionType;
        isEqual = isEqual && this.InteractionGUID == other.InteractionGUID;
        isEqual = isEqual && this.InteractionTime == other.InteractionTime;
        isEqual = isEqual && String.Compare(this.EntityId, other.EntityId,
          true /* ignore case */, System.Globalization.CultureInfo.CurrentCulture) == 0;
        isEqual = isEqual && this.CreatedTime == other.CreatedTime;
        isEqual = isEqual && String.Compare(this.CreatedBy, other.CreatedBy,
          true /* ignore case */, System.Globalization.CultureInfo.CurrentCulture) == 0;
        isEqual = isEqual && this.UpdatedTime == other.UpdatedTime;
        isEqual = isEqual && String.Compare(this.UpdatedBy, other.UpdatedBy,
          true /* ignore case */, System.Globalization.CultureInfo.CurrentCulture) == 0;
      }

      return isEqual;
    }
  }
}
