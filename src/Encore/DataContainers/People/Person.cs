using System;
using System.Collections.Generic;

namespace Encore.DataContainers.People
{
    /// <summary>
    /// The core record of a person.
    /// </summary>
    public class Person
    {
        /// <summary>
        /// The contact method list starts empty, so callers add to it.
        /// </summary>
        public Person()
        {
            this.ContactMethods = new List<ContactMethodData>();
        }

        public Guid GUID { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Title { get; set; }

        public AddressData Address { get; set; }

        public IList<ContactMethodData> ContactMethods { get; private set; }
    }
}
