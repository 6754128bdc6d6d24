using System;
using System.Collections.Generic;
using System.Text;
using Encore.DataContainers;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Globalization;

namespace EncoreLite.DataContainers
{
    /// <summary>
    /// Summary object for Auto IQ Trial status, which contains a subset of Device Status specific to the current AutoIQ Trial State.
    /// </summary>
    [Serializable]
    public class AutoIQTrialStatusData : ISerializable, IEquatable<AutoIQTrialStatusData>
    {
        /// <summary>
        /// Minor version 2 writes the numeric and flag fields as nullable values. The reader keeps
        /// separate field lists for 1.0, 1.1 and 1.2, so any new minor version needs its own case
        /// or reading fails.
        /// </summary>
        private const int SCHEMA_VERSION_MAJOR = 1; // Schema major version specific to this Auto IQ Trial Status object 
        private const int SCHEMA_VERSION_MINOR = 2; // Schema minor version specific to this Auto IQ Trial Status object 

        /// <summary>
        /// Default constructor to create new AutoIQTrialStatusData object
        /// </summary>
        public AutoIQTrialStatusData()
        {
            // The device firmware version
            DeviceFirmwareVersion = String.Empty;

            // The device serial number
            DeviceSerialNumber = String.Empty;

            // The unit model number
            UnitModelNumber = String.Empty;
        }

        /// <summary>
        /// Constructor to initialize necessary data
        /// </summary>
        /// <param name="deviceSN">Device serial number</param>
        /// <param name="unitModel">Unit model</param>
        /// <param name="deviceFirmwareVersion">Device firmware version</param>
        public AutoIQTrialStatusData(string deviceSN, string unitModel, string deviceFirmwareVersion)
        {
            DeviceSerialNumber = deviceSN;
            UnitModelNumber = unitModel;
            DeviceFirmwareVersion = deviceFirmwareVersion;
        }

        /// <summary>
        /// Constructor to initialize a new instance from a DeviceStatus
        /// </summary>
        /// <param name="deviceStatus">Device Status to initialize with</param>
        public AutoIQTrialStatusData(DeviceStatusDataContainer deviceStatus)
        {
            // A null deviceStatus is not an error: it gives an object whose strings and flags are
            // all null, not even empty.
            if (deviceStatus != null)
            {
                // The device serial number
                DeviceSerialNumber = deviceStatus.DeviceSerialNumber;

                // The unit model number
                UnitModelNumber = deviceStatus.UnitModelNumber;

                // The device firmware version
                DeviceFirmwareVersion = deviceStatus.DeviceFirmwareVersion;

                // Total number of trial days
                TotalAutoIQTrialDays = deviceStatus.TotalAutoIQTrialDays;

                // Total number of trial days issued in the prescription
                AutoTrialRxDaysIssued = deviceStatus.AutoTrialRxDaysIssued;

                // Total number of trial days used
                AutoTrialRxDaysUsed = deviceStatus.AutoTrialRxDaysUsed;

                // Flag to indicate that the minimum therapy hours has been achieved
                MinimumTherapyHoursAchieved = deviceStatus.MinimumTherapyHoursAchieved;

                // Flag to indicate that 7 continuous days of 4 hours therapy hours has been achieved
                ContinuousTherapyHoursAchieved = deviceStatus.ContinuousTherapyHoursAchieved;

                // Flag to indicate that the device is in AutoCheck Mode
                IsInAutoCheckMode = deviceStatus.IsInCPAPCheckMode;

                // Flag to indicate that the device is in AutoTrial Mode
                IsInAutoTrialMode = deviceStatus.IsInAutoTrialMode;

                // Flag to indicate that the device is Bi-level trial capable
                BiLevelTrialCapable = deviceStatus.BiLevelTrialCapable;

                // Flag to indicate that the deivce is Bi-level AutoIQ trial capable
                AutoBiLevelTrialCapable = deviceStatus.AutoBiLevelTrialCapable;

                //Flag to indicate AutoCheck capability.
                AutoCheckCapable = deviceStatus.CPAPCheckCapable;

                //Flag to indicate AutoTrial capability.
                AutoTrialCapable = deviceStatus.AutoTrialCapable;

                // Flag to indicate GPAP capability
                GPAPCapable = deviceStatus.GPAPCapable;
            }
        }

