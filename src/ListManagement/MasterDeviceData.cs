/*
 * Holds one device's code, type, per-country data and its lists of supported modes and transport
 * types, and moves them through .NET ISerializable serialization and value comparison.
 * GetObjectData writes a 1.0 schema version pair followed by five named entries, and the protected
 * serialization constructor reads those same names back after checking the major version. Equals
 * compares the two strings exactly and treats the three lists as unordered collections. The
 * default constructor creates empty lists, while the serialization constructor takes its lists
 * from the stream instead.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Globalization;

namespace EncoreLite.DataContainers.ListManagement
{
    /// <summary>
    /// Marked both [Serializable] and ISerializable, so a formatter calls GetObjectData to write
    /// and the protected constructor to read, rather than copying fields itself.
    /// </summary>
    [Serializable]
    public class MasterDeviceData : ISerializable, IEquatable<MasterDeviceData>
    {
        #region Properties

        public string DeviceCode { get; set; }

        /// <summary>
        /// The three list properties have private setters, so after construction callers change
        /// list contents, not the list instances.
        /// </summary>
        public IList<DeviceCountryData> CountryData { get; private set; }

        public IList<string> SupportedModes { get; private set; }

        public IList<string> SupportedTransportTypes { get; private set; }

        public string DeviceType { get; set; }

        #endregion

        /// <summary>
        /// Written into every stream as MasterDeviceDataSchemaVersionMajor/Minor; the reading
        /// constructor accepts only major 1 and does not branch on the minor.
        /// </summary>
        private const int SCHEMA_VERSION_MAJOR = 1;
        private const int SCHEMA_VERSION_MINOR = 0;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public MasterDeviceData()
        {
            // Starting with empty lists lets Equals and callers read Count on a newly built
            // object.
            this.CountryData = new List<DeviceCountryData>();
            this.SupportedModes = new List<string>();
            this.SupportedTransportTypes = new List<string>();
        }

        #region ISerializable Implementation And Constructor

        /// <summary>
        /// Special constructor needed for the ISerializable interface
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected MasterDeviceData(SerializationInfo info, StreamingContext context)

        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
	
            // Both version numbers are read first; the minor is used only in the error message, so
            // a 2.0 stream fails with "version 2.0".
            Int32 schemaVersionMajor = info.GetInt32("MasterDeviceDataSchemaVersionMajor");
            Int32 schemaVersionMinor = info.GetInt32("MasterDeviceDataSchemaVersionMinor");

            switch (schemaVersionMajor)
            {
                case 1:
                    this.DeviceCode = info.GetString("deviceCode");
                    // Each cast to List<T> matches the declared type passed to AddValue in
                    // GetObjectData; an entry holding another list type would fail the cast.
                    this.CountryData = (List<DeviceCountryData>)info.GetValue("countryData", typeof(List<DeviceCountryData>));
                    this.SupportedModes = (List<string>)info.GetValue("supportedModes", typeof(List<string>));
                    this.SupportedTransportTypes = (List<string>)info.GetValue("supportedTransportTypes", typeof(List<string>));
                    this.DeviceType = info.GetString("deviceType");
                    break;
                default:
                    throw new SerializationException(String.Format(CultureInfo.CurrentCulture, "Unable to deserialize Master Device Data object, version {0}.{1}", schemaVersionMajor, schemaVersionMinor));
            }
        }

        /// <summary>
        /// Implementation of the ISerialization interface.  Used by the serialization services
        /// to serialize this object to a file.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new System.ArgumentNullException("info");
            }

            // These entry names must stay identical to the ones read in the serialization
            // constructor, which selects its reads by the major version written here.
            info.AddValue("MasterDeviceDataSchemaVersionMajor", MasterDeviceData.SCHEMA_VERSION_MAJOR);
            info.AddValue("MasterDeviceDataSchemaVersionMinor", MasterDeviceData.SCHEMA_VERSION_MINOR);
            info.AddValue("deviceCode", this.DeviceCode);
            info.AddValue("countryData", this.CountryData, typeof(List<DeviceCountryData>));
            info.AddValue("supportedModes", this.SupportedModes, typeof(List<string>));
            info.AddValue("supportedTransportTypes", this.SupportedTransportTypes, typeof(List<string>));
            info.AddValue("deviceType", this.DeviceType);
        }

        #endregion

        #region IEquatable Implementation

        public bool Equals(MasterDeviceData other)
        {
            var same = true;
            if (other == null)
            {
                same = false;
            }
            else
            {
                // Device code and type are compared case-sensitively with the current culture;
                // String.Compare treats two nulls as equal and a null as less than any string.
                same = same && String.Compare(this.DeviceCode, other.DeviceCode, false, CultureInfo.CurrentCulture) == 0;
                same = same && String.Compare(this.DeviceType, other.DeviceType, false, CultureInfo.CurrentCulture) == 0;

                // The lists are compared by a length check followed by membership of each of this
                // object's items in the other list, so order is ignored and duplicates are not
                // counted: ["a","a","b"] and ["a","b","b"] both have count 3 and every item of the
                // first is found in the second, so they compare equal.
                same = same && this.CountryData.Count == other.CountryData.Count;
                same = same && this.SupportedModes.Count == other.SupportedModes.Count;
                same = same && this.SupportedTransportTypes.Count == other.SupportedTransportTypes.Count;

                foreach (var dcd in this.CountryData)
                {
                    // Contains uses DeviceCountryData's own equality; once same is false the &&
                    // skips further Contains calls, but the loops still run to the end.
                    same = same && other.CountryData.Contains(dcd);
                }

                foreach (var mode in this.SupportedModes)
                {
                    same = same && other.SupportedModes.Contains(mode);
                }

                foreach (var type in this.SupportedTransportTypes)
                {
                    same = same && other.SupportedTransportTypes.Contains(type);
                }
            }

            return same;
        }

        #endregion
    }
}
