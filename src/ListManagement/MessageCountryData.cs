using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;

namespace EncoreLite.DataContainers.ListManagement
{
  /// <summary>
  /// Stores country based information for a patient device message.
  /// </summary>
  [Serializable]
  public class MessageCountryData : ISerializable, IEquatable<MessageCountryData>
  {
    /// <summary>
    /// Constructor for class.
    /// </summary>
    public MessageCountryData()
    {
    }

    /// <summary>
    /// Constructor for class.
    /// </summary>
    /// <param name="info">Serialization constructor.</param>
    /// <param name="context">Streaming context for info.</param>
    protected MessageCountryData(SerializationInfo info, StreamingContext context)
    {
      // This class writes no version keys. Both "countryCode" and "supported" must be present, or
      // the read throws.
      if (info == null)
      {
        throw new ArgumentNullException("info");
      }

      this.CountryCode = info.GetString("countryCode");
      this.Supported = info.GetBoolean("supported");
    }

    /// <summary>
    /// Gets and sets the country code.
    /// </summary>
    public string CountryCode
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets a value indicating whether this message is supported
    /// in this country.
    /// </summary>
    public Boolean Supported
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
    public virtual void GetObjectData(SerializationInfo info,
      StreamingContext context)
    {
      if (info == null)
      {
        throw new ArgumentNullException("info");
      }

      // These names must match the ones read by the deserialization constructor. Renaming either
      // breaks reading of stored data.
      info.AddValue("countryCode", this.CountryCode);
      info.AddValue("supported", this.Supported);
    }

    /// <summary>
    /// Determines whether a patient message's country data is the same as this patient message's country data.
    /// </summary>
    /// <param name="other">An instance of the MessageCountryData class.</param>
    /// <returns>True if the patient messages' country data are equal else false.</returns>
    public Boolean Equals(MessageCountryData other)
    {
      Boolean isEqual = true;

      if (other == null)
      {
        isEqual = false;
      }
      else
      {
        // Country codes match regardless of case, so "us" equals "US". Two null codes also match.
        isEqual = isEqual && (String.Compare(this.CountryCode, other.CountryCode,
          true /* ignore case */, System.Globalization.CultureInfo.CurrentCulture) == 0);

        isEqual = isEqual && this.Supported == other.Supported;
      }

      return isEqual;
    }
  }
}
