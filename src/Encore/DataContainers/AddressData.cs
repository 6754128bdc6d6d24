/*
 * Holds a postal address as six strings and compares two addresses field by field, ignoring case
 * under the current culture, so the result can differ between cultures with different case rules.
 */
using System;
using System.Globalization;

namespace Encore.DataContainers
{
    /// <summary>
    /// Address data of the core records.
    /// </summary>
    [Serializable]
    public class AddressData : IEquatable<AddressData>
    {
        public string Street1 { get; set; }

        public string Street2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string PostalCode { get; set; }

        public string Country { get; set; }

        /// <summary>
        /// A null argument gives false; every field is compared ignoring case under the current
        /// culture.
        /// </summary>
        public bool Equals(AddressData other)
        {
            // The flag starts true and each step ANDs in one field's result, so after the first
            // mismatch the remaining Compare calls are skipped by short-circuit.
            bool succeeded = true;
            if (other == null)
            {
                succeeded = false;
            }
            else
            {
                // String.Compare treats two nulls as equal and a null as less than any string, so
                // a null field matches only a null field, and an empty string does not match null.
                succeeded = succeeded && (String.Compare(this.Street1, other.Street1, true, CultureInfo.CurrentCulture) == 0);
                succeeded = succeeded && (String.Compare(this.Street2, other.Street2, true, CultureInfo.CurrentCulture) == 0);
                succeeded = succeeded && (String.Compare(this.City, other.City, true, CultureInfo.CurrentCulture) == 0);
                succeeded = succeeded && (String.Compare(this.State, other.State, true, CultureInfo.CurrentCulture) == 0);
                succeeded = succeeded && (String.Compare(this.Country, other.Country, true, CultureInfo.CurrentCulture) == 0);
                succeeded = succeeded && (String.Compare(this.PostalCode, other.PostalCode, true, CultureInfo.CurrentCulture) == 0);
            }

            return succeeded;
        }
    }
}
