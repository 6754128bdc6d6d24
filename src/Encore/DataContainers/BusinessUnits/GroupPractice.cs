namespace Encore.DataContainers.BusinessUnits
{
    /// <summary>
    /// The group practice a physician belongs to.
    /// </summary>
    public class GroupPractice
    {
        public string Name { get; set; }
    }
}
