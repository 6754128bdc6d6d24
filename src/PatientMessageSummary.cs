using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Encore.DataContainers;
using Encore.PatientDeviceMessage.Contract;

namespace EncoreLite.DataContainers
{
  /// <summary>
  /// A summary of the specific fields for a patient message interaction.
  /// </summary>
  [Serializable]
  public class PatientMessageSummary : IInteractionSummary, 
    IEquatable<PatientMessageSummary>, 
    ISerializable
  {
    /// <summary>
    /// Initializes a new instance of the PatientMessageSummary
    /// object.
    /// </summary>
    public PatientMessageSummary()
      : base( InteractionTypes.PatientMessage )
    {
    }

    /// <summary>
    /// Deserialization constructor for the PatientMessageSummary object.
    /// </summary>
    /// <param name="info">Serialization info for deserialization.</param>
    /// <param name="context">Context of deserialization.</param>
    protected PatientMessageSummary( SerializationInfo info, 
      StreamingContext context )
      : base( info, context )
    {
      // The base constructor has read its fields by now. The status is stored as an int, and a
      // value with no matching member falls back to Unknown so the read does not fail.
      int enumAsInt = info.GetInt32("deliveryStatus");
      if (Enum.IsDefined(typeof(MessageStatus), enumAsInt))
      {
        this.DeliveryStatus = (MessageStatus)enumAsInt;
      }
      else
      {
        // There was a bug in serialization change of this enum, and this should
        // never happen.
        this.DeliveryStatus = MessageStatus.Unknown;
      }

      // This class writes no version keys, so both names must be present in stored data.
      this.IsMessagesClearedOnDevice = info.GetBoolean("isMessagesClearedOnDevice");
    }

    /// <summary>
    /// Gets or sets the device's delivery status.
    /// </summary>
    public MessageStatus DeliveryStatus
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets a value indicating whether the messages
    /// have been cleared on the device.
    /// </summary>
    public Boolean IsMessagesClearedOnDevice
    {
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

      base.GetObjectData(info, context);
      // Declared as int to match the GetInt32 read in the deserialization constructor. Both ends
      // must change together.
      info.AddValue("deliveryStatus", this.DeliveryStatus, typeof(int));
      info.AddValue("isMessagesClearedOnDevice", this.IsMessagesClearedOnDevice, typeof(Boolean));
    }
    
    /// <summary>
    /// Determines whether this patient message summary is the same as 
    /// another patient message summary passed into this method.
    /// </summary>
    /// <param name="other">An instance of the PatientMessageSummary class.</param>
    /// <returns>True if the summaries are equal else false.</returns>
    public bool Equals(PatientMessageSummary other)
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
        // Two summaries are equal only when the base fields, the status and the cleared flag all
        // match.
        isEqual = isEqual && this.DeliveryStatus == other.DeliveryStatus;
        isEqual = isEqual && this.IsMessagesClearedOnDevice == other.IsMessagesClearedOnDevice;
      }

      return isEqual;
    }
  }
}
