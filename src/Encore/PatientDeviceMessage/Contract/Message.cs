using System;

namespace Encore.PatientDeviceMessage.Contract
{
    /// <summary>
    /// A patient device message.
    /// </summary>
    [Serializable]
    public class Message
    {
    }
}
