using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace EncoreLite.DataContainers
{
  /// <summary>
  /// A Data Transfer Object representing Schema Version Data.
  /// This class provides an override for the ISerializable.GetObjectData method.
  /// </summary>
  [Serializable]
  public class SchemaVersionData : ISerializable, IEquatable<SchemaVersionData>
  {
    /// <summary>
    /// Only these two numbers are serialized. On reading, older data sets every refresh flag, equal
    /// data leaves them false, and newer data throws. With 2.18, stored 2.17 or 1.30 triggers a
    /// refresh, 2.18 does not, and 2.19 or 3.0 throws.
    /// </summary>
    private const int SCHEMA_VERSION_MAJOR = 2;
    private const int SCHEMA_VERSION_MINOR = 18;

    /// <summary>
    /// Initializes a new instance of the SchemaVersionData class.
    /// </summary>
    public SchemaVersionData()
    {
      // A new instance has not been compared with any stored version, so every list is marked for
      // refresh.
      this.RefreshAccessoryList = true;
      this.RefreshDeviceList = true;
      this.RefreshHumidifierList = true;
      this.RefreshMaskList = true;
      this.RefreshMessageList = true;
    }

    /// <summary>
    /// Initializes a new instance of the SchemaVersionData class
    /// from serialized data.
    /// </summary>
    /// <param name="info">Serialization constructor.</param>
    /// <param name="context">Streaming context for info.</param>
    protected SchemaVersionData(SerializationInfo info,
      StreamingContext context)
    {
      if (info == null)
      {
        throw new ArgumentNullException("info");
      }

      int versionMajor = info.GetInt32( "schemaVersionMajor" );
      int versionMinor = info.GetInt32( "schemaVersionMinor" );

      // The major version decides first; the minor matters only when the majors are equal. When
      // the versions match, neither branch runs and every flag stays at its default of false.
      if ( SCHEMA_VERSION_MAJOR > versionMajor 
        || ( SCHEMA_VERSION_MAJOR == versionMajor 
        && SCHEMA_VERSION_MINOR > versionMinor ) )
      {
        // All lists need to be re-downloaded.
        this.RefreshAccessoryList = true;
        this.RefreshDeviceList = true;
        this.RefreshHumidifierList = true;
        this.RefreshMaskList = true;
        this.RefreshMessageList = true;
      }
      else if (SCHEMA_VERSION_MAJOR < versionMajor 
        || (SCHEMA_VERSION_MAJOR == versionMajor 
        && SCHEMA_VERSION_MINOR < versionMinor))
      {
        // Data from a newer schema is refused rather than read with older assumptions.
        throw new SerializationException(
          String.Format( System.Globalization.CultureInfo.CurrentCulture,
          "Unable to deserialize Schema Version Data object, version {0}.{1}", 
          versionMajor, versionMinor));
      }
    }

    /// <summary>
    /// Gets a value indicating whether to refresh the device list.
    /// </summary>
    public Boolean RefreshDeviceList
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets a value indicating whether to refresh the mask list.
    /// </summary>
    public Boolean RefreshMaskList
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets a value indicating whether to refresh the accessory list.
    /// </summary>
    public Boolean RefreshAccessoryList
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets a value indicating whether to refresh the humidifier list.
    /// </summary>
    public Boolean RefreshHumidifierList
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets a value indicating whether to refresh the message list.
    /// </summary>
    public Boolean RefreshMessageList
    {
      get;
      private set;
    }

    /// <summary>
    /// Fills the SerializationInfo object with the parameter values and 
    /// the class name necessary to serialize the target object.
    /// </summary>
    /// <param name="info">Contains fields to be serialized.</param>
    /// <param name="context">Context source and destination.</param>
    [SecurityPermissionAttribute( SecurityAction.LinkDemand,
      Flags = SecurityPermissionFlag.SerializationFormatter )]
    public virtual void GetObjectData( SerializationInfo info,
      StreamingContext context )
    {
      if ( info == null )
      {
        throw new ArgumentNullException( "info" );
      }

      // The refresh flags are not written. They are worked out again on each read from the version
      // comparison.
      info.AddValue( "schemaVersionMajor", SCHEMA_VERSION_MAJOR );
      info.AddValue( "schemaVersionMinor", SCHEMA_VERSION_MINOR );
    }

    /// <summary>
    /// Determines whether this interaction is the same as another interaction 
    /// passed in to this method.
    /// </summary>
    /// <param name="other">An instance of the SchemaVersionData class.</param>
    /// <returns>True if the interactions are equal else false.</returns>
    public Boolean Equals( SchemaVersionData other )
    {
      Boolean isEqual = true;

      if ( other == null )
      {
        isEqual = false;
      }
      else
      {
        // Only the flags are compared, so two instances read from data of the same version are
        // equal.
        isEqual = isEqual 
          && this.RefreshAccessoryList == other.RefreshAccessoryList;
        isEqual = isEqual 
          && this.RefreshDeviceList == other.RefreshDeviceList;
        isEqual = isEqual 
          && this.RefreshHumidifierList == other.RefreshHumidifierList;
        isEqual = isEqual 
          && this.RefreshMaskList == other.RefreshMaskList;
        isEqual = isEqual 
          && this.RefreshMessageList == other.RefreshMessageList;
      }

      return isEqual;
    }
  }
}