        /// <summary>
        /// Serial number of the device
        /// </summary>
        public String DeviceSerialNumber { get; set; }

        /// <summary>
        /// Model of the unit
        /// </summary>
        public String UnitModelNumber { get; set; }

        /// <summary>
        /// Current firmware version of device
        /// </summary>
        public String DeviceFirmwareVersion { get; set; }

        /// <summary>
        /// Total number of trial days
        /// </summary>
        public int? TotalAutoIQTrialDays { get; set; }

        /// <summary>
        /// Total number of trial days issued in the prescription
        /// </summary>
        public int? AutoTrialRxDaysIssued { get; set; }

        /// <summary>
        /// Total number of trial days used
        /// </summary>
        public int? AutoTrialRxDaysUsed { get; set; }

        /// <summary>
        /// Flag to indicate that the minimum therapy hours has been achieved
        /// </summary>
        public bool? MinimumTherapyHoursAchieved { get; set; }

        /// <summary>
        /// Flag to indicate that 7 continuous days of 4 hours therapy hours has been achieved
        /// </summary>
        public bool? ContinuousTherapyHoursAchieved { get; set; }

        /// <summary>
        /// Flag to indicate that the device is in AutoTrial Mode
        /// </summary>
        public bool? IsInAutoTrialMode { get; set; }

        /// <summary>
        /// Flag to indicate that the device is in AutoCheck Mode
        /// </summary>
        public bool? IsInAutoCheckMode { get; set; }

        /// <summary>
        /// Flag to indicate that the deivce is Bi-level AutoIQ trial capable
        /// </summary>
        public bool? AutoBiLevelTrialCapable { get; set; }

        /// <summary>
        /// Flag to indicate that the device is Bi-level trial capable
        /// </summary>
        public bool? BiLevelTrialCapable { get; set; }

        //Flag to indicate AutoTrial capability.
        public bool? AutoTrialCapable { get; set; }

        //Flag to indicate AutoCheck capability.
        public bool? AutoCheckCapable { get; set; }

        // Flag to indicate GPAP capability
        public bool? GPAPCapable { get; set; }

        /// <summary>
        /// Retrieve a DeviceStatus equivalent of this AutoIQTrialStatus
        /// </summary>
        public DeviceStatusDataContainer AsDeviceStatus
        {
            // Each read builds a new container, and every field is set, including nulls, so the
            // result has exactly the same values as this object.
            get
            {
                DeviceStatusDataContainer status = new DeviceStatusDataContainer();

                // The device serial number
                status.DeviceSerialNumber = DeviceSerialNumber;

                // The unit model number
                status.UnitModelNumber = UnitModelNumber;

                // The device firmware version
                status.DeviceFirmwareVersion = DeviceFirmwareVersion;

                // Total number of trial days
                status.TotalAutoIQTrialDays = TotalAutoIQTrialDays;

                // Total number of trial days issued in the prescription
                status.AutoTrialRxDaysIssued = AutoTrialRxDaysIssued;

                // Total number of trial days used
                status.AutoTrialRxDaysUsed = AutoTrialRxDaysUsed;

                // Flag to indicate that the minimum therapy hours has been achieved
                status.MinimumTherapyHoursAchieved = MinimumTherapyHoursAchieved;

                // Flag to indicate that 7 continuous days of 4 hours therapy hours has been achieved
                status.ContinuousTherapyHoursAchieved = ContinuousTherapyHoursAchieved;

                // Flag to indicate that the device is in AutoCheck Mode
                status.IsInCPAPCheckMode = IsInAutoCheckMode;

                // Flag to indicate that the device is in AutoTrial Mode
                status.IsInAutoTrialMode = IsInAutoTrialMode;

                // Flag to indicate that the device is Bi-level trial capable
                status.BiLevelTrialCapable = BiLevelTrialCapable;

                // Flag to indicate that the deivce is Bi-level AutoIQ trial capable
                status.AutoBiLevelTrialCapable = AutoBiLevelTrialCapable;

                //Flag to indicate AutoCheck capability.
                status.CPAPCheckCapable = AutoCheckCapable;

                //Flag to indicate AutoTrial capability.
                status.AutoTrialCapable = AutoTrialCapable;

                //Flag to indicate GPAP capability.
                status.GPAPCapable = GPAPCapable;

                return status;
            }
        }

