using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using Encore.DataContainers;

namespace EncoreLite.DataContainers
{
  /// <summary>
  /// A summary of the specific fields for a device download interaction.
  /// </summary>
  [Serializable]
  public class DeviceDownloadSummary : IInteractionSummary,
    IEquatable<DeviceDownloadSummary>,
    ISerializable
  {
    /// <summary>
    /// These versions are written under their own key names, apart from the base class keys, so
    /// both sets can share one SerializationInfo. The reader takes firmwareVersion only when the
    /// stored minor is exactly 1.
    /// </summary>
    private const int SCHEMA_VERSION_MAJOR = 1;
    private const int SCHEMA_VERSION_MINOR = 1;

    /// <summary>
    /// Initializes a new instance of the DeviceDownloadSummary
    /// object.
    /// </summary>
    public DeviceDownloadSummary()
      : base( InteractionTypes.DeviceData )
    {
    }

    /// <summary>
    /// Deserialization constructor for the DeviceDownloadSummary object.
    /// </summary>
    /// <param name="info">Serialization info for deserialization.</param>
    /// <param name="context">Context of deserialization.</param>
    protected DeviceDownloadSummary(SerializationInfo info,
      StreamingContext context)
      : base(info, context)
    {
      if (info == null)
      {
        throw new ArgumentNullException("info");
      }

      // The base constructor has already run and read the shared interaction fields, so only the
      // keys this class writes are read here.
      int versionMajor = info.GetInt32("deviceDownloadSummaryMajorVersion");
      int versionMinor = info.GetInt32("deviceDownloadSummaryMinorVersion");

      switch (versionMajor)
      {
        case 1: // v1.0
          this.RawTherapyStartDate = info.GetDateTime("therapyStartDate");
          this.RawTherapyEndDate = info.GetDateTime("therapyEndDate");
          this.ModelNumber = info.GetString("modelNumber");
          this.SerialNumber = info.GetString("serialNumber");
          this.HasWaveformData = info.GetBoolean("hasWaveformData");
          this.HasOximetryData = info.GetBoolean("hasOximetryData");
          // Data written at 1.0 has no firmwareVersion key, and GetString throws for a missing
          // name, so older data gets an empty string instead.
          if (versionMinor == 1)
          {
            this.FirmwareVersion = info.GetString("firmwareVersion");
          }
          else
          {
            this.FirmwareVersion = String.Empty;
          }
          break;

        // Any other major version is rejected rather than partly read.
        default:
          throw new SerializationException(
            String.Format(System.Globalization.CultureInfo.CurrentCulture,
            "Unable to deserialize Device Download Summary object, version {0}.{1}",
            versionMajor, versionMinor));
      }
    }

    /// <summary>
    /// Gets or sets the device's therapy start date.
    /// </summary>
    public DateTime RawTherapyStartDate
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the device's therapy end date.
    /// </summary>
    public DateTime RawTherapyEndDate
    {
      get;
      set;
    }

    /// <summary>
    /// Gets and sets the device's model number string.
    /// </summary>
    public String ModelNumber
    {
      get;
      set;
    }

    /// <summary>
    /// Gets and sets the device's serial number string.
    /// </summary>
    public String SerialNumber
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets a value indicating whether this interaction has oximetry data.
    /// </summary>
    public Boolean HasOximetryData
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets a value indicating whether this interaction has waveform data.
    /// </summary>
    public Boolean HasWaveformData
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the firmware version.
    /// </summary>
    public String FirmwareVersion
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets a value indicating whether this is an abandoned
    /// device download and data from the tbd prefixed therapy day is deleted.
    /// </summary>
    public Boolean Deleted
    {
      // Deleted is not written by GetObjectData, not read back and not compared in Equals, so it
      // is false after deserialization.
      get;
      set;
    }

    /// <summary>
    /// Fills the SerializationInfo object with the parameter values and 
    /// the class name necessary to serialize the target object.
    /// </summary>
    /// <param name="info">Contains fields to be serialized.</param>
    /// <param name="context">Context source and destination.</param>
    [SecurityPermissionAttribute(SecurityAction.LinkDemand,
      Flags = SecurityPermissionFlag.SerializationFormatter)]
    public override void GetObjectData(SerializationInfo info,
      StreamingContext context)
    {
      if (info == null)
      {
        throw new ArgumentNullException("info");
      }

      // The base adds its keys first. Names must be unique within one SerializationInfo, so no key
      // here may repeat a base key.
      base.GetObjectData(info, context);
      info.AddValue("deviceDownloadSummaryMajorVersion", SCHEMA_VERSION_MAJOR);
      info.AddValue("deviceDownloadSummaryMinorVersion", SCHEMA_VERSION_MINOR);
      info.AddValue("therapyStartDate", this.RawTherapyStartDate);
      info.AddValue("therapyEndDate", this.RawTherapyEndDate);
      info.AddValue("modelNumber", this.ModelNumber);
      info.AddValue("serialNumber", this.SerialNumber);
      info.AddValue("hasOximetryData", this.HasOximetryData);
      info.AddValue("hasWaveformData", this.HasWaveformData);
      info.AddValue("firmwareVersion", this.FirmwareVersion);
    }

    /// <summary>
    /// Determines whether this device summary is the same as 
    /// another device summary passed into this method.
    /// </summary>
    /// <param name="other">An instance of the DeviceDownloadSummary class.</param>
    /// <returns>True if the device summaries are equal else false.</returns>
    public Boolean Equals(DeviceDownloadSummary other)
    {
      Boolean isEqual = true;

      if (other == null)
      {
        isEqual = false;
      }
      else
      {
        // Base class is responsible for comparison of base members
        isEqual = base.Equals(other);
        isEqual = isEqual && (this.RawTherapyEndDate == other.RawTherapyEndDate);
        isEqual = isEqual && (this.RawTherapyStartDate == other.RawTherapyStartDate);
        // Text fields compare case-insensitively under the current culture, so "ab12" matches
        // "AB12". Two null values also compare equal.
        isEqual = isEqual && (String.Compare(this.ModelNumber, other.ModelNumber,
          true /* ignore case */, CultureInfo.CurrentCulture) == 0);
        isEqual = isEqual && (String.Compare(this.SerialNumber, other.SerialNumber,
          true /* ignore case */, CultureInfo.CurrentCulture) == 0);
        isEqual = isEqual && (this.HasOximetryData == other.HasOximetryData);
        isEqual = isEqual && (this.HasWaveformData == other.HasWaveformData);
        isEqual = isEqual && (String.Compare(this.FirmwareVersion, other.FirmwareVersion,
          true /* ignore case */, CultureInfo.CurrentCulture) == 0);
      }

      return isEqual;
    }
  }
}
