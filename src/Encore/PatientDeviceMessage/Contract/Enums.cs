namespace Encore.PatientDeviceMessage.Contract
{
    /// <summary>
    /// The delivery status of a patient device message.
    /// </summary>
    public enum MessageStatus
    {
        Unknown
    }
}