        /// <summary>
        /// Override for the ISerializable interface GetObjectData method
        /// </summary>
        /// <param name="info">Serialization info representing the object being serialized</param>
        /// <param name="context">Streaming context for the serialization request</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            //--- Parameter check ---
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Serialize version numbers
            info.AddValue("schemaVersionMajor", SCHEMA_VERSION_MAJOR);
            info.AddValue("schemaVersionMinor", SCHEMA_VERSION_MINOR);

            // The device serial number
            info.AddValue("deviceSerialNumber", DeviceSerialNumber);

            // The unit model number
            info.AddValue("unitModelNumber", UnitModelNumber);

            // The device firmware
            info.AddValue("deviceFirmwareVersion", DeviceFirmwareVersion);

            // Total number of trial days
            info.AddValue("totalAutoIQTrialDays", TotalAutoIQTrialDays, typeof(int?));

            // Total number of trial days issued in the prescription
            info.AddValue("autoTrialRxDaysIssued", AutoTrialRxDaysIssued, typeof(int?));

            // Total number of trial days used
            info.AddValue("autoTrialRxDaysUsed", AutoTrialRxDaysUsed, typeof(int?));

            // Flag to indicate that the minimum therapy hours has been achieved
            info.AddValue("minimumTherapyHoursAchieved", MinimumTherapyHoursAchieved, typeof(bool?));

            // Flag to indicate that 7 continuous days of 4 hours therapy hours has been achieved
            info.AddValue("continuousTherapyHoursAchieved", ContinuousTherapyHoursAchieved, typeof(bool?));

            // Flag to indicate that the device is in AutoCheck Mode
            info.AddValue("isInAutoCheckMode", IsInAutoCheckMode, typeof(bool?));

            // Flag to indicate that the device is in AutoTrial Mode
            info.AddValue("isInAutoTrialMode", IsInAutoTrialMode, typeof(bool?));

            // Flag to indicate that the device is Bi-level trial capable
            info.AddValue("biLevelTrialCapable", BiLevelTrialCapable, typeof(bool?));

            // Flag to indicate that the deivce is Bi-level AutoIQ trial capable
            info.AddValue("autoBiLevelTrialCapable", AutoBiLevelTrialCapable, typeof(bool?));

            //Flag to indicate AutoCheck capability.
            info.AddValue("autoCheckCapable", AutoCheckCapable, typeof(bool?));

            //Flag to indicate AutoTrial capability.
            info.AddValue("autoTrialCapable", AutoTrialCapable, typeof(bool?));

            //Flag to indicate GPAP capability.
            info.AddValue("gpapCapable", GPAPCapable, typeof(bool?));
        }

