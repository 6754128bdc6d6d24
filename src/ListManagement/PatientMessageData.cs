using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Encore.PatientDeviceMessage.Contract;

namespace EncoreLite.DataContainers.ListManagement
{
  /// <summary>
  /// Stores PDM specific information about a patient device message.
  /// </summary>
  [Serializable]
  public class PatientMessageData : ISerializable, IEquatable<PatientMessageData>
  {
    /// <summary>
    /// Constructor for class.
    /// </summary>
    public PatientMessageData()
    {
      // Both members start non-null. Equals reads CountryData.Count straight away, even on a new
      // instance.
      this.CountryData = new List<MessageCountryData>();
      this.message = new Message();
    }

    /// <summary>
    /// Constructor for class.
    /// </summary>
    /// <param name="info">Serialization constructor.</param>
    /// <param name="context">Streaming context for info.</param>
    protected PatientMessageData(SerializationInfo info, StreamingContext context)
    {
      if (info == null)
      {
        throw new ArgumentNullException("info");
      }

      // The message is read back as a whole Message object, under the same type it was written
      // with.
      this.message = (Message)info.GetValue("message", typeof(Message));

      // This data added in serialization 0.3.
      this.CountryData = (List<MessageCountryData>)info.GetValue(
        "countryData", typeof(List<MessageCountryData>));
    }

    /// <summary>
    /// Gets or sets the country data.
    /// </summary>
    public IList<MessageCountryData> CountryData
    {
      get;
      set;
    }

    /// <summary>
    /// Gets and sets the PDM message for this message type.
    /// </summary>
    public Message message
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
    [SecurityPermissionAttribute( SecurityAction.LinkDemand,
      Flags = SecurityPermissionFlag.SerializationFormatter )]
    public virtual void GetObjectData( SerializationInfo info,
      StreamingContext context )
    {
      if ( info == null )
      {
        throw new ArgumentNullException( "info" );
      }

      info.AddValue("message", this.message, typeof(Message));

      // This data was added in serialization 0.3.
      info.AddValue("countryData", this.CountryData, typeof(List<MessageCountryData>));
    }

    /// <summary>
    /// Determines whether this patient message is the same as another patient 
    /// message passed in to this method.
    /// </summary>
    /// <param name="other">Instance of the PatientMessage class.</param>
    /// <returns>True if the patient messages are equal else false.</returns>
    public bool Equals(PatientMessageData other)
    {
      Boolean isEqual = true;

      if (other == null)
      {
        isEqual = false;
      }
      else
      {
        // object.Equals treats two null messages as equal. Otherwise it defers to the message's
        // own Equals.
        isEqual = isEqual && object.Equals(this.message, other.message);
        // Country data compares without regard to order. The counts must match, and each entry
        // here must be found in the other list, matched through MessageCountryData.Equals. So [US,
        // CA] equals [CA, US].
        isEqual = isEqual && this.CountryData.Count == other.CountryData.Count;
        foreach (var countryData in this.CountryData)
        {
          isEqual = isEqual && other.CountryData.Contains(countryData);
        }
      }

      return isEqual;
    }
  }
}
