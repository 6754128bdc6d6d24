using Encore.DataContainers.BusinessUnits;

namespace Encore.DataContainers.People
{
    /// <summary>
    /// The core record of a physician, kept beside the person it belongs to.
    /// </summary>
    public class Physician
    {
        /// <summary>
        /// Keeps the given person and starts with an empty group practice.
        /// </summary>
        public Physician(Person person)
        {
            this.AssociatedPerson = person;
            this.GroupPractice = new GroupPractice();
        }

        public Person AssociatedPerson { get; private set; }

        public string UniquePhysicianId { get; set; }

        public string HospitalAffiliation { get; set; }

        public GroupPractice GroupPractice { get; set; }

        public PhysicianSpecialty PhysicianSpecialtyID { get; set; }
    }
}
