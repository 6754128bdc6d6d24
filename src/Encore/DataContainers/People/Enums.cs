namespace Encore.DataContainers.People
{
    //
    // Enumerations of the core people records are defined in this file
    //

    /// <summary>
    /// The kind of a contact method.
    /// </summary>
    public enum ContactMethodTypes
    {
        PhoneOffice,
        Facsimile,
        Email,
        WebSite
    }

    /// <summary>
    /// A physician's specialty; zero has no member.
    /// </summary>
    public enum PhysicianSpecialty
    {
        SleepMedicine = 1,
        Pulmonology = 2
    }
}
