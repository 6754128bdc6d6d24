/*
 * Carries a device's serial number, model number and firmware version together with its trial day
 * counters and capability flags as plain settable properties, with no logic or checks.
 */
using System;

namespace Encore.DataContainers
{
    /// <summary>
    /// Status read from a device, of which the AutoIQ trial status keeps a subset.
    /// </summary>
    public class DeviceStatusDataContainer
    {
        public String DeviceSerialNumber { get; set; }

        public String UnitModelNumber { get; set; }

        public String DeviceFirmwareVersion { get; set; }

        /// <summary>
        /// The counters and flags are nullable, so each can hold no value as distinct from zero or
        /// false; the tests set days issued to null and days used to 0 and expect both back
        /// unchanged.
        /// </summary>
        public int? TotalAutoIQTrialDays { get; set; }

        public int? AutoTrialRxDaysIssued { get; set; }

        public int? AutoTrialRxDaysUsed { get; set; }

        public bool? MinimumTherapyHoursAchieved { get; set; }

        public bool? ContinuousTherapyHoursAchieved { get; set; }

        public bool? IsInCPAPCheckMode { get; set; }

        public bool? IsInAutoTrialMode { get; set; }

        public bool? BiLevelTrialCapable { get; set; }

        public bool? AutoBiLevelTrialCapable { get; set; }

        public bool? CPAPCheckCapable { get; set; }

        public bool? AutoTrialCapable { get; set; }

        public bool? GPAPCapable { get; set; }
    }
}
