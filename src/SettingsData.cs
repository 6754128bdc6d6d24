/*
 * Holds one user's settings and preferences, and moves them in and out of binary serialization
 * under a versioned schema. The default constructor sets every default; the deserialization
 * constructor chains to it, so any field a stored version lacks keeps that default. GetObjectData
 * always writes the current schema (2.2) with the address wrapped in Address, and the reader turns
 * it back into AddressData. Copy produces an independent instance, and Equals compares field by
 * field, including the UISettings entries, which is how callers can tell whether settings changed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Reflection;
using System.Security.Permissions;
using System.Threading;
using Encore.DataContainers;

namespace EncoreLite.DataContainers
{
    /// <summary>
    /// This class is used to transfer data from the persistence class to the IUserSettingsManager
    /// interface. It carries the settings and preferences used by the user.
    /// </summary>
    [Serializable]
    public class SettingsData : ISerializable, IEquatable<SettingsData>
    {
        #region Private Fields

        /// <summary>
        /// The major version picks a case in the deserialization constructor, and the minor version
        /// gates the fields added within that major. Raising the minor means adding a matching
        /// gated read in case 2; otherwise the new field is written but never read back.
        /// </summary>
        private const int SCHEMA_VERSION_MAJOR = 2;
        private const int SCHEMA_VERSION_MINOR = 2;

        private const int LS_VALUE_DEFAULT = 88;
        private const int INCLUDE_HISTOGRAM_DEFAULT = 0;
        private const bool SHOW_DEVICE_SETTINGS_ON_THERPY_REPORTS_DEFAULT = true;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Constructs this data object with the default values.
        /// </summary>
        public SettingsData()
        {
            // Defaults for a fresh user. Deserialization relies on them too, because it runs this
            // constructor first and then overwrites only the fields it finds.
            FirstRun = true;
            Address = new AddressData();
            UISettings = new Dictionary<string, object>();
            UnitOfPressure = UnitOfPressure.CmH2O;
            PostDownloadAction = PostDownloadAction.GenerateReports;
            LeakDisplayed = LeakDisplayed.FlowRateAt20CmH2O;
            LSValue = LS_VALUE_DEFAULT;
            IncludeHistogram = INCLUDE_HISTOGRAM_DEFAULT;
            // Captures the UI culture of the thread that builds the object, not a fixed culture.
            CultureName = Thread.CurrentThread.CurrentUICulture.Name;
            ShowDeviceSettingsOnTherpayReports = SHOW_DEVICE_SETTINGS_ON_THERPY_REPORTS_DEFAULT;
        }


        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets whether to show the device settings on the therapy reports.
        /// </summary>
        public bool ShowDeviceSettingsOnTherpayReports { get; set; }

        /// <summary>
        /// The unit of measure for pressure.
        /// </summary>
        public UnitOfPressure UnitOfPressure { get; set; }

        /// <summary>
        /// Indicates whether the post download action should always occur.
        /// </summary>
        public bool AlwaysPerformPostDownloadAction { get; set; }

        /// <summary>
        /// The post download action.
        /// </summary>
        public PostDownloadAction PostDownloadAction { get; set; }
        
        /// <summary>
        /// The user's name.
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// The user's address.
        /// </summary>
        public AddressData Address { get; private set; }
        
        /// <summary>
        /// A flag to indicate whether patient data verification is on or 
        /// off.
        /// </summary>
        public bool VerifyPatientBeforeDownload { get; set; }

        /// <summary>
        /// The stored UI settings.
        /// </summary>
        public IDictionary<string, object>  UISettings { get; private set; }

        /// <summary>
        /// Defines the first run state of the application (first time run).
        /// </summary>
        public bool FirstRun { get; set; }

        /// <summary>
        /// Flow Rate/Leak Displayed Setting.
        /// </summary>
        public LeakDisplayed LeakDisplayed { get; set; }

        /// <summary>
        /// The LS Value.
        /// </summary>
        public int LSValue { get; set; }

        /// <summary>
        /// Include Histogram option.
        /// </summary>
        public int IncludeHistogram { get; set; }

        /// <summary>
        /// Gets or sets the user's culture name.
        /// </summary>
        public string CultureName { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a copy of the settings data object.
        /// </summary>
        /// <returns></returns>
        public SettingsData Copy()
        {
            // The address goes out through an Address and back via AsAddressData, so the copy gets
            // an AddressData of its own rather than a shared reference.
            var addressCopy = new Address(Address);

            SettingsData data = new SettingsData();
            data.UnitOfPressure = UnitOfPressure;
            data.AlwaysPerformPostDownloadAction = AlwaysPerformPostDownloadAction;
            data.PostDownloadAction = PostDownloadAction;
            data.Name = Name;
            data.Address = addressCopy.AsAddressData;
            data.VerifyPatientBeforeDownload = VerifyPatientBeforeDownload;
            // A new dictionary holding the same entries, so adding or removing keys in the copy
            // leaves the original alone. The values themselves are the same objects, so a mutable
            // value is still shared.
            data.UISettings = new Dictionary<string, object>(UISettings);
            data.FirstRun = FirstRun;
            data.LeakDisplayed = LeakDisplayed;
            data.LSValue = LSValue;
            data.IncludeHistogram = IncludeHistogram;
            data.CultureName = CultureName;
            data.ShowDeviceSettingsOnTherpayReports = ShowDeviceSettingsOnTherpayReports;

            return data;
        }

        #endregion

        #region Protected Constructors

        /// <summary>
        /// Runs this() first, so defaults are in place before any stored values are applied.
        /// </summary>
        protected SettingsData(SerializationInfo info, StreamingContext context)
            : this()
        {
            // Without this check the first GetInt32 call would fail on a null reference.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            
            // Note: Since serialization does not preserve any default values, all fields will start
            // initialized to their default values (as initialized by the Default() constructor) and
            // will simply deserialize their expected values where found.

            int schemaVersionMajor = info.GetInt32("schemaVersionMajor");
            int schemaVersionMinor = info.GetInt32("schemaVersionMinor");

            // Each case must read keys whose names match GetObjectData exactly. An unconditional
            // read of a key that is absent makes SerializationInfo throw a SerializationException.
            switch (schemaVersionMajor)
            {
                // Major 1 grew field by field through minors 0 to 4. Example: a 1.2 stream sets
                // FirstRun and LeakDisplayed, while LSValue stays 88 and IncludeHistogram stays 0.
                case 1:
                    {
                        int unitsOfPressure = info.GetInt32("unitsOfPressure");

                        // A stored number that is not a defined member leaves the constructor
                        // default (CmH2O) in place, so an out-of-range value cannot become an
                        // undefined enum.
                        if (Enum.IsDefined(typeof(UnitOfPressure), unitsOfPressure))
                        {
                            UnitOfPressure = (UnitOfPressure)unitsOfPressure;
                        }

                        AlwaysPerformPostDownloadAction =
                            info.GetBoolean("alwaysPerformPostDownloadAction");
                        
                        int postDownloadAction = info.GetInt32("postDownloadAction");
                        if (Enum.IsDefined(typeof(PostDownloadAction), postDownloadAction))
                        {
                            PostDownloadAction = (PostDownloadAction)postDownloadAction;
                        }

                        Name = info.GetString("name");

                        VerifyPatientBeforeDownload =
                            info.GetBoolean("verifyPatientBeforeDownload");

                        // Replaces the empty dictionary from the default constructor with the
                        // stored one.
                        UISettings = (Dictionary<string, object>)info.GetValue("uiSettings", typeof(Dictionary<string, object>));

                        // Major 1 stored the address directly as AddressData.
                        Address = (AddressData)info.GetValue("address", typeof(AddressData));

                        if (schemaVersionMinor >= 1)
                        {
                            FirstRun = info.GetBoolean("firstRun");
                        }

                        if (schemaVersionMinor >= 2)
                        {
                            int leakDisplayed = info.GetInt32("leakDisplayed");
                            if (Enum.IsDefined(typeof(LeakDisplayed), leakDisplayed))
                            {
                                LeakDisplayed = (LeakDisplayed)leakDisplayed;
                            }
                        }

                        if (schemaVersionMinor >= 3)
                        {
                            LSValue = info.GetInt32("lsValue");
                        }

                        if (schemaVersionMinor >= 4)
                        {
                            IncludeHistogram = info.GetInt32("includeHistogram");
                        }

                        break;
                    }
                // Major 2 contains every major 1 field without gates, plus the culture name at
                // minor 1 and the report option at minor 2.
                case 2:
                    {
                        int unitsOfPressure = info.GetInt32("unitsOfPressure");

                        if (Enum.IsDefined(typeof(UnitOfPressure), unitsOfPressure))
                        {
                            UnitOfPressure = (UnitOfPressure)unitsOfPressure;
                        }

                        AlwaysPerformPostDownloadAction =
                            info.GetBoolean("alwaysPerformPostDownloadAction");

                        int postDownloadAction = info.GetInt32("postDownloadAction");
                        if (Enum.IsDefined(typeof(PostDownloadAction), postDownloadAction))
                        {
                            PostDownloadAction = (PostDownloadAction)postDownloadAction;
                        }

                        Name = info.GetString("name");

                        VerifyPatientBeforeDownload =
                            info.GetBoolean("verifyPatientBeforeDownload");

                        UISettings = (Dictionary<string, object>)info.GetValue("uiSettings", typeof(Dictionary<string, object>));

                        // From major 2 on, the address is written as an Address, so it is read as
                        // that type and converted back to AddressData.
                        Address temp = (Address)info.GetValue("address", typeof(Address));
                        Address = temp.AsAddressData;

                        FirstRun = info.GetBoolean("firstRun");

                        int leakDisplayed = info.GetInt32("leakDisplayed");
                        if (Enum.IsDefined(typeof(LeakDisplayed), leakDisplayed))
                        {
                            LeakDisplayed = (LeakDisplayed)leakDisplayed;
                        }

                        LSValue = info.GetInt32("lsValue");
                        IncludeHistogram = info.GetInt32("includeHistogram");

                        // A 2.0 stream has no culture name, so CultureName keeps the current
                        // thread UI culture captured by this().
                        if (schemaVersionMinor >= 1)
                        {
                            CultureName = info.GetString("cultureName");
                        }

                        // A 2.0 or 2.1 stream keeps the default of true here.
                        if (schemaVersionMinor >= 2)
                        {
                            ShowDeviceSettingsOnTherpayReports = info.GetBoolean("showDeviceSettingsOnTherapyReports");
                        }
                        break;
                    }
                default:
                    // Any other major version is rejected outright. Example: a stream marked 3.0
                    // throws with the text "version 3.0".
                    throw new SerializationException(
                        string.Format(CultureInfo.CurrentCulture,
                        "Unable to deserialize Settings Data object, version {0}.{1}",
                        schemaVersionMajor, schemaVersionMinor));
            }
        }

        #endregion

        #region ISerializable implementation

        /// <summary>
        /// Serializes this object.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Wraps the address the same way the case 2 reader expects to unwrap it.
            var addressToStore = new Address(Address);

            // The version numbers are written first; the reader uses them to choose which keys to
            // read.
            info.AddValue("schemaVersionMajor", SCHEMA_VERSION_MAJOR);
            info.AddValue("schemaVersionMinor", SCHEMA_VERSION_MINOR);
            // Enums are stored as int so the reader can fetch them with GetInt32 and check them
            // with Enum.IsDefined before casting.
            info.AddValue("unitsOfPressure", UnitOfPressure, typeof(int));
            info.AddValue("alwaysPerformPostDownloadAction", AlwaysPerformPostDownloadAction);
            info.AddValue("postDownloadAction", PostDownloadAction, typeof(int));
            info.AddValue("name", Name);
            info.AddValue("address", addressToStore, typeof(Address));
            info.AddValue("verifyPatientBeforeDownload", VerifyPatientBeforeDownload);
            info.AddValue("uiSettings", UISettings, typeof(Dictionary<string, object>));
            info.AddValue("firstRun", FirstRun);
            info.AddValue("leakDisplayed", LeakDisplayed, typeof(int));
            info.AddValue("lsValue", LSValue);
            info.AddValue("includeHistogram", IncludeHistogram);
            // Every field is written on each call, so any stream this method produces is complete
            // for schema 2.2.
            info.AddValue("cultureName", CultureName);
            info.AddValue("showDeviceSettingsOnTherapyReports", ShowDeviceSettingsOnTherpayReports);
        }
        #endregion

        #region IEquatable members
        /// <summary>
        /// Compares two settings objects field by field. Once a test fails, the &amp;&amp;
        /// short-circuit skips all later comparisons, including the dictionary lookups.
        /// </summary>
        public bool Equals(SettingsData other)
        {
            bool same = true;  // use in conditional tests

            // A null argument counts as unequal.
            if (other == null) same = false;
            else
            {
                same = same && (this.UnitOfPressure == other.UnitOfPressure);
                same = same && (this.AlwaysPerformPostDownloadAction == other.AlwaysPerformPostDownloadAction);
                same = same && (this.PostDownloadAction == other.PostDownloadAction);
                // Names are compared ignoring case under the current culture, so "Smith" and
                // "SMITH" count as equal. Two null names compare equal.
                same = same && (String.Compare(this.Name, other.Name, true, CultureInfo.CurrentCulture) == 0);
                // Calls Equals on this instance's Address, so it depends on that object being
                // present.
                same = same && (this.Address.Equals(other.Address));
                same = same && (this.VerifyPatientBeforeDownload == other.VerifyPatientBeforeDownload);
                same = same && (this.FirstRun == other.FirstRun);
                same = same && (this.LeakDisplayed == other.LeakDisplayed);
                same = same && (this.LSValue == other.LSValue);
                same = same && (this.IncludeHistogram == other.IncludeHistogram);
                // Culture names are compared exactly, case included, unlike Name.
                same = same && (this.CultureName == other.CultureName);
                same = same && (this.ShowDeviceSettingsOnTherpayReports == other.ShowDeviceSettingsOnTherpayReports);
                // Equal counts and a matching value for each key mean the same entries.
                same = same && (this.UISettings.Count == other.UISettings.Count);
                // Example: {a:1, b:2} against {a:1, c:2} passes the count check, then fails on key
                // b because TryGetValue finds nothing. Values are compared with object.Equals, so
                // boxed numbers compare by value and two null values are equal.
                foreach (var setting in this.UISettings)
                {
                    object otherValue;
                    same = same && other.UISettings.TryGetValue(setting.Key, out otherValue) && object.Equals(setting.Value, otherValue);
                }
            }

            return same;
        }
        #endregion
    }
}