        /// <summary>
        /// Constructor for deserialization
        /// </summary>
        /// <param name="info">Serialization info representing the object being deserialized</param>
        /// <param name="context">Streaming context for the deserialization request</param>
        protected AutoIQTrialStatusData(SerializationInfo info, StreamingContext context)
        {
            //--- Parameter Check ---
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Get schema versions
            int schemaVersionMajor = info.GetInt32("schemaVersionMajor");
            int schemaVersionMinor = info.GetInt32("schemaVersionMinor");

            switch (schemaVersionMajor)
            {
                case 1:
                    // Each minor version has its own field list, so streams from older writers can
                    // still be read.
                    switch (schemaVersionMinor)
                    {
                        // Version 1.0 has no GPAP flag, so GPAPCapable stays null after reading
                        // it.
                        case 0:
                            // The device serial number
                            DeviceSerialNumber = info.GetString("deviceSerialNumber");

                            // The unit model number
                            UnitModelNumber = info.GetString("unitModelNumber");

                            // The device firmware version
                            DeviceFirmwareVersion = info.GetString("deviceFirmwareVersion");

                            // Total number of trial days
                            TotalAutoIQTrialDays = info.GetInt32("totalAutoIQTrialDays");

                            // Total number of trial days issued in the prescription
                            AutoTrialRxDaysIssued = info.GetInt32("autoTrialRxDaysIssued");

                            // Total number of trial days used
                            AutoTrialRxDaysUsed = info.GetInt32("autoTrialRxDaysUsed");

                            // Flag to indicate that the minimum therapy hours has been achieved
                            MinimumTherapyHoursAchieved = info.GetBoolean("minimumTherapyHoursAchieved");

                            // Flag to indicate that 7 continuous days of 4 hours therapy hours has been achieved
                            ContinuousTherapyHoursAchieved = info.GetBoolean("continuousTherapyHoursAchieved");

                            // Flag to indicate that the device is in AutoCheck Mode
                            IsInAutoCheckMode = info.GetBoolean("isInAutoCheckMode");

                            // Flag to indicate that the device is in AutoTrial Mode
                            IsInAutoTrialMode = info.GetBoolean("isInAutoTrialMode");

                            // Flag to indicate that the device is Bi-level trial capable
                            BiLevelTrialCapable = info.GetBoolean("biLevelTrialCapable");

                            // Flag to indicate that the deivce is Bi-level AutoIQ trial capable
                            AutoBiLevelTrialCapable = info.GetBoolean("autoBiLevelTrialCapable");

                            //Flag to indicate AutoCheck capability.
                            AutoCheckCapable = info.GetBoolean("autoCheckCapable");

                            //Flag to indicate AutoTrial capability.
                            AutoTrialCapable = info.GetBoolean("autoTrialCapable");
                            break;
                        // Version 1.1 is 1.0 plus the GPAP flag, still stored as a plain bool.
                        case 1:
                            // The device serial number
                            DeviceSerialNumber = info.GetString("deviceSerialNumber");

                            // The unit model number
                            UnitModelNumber = info.GetString("unitModelNumber");

                            // The device firmware version
                            DeviceFirmwareVersion = info.GetString("deviceFirmwareVersion");

                            // Total number of trial days
                            TotalAutoIQTrialDays = info.GetInt32("totalAutoIQTrialDays");

                            // Total number of trial days issued in the prescription
                            AutoTrialRxDaysIssued = info.GetInt32("autoTrialRxDaysIssued");

                            // Total number of trial days used
                            AutoTrialRxDaysUsed = info.GetInt32("autoTrialRxDaysUsed");

                            // Flag to indicate that the minimum therapy hours has been achieved
                            MinimumTherapyHoursAchieved = info.GetBoolean("minimumTherapyHoursAchieved");

                            // Flag to indicate that 7 continuous days of 4 hours therapy hours has been achieved
                            ContinuousTherapyHoursAchieved = info.GetBoolean("continuousTherapyHoursAchieved");

                            // Flag to indicate that the device is in AutoCheck Mode
                            IsInAutoCheckMode = info.GetBoolean("isInAutoCheckMode");

                            // Flag to indicate that the device is in AutoTrial Mode
                            IsInAutoTrialMode = info.GetBoolean("isInAutoTrialMode");

                            // Flag to indicate that the device is Bi-level trial capable
                            BiLevelTrialCapable = info.GetBoolean("biLevelTrialCapable");

                            // Flag to indicate that the deivce is Bi-level AutoIQ trial capable
                            AutoBiLevelTrialCapable = info.GetBoolean("autoBiLevelTrialCapable");

                            //Flag to indicate AutoCheck capability.
                            AutoCheckCapable = info.GetBoolean("autoCheckCapable");

                            //Flag to indicate AutoTrial capability.
                            AutoTrialCapable = info.GetBoolean("autoTrialCapable");

                            // Flag to indicate GPAP capable
                            GPAPCapable = info.GetBoolean("gpapCapable");
                            break;
                        // Version 1.2, the one this class writes now, reads every value back as
                        // nullable, so stored nulls come back as null.
                        case 2:
                            // The device serial number
                            DeviceSerialNumber = info.GetString("deviceSerialNumber");

                            // The unit model number
                            UnitModelNumber = info.GetString("unitModelNumber");

                            // The device firmware version
                            DeviceFirmwareVersion = info.GetString("deviceFirmwareVersion");

                            // Total number of trial days
                            TotalAutoIQTrialDays = (int?)info.GetValue("totalAutoIQTrialDays", typeof(int?));

                            // Total number of trial days issued in the prescription
                            AutoTrialRxDaysIssued = (int?)info.GetValue("autoTrialRxDaysIssued", typeof(int?));

                            // Total number of trial days used
                            AutoTrialRxDaysUsed = (int?)info.GetValue("autoTrialRxDaysUsed", typeof(int?));

                            // Flag to indicate that the minimum therapy hours has been achieved
                            MinimumTherapyHoursAchieved = (bool?)info.GetValue("minimumTherapyHoursAchieved", typeof(bool?));

                            // Flag to indicate that 7 continuous days of 4 hours therapy hours has been achieved
                            ContinuousTherapyHoursAchieved = (bool?)info.GetValue("continuousTherapyHoursAchieved", typeof(bool?));

                            // Flag to indicate that the device is in AutoCheck Mode
                            IsInAutoCheckMode = (bool?)info.GetValue("isInAutoCheckMode", typeof(bool?));

                            // Flag to indicate that the device is in AutoTrial Mode
                            IsInAutoTrialMode = (bool?)info.GetValue("isInAutoTrialMode", typeof(bool?));

                            // Flag to indicate that the device is Bi-level trial capable
                            BiLevelTrialCapable = (bool?)info.GetValue("biLevelTrialCapable", typeof(bool?));

                            // Flag to indicate that the deivce is Bi-level AutoIQ trial capable
                            AutoBiLevelTrialCapable = (bool?)info.GetValue("autoBiLevelTrialCapable", typeof(bool?));

                            //Flag to indicate AutoCheck capability.
                            AutoCheckCapable = (bool?)info.GetValue("autoCheckCapable", typeof(bool?));

                            //Flag to indicate AutoTrial capability.
                            AutoTrialCapable = (bool?)info.GetValue("autoTrialCapable", typeof(bool?));

                            // Flag to indicate GPAP capable
                            GPAPCapable = (bool?)info.GetValue("gpapCapable", typeof(bool?));
                            break;
                        // A minor version newer than 2 is rejected instead of being read with
                        // fields missing.
                        default:
                            throw new SerializationException(String.Format(CultureInfo.CurrentCulture, "Unable to deserialize Auto IQ Trial Status object, version {0}.{1}", schemaVersionMajor, schemaVersionMinor));
                    }
                    break;
                default:
                    throw new SerializationException(String.Format(CultureInfo.CurrentCulture, "Unable to deserialize Auto IQ Trial Status object, version {0}.{1}", schemaVersionMajor, schemaVersionMinor));
            }
        }

