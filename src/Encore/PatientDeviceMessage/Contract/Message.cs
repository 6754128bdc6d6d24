using System;

namespace Encore.PatientDeviceMessage.Contract
{
    /// <summary>
    /// A patient device message.
    /// </summary>
    [Serializable]
    public class Message
    {
        /// <summary>
        /// Messages compare by content, and this one holds none, so any two messages are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is Message;
        }

        public override int GetHashCode()
        {
            return 0;
        }
    }
}
