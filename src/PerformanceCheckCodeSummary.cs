using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Encore.DataContainers;

namespace EncoreLite.DataContainers
{
  /// <summary>
  /// A summary of the specific fields for a Device Performance Check Code.
  /// </summary>
  [Serializable]
  public class PerformanceCheckCodeSummary : IInteractionSummary,
    IEquatable<PerformanceCheckCodeSummary>,
    ISerializable
  {
    private const int SCHEMA_VERSION_MAJOR = 1;
    private const int SCHEMA_VERSION_MINOR = 0;


    /// <summary>
    /// Initializes a new instance of the PerformanceCheckCodeSummary
    /// object.
    /// </summary>
    public PerformanceCheckCodeSummary()
      : base( InteractionTypes.DevicePerformanceCheck )
    {
    }

    /// <summary>
    /// Deserialization constructor for the PerformanceCheckCodeSummary object.
    /// </summary>
    /// <param name="info">Serialization info for deserialization.</param>
    /// <param name="context">Context of deserialization.</param>
    protected PerformanceCheckCodeSummary( SerializationInfo info,
      StreamingContext context )
      : base( info, context )
    {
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

      // This class adds no fields of its own, so its serialized form is exactly the base form. The
      // deserialization constructor likewise reads nothing extra.
      base.GetObjectData(info, context);
    }

    /// <summary>
    /// Determines whether this device summary is the same as 
    /// another device summary passed into this method.
    /// </summary>
    /// <param name="other">An instance of the PerformanceCheckCodeSummary class.</param>
    /// <returns>True if the device summaries are equal else false.</returns>
    public Boolean Equals( PerformanceCheckCodeSummary other )
    {
      Boolean isEqual = true;

      // Equality rests entirely on the base comparison, since this type has no fields of its own
      // to compare.
      if ( other == null )
      {
        isEqual = false;
      }
      else
      {
        // Base class is responsible for comparison of base members
        isEqual = base.Equals(other);
        
      }

      return isEqual;
    }
  }
}
