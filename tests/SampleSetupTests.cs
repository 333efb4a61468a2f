/*
 * Exercises SampleSetup's three sources of licences: console answers given to the example program
 * in a separate process, a settings file in the work folder, and values under HKLM. SetupModule
 * refuses every licence, so any test that selects a module expects the loading error. The licence
 * objects built before that refusal are then read from SampleSetup's private fields by reflection.
 * Tests that select no module expect success.
 */
using System;
using System.IO;
using System.Reflection;
using IDRSNET;
using iDRSSetupLibNet;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Sets up the engine from console answers (through the example program), the settings file
    /// and the registry.
    /// </summary>
    public class SampleSetupTests
    {
        private const string RegistryLocation = @"SOFTWARE\I.R.I.S.\iDRS15";

        /// <summary>
        /// The settings file that SampleSetup reads and writes: ..\work beside the library.
        /// </summary>
        private static readonly string s_strSettingsFile = Path.GetFullPath(Path.Combine(
            Path.GetDirectoryName(typeof(SampleSetup).Assembly.Location), "..", "work", "idrs_net_software_keys15.inf"));

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with the work folder
        /// present and no settings file; a leftover file would be offered and would change the
        /// prompts.
        /// </summary>
        public SampleSetupTests()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(s_strSettingsFile));
            File.Delete(s_strSettingsFile);
        }

        /// <summary>
        /// Reads a private instance licence field by name; a module that was not configured reads
        /// as null, and a wrong field name makes GetField return null, so the GetValue call then
        /// throws.
        /// </summary>
        private static T GetLicense<T>(SampleSetup objSetup, string strField)
        {
            return (T)typeof(SampleSetup).GetField(strField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objSetup);
        }

        [Fact]
        public void ConsoleAnswersWithAModuleAreRefusedAtLoading()
        {
            // License type, OCR with its key, no extension, the default resources, then no other module.
            string strOutput;
            int iResult = TestConsole.RunProgram("iDRSSetupExample.exe",
                "2\ny\nOCR-KEY\nn\nn\nn\nn\nn\nn\n#\nc\nn\nn\nn\nn\n\n", out strOutput);

            // The refused OCR licence makes the setup return -1, which Main returns as its exit
            // code; RunProgram's sbyte cast turns an exit status of 255 back into -1.
            Assert.Equal(-1, iResult);
            Assert.Contains("Loading OCR module\n", strOutput);
            Assert.Contains("ERROR - Setting up OCR module failed.\nPossible reason: The license is not correct.", strOutput);
        }

        [Fact]
        public void SettingsSavedAfterASetupAreOfferedNextTime()
        {
            string strOutput;
            // License type 2, then "n" answers and a final "y" to saving; with no module selected
            // nothing reaches SetupModule, so setup succeeds and the settings file is written.
            int iResult = TestConsole.RunProgram("iDRSSetupExample.exe", "2\nn\nn\nn\nn\nn\ny\n", out strOutput);

            Assert.Equal(0, iResult);
            Assert.Contains("iDRS setup was sucessful.", strOutput);
            Assert.True(File.Exists(s_strSettingsFile));

            bool bSetupSucceeded = false;
            // Runs in-process this time; the single "y" accepts the saved file, and the absent
            // type menu and save prompt show that the settings came from it.
            strOutput = TestConsole.Run("y\n", () => bSetupSucceeded = new SampleSetup().SetupIDRS());

            Assert.True(bSetupSucceeded);
            Assert.Contains("A setup file was found at " + s_strSettingsFile + ".", strOutput);
            Assert.DoesNotContain("License type selection", strOutput);
            Assert.DoesNotContain("Do you want to save", strOutput);
        }

        [Fact]
        public void SettingsFileIsReadIntoTheLicensesThenRefused()
        {
            // A fixture file from the test output's data folder; its contents are spelled out by
            // the assertions below.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "idrs_net_software_keys15.inf"), s_strSettingsFile);
            SampleSetup objSetup = new SampleSetup();
            bool bSetupSucceeded = true;
            string strOutput = TestConsole.Run("y\n\n", () => bSetupSucceeded = objSetup.SetupIDRS());

            Assert.False(bSetupSucceeded);
            Assert.Contains("ERROR - Setting up OCR module failed.", strOutput);
            // The fields still hold the licences read from the file after the OCR refusal: enabled
            // extensions carry their own keys, OcrAsian is not enabled, and modules not in the
            // file stay null.
            CIDRSLicenseOcr objOcr = GetLicense<CIDRSLicenseOcr>(objSetup, "m_objLicenseOcr");
            Assert.Equal("OCR-KEY", objOcr.SoftwareKey);
            Assert.Equal("HEBREW-KEY", objOcr.GetExtensionSoftwareKey(Extension.OcrHebrew));
            Assert.Equal("ASIAN2-KEY", objOcr.GetExtensionSoftwareKey(Extension.OcrAsian2));
            Assert.False(objOcr.IsExtensionEnabled(Extension.OcrAsian));
            Assert.Equal("/opt/idrs/resources", objOcr.ResourcePath);
            CIDRSLicense objBarcode = GetLicense<CIDRSLicense>(objSetup, "m_objLicenseBarcode");
            Assert.Equal("QRCODE-KEY", objBarcode.GetExtensionSoftwareKey(Extension.BarcodeQRCode));
            Assert.Null(GetLicense<CIDRSLicense>(objSetup, "m_objLicensePrepro"));
            Assert.Null(GetLicense<CIDRSLicense>(objSetup, "m_objLicenseDocumentOutput"));
            CIDRSLicense objLite = GetLicense<CIDRSLicense>(objSetup, "m_objLicenseDocumentOutputLite");
            Assert.Equal("LITE-KEY", objLite.SoftwareKey);
            // (Extension)13 is the second slot of DOCUMENT_OUTPUT_LITE in CIDRSLicense's slot
            // table and has no enum name.
            Assert.Equal("LITE-RTF-KEY", objLite.GetExtensionSoftwareKey((Extension)13));
            Assert.Null(GetLicense<CIDRSLicense>(objSetup, "m_objLicenseImageFile"));
        }

        [Fact]
        public void DocumentOutputLiteIsLoadedLikeTheOtherModules()
        {
            // A hand-written settings file: license type 2 followed by True/False lines, where the
            // only True entry is followed by LITE-KEY.
            File.WriteAllLines(s_strSettingsFile, new[] { "2", "False", "False", "False", "False", "True", "LITE-KEY", "False", "False", "False" });
            string strOutput = TestConsole.Run("y\n\n", () => new SampleSetup().SetupIDRS());

            Assert.Contains("Loading DOCUMENT_OUTPUT_LITE module\n", strOutput);
            Assert.Contains("ERROR - Setting up DOCUMENT_OUTPUT_LITE module failed.", strOutput);
        }

        [Fact]
        public void RegistryKeysAreReadAndOcrAsianDroppedForOcrAsian2()
        {
            // Writes under HKLM, which needs write access there; the finally block removes the
            // whole tree so the key does not carry over into later tests.
            RegistryKey hSetupKey = Registry.LocalMachine.CreateSubKey(RegistryLocation);
            try
            {
                hSetupKey.SetValue("LicenseType", 2);
                hSetupKey.SetValue("ResourcesPath", "/opt/idrs/resources");
                // Each row holds the subkey name, its default value (the key), a module number and
                // an extension number. Module 0 is OCR_MOD, extension -1 gives the module's own
                // software key, 0 is OcrAsian and 5 is OcrAsian2.
                string[,] strModuleKeys = { { "ocr", "OCR-KEY", "0", "-1" }, { "ocr_asian", "ASIAN-KEY", "0", "0" }, { "ocr_asian2", "ASIAN2-KEY", "0", "5" } };
                for (int i = 0; i < strModuleKeys.GetLength(0); i++)
                {
                    using (RegistryKey hModuleKey = hSetupKey.CreateSubKey(strModuleKeys[i, 0]))
                    {
                        hModuleKey.SetValue("", strModuleKeys[i, 1]);
                        hModuleKey.SetValue("module", Convert.ToInt32(strModuleKeys[i, 2]));
                        hModuleKey.SetValue("extension", Convert.ToInt32(strModuleKeys[i, 3]));
                    }
                }
                hSetupKey.Close();

                SampleSetup objSetup = new SampleSetup();
                string strOutput = TestConsole.Run("y\n\n", () => objSetup.SetupIDRS());

                Assert.Contains("Setup information has been found in registry.", strOutput);
                Assert.Contains("ERROR - Setting up OCR module failed.", strOutput);
                CIDRSLicenseOcr objOcr = GetLicense<CIDRSLicenseOcr>(objSetup, "m_objLicenseOcr");
                Assert.Equal("OCR-KEY", objOcr.SoftwareKey);
                Assert.Equal("/opt/idrs/resources", objOcr.ResourcePath);
                // Both Asian keys were written, yet only OcrAsian2 ends up enabled.
                Assert.False(objOcr.IsExtensionEnabled(Extension.OcrAsian));
                Assert.Equal("ASIAN2-KEY", objOcr.GetExtensionSoftwareKey(Extension.OcrAsian2));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(RegistryLocation);
            }
        }

        [Fact]
        public void UnknownLicenseTypeStopsBeforeTheModules()
        {
            string strOutput;
            // 7 matches neither eLicenseType value (2 or 4), so no module question is asked and
            // the exit code is -1.
            Assert.Equal(-1, TestConsole.RunProgram("iDRSSetupExample.exe", "7\n\nn\n", out strOutput));

            Assert.Contains("ERROR - Unknown license type.", strOutput);
            Assert.DoesNotContain("Do you have a license for the OCR module", strOutput);
            Assert.DoesNotContain("iDRS setup was sucessful.", strOutput);
        }
    }
}
