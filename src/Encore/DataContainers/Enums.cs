namespace Encore.DataContainers
{
    //
    // Enumerations of the core data containers that this library uses are defined in this file
    //

    /// <summary>
    /// The kind of an interaction. Undefined is the zero value that readers fall back to when a
    /// stored number has no member.
    /// </summary>
    public enum InteractionTypes
    {
        Undefined = 0,
        AccessoryRx,
        DeviceRx,
        HumidifierRx,
        MaskRx,
        DeviceData,
        Download,
        PatientMessage,
        DevicePerformanceCheck,
        AccessoryPrescription,
        DevicePrescription,
        HumidifierPrescription,
        MaskPrescription
    }

    /// <summary>
    /// The kind of a device prescription.
    /// </summary>
    public enum PrescriptionTypes
    {
        Retail,
        Invalid
    }

    /// <summary>
    /// The kind of equipment in a list.
    /// </summary>
    public enum EquipmentType
    {
        Device,
        Accessory,
        Headgear
    }

    /// <summary>
    /// The unit of measure for pressure.
    /// </summary>
    public enum UnitOfPressure
    {
        CmH2O
    }

    /// <summary>
    /// The action taken after a download.
    /// </summary>
    public enum PostDownloadAction
    {
        GenerateReports
    }

    /// <summary>
    /// The flow rate or leak value displayed.
    /// </summary>
    public enum LeakDisplayed
    {
        FlowRateAt20CmH2O
    }
}
