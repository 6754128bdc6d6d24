/*
 * Holds a patient's active flag, name, address lines, phone numbers, email and facility identifier
 * as independent settable properties. Unlike AddressData, the address is flattened into plain
 * strings here, and no equality comparison is defined, so two instances compare by reference.
 */
namespace Encore.DataContainers
{
    /// <summary>
    /// The core patient demographics record, with the address held as plain fields.
    /// </summary>
    public class PatientDemographics
    {
        public bool Active { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Address { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string PostalCode { get; set; }

        public string Country { get; set; }

        public string HomePhone { get; set; }

        public string WorkPhone { get; set; }

        public string AlternatePhone { get; set; }

        public string FacilityPatientID { get; set; }

        public string Email { get; set; }

        public int LsValue { get; set; }
    }
}
