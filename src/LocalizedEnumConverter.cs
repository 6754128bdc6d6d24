using System;
using System.Linq;
using Encore.DataContainers;
using Infralution.Localization;

namespace EncoreLite.DataContainers
{
    /// <summary>
    /// Enumeration converter that loads its display strings from this assembly's resource file.
    /// </summary>
    public class LocalizedEnumConverter : ResourceEnumConverter
    {
        /// <summary>
        /// Display strings for the enum come from this assembly's resources, so each enum value
        /// needs a matching resource entry to show a localized name.
        /// </summary>
        public LocalizedEnumConverter(Type type)
            : base(type, Properties.Resources.ResourceManager)
        {
        }
    }
}
