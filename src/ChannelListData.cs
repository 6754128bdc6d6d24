/*
 * Holds a map from Guid keys to uint values and moves it through .NET custom serialization. The
 * writer stores two version numbers before the map, and the deserialization constructor reads the
 * major version to pick the layout it expects. Equals compares two instances by the contents of
 * their maps.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Globalization;

namespace EncoreLite.DataContainers
{
    [Serializable]
    public class ChannelListData : ISerializable, IEquatable<ChannelListData>
    {
        private const int SCHEMA_VERSION_MAJOR = 1;    // Schema major version specific to this Channel object 
        private const int SCHEMA_VERSION_MINOR = 0;    // Schema minor version specific to this Channel object 

        public ChannelListData()
        {
            // Starting with an empty map keeps Channels non-null, which Equals depends on when it
            // reads the count.
            Channels = new Dictionary<Guid, uint>();
        }

        /// <summary>
        /// Constructor used for deserialization
        /// </summary>
        protected ChannelListData(SerializationInfo info, StreamingContext context)
        {
            //--- Parameter Check ---
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Get schema versions
            int schemaVersionMajor = info.GetInt32("schemaVersionMajor");
            int schemaVersionMinor = info.GetInt32("schemaVersionMinor");

            // Only major version 1 is read; the minor version only appears in the error text, such
            // as "version 2.0".
            switch (schemaVersionMajor)
            {
                case 1:
                    Channels = (Dictionary<Guid, uint>)info.GetValue("channels", typeof(Dictionary<Guid, uint>));
                    break;
                default:
                    throw new SerializationException(String.Format(CultureInfo.CurrentCulture, "Unable to deserialize Channel List Data object, version {0}.{1}", schemaVersionMajor, schemaVersionMinor));
            }
        }

        /// <summary>
        /// The setter is private, so callers fill or change this map in place rather than replacing
        /// it.
        /// </summary>
        public Dictionary<Guid, uint> Channels { get; private set; }

        /// <summary>
        /// Override for the ISerializable interface GetObjectData method
        /// </summary>
        /// <param name="info">Serialization info representing the object being serialized</param>
        /// <param name="context">Streaming context for the serialization request</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            //--- Parameter check ---
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Serialize version numbers
            info.AddValue("schemaVersionMajor", SCHEMA_VERSION_MAJOR);
            info.AddValue("schemaVersionMinor", SCHEMA_VERSION_MINOR);

            info.AddValue("channels", Channels, typeof(Dictionary<Guid, uint>));
        }

        public bool Equals(ChannelListData other)
        {
            bool succeeded = true;
            if (other == null)
            {
                succeeded = false;
            }
            else
            {
                // Equal counts, plus every key here being found in the other map with the same
                // value, mean both maps hold the same pairs. For example, {A:1} against {A:1, B:2}
                // fails here.
                succeeded = succeeded && (Channels.Count == other.Channels.Count);

                foreach(KeyValuePair<Guid, uint> channel in Channels)
                {
                    succeeded = succeeded && (other.Channels.ContainsKey(channel.Key));
                    // The check matters because the dictionary indexer throws on a missing key.
                    // Once a check fails, the remaining loop passes do nothing.
                    if(succeeded)
                    {
                        succeeded = succeeded && (other.Channels[channel.Key] == channel.Value);
                    }
                }
            }

            return succeeded;
        }
    }
}
