/*
 * Builds one patient record holding a single device download interaction, and one settings record.
 * It writes both with one BinaryFormatter, one after the other, into the file named on the command
 * line. It then reads them back in the same order and prints their fields and whether each equals
 * its original. Both objects share one stream, so the reads must follow the write order, patient
 * first and settings second; swapping them would make the casts throw.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using EncoreLite.DataContainers;

namespace Example
{
    /// <summary>
    /// Writes a patient record and the settings to the file given, reads both back and prints
    /// what came back.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Exactly one argument, the file path, is required; with none or several the program
            // prints usage and returns without touching any file.
            if (args.Length != 1)
            {
                Console.WriteLine("usage: Example.exe <file>");
                return;
            }

            // Demographics and Demographics.Address are written through without being created
            // here, so both must already exist once PatientData is constructed, or these lines
            // throw.
            var patient = new PatientData { Guid = Guid.NewGuid() };
            patient.Demographics.FirstName = "Ada";
            patient.Demographics.LastName = "Lovelace";
            patient.Demographics.Address.Street1 = "12 St James's Square";
            patient.Demographics.Address.City = "London";
            patient.Demographics.Address.Country = "UK";

            var download = new DownloadInteractionData
            {
                InteractionGUID = Guid.NewGuid(),
                InteractionTime = new DateTime(2026, 12, 1, 8, 0, 0),
                CreatedBy = "example",
                ModelNumber = "M-100",
                SerialNumber = "SN-42",
                FirmwareVersion = "1.2",
            };
            // The interaction is stored as its summary, keyed by its own GUID. The print loop
            // later casts every summary to DeviceDownloadSummary, which holds only because this
            // download is the one entry added.
            patient.Interactions.Add(download.InteractionGUID, download.AsInteractionSummary);

            var settings = new SettingsData { Name = "Sleep Clinic", VerifyPatientBeforeDownload = true };
            settings.Address.City = "Leeds";

            // One formatter serves both the writes and the reads.
            var formatter = new BinaryFormatter();
            // File.Create truncates an existing file, so each run starts the file from empty.
            using (var stream = File.Create(args[0]))
            {
                formatter.Serialize(stream, patient);
                formatter.Serialize(stream, settings);
            }

            PatientData patientBack;
            SettingsData settingsBack;
            using (var stream = File.OpenRead(args[0]))
            {
                // Each Deserialize call consumes one object graph from the current stream
                // position, in the order Serialize wrote them.
                patientBack = (PatientData)formatter.Deserialize(stream);
                settingsBack = (SettingsData)formatter.Deserialize(stream);
            }

            var demographics = patientBack.Demographics;
            Console.WriteLine("Patient: {0} {1}", demographics.FirstName, demographics.LastName);
            Console.WriteLine("Address: {0}, {1}, {2}", demographics.Address.Street1, demographics.Address.City, demographics.Address.Country);
            foreach (var summary in patientBack.Interactions.Values)
            {
                // A direct cast rather than "as", so any other summary type in the dictionary
                // would throw InvalidCastException here.
                var deviceDownload = (DeviceDownloadSummary)summary;
                Console.WriteLine("Interaction: {0} {1} of {2} {3}, firmware {4}", summary.InteractionType, summary.InteractionDate, deviceDownload.ModelNumber, deviceDownload.SerialNumber, deviceDownload.FirmwareVersion);
            }

            Console.WriteLine("Settings: {0}, {1}, verify before download {2}", settingsBack.Name, settingsBack.Address.City, settingsBack.VerifyPatientBeforeDownload);
            // Equals is the records' own comparison, so this reports what they count as equal
            // after the round trip, not reference identity.
            Console.WriteLine("Patient equals original: {0}", patientBack.Equals(patient));
            Console.WriteLine("Settings equal original: {0}", settingsBack.Equals(settings));
        }
    }
}
