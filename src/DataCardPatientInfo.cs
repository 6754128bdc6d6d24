/*
 * A plain property bag with two parallel groups of fields: boolean flags, and then five name, ID
 * and device serial, model and description strings prefixed Card, mirrored by five prefixed
 * Current. It has no behaviour, so whatever fills it decides what each flag means.
 */
namespace EncoreLite.DataContainers
{
    public class DataCardPatientInfo
    {
        public DataCardPatientInfo()
        { }

        #region Public Properties

        public bool NoMediaPresent { get; set; }
        public bool MultipleRIPresent { get; set; }
        public bool CardBelongsToCurrentPatient { get; set; }
        public bool CardBelongsToLocalPatient { get; set; }
        public bool NoDSNFoundForCurrentPatient { get; set; }
        public bool CardBelongsToMultipleLocalPatient { get; set; }
        public bool NoDSNFoundOnCard { get; set; }
        public bool isSmartCard { get; set; }
        public bool DeleteAfterDownload { get; set; }
        public bool DisplayWarning { get; set; }

        /// <summary>
        /// The empty constructor sets nothing, so every string starts as null and every flag starts
        /// as false.
        /// </summary>
        public string CardPatientName { get; set; }
        public string CardPatientID { get; set; }
        public string CardPatientDeviceSerial { get; set; }
        public string CardPatientDeviceModel { get; set; }
        public string CardPatientDeviceDescription { get; set; }

        /// <summary>
        /// These match the five Card fields one for one, so callers can compare each pair.
        /// </summary>
        public string CurrentPatientName { get; set; }
        public string CurrentPatientID { get; set; }
        public string CurrentPatientDeviceSerial { get; set; }
        public string CurrentPatientDeviceModel { get; set; }
        public string CurrentPatientDeviceDescription { get; set; }

        #endregion Public Properites
    }
}
