// Stand-in for the third-party Infralution.Localization library, which no package registry
// serves: a small working replacement holding only what this library calls.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Infralution.Localization
{
    /// <summary>
    /// Enum converter that shows each value under the resource string named
    /// "EnumTypeName_ValueName", and falls back to the plain enum name where there is none.
    /// </summary>
    public class ResourceEnumConverter : EnumConverter
    {
        private readonly ResourceManager resourceManager;

        public ResourceEnumConverter(Type type, ResourceManager resourceManager)
            : base(type)
        {
            this.resourceManager = resourceManager;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value.GetType() == this.EnumType)
            {
                string text = this.resourceManager.GetString(this.EnumType.Name + "_" + value, culture);
                if (text != null)
                {
                    return text;
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
