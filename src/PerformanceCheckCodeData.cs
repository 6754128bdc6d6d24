/*
 * Holds the device performance check codes of an interaction and round-trips them through .NET
 * ISerializable on top of the common fields of InteractionBaseDT. The code data sits in five
 * parallel slots numbered 0 to 4, each made of one string, one byte list, one code number and one
 * sequence byte. GetObjectData calls the base first and then writes its own versioned keys into
 * the same SerializationInfo. The deserialization constructor lets the base read its keys and then
 * reads this class's keys by name. Equals compares the base fields and then every slot field by
 * field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using Encore.DataContainers;

namespace EncoreLite.DataContainers
{
  /// <summary>
  /// A Data Transfer Object representing Device performance check data.
  /// This class provides an override for the ISerializable.GetObjectData method.
  /// </summary>
  [Serializable]
  public class PerformanceCheckCodeData : InteractionBaseDT, ISerializable,
    IEquatable<PerformanceCheckCodeData>
  {
    /// <summary>
    /// Written on every save; the reader branches only on the major value, so minor 0 reaches the
    /// output only through the error text.
    /// </summary>
    private const int SCHEMA_VERSION_MAJOR = 1;
    private const int SCHEMA_VERSION_MINOR = 0;

    /// <summary>
    /// Slot strings are copied, saved and compared as they stand; nothing here builds or parses
    /// them.
    /// </summary>
    public string Obfuscated0;
    public string Obfuscated1;
    public string Obfuscated2;
    public string Obfuscated3;
    public string Obfuscated4;

    /// <summary>
    /// Slot byte lists; order matters, since Equals compares them element by element.
    /// </summary>
    public List<byte> RawCode0;
    public List<byte> RawCode1;
    public List<byte> RawCode2;
    public List<byte> RawCode3;
    public List<byte> RawCode4;


    /// <summary>
    /// CodeNumberN and SequenceN belong to slot N and are compared as a pair in Equals.
    /// </summary>
    public byte CodeNumber0;
    public byte Sequence0;

    public byte CodeNumber1;
    public byte Sequence1;

    public byte CodeNumber2;
    public byte Sequence2;

    public byte CodeNumber3;
    public byte Sequence3;

    public byte CodeNumber4;
    public byte Sequence4;

    /// <summary>
    /// Initializes a new instance of the PerformanceCheckCodeData class.
    /// </summary>
    public PerformanceCheckCodeData()
      : base( InteractionTypes.DevicePerformanceCheck)
    {
      // Starts with empty lists rather than null, so Equals (SequenceEqual throws on a null
      // source) and GetObjectData work on a new instance.
      this.RawCode0 = new List<byte>();
      this.RawCode1 = new List<byte>();
      this.RawCode2 = new List<byte>();
      this.RawCode3 = new List<byte>();
      this.RawCode4 = new List<byte>();
    }

    /// <summary>
    /// Initializes a new instance of the PerformanceCheckCodeData class
    /// from serialized data.
    /// </summary>
    /// <param name="info">Serialization constructor.</param>
    /// <param name="context">Streaming context for info.</param>
    protected PerformanceCheckCodeData( SerializationInfo info,
      StreamingContext context )
      : base( info, context )
    {
      if ( info == null )
      {
        throw new ArgumentNullException( "info" );
      }

      // These keys carry a class prefix because the base writes schemaVersionMajor and
      // schemaVersionMinor into the same SerializationInfo, and adding a name twice throws.
      int versionMajor = info.GetInt32( "PerformanceCheckCodeDataSchemaVersionMajor" );
      int versionMinor = info.GetInt32( "PerformanceCheckCodeDataSchemaVersionMinor" );

      switch ( versionMajor )
      {
        
        // Only major 1 is accepted, and the minor is not checked: stored 1.0 and 1.7 both read the
        // same keys, while 2.0 throws with "2.0" in the message.
        case 1:
          this.CreatedDate = info.GetDateTime( "dateIssued" );
          this.Obfuscated0 = info.GetString( "obfuscated0" );
          this.Obfuscated1 = info.GetString( "obfuscated1" );
          this.Obfuscated2 = info.GetString( "obfuscated2" );
          this.Obfuscated3 = info.GetString( "obfuscated3" );
          this.Obfuscated4 = info.GetString( "obfuscated4" );

          // The stored lists are cast back to List<byte>, so the constructor's empty lists do not
          // apply here and the lists are whatever was saved.
          this.RawCode0 = ( List<byte> )info.GetValue("rawCode0", typeof( List<byte> ) );
          this.RawCode1 = ( List<byte> )info.GetValue("rawCode1", typeof( List<byte> ) );
          this.RawCode2 = ( List<byte> )info.GetValue("rawCode2", typeof( List<byte> ) );
          this.RawCode3 = ( List<byte> )info.GetValue("rawCode3", typeof( List<byte> ) );
          this.RawCode4 = ( List<byte> )info.GetValue("rawCode4", typeof( List<byte> ) );

          this.CodeNumber0 = ( byte )info.GetValue( "codeNumber0", typeof( byte ) );
          this.CodeNumber1 = ( byte )info.GetValue( "codeNumber1", typeof( byte ) );
          this.CodeNumber2 = ( byte )info.GetValue( "codeNumber2", typeof( byte ) );
          this.CodeNumber3 = ( byte )info.GetValue( "codeNumber3", typeof( byte ) );
          this.CodeNumber4 = ( byte )info.GetValue( "codeNumber4", typeof( byte ) );

          this.Sequence0 = ( byte )info.GetValue( "sequence0", typeof( byte ) );
          this.Sequence1 = ( byte )info.GetValue( "sequence1", typeof( byte ) );
          this.Sequence2 = ( byte )info.GetValue( "sequence2", typeof( byte ) );
          this.Sequence3 = ( byte )info.GetValue( "sequence3", typeof( byte ) );
          this.Sequence4 = ( byte )info.GetValue( "sequence4", typeof( byte ) );

          break;

        // Any major version other than 1 stops deserialization instead of leaving the slots unset.
        default:
          throw new SerializationException(
            String.Format( System.Globalization.CultureInfo.CurrentCulture,
            "Unable to deserialize Device Prescription Data object, version {0}.{1}",
            versionMajor, versionMinor ) );
      }
    }

    /// <summary>
    /// Gets or sets the date the code was generated.
    /// </summary>
    public DateTime CreatedDate
    {
      get;
      set;
    }

    /// <summary>
    /// Gets this interaction represented as an InteractionSummary.
    /// </summary>
    public override IInteractionSummary AsInteractionSummary
    {
      get
      {
        // Copies only InteractionTime, InteractionGUID and the base CreatedTime; CreatedDate and
        // the slot data do not reach the summary.
        PerformanceCheckCodeSummary summary = new PerformanceCheckCodeSummary();
        
        summary.CreatedTime = this.CreatedTime;
        summary.InteractionDate = this.InteractionTime;
        summary.InteractionGuid = this.InteractionGUID;

        return summary;
      }
    }

    /// <summary>
    /// Fills the SerializationInfo object with the parameter values and 
    /// the class name necessary to serialize the target object.
    /// </summary>
    /// <param name="info">Contains fields to be serialized.</param>
    /// <param name="context">Context source and destination.</param>
    [SecurityPermissionAttribute( SecurityAction.LinkDemand,
      Flags = SecurityPermissionFlag.SerializationFormatter )]
    public override void GetObjectData( SerializationInfo info,
      StreamingContext context )
    {
      if ( info == null )
      {
        throw new ArgumentNullException( "info" );
      }
      // Must run first so the base keys exist when the base deserialization constructor reads them
      // back by name.
      base.GetObjectData( info, context );
      
      info.AddValue("PerformanceCheckCodeDataSchemaVersionMajor", SCHEMA_VERSION_MAJOR);
      info.AddValue("PerformanceCheckCodeDataSchemaVersionMinor", SCHEMA_VERSION_MINOR);

      // CreatedDate is saved under dateIssued, the key the constructor reads it from; it is
      // separate from the base createdTime.
      info.AddValue( "dateIssued", this.CreatedDate );

      info.AddValue( "obfuscated0", this.Obfuscated0 );
      info.AddValue( "obfuscated1", this.Obfuscated1 );
      info.AddValue( "obfuscated2", this.Obfuscated2 );
      info.AddValue( "obfuscated3", this.Obfuscated3 );
      info.AddValue( "obfuscated4", this.Obfuscated4 );

      // Each list is stored as a whole object of type List<byte>, matching the cast in the
      // constructor.
      info.AddValue( "rawCode0", this.RawCode0, typeof( List<byte> ) );
      info.AddValue( "rawCode1", this.RawCode1, typeof( List<byte> ) );
      info.AddValue( "rawCode2", this.RawCode2, typeof( List<byte> ) );
      info.AddValue( "rawCode3", this.RawCode3, typeof( List<byte> ) );
      info.AddValue( "rawCode4", this.RawCode4, typeof( List<byte> ) );

      info.AddValue( "codeNumber0", this.CodeNumber0 );
      info.AddValue( "sequence0", this.Sequence0 );

      info.AddValue( "codeNumber1", this.CodeNumber1 );
      info.AddValue( "sequence1", this.Sequence1 );

      info.AddValue( "codeNumber2", this.CodeNumber2 );
      info.AddValue( "sequence2", this.Sequence2 );

      info.AddValue( "codeNumber3", this.CodeNumber3 );
      info.AddValue( "sequence3", this.Sequence3 );

      info.AddValue( "codeNumber4", this.CodeNumber4 );
      info.AddValue( "sequence4", this.Sequence4 );

    }

    /// <summary>
    /// Determines whether this Device Data is the same as another 
    /// Device Data passed into this method.
    /// </summary>
    /// <param name="other">An instance of the PerformanceCheckCodeData class.</param>
    /// <returns>True if the Device Datas are equal else false.</returns>
    public Boolean Equals( PerformanceCheckCodeData other )
    {
      Boolean isEqual = true;

      if ( other == null )
      {
        isEqual = false;
      }
      else
      {
        // The base Equals(InteractionBaseDT) checks type, GUID, times and case-insensitive names;
        // because each step is joined with &&, a mismatch there skips every later check.
        isEqual = isEqual && base.Equals( other );
        isEqual = isEqual && this.CreatedDate == other.CreatedDate;

        // These use the string == operator, an ordinal, case-sensitive match, unlike the
        // case-insensitive name checks in the base.
        isEqual = isEqual && this.Obfuscated0 == other.Obfuscated0;
        isEqual = isEqual && this.Obfuscated1 == other.Obfuscated1;
        isEqual = isEqual && this.Obfuscated2 == other.Obfuscated2;
        isEqual = isEqual && this.Obfuscated3 == other.Obfuscated3;
        isEqual = isEqual && this.Obfuscated4 == other.Obfuscated4;

        // SequenceEqual needs the same length and the same bytes in the same order; for example,
        // {1,2} against {2,1} is false.
        isEqual = isEqual && this.RawCode0.SequenceEqual( other.RawCode0 );
        isEqual = isEqual && this.RawCode1.SequenceEqual( other.RawCode1 );
        isEqual = isEqual && this.RawCode2.SequenceEqual( other.RawCode2 );
        isEqual = isEqual && this.RawCode3.SequenceEqual( other.RawCode3 );
        isEqual = isEqual && this.RawCode4.SequenceEqual( other.RawCode4 );

        // Both halves of a slot must match: CodeNumber0 = 3 with Sequence0 = 1 differs from
        // CodeNumber0 = 3 with Sequence0 = 2.
        isEqual = isEqual && this.CodeNumber0 == other.CodeNumber0 && this.Sequence0 == other.Sequence0;
        isEqual = isEqual && this.CodeNumber1 == other.CodeNumber1 && this.Sequence1 == other.Sequence1;
        isEqual = isEqual && this.CodeNumber2 == other.CodeNumber2 && this.Sequence2 == other.Sequence2;
        isEqual = isEqual && this.CodeNumber3 == other.CodeNumber3 && this.Sequence3 == other.Sequence3;
        isEqual = isEqual && this.CodeNumber4 == other.CodeNumber4 && this.Sequence4 == other.Sequence4;
      }

      return isEqual;
    }
  }
}
