using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Encore.DataContainers;
using Encore.PatientDeviceMessage.Contract;

namespace EncoreLite.DataContainers
{
  /// <summary>
  /// An interaction that holds IDS patient message data.
  /// </summary>
  [Serializable]
  public class PatientMessageInteractionData : InteractionBaseDT, ISerializable,
    IEquatable<PatientMessageInteractionData>
  {
    /// <summary>
    /// Initializes a new instance of the PatientMessageInteractionData class.
    /// </summary>
    public PatientMessageInteractionData()
      : base(InteractionTypes.PatientMessage)
    {
      // Messages starts empty rather than null, because Equals reads Messages.Count.
      this.Messages = new List<Message>();
    }

    /// <summary>
    /// Deserialization constructor for this class.
    /// </summary>
    /// <param name="info">Serialization info for deserialization.</param>
    /// <param name="context">Context of deserialization.</param>
    protected PatientMessageInteractionData(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      if (info == null)
      {
        throw new ArgumentNullException("info");
      }

      // No version keys of its own, so all five names must be present and none may be renamed. The
      // capitalized names do not collide with the base class keys.
      this.DeliveryStatus = (MessageStatus)info.GetValue("DeliveryStatus", typeof(MessageStatus));
      // DeliveryStatus is stored as a MessageStatus value here, not as an int as in the summary. A
      // value with no matching member is not mapped to Unknown.
      this.Messages = (List<Message>)info.GetValue("Messages", typeof(List<Message>));
      this.ClearFactoryMessages = (Boolean)info.GetValue("ClearFactoryMessages", typeof(Boolean));
      this.DeliveryStateTime = (DateTime)info.GetValue("DeliveryStateTime", typeof(DateTime));
      this.IsMessagesClearedOnDevice = (Boolean)info.GetValue("IsMessagesClearedOnDevice", typeof(Boolean));
    }

    /// <summary>
    /// Gets or sets the Patient messages for this interaction instance.
    /// </summary>
    public List<Message> Messages
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the delivery status of this message interaction.
    /// </summary>
    public MessageStatus DeliveryStatus
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets a value indicating whether to clear all other pending messages.
    /// </summary>
    public bool ClearFactoryMessages
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the time of the current delivery status, the time the status was
    /// set on EncoreLite.
    /// </summary>
    public DateTime DeliveryStateTime
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets a value indicating whether the messages have been cleared from the device.
    /// </summary>
    public bool IsMessagesClearedOnDevice
    {
      get;
      set;
    }

    /// <summary>
    /// Gets an interaction summary suitable for display in the interaction list.
    /// </summary>
    public override IInteractionSummary AsInteractionSummary
    {
      get
      {
        // The summary copies only the list columns. ClearFactoryMessages, DeliveryStateTime and
        // Messages are left out.
        PatientMessageSummary pms = new PatientMessageSummary();

        pms.CreatedBy = this.CreatedBy;
        pms.CreatedTime = this.CreatedTime;
        pms.DeliveryStatus = this.DeliveryStatus;
        pms.InteractionDate = this.InteractionTime;
        pms.InteractionGuid = this.InteractionGUID;
        pms.IsMessagesClearedOnDevice = this.IsMessagesClearedOnDevice;

        return pms;
      }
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

      // Base keys go first, then this class's keys. All names must differ from the base names.
      base.GetObjectData(info, context);
      info.AddValue("DeliveryStatus", this.DeliveryStatus, typeof(MessageStatus));
      info.AddValue("Messages", this.Messages, typeof(List<Message>));
      info.AddValue("ClearFactoryMessages", this.ClearFactoryMessages, typeof(Boolean));
      info.AddValue("DeliveryStateTime", this.DeliveryStateTime, typeof(DateTime));
      info.AddValue("IsMessagesClearedOnDevice", this.IsMessagesClearedOnDevice, typeof(Boolean));
    }

    /// <summary>
    /// Determines whether this instance of PatientMessageInteractionData is the same as another
    /// instance.
    /// </summary>
    /// <param name="other">Another PatientMessageInteractionData instance.</param>
    /// <returns>True if equal else false.</returns>
    public Boolean Equals(PatientMessageInteractionData other)
    {
      Boolean isEqual = true;

      if (other == null)
      {
        isEqual = false;
      }
      else
      {
        // base.Equals covers the shared interaction fields before the fields of this class are
        // checked.
        isEqual = isEqual && base.Equals(other);
        isEqual = isEqual && this.DeliveryStatus == other.DeliveryStatus;
        isEqual = isEqual && this.ClearFactoryMessages == other.ClearFactoryMessages;
        isEqual = isEqual && this.DeliveryStateTime == other.DeliveryStateTime;
        isEqual = isEqual && this.IsMessagesClearedOnDevice == other.IsMessagesClearedOnDevice;
        // Messages are compared by count only.
        isEqual = isEqual && this.Messages.Count == other.Messages.Count;
      }

      return isEqual;
    }
  }
}