        /// <summary>
        /// The three strings are compared ignoring case under the current culture.
        /// </summary>
        public bool Equals(AutoIQTrialStatusData other)
        {
            bool succeeded = true;
            if (other == null)
            {
                succeeded = false;
            }
            else
            {
                succeeded = succeeded && (String.Compare(this.DeviceSerialNumber, other.DeviceSerialNumber, true, CultureInfo.CurrentCulture) == 0);
                succeeded = succeeded && (String.Compare(this.UnitModelNumber, other.UnitModelNumber, true, CultureInfo.CurrentCulture) == 0);
                succeeded = succeeded && (String.Compare(this.DeviceFirmwareVersion, other.DeviceFirmwareVersion, true, CultureInfo.CurrentCulture) == 0);
                // Nullable values are equal when both are null or both hold the same value, so 0
                // and null are not equal.
                succeeded = succeeded && (TotalAutoIQTrialDays == other.TotalAutoIQTrialDays);
                succeeded = succeeded && (AutoTrialRxDaysIssued == other.AutoTrialRxDaysIssued);
                succeeded = succeeded && (AutoTrialRxDaysUsed == other.AutoTrialRxDaysUsed);
                succeeded = succeeded && (MinimumTherapyHoursAchieved == other.MinimumTherapyHoursAchieved);
                succeeded = succeeded && (ContinuousTherapyHoursAchieved == other.ContinuousTherapyHoursAchieved);
                succeeded = succeeded && (IsInAutoCheckMode == other.IsInAutoCheckMode);
                succeeded = succeeded && (IsInAutoTrialMode == other.IsInAutoTrialMode);
                succeeded = succeeded && (BiLevelTrialCapable == other.BiLevelTrialCapable);
                succeeded = succeeded && (AutoBiLevelTrialCapable == other.AutoBiLevelTrialCapable);
                succeeded = succeeded && (AutoCheckCapable == other.AutoCheckCapable);
                succeeded = succeeded && (AutoTrialCapable == other.AutoTrialCapable);
                succeeded = succeeded && (GPAPCapable == other.GPAPCapable);
            }

            return succeeded;
        }
    }
}
