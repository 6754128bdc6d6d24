namespace Encore.DataContainers.People
{
    /// <summary>
    /// One way to contact a person, such as a phone number or an email address.
    /// </summary>
    public class ContactMethodData
    {
        public ContactMethodData(ContactMethodTypes contactMethodType, string value)
        {
            this.ContactMethodType = contactMethodType;
            this.Value = value;
        }

        public ContactMethodTypes ContactMethodType { get; private set; }

        public string Value { get; private set; }
    }
}
