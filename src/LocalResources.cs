using System;
using System.Security.Permissions;
using Encore.DataContainers;
using Infralution.Localization;
using System.ComponentModel;

namespace EncoreLite.DataContainers
{
    //
    // Enumerations that are specific to Encore are defined in this file
    //

    #region Settings Manager Public Enums

    /// <summary>
    /// Tabs that appear on the Data Card Utility.
    /// </summary>
    public enum DataCardUtilTabs 
    {
        Initialize,
        PreviewCard,
        DownloadCard,
        EraseCard,
        Prescription,
        Messages
    }

    /// <summary>
    /// The type of list
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum ListTypes
    {
        Accessory = 1,
        Device = 2,
        Humidifier = 3,
        Mask = 4,
        Physician = 5
    }

    /// <summary>
    /// User action codes
    /// </summary>
    public enum UserAction 
    {
        Save,
        Print,
        View,
        Cancel,
        None
    }

    /// <summary>
    /// Enum for the options that a user can select for a date range for a 
    /// therapy data report.
    /// </summary>
    public enum UserDateSelection
    {
        AllData, 
        DateRange,
        None
    }

    /// <summary>
    /// Enum for the types of reports that can be printed out
    /// </summary>
    public enum TherapyReportType
    {
        Summary,
        Trend,
        Detailed,
        WaveForm,
        Oximetry,
        /// <summary>
        /// Marks a report kind that could not be worked out, rather than a report that can be
        /// printed.
        /// </summary>
        Invalid,
    }

    /// <summary>
    /// Enum for possible results of a print attempt
    /// </summary>
    public enum PrintAction
    {
        PrintSuccess,
        PrintError,
        UserCancelled
    }

    #region Data Card Util
    /// <summary>
    /// Possible responses for downloads
    /// </summary>
    public enum DownloadAction
    {
        ToPatientRecord = 1,
        ToCardPatient = 2,
        Cancel = 3,
        NoConflict = 4
    }

    /// <summary>
    /// Possible responses when initialization fails.
    /// </summary>
    public enum InitializationRetryDialogResult
    {
        RemoveMediaTryAgain,
        UndoInitialization
    }
    #endregion

    #endregion
}
