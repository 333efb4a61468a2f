/*
 * Configures the iDRS SDK licenses from one of three sources and loads the licensed modules.
 * SetupIDRS first offers the software keys stored under a HKEY_LOCAL_MACHINE registry key, then a
 * text setup file in a work folder next to the assembly, and otherwise asks for every key on the
 * console. Each source fills the same per-module license fields. SetupModules then hands each
 * non-null license to CIDRSSetup.SetupModule, and unloads iDRS if loading fails. Only settings
 * typed on the console are offered for saving, and SaveSetupInfo writes them in the exact line
 * order that ReadSetupInfoFromFile expects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.IO;
using System.Reflection;
using System.Text;
using IDRSNET;

namespace iDRSSetupLibNet
{
    /// <summary>
    /// The license fields live on the instance. A second SetupIDRS call on the same object starts
    /// from the licenses the first call left, and a source that skips a module leaves that field as
    /// it was.
    /// </summary>
    public class SampleSetup
    {
        // iDRS registry location 
        private const string RegistryLocation = @"SOFTWARE\I.R.I.S.\iDRS15";
        
        // Registry values
        private const string RegistryLicenseType = "LicenseType";
        
        // Setup file path
        private const string FileLocation = @"..\work\idrs_net_software_keys15.inf";
        
        // Number of extensions
        private const int iPreproExtensionCount = 2;
        /// <summary>
        /// These counts bound the GetExtensionAt index loops that read, ask for and save
        /// extensions. Reading and writing use the same constant for each module, so changing one
        /// changes the setup file layout, and files written with the old count then read out of
        /// step.
        /// </summary>
        private const int iBarcodeExtensionCount = 4;
        private const int iOcrExtensionCount = 6;
        private const int iDocumentOutputExtensionCount = 2;
        private const int iDocumentOutputLiteExtensionCount = 2;
        private const int iImageFileExtensionCount = 4;

        // Licenses
        private CIDRSLicenseOcr m_objLicenseOcr;
        /// <summary>
        /// Each field stays null until a source creates that module's license. SetupModules loads
        /// only the non-null ones, and SaveSetupInfo writes a False flag for the null ones. The OCR
        /// license has its own type, which also carries the resource path.
        /// </summary>
        private CIDRSLicense m_objLicenseBarcode;
        private CIDRSLicense m_objLicensePrepro;
        private CIDRSLicense m_objLicenseDocumentOutput;
        private CIDRSLicense m_objLicenseDocumentOutputLite;
        private CIDRSLicense m_objLicenseImageFile;

        
        // License type 
        private eLicenseType m_ltLicenseType;

        /// <summary>
        /// Subkey names that AreSoftwareKeysInRegistry looks for under the iDRS registry key, and
        /// it compares only the Name of each entry. An Extension of (Extension)(-1) marks the entry
        /// for a module itself rather than for one of its extensions. ReadExtension returns the
        /// same marker, and ReadSetupInfoFromRegistry filters on it.
        /// </summary>
        private readonly List<RegistryNameToLicense> listExpectedKeys = new List<RegistryNameToLicense>
        {
                new RegistryNameToLicense {Name = "barcode", Module = eModule.BARCODE_MOD, Extension = (Extension) (-1)},
                new RegistryNameToLicense
                    {Name = "barcode_pdf417", Module = eModule.BARCODE_MOD, Extension = Extension.BarcodePdf417},
                new RegistryNameToLicense
                    {Name = "barcode_qrcode", Module = eModule.BARCODE_MOD, Extension = Extension.BarcodeQRCode},
                new RegistryNameToLicense
                    {Name = "document_output_lite", Module = eModule.DOCUMENT_OUTPUT_LITE, Extension = (Extension) (-1)},
                new RegistryNameToLicense
                    {
                        Name = "document_output_lite_editable_rtf", Module = eModule.DOCUMENT_OUTPUT_LITE,
                        Extension = (Extension) 13
                    },
                new RegistryNameToLicense
                    {
                        Name = "document_output_lite_searchable_pdf", Module = eModule.DOCUMENT_OUTPUT_LITE,
                        Extension = (Extension) 12
                    },
                new RegistryNameToLicense
                    {Name = "document_output", Module = eModule.DOCUMENT_OUTPUT, Extension = (Extension) (-1)},
                new RegistryNameToLicense
                    {Name = "document_output_ihqc", Module = eModule.DOCUMENT_OUTPUT, Extension = Extension.DocumentOutputIHQC},
                new RegistryNameToLicense
                    {Name = "document_output_jpeg2000", Module = eModule.DOCUMENT_OUTPUT, Extension = Extension.DocumentOutputJpeg2000},
                new RegistryNameToLicense {Name = "ocr", Module = eModule.OCR_MOD, Extension = (Extension) (-1)},
                new RegistryNameToLicense {Name = "ocr_arabic", Module = eModule.OCR_MOD, Extension = Extension.OcrArabic},
                new RegistryNameToLicense {Name = "ocr_asian", Module = eModule.OCR_MOD, Extension = Extension.OcrAsian},
                new RegistryNameToLicense {Name = "ocr_asian2", Module = eModule.OCR_MOD, Extension = Extension.OcrAsian2},
                new RegistryNameToLicense {Name = "ocr_banking_fonts", Module = eModule.OCR_MOD, Extension = Extension.OcrBankingFonts},
                new RegistryNameToLicense {Name = "ocr_hebrew", Module = eModule.OCR_MOD, Extension = Extension.OcrHebrew},
                new RegistryNameToLicense {Name = "ocr_icr", Module = eModule.OCR_MOD, Extension = Extension.OcrHandwritten},
                new RegistryNameToLicense {Name = "imagefile", Module = eModule.IMAGE_FILE, Extension = (Extension) (-1)},
                new RegistryNameToLicense
                    {Name = "imagefile_jpeg2000", Module = eModule.IMAGE_FILE, Extension = Extension.ImageFileJpeg2000},
                new RegistryNameToLicense
                    {Name = "imagefile_jbig2", Module = eModule.IMAGE_FILE, Extension = Extension.ImageFileJBig2},
                new RegistryNameToLicense
                    {Name = "imagefile_pdf", Module = eModule.IMAGE_FILE, Extension = Extension.ImageFilePdf},
                new RegistryNameToLicense {Name = "prepro", Module = eModule.PRE_PROCESSING, Extension = (Extension) (-1)},
                new RegistryNameToLicense
                    {Name = "prepro_advanced", Module = eModule.PRE_PROCESSING, Extension = Extension.PreproAdvanced},
                new RegistryNameToLicense
                    {Name = "prepro_mobile_capture", Module = eModule.PRE_PROCESSING, Extension = Extension.PreproMobileCapture}
        };

        /// <summary>
        /// Constructor
        /// Setup all licenses to null
        /// </summary>
        public SampleSetup()
        {
            // All six licenses start null, which SetupModules and SaveSetupInfo read as "module
            // not set up".
            m_objLicenseOcr = null;
            m_objLicenseBarcode = null;
            m_objLicensePrepro = null;
            m_objLicenseDocumentOutput = null;
            m_objLicenseDocumentOutputLite = null;
            m_objLicenseImageFile = null;
        }
        
        /// <summary>
        /// Configures iDRS.
        /// </summary>
        /// <returns>True if the settup succeeded, false otherwise</returns>
        public bool SetupIDRS()
        {
            // Tracks whether registry or file data was accepted. It both skips the console
            // questions and suppresses the save offer at the end.
            bool bFoundSetupInformation = false;
            // Resolves the setup file relative to the running assembly's folder, not the current
            // directory. With the assembly in C:\app\bin, ..\work gives
            // C:\app\work\idrs_net_software_keys15.inf once GetFullPath removes the "..".
            string strConfigFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), FileLocation);
            strConfigFile = Path.GetFullPath(strConfigFile);

            ShowIntroMessage();

            // Check if a setup exist in registry and ask the user if he want to setup iDRS with the kes contained in the registry
            if (AreSoftwareKeysInRegistry())
            {
                Console.WriteLine("Setup information has been found in registry.");
                Console.WriteLine("Do you want to setup iDRS with the information contained in the registry? (y/n)");
                // A "y" reads the registry and skips the file. An "n" falls through to the file
                // check below, so declining the registry still lets the file be used.
                if (GetAnswerFromConsole())
                {
                    bFoundSetupInformation = true;
                    // This path builds licenses with the license type stored in the registry and
                    // leaves m_ltLicenseType unchanged.
                    ReadSetupInfoFromRegistry();
                }
                else
                {
                    // Declining leaves the flag false, so the file and then the console are tried.
                    bFoundSetupInformation = false;
                }
            }

            // Check if a setup file exist and ask the user if he want to setup iDRS with the keys contained in the file
            if (!bFoundSetupInformation && File.Exists(strConfigFile))
            {
                Console.WriteLine("A setup file was found at " + strConfigFile + ".");
                Console.WriteLine("Do you want to setup iDRS with the information contained in this file (y/n)?");
                // Accepting the file marks the setup as found, so the console prompts and the save
                // offer are both skipped. A line that does not parse makes Convert throw a
                // FormatException out of ReadSetupInfoFromFile.
                if (GetAnswerFromConsole())
                {
                    bFoundSetupInformation = true;
                    ReadSetupInfoFromFile(strConfigFile);
                }
            }

            // Reached when neither registry nor file data was accepted, including when both exist
            // but the user declined each one.
            if (!bFoundSetupInformation)
            {
                const int iInputBufferSize = 1024;
                // Rewires Console.In to a StreamReader over raw standard input, opened with a
                // 1024-byte buffer. Every later Console.ReadLine, including those in
                // GetAnswerFromConsole and GetSetupInfoFromConsole, reads through this reader.
                Stream inStream = Console.OpenStandardInput(iInputBufferSize);
                Console.SetIn(new StreamReader(inStream));
                // Shows the full file path, so the user sees where the save offered at the end
                // would write.
                ShowSetupMessage(strConfigFile);
                // A rejected license type or a license error ends the setup here, so nothing is
                // loaded and no save is offered.
                if (!GetSetupInfoFromConsole())
                {
                    return false;
                }
            }
       
            // Runs for all three sources. On failure it has already printed the reason and
            // unloaded iDRS, and the method returns false before any save prompt.
            if (!SetupModules())
            {
                return false;
            }
            
            // If everything went correctly and if the setup information does not come from a file,
            // ask the user if he want to save the setup information in a file
            if (!bFoundSetupInformation)
            {
                // Only the console path reaches this prompt, since accepting either the registry
                // or the file sets the flag.
                Console.WriteLine("iDRS setup was sucessful.");
                Console.WriteLine("Do you want to save your settings on disk (y/n)?");

                if (GetAnswerFromConsole())
                {
                    // SaveSetupInfo reports its own failures and returns nothing, so SetupIDRS
                    // still returns true if the file cannot be written.
                    SaveSetupInfo(strConfigFile);
                }
            }
            // True means the chosen licenses were loaded, whether or not a save was made or
            // worked.
            return true;
        }

        /// <summary>
        /// Shows Intro message.
        /// </summary>
        public static void ShowIntroMessage()
        {
            // Public and static, so it can be called without an instance. SetupIDRS prints it
            // first on every run.
            Console.WriteLine();
            Console.WriteLine("Setup iDRS15 SDK environment\n");
            Console.WriteLine("The CSampleSetup class is an example how to setup the iDRS15 SDK.");
            Console.WriteLine(@"The full source code is available in the SampleSetup.cs file located in folder  samples\dotnet\iDRSSetupLibNet.");
            Console.WriteLine();
        }

        /// <summary>
        /// Shows setup message.
        /// </summary>
        /// <param name="strConfigFile">Setup directory.</param>
        private void ShowSetupMessage(string strConfigFile)
        {
            // Called only on the console path. strConfigFile is the full path resolved in
            // SetupIDRS.
            Console.WriteLine(@"iDRS is composed of many different modules, modular to your project requirements.");
            Console.WriteLine(@"During this step of the sample application, you will be asked all the information needed to setup the iDRS:");
            Console.WriteLine(@"- your license type");
            Console.WriteLine(@"- the modules and the extensions you want to load");
            Console.WriteLine(@"- the corresponding software keys");
            Console.WriteLine();
            Console.WriteLine(@"At the end of the application, if SetupIDRS succeeds, the application will propose you to save the settings to the " + strConfigFile + @" file.");
            Console.WriteLine(@"So the next time you run a sample you won't have to re-enter these information.");
            Console.WriteLine();
        }

        /// <summary>
        /// Reads setup information from a file.
        /// </summary>
        /// <param name="strConfigFile">Setup information file.</param>
        private void ReadSetupInfoFromFile(string strConfigFile)
        {
            // Reads the line layout that SaveSetupInfo writes. The first line is the license type
            // as an integer. Then, for OCR, BARCODE, PRE-PROCESSING, DOCUMENT_OUTPUT,
            // DOCUMENT_OUTPUT_LITE and IMAGE_FILE in that order, comes a True/False line. When it
            // is True, the module key line follows, then one True/False line per extension index,
            // each True followed by that extension's key. OCR adds its resource path after its
            // extensions. A module flagged False takes no further lines.
            string strExtensionSoftwareKey = "";
            bool bModuleEnabled = false;

            // Each ReadLine takes exactly one line, so one missing or extra line shifts every
            // later value into the wrong field. At end of file ReadLine returns null, which
            // Convert.ToBoolean turns into false, so the remaining modules read as absent.
            using (StreamReader streamReader = new StreamReader(strConfigFile))
            {
                // Read the license type
                m_ltLicenseType = (eLicenseType)(Convert.ToInt32(streamReader.ReadLine()));
                
                // Read the OCR module
                bModuleEnabled = Convert.ToBoolean(streamReader.ReadLine());
                // A module flagged False keeps whatever license its field held before; nothing
                // here resets it to null.
                if (bModuleEnabled)
                {
                    // The license is created with the type read from the first line, so that line
                    // must come before every module.
                    m_objLicenseOcr = new CIDRSLicenseOcr(m_ltLicenseType, streamReader.ReadLine());
                    
                    // Read the eventual extensions
                    for (int i = 0; i < iOcrExtensionCount; i++)
                    {
                        bModuleEnabled = Convert.ToBoolean(streamReader.ReadLine());
                        if (bModuleEnabled)
                        {
                            // The extension is found by position, not by name: the i-th flag maps
                            // to GetExtensionAt(i), the same index SaveExtensions used when
                            // writing it. For example, True on the third OCR extension line
                            // enables GetExtensionAt(2), using the key on the next line.
                            Extension extension = m_objLicenseOcr.GetExtensionAt(i);
                            strExtensionSoftwareKey = streamReader.ReadLine();
                            m_objLicenseOcr.EnableExtension(extension, strExtensionSoftwareKey);
                        }
                    }
                    
                    // Read the resources path
                    m_objLicenseOcr.ResourcePath = streamReader.ReadLine();
                }

                // Read the Barcode module
                bModuleEnabled = Convert.ToBoolean(streamReader.ReadLine());
                if (bModuleEnabled)
                {
                    // Unlike OCR, the other five modules store no path. Their block ends right
                    // after their last extension flag or key.
                    m_objLicenseBarcode = new CIDRSLicense(eModule.BARCODE_MOD, m_ltLicenseType, streamReader.ReadLine());
                    
                    // Read the eventual extensions
                    for (int i = 0; i < iBarcodeExtensionCount; i++)
                    {
                        bModuleEnabled = Convert.ToBoolean(streamReader.ReadLine());
                        if (bModuleEnabled)
                        {
                            Extension extension = m_objLicenseBarcode.GetExtensionAt(i);
                            strExtensionSoftwareKey = streamReader.ReadLine();
                            m_objLicenseBarcode.EnableExtension(extension, strExtensionSoftwareKey);
                        }
                    }
                }
                
                // Read the Prepro module
                bModuleEnabled = Convert.ToBoolean(streamReader.ReadLine());
                if (bModuleEnabled)
                {
                    // Same key-then-flags layout as BARCODE, with iPreproExtensionCount flag
                    // lines.
                    m_objLicensePrepro = new CIDRSLicense(eModule.PRE_PROCESSING, m_ltLicenseType, streamReader.ReadLine());
                    
                    // Read the eventual extensions
                    for (int i = 0; i < iPreproExtensionCount; i++)
                    {
                        bModuleEnabled = Convert.ToBoolean(streamReader.ReadLine());
                        if (bModuleEnabled)
                        {
                            Extension extension = m_objLicensePrepro.GetExtensionAt(i);
                            strExtensionSoftwareKey = streamReader.ReadLine();
                            m_objLicensePrepro.EnableExtension(extension, strExtensionSoftwareKey);
                        }
                    }
                }
                
                // Read the DocumentOutput module
                bModuleEnabled = Convert.ToBoolean(streamReader.ReadLine());
                if (bModuleEnabled)
                {
                    // Same layout again, with iDocumentOutputExtensionCount flag lines.
                    m_objLicenseDocumentOutput = new CIDRSLicense(eModule.DOCUMENT_OUTPUT, m_ltLicenseType, streamReader.ReadLine());
                    
                    // Read the eventual extensions
                    for (int i = 0; i < iDocumentOutputExtensionCount; i++)
                    {
                        bModuleEnabled = Convert.ToBoolean(streamReader.ReadLine());
                        if (bModuleEnabled)
                        {
                            Extension extension = m_objLicenseDocumentOutput.GetExtensionAt(i);
                            strExtensionSoftwareKey = streamReader.ReadLine();
                            m_objLicenseDocumentOutput.EnableExtension(extension, strExtensionSoftwareKey);
                        }
                    }
                }
                
                // Read the DocumentOutputLite module
                bModuleEnabled = Convert.ToBoolean(streamReader.ReadLine());
                if (bModuleEnabled)
                {
                    // DOCUMENT_OUTPUT_LITE is filled only from the file or the registry;
                    // GetSetupInfoFromConsole asks no questions for it.
                    m_objLicenseDocumentOutputLite = new CIDRSLicense(eModule.DOCUMENT_OUTPUT_LITE, m_ltLicenseType, streamReader.ReadLine());
                    
                    // Read the eventual extensions
                    for (int i = 0; i < iDocumentOutputLiteExtensionCount; i++)
                    {
                        bModuleEnabled = Convert.ToBoolean(streamReader.ReadLine());
                        if (bModuleEnabled)
                        {
                            Extension extension = m_objLicenseDocumentOutputLite.GetExtensionAt(i);
                            strExtensionSoftwareKey = streamReader.ReadLine();
                            m_objLicenseDocumentOutputLite.EnableExtension(extension, strExtensionSoftwareKey);
                        }
                    }
                }
                
                // Read the ImageFile module
                bModuleEnabled = Convert.ToBoolean(streamReader.ReadLine());
                if (bModuleEnabled)
                {
                    // IMAGE_FILE is the last block, so it ends the file.
                    m_objLicenseImageFile = new CIDRSLicense(eModule.IMAGE_FILE, m_ltLicenseType, streamReader.ReadLine());
                    
                    // Read the eventual extensions
                    for (int i = 0; i < iImageFileExtensionCount; i++)
                    {
                        bModuleEnabled = Convert.ToBoolean(streamReader.ReadLine());
                        if (bModuleEnabled)
                        {
                            Extension extension = m_objLicenseImageFile.GetExtensionAt(i);
                            strExtensionSoftwareKey = streamReader.ReadLine();
                            m_objLicenseImageFile.EnableExtension(extension, strExtensionSoftwareKey);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read the given modules from console and create the licenses objects.
        /// </summary>
        /// <returns>True if the licenses objects were created successfully, false otherwise.</returns>
        private bool GetSetupInfoFromConsole()
        {
            // Asks for the license type, then in turn for the OCR, BARCODE, PRE-PROCESSING,
            // DOCUMENT_OUTPUT and IMAGE_FILE modules. Each accepted module gets a key, a license
            // object and one question per extension index. A CIDRSException from any license call
            // ends the whole dialogue: it prints a hint chosen by error code, unloads iDRS and
            // returns false. Licenses created before the failure stay in their fields.
            string strExtension = "";
            // Shared by every prompt; it keeps the last entered key until the next prompt
            // overwrites it.
            string strSoftwareKey = "";
            string strPath = "";
            bool bValue = false;

            try
            {
                Console.WriteLine(@"License type selection");
                Console.WriteLine(@"2 - eLicenseType.CustomSoftware - Custom software");
                Console.WriteLine(@"4 - eLicenseType.Software - Software key protection");
                Console.WriteLine(@"Please enter your iDRS license type:");

                String strLicenseType = Console.ReadLine();
                // Trim allows surrounding spaces. Input that is not a number, or the end of input,
                // leaves 0, which the switch below rejects as an unknown license type.
                int iLicenseType;
                Int32.TryParse(strLicenseType?.Trim(), out iLicenseType);
                // The cast accepts any integer, so the switch below does the filtering. "3", or
                // any number outside the two accepted cases, falls to the default branch.
                m_ltLicenseType = (eLicenseType)iLicenseType;
                Console.WriteLine("");

                switch (m_ltLicenseType)
                {
                    case eLicenseType.eLicenseTypeCustomSoftware:
                    case eLicenseType.eLicenseTypeSoftware:
                        Console.WriteLine(@"Setup process will ask you for your software keys.");
                        Console.WriteLine();
                        break;
                    default:
                        Console.WriteLine(@"	ERROR - Unknown license type.");
        
                        Console.WriteLine("Press any key to continue ...");
                        // Waits for one character of input, then returns false before any license
                        // object is created, so no module is set up.
                        Console.Read();
                        return false;
                }
                
                Console.WriteLine(@"OCR module");
                Console.WriteLine(@"The ocr module is the ocr/icr engine.");
                Console.WriteLine(@"Do you have a license for the OCR module module (y/n)?");
                // Declining leaves m_objLicenseOcr untouched, and SetupModules then skips OCR if
                // it is still null.
                bValue = GetAnswerFromConsole();

                if (bValue) 
                {
                    Console.WriteLine(@"Getting information for the OCR module module.");
                    // Only the two license types accepted above reach this switch, so the key
                    // prompt always runs.
                    switch (m_ltLicenseType)
                    {
                        case eLicenseType.eLicenseTypeCustomSoftware:
                        case eLicenseType.eLicenseTypeSoftware:
                            Console.WriteLine(@"Please enter OCR module software key:");
                            strSoftwareKey = Console.ReadLine();
                            Console.WriteLine("");
                            break;
                        default:
                            break;
                    }
            
                    // The license must exist before the loop, because GetExtensionAt and
                    // EnableExtension are called on it.
                    m_objLicenseOcr = new CIDRSLicenseOcr(m_ltLicenseType, strSoftwareKey);
          
                    // Test if the extension is enabled and get the extension soft key
                    for (int iLoopCounter = 0; iLoopCounter < iOcrExtensionCount; iLoopCounter++)
                    {
                        // The license decides which extension sits at each index. The switch
                        // describes the ones it knows and puts their name in strExtension for the
                        // prompt.
                        Extension extension = m_objLicenseOcr.GetExtensionAt(iLoopCounter);
                        switch (extension)
                        {
                            case Extension.OcrAsian:
                                Console.WriteLine(@"OcrAsian extends the OCR languages with for 4 additional languages:");
                                Console.WriteLine(@"- Traditional Chinese");
                                Console.WriteLine(@"- Simplified Chinese");
                                Console.WriteLine(@"- Japanese");
                                Console.WriteLine(@"- Korean");
                                strExtension = "OcrAsian";
                                break;
                            case Extension.OcrHebrew:
                                Console.WriteLine(@"OcrHebrew extends the OCR languages with the Hebrew language.");
                                strExtension = "OcrHebrew";
                                break;
                            case Extension.OcrBankingFonts:
                                Console.WriteLine(@"OcrBankingFonts allows to recognize the following banking fonts:");
                                Console.WriteLine(@"- OCR-A");
                                Console.WriteLine(@"- OCR-B");
                                Console.WriteLine(@"- E13B");
                                Console.WriteLine(@"- CMC-7");
                                strExtension = "OcrBankingFonts";
                                break;
                            case Extension.OcrHandwritten:
                                Console.WriteLine(@"OcrHandwritten is the standard hand write extension.");
                                Console.WriteLine(@"The Norvex Intelligent Character Recognition (ICR) engine allows you to recognize all handwritten characters based on the Latin");
                                Console.WriteLine(@" alphabet.");
                                strExtension = "OcrHandwritten";
                                break;
                            case Extension.OcrArabic:
                                Console.WriteLine(@"OcrArabic extends the OCR languages with the Arabic and Farsi languages.");
                                strExtension = "OcrArabic";
                                break;
                            case Extension.OcrAsian2:
                                Console.WriteLine(@"OcrAsian2 represents an enhanced version of the OcrAsian extension.");
                                Console.WriteLine(@"It extends the OCR languages with for 4 additional languages");
                                Console.WriteLine(@"- Traditional Chinese");
                                Console.WriteLine(@"- Simplified Chinese");
                                Console.WriteLine(@"- Japanese");
                                Console.WriteLine(@"- Korean");
                                Console.WriteLine();
                                Console.WriteLine(@"Please note that Asian and Asian2 extensions cannot be enabled at the same time");
                                strExtension = "OcrAsian2";
                                break;
                            default:
                                // An extension this switch does not describe is disabled and
                                // skipped without a question, so it is never enabled from the
                                // console.
                                m_objLicenseOcr.DisableExtension(extension);
                                Console.WriteLine("");
                                continue;
                        }
              
                        // Ask the user if he has a licence for this extension
                        Console.WriteLine(@"Do you have a license for the " + strExtension + " extension (y/n)?");
                        // Answering "n" leaves the extension in whatever state the new license
                        // gave it. Only "y" calls EnableExtension, with the typed key.
                        if (GetAnswerFromConsole())
                        {
                            // Get the extension soft key
                            Console.WriteLine(@"Please enter " + strExtension + " software key:");
                            strSoftwareKey = Console.ReadLine();
                            m_objLicenseOcr.EnableExtension(extension, strSoftwareKey);
                            Console.WriteLine("");
                        }
                        
                        Console.WriteLine("");
                    }
        
                    // Get the path to the resource directory
                    // Loop until the directory is correct or the user chooses to don't care
                    strPath = "";
            
                    // Loops until strPath is "c". That value is set when eng.ilex is found, or
                    // typed by the user to keep an unverified path. Any other answer to the c/r
                    // question, not only "r", asks for the path again.
                    while (strPath != "c")
                    {
                        Console.WriteLine(@"Please enter the path to the OCR resource directory (the directory containing the .ilex files)");
                        Console.WriteLine(@"(Just enter '#' for C:\Program Files\I.R.I.S. SA\iDRS\resources)");

                        // Trim removes surrounding spaces, so " # " still selects the default
                        // directory.
                        strPath = Console.ReadLine().Trim();
            
                        Console.WriteLine("");
                        // "#" selects the fixed default install directory; any other text is
                        // stored as typed, even an empty string.
                        m_objLicenseOcr.ResourcePath = strPath != "#" ? strPath : @"C:\Program Files\I.R.I.S. SA\iDRS\resources";
            
                        // Check if the default ilex file can be found. If not, check if the user made a mistake entering 
                        // the path of the resource directory
                        strPath = Path.Combine(m_objLicenseOcr.ResourcePath, "eng.ilex");
                        // strPath now holds the full lexicon path; for example "#" gives
                        // C:\Program Files\I.R.I.S. SA\iDRS\resources\eng.ilex. Only this one file
                        // is checked.
                        if (!File.Exists(strPath))
                        {
                            Console.WriteLine(@"	WARNING - The english lexicon file " + strPath + @" does not exist.");
                            Console.WriteLine(@"Maybe you made a mistake when typing the path to the OCR resource directory.");
                            Console.WriteLine(@"Double check the path to the OCR resource directory.");
                            Console.WriteLine(@"Do you want to continue anyway or do you want to re-enter the path to the OCR resource directory (c/r)?");
                            // The answer is lower-cased, so "C" also keeps the path. It overwrites
                            // strPath, which the loop condition then tests.
                            strPath = Console.ReadLine().Trim().ToLower();
                            Console.WriteLine("");
                        }
                        else
                        {
                            // Ends the loop once the lexicon is found.
                            strPath = "c";
                        }
                    }
                }

                Console.WriteLine(@"BARCODE module");
                Console.WriteLine(@"The barcode module is the barcode recognition engine.");
                Console.WriteLine(@"The barcode module will identify barcodes located anywhere on the page.");
                Console.WriteLine(@"The barcodes can be used as separators and their content can be used for renaming files for example.");
                Console.WriteLine(@"Do you have a license for the BARCODE module (y/n)?");
                // Same pattern as OCR: a key for the module, then one question per extension
                // index, but no resource path.
                bValue = GetAnswerFromConsole();
                if (bValue) 
                {
                    Console.WriteLine(@"Getting information for the BARCODE module.");                    
                    switch (m_ltLicenseType)
                    {
                        case eLicenseType.eLicenseTypeCustomSoftware:
                        case eLicenseType.eLicenseTypeSoftware:
                            Console.WriteLine(@"Please enter your software key:");
                            strSoftwareKey = Console.ReadLine();
                            Console.WriteLine("");
                            break;
                        default:
                            break;
                    }
          
                    // Built with the key just typed. GetExtensionAt on this license drives the
                    // iBarcodeExtensionCount questions below.
                    m_objLicenseBarcode = new CIDRSLicense(eModule.BARCODE_MOD, m_ltLicenseType, strSoftwareKey);

                    
                    // Test if the extension is enabled and get the extension soft key
                    for (int iLoopCounter = 0; iLoopCounter < iBarcodeExtensionCount; iLoopCounter++)
                    {
                        Extension extension = m_objLicenseBarcode.GetExtensionAt(iLoopCounter);
                        
                        switch (extension)
                        {
                            case Extension.BarcodePdf417:
                                Console.WriteLine(@"The BarcodePdf417 extension offers the recognition of the PDF 417 barcodes.");
                                strExtension = "BarcodePdf417";
                                break;
                            case Extension.BarcodeQRCode:
                                Console.WriteLine(@"The BarcodeQRCode extension offers the recognition of the QR barcodes.");
                                strExtension = "BarcodeQRCode";
                                break;
                            case Extension.BarcodeEngineEvoI:
                                Console.WriteLine(@"The BarcodeEngineEvoI extension allows to use an additional barcode engine, for better performances.");
                                strExtension = "BarcodeEngineEvoI";
                                break;
                            case Extension.BarcodeDataMatrix:
                                Console.WriteLine(@"The BarcodeDataMatrix extension offers the recognition of the DataMatrix barcodes.");
                                strExtension = "BarcodeDataMatrix";
                                break;
                            default:
                                m_objLicenseBarcode.DisableExtension(extension);
                                Console.WriteLine("");
                                continue;
                        }
                    
                        // Ask the user if he has an activation key for this extension
                        Console.WriteLine(@"Do you have a license for the " + strExtension + " extension (y/n)?");
                        if (GetAnswerFromConsole())
                        {
                            // Get the extension soft key
                            Console.WriteLine(@"Please enter " + strExtension + " software key:");
                            strSoftwareKey = Console.ReadLine();
                            m_objLicenseBarcode.EnableExtension(extension, strSoftwareKey);
                            Console.WriteLine("");
                        }
                        
                        Console.WriteLine("");
                    }
                    
                }
                
                Console.WriteLine(@"PRE-PROCESSING module");
                Console.WriteLine(@"Before doing the OCR, the images may need to be optimized for the OCR process. This is done by different pre-processing functions.");
                Console.WriteLine(@"The pre-processing module allows you to clean-up the images for optimized OCR such as deskew, despeckle, binarize, etc.");
                Console.WriteLine(@"Do you have a license for the PRE-PROCESSING module (y/n)?");
                bValue = GetAnswerFromConsole();
                if (bValue)
                {
                    Console.WriteLine(@"Getting information for the PRE-PROCESSING module.");
                    switch (m_ltLicenseType)
                    {
                        case eLicenseType.eLicenseTypeCustomSoftware:
                        case eLicenseType.eLicenseTypeSoftware:
                            Console.WriteLine(@"Please enter PRE-PROCESSING module software key:");
                            strSoftwareKey = Console.ReadLine();
                            Console.WriteLine("");
                            break;
                        default:
                            break;
                    }
          
                    // Only PreproAdvanced and PreproMobileCapture are offered; any other extension
                    // found at an index is disabled.
                    m_objLicensePrepro = new CIDRSLicense(eModule.PRE_PROCESSING, m_ltLicenseType, strSoftwareKey);
          
                    // Test if the extension is enabled and get the extension soft key
                    for (int iLoopCounter = 0; iLoopCounter < iPreproExtensionCount; iLoopCounter++)
                    {
                        Extension extension = m_objLicensePrepro.GetExtensionAt(iLoopCounter);
                        switch (extension)
                        {
                            case Extension.PreproAdvanced:
                                Console.WriteLine(@"PreproAdvanced is the advanced pre-processing extension.");
                                Console.WriteLine(@"This extension allows to do black border removal, line removal, advanced despeckle, color conversion, etc.");
                                strExtension = "PreproAdvanced";
                                break;
                            case Extension.PreproMobileCapture:
                                Console.WriteLine(@"PreproMobileCapture extension offers perspective image correction for pictures taken with camera.");
                                strExtension = "PreproMobileCapture";
                                break;
                            default:
                              
                                m_objLicensePrepro.DisableExtension(extension);
                                Console.WriteLine("");
                                
                                continue;
                        }
                    
                        // Ask the user if he has a licence for this extension
                        Console.WriteLine(@"Do you have a license for the " + strExtension + " extension (y/n)?");
                        if (GetAnswerFromConsole())
                        {
                            // Get the extension soft key
                            Console.WriteLine(@"Please enter " + strExtension + " software key:");
                            strSoftwareKey = Console.ReadLine();
                            m_objLicensePrepro.EnableExtension(extension, strSoftwareKey);
                            Console.WriteLine("");
                        }
                        
                        Console.WriteLine("");
                    }
                }

                Console.WriteLine(@"DOCUMENT_OUTPUT module");
                Console.WriteLine(@"Document output module is the formatting module.");
                Console.WriteLine(@"Once the recognition of the document has been done, you might still need to generate an output file.");
                Console.WriteLine(@"This is done by the document output module.");
                Console.WriteLine(@"Do you have a license for the DOCUMENT_OUTPUT module (y/n)?");
                
                bValue = GetAnswerFromConsole();
                if (bValue)
                {
                    Console.WriteLine(@"Getting information for the DOCUMENT_OUTPUT module.");
                    switch (m_ltLicenseType)
                    {
                        case eLicenseType.eLicenseTypeCustomSoftware:
                        case eLicenseType.eLicenseTypeSoftware:
                            Console.WriteLine(@"Please enter DOCUMENT_OUTPUT module software key:");
                            strSoftwareKey = Console.ReadLine();
                            Console.WriteLine("");
                            break;
                        default:
                            break;
                    }
                    
                    // Only DocumentOutputIHQC and DocumentOutputJpeg2000 are offered for this
                    // license.
                    m_objLicenseDocumentOutput = new CIDRSLicense(eModule.DOCUMENT_OUTPUT, m_ltLicenseType, strSoftwareKey);
                    
                    // Test if the extension is enabled and get the extension soft key
                    for (int i = 0; i < iDocumentOutputExtensionCount; i++)
                    {
                        Extension extension = m_objLicenseDocumentOutput.GetExtensionAt(i);
                        switch (extension)
                        {
                            case Extension.DocumentOutputIHQC:
                                Console.WriteLine(@"DocumentOutputIHQC is the intelligent High Qulaity compression extension.");
                                strExtension = "DocumentOutputIHQC";
                                break;
                            case Extension.DocumentOutputJpeg2000:
                                Console.WriteLine(@"DocumentOutputJpeg2000 enables JPEG2000 compression for DocumentOutput module.");
                                strExtension = "DocumentOutputJpeg2000";
                                break;
                            default:
                                m_objLicenseDocumentOutput.DisableExtension(extension);
                                Console.WriteLine("");
                                continue;
                        }
                      
                        // Ask the user if he has a licence for this extension
                        Console.WriteLine(@"Do you have a license for the " + strExtension + " extension (y/n)?");
                        if (GetAnswerFromConsole())
                        {
                            // Get the extension soft key
                            Console.WriteLine(@"Please enter " + strExtension + " software key:");
                            strSoftwareKey = Console.ReadLine();
                            m_objLicenseDocumentOutput.EnableExtension(extension, strSoftwareKey);
                            Console.WriteLine("");
                        }
                        
                        Console.WriteLine("");
                    }
                }

                Console.WriteLine(@"IMAGE_FILE module");
                Console.WriteLine(@"This module allows you to open the most known input formats including TIFF G4 and BMP.");
                Console.WriteLine(@"Do you have a license for the IMAGE_FILE module (y/n)?");
                bValue = GetAnswerFromConsole();
                if (bValue)
                {
                    Console.WriteLine(@"Getting information for the IMAGE_FILE module.");
                    switch (m_ltLicenseType)
                    {
                        case eLicenseType.eLicenseTypeCustomSoftware:
                        case eLicenseType.eLicenseTypeSoftware:
                            Console.WriteLine(@"Please enter IMAGE_FILE software key:");
                            strSoftwareKey = Console.ReadLine();
                            Console.WriteLine("");
                            break;
                        default:
                            break;
                    }
                    
                    // IMAGE_FILE is the last module asked; DOCUMENT_OUTPUT_LITE has no console
                    // questions.
                    m_objLicenseImageFile = new CIDRSLicense(eModule.IMAGE_FILE, m_ltLicenseType, strSoftwareKey);
                    
                    // Test if the extension is enabled and get the extension soft key
                    for (int iLoopCounter = 0; iLoopCounter < iImageFileExtensionCount; iLoopCounter++)
                    {
                        Extension extension = m_objLicenseImageFile.GetExtensionAt(iLoopCounter);
                        switch (extension)
                        {
                            case Extension.ImageFileJpeg2000:
                                Console.WriteLine(@"ImageFileJpeg2000 is the JPEG2000 compression support extension.");
                                strExtension = "ImageFileJpeg2000";
                                break;
                            case Extension.ImageFileJBig2:
                                Console.WriteLine(@"ImageFileJBig2 is the JBIG2 compression support extension.");
                                strExtension = "ImageFileJBig2";
                                break;
                            case Extension.ImageFilePdf:
                                Console.WriteLine(@"ImageFilePdf enables pdf as input.");
                                strExtension = "ImageFilePdf";
                                
                                break;
                            default:
                                m_objLicenseImageFile.DisableExtension(extension);
                                Console.WriteLine("");
                                continue;
                        }
                    
                        // Ask the user if he has a licence for this extension
                        Console.WriteLine(@"Do you have a license for the " + strExtension + " extension (y/n)?");
                        if (GetAnswerFromConsole())
                        {
                            // Get the extension soft key
                            Console.WriteLine(@"Please enter " + strExtension + " software key:");
                            strSoftwareKey = Console.ReadLine();
                            m_objLicenseImageFile.EnableExtension(extension, strSoftwareKey);
                            Console.WriteLine("");
                        }
            
                        Console.WriteLine("");
                    }
                }
                
                // Reaching here only means no license call threw. The modules are loaded later, by
                // SetupModules.
                return true;
            }
            catch (CIDRSException e)
            {
                // Only CIDRSException is caught here; other exception types leave the method.
                Console.WriteLine("An error occured during iDRS setup.");
                
                Console.WriteLine("Source:" + e.SrcFile);
                Console.WriteLine("Line:" + e.SrcLine);
                Console.WriteLine("Code:" + e.ErCode);
                
                string strError = "ERROR - Reading setup information from console failed.";

                // Sorts the error codes into three hints: an expired temporary license, key data
                // problems, and everything else.
                switch (e.ErCode)
                {
                    case ErrorCode.eIDRS_ERROR_SENTINEL_TEMP_LIC_EXPIRED:
                        //Temporary license expired. We do not continue.
                        strError += @" Temporary license expired.";
                        break;
                    case ErrorCode.eIDRS_ERROR_SENTINEL_DATA:
                    case ErrorCode.eIDRS_ERROR_SENTINEL_DATA_TAMPERED:
                    case ErrorCode.eIDRS_ERROR_SENTINEL_ENTRY_NOT_FOUND:
                    case ErrorCode.eIDRS_ERROR_SENTINEL_INCORR_VERSION:
                    case ErrorCode.eIDRS_ERROR_SENTINEL_SIZE_DATABEL_ZERO:	
                        strError += @" Please check your software keys.";
                        break;
                    default:
                        strError += @" Please check your settings and your license type.";
                    break;
                }
        
                Console.WriteLine(strError);
        
                Console.WriteLine("Press any key to continue ...");
                Console.Read();
                // Unloads iDRS before returning false. SetupIDRS then returns false without
                // calling SetupModules.
                CIDRSSetup.Unload();

                return false;  // failure
            }
        }

        /// <summary>
        /// Loads the modules for which a license object was created.
        /// </summary>
        /// <returns>True if the modules were successfully loaded, false otherwise.</returns>
        private bool SetupModules()
        {
            // Set just before each SetupModule call, so the catch block can name the module that
            // failed.
            string moduleName = "";

            try
            {
                // Setup the licenses
                if (m_objLicenseOcr != null)
                {
                    // Modules load in a fixed order: OCR, BARCODE, PRE-PROCESSING,
                    // DOCUMENT_OUTPUT, DOCUMENT_OUTPUT_LITE, then IMAGE_FILE. The first exception
                    // stops the remaining ones from loading.
                    moduleName = @"OCR module";
                    Console.WriteLine(@"Loading " + moduleName);
                    CIDRSSetup.SetupModule(m_objLicenseOcr);
                }
        
                if (m_objLicenseBarcode != null)
                {
                    moduleName = @"BARCODE module";
                    Console.WriteLine(@"Loading " + moduleName);
                    CIDRSSetup.SetupModule(m_objLicenseBarcode);
                }

                if (m_objLicensePrepro != null)
                {
                    moduleName = @"PRE-PROCESSING module";
                    Console.WriteLine(@"Loading " + moduleName);
                    CIDRSSetup.SetupModule(m_objLicensePrepro);
                }
        
                if (m_objLicenseDocumentOutput != null)
                {
                    moduleName = @"DOCUMENT_OUTPUT module";
                    Console.WriteLine(@"Loading " + moduleName);
                    CIDRSSetup.SetupModule(m_objLicenseDocumentOutput);
                }       

                if (m_objLicenseDocumentOutputLite != null)
                {
                    moduleName = @"DOCUMENT_OUTPUT_LITE module";
                    Console.WriteLine(@"Loading " + moduleName);
                    CIDRSSetup.SetupModule(m_objLicenseDocumentOutputLite);
                }

                if (m_objLicenseImageFile != null)
                {
                    moduleName = @"IMAGE_FILE module";
                    Console.WriteLine(@"Loading " + moduleName);
                    CIDRSSetup.SetupModule(m_objLicenseImageFile);
                 }
        
                // Also returned when every license is null, since then no SetupModule call is
                // made.
                return true;
            }
            catch (CIDRSException e)
            {
                Console.WriteLine("An error occured during iDRS setup.");   
                Console.WriteLine("Source: " + e.SrcFile);
                Console.WriteLine("Line: " + e.SrcLine);
                // The code is printed as an unsigned number here, while GetSetupInfoFromConsole
                // prints the enum value itself.
                Console.WriteLine("Code: " + (uint)e.ErCode);
                
                string strError = "ERROR - Setting up " + moduleName + " failed.";
        
                // Besides the key hints, this switch explains Sentinel licensing failures such as
                // a stopped license server, a computer id mismatch, an exhausted trial or an
                // invalid license code. Unlisted codes get the generic hint.
                switch (e.ErCode)
                {
                    case ErrorCode.eIDRS_ERROR_SENTINEL_TEMP_LIC_EXPIRED:
                        //Temporary license expired. We do not continue.
                        strError += @" Temporary license expired.";
                        break;
                    case ErrorCode.eIDRS_ERROR_SENTINEL_DATA: 
                        strError += @" Please check your software keys for the OCR module.";
                        break;
                    case ErrorCode.eIDRS_ERROR_SENTINEL_DATA_TAMPERED:
                        strError += @" Please check your software keys for the BARCODE module.";
                        break;
                    case ErrorCode.eIDRS_ERROR_SENTINEL_ENTRY_NOT_FOUND:
                        strError += @" Please check your software keys for the PRE-PROCESSING module.";
                        break;
                    case ErrorCode.eIDRS_ERROR_SENTINEL_INCORR_VERSION:
                        strError += @" Please check your software keys for the DOCUMENT_OUTPUT module.";
                        break;
                    case ErrorCode.eIDRS_ERROR_SENTINEL_SIZE_DATABEL_ZERO:
                        strError += @" Please check your software keys for the IMAGE_FILE module.";
                        break;
                    case ErrorCode.eIDRS_ERROR_SENTINEL_LIC_MGR_NOT_INSTALLED:
                        strError += "\nPossible reason: The Sentinel License Server is not running.";    
                        break;
                    case ErrorCode.eIDRS_ERROR_SENTINEL_COMP_ID_MISMATCH:
                        strError += "\nPossible reason: The specified license is not valid on this machine, due to computer id mismatch.";    
                        break;
                    case ErrorCode.eIDRS_ERROR_SENTINEL_TEMP_LIC_EXHAUSTED:
                        strError += "\nPossible reason: The duration of the specified trial license is exhausted.";
                        break;
                    case ErrorCode._eIDRS_ERROR_SENTINEL_BAD_ACTKEY:   
                        strError += "\nPossible reason: The given license code is invalid.";
                        break;
                    case ErrorCode.eIDRS_ERROR_SENTINEL_ACT_KEY_ALREADY_ADDED:
                        strError += "\nPossible reason: The given license code is already added to the specified license server.";
                        break;
                    case ErrorCode.eIDRS_ERROR_SENTINEL_COMP_ID_INVALID:   
                        strError += "\nPossible reason: The specified computer id is invalid.";
                        break;
                    case ErrorCode.eIDRS_ERROR_SENTINEL_NO:  
                        strError += "\nPossible reason: An unknown idrs sentinel error occured.";
                        break;
                    case ErrorCode.eSS_NO_MATCH:
                        strError += "\nPossible reason: The license is not correct.";
                        break;
                    case ErrorCode._eIDRS_ERROR_SENTINEL_DLL_NOT_LOADED:  
                        strError += "\nPossible reason: The Sentinel library could not be loaded.";
                        break;
                    default:
                        strError += @" Please check your settings and your license type.";
                        break;
                }
        
                Console.WriteLine(strError);
        
                Console.WriteLine("Press any key to continue ...");
                Console.Read();
                // Unload is called after any loading failure, before SetupIDRS returns false.
                CIDRSSetup.Unload();

                return false;  // failure
            }
        }

        /// <summary>
        /// Save the setup information to a specified file.
        /// </summary>
        /// <param name="strConfigFile">Setup information file.</param>
        private void SaveSetupInfo(string strConfigFile)
        {
            // Any exception during the write ends in the single warning below, and SetupIDRS still
            // reports success.
            try
            {
                // Passing false overwrites an existing file. Encoding.UTF8 writes a byte order
                // mark, which the StreamReader in ReadSetupInfoFromFile detects and skips.
                using (StreamWriter streamWriter = new StreamWriter(strConfigFile, false, Encoding.UTF8))
    		    {
                    // Write the license type
                    streamWriter.WriteLine((int)m_ltLicenseType);

                    // Boolean that specifies if the module is enabled

                    // OCR module
                    streamWriter.WriteLine(m_objLicenseOcr != null);
                    // WriteLine(bool) writes "True" or "False", which Convert.ToBoolean parses
                    // back when the file is read.
                    if (m_objLicenseOcr != null) 
                    {
                        // Write the software key
                        streamWriter.WriteLine(m_objLicenseOcr.SoftwareKey);

                        // Test if the extension is enabled
                        SaveExtensions(m_objLicenseOcr, iOcrExtensionCount, streamWriter);

                        // Write the resources path
                        streamWriter.WriteLine(m_objLicenseOcr.ResourcePath);
                    }

                    // Barcode module
                    streamWriter.WriteLine(m_objLicenseBarcode != null);
                    // Each module block has the same shape: flag, key, then SaveExtensions. Only
                    // OCR appends a path.
                    if (m_objLicenseBarcode != null) 
                    {
                        // Write the software key
                        streamWriter.WriteLine(m_objLicenseBarcode.SoftwareKey);

                        // Test if the extension is enabled
                        SaveExtensions(m_objLicenseBarcode, iBarcodeExtensionCount, streamWriter);
                    }
                    
                    // Prepro module
                    streamWriter.WriteLine(m_objLicensePrepro != null);
                    if (m_objLicensePrepro != null) 
                    {
                        // Write the software key
                        streamWriter.WriteLine(m_objLicensePrepro.SoftwareKey);

                        // Test if the extension is enabled
                        SaveExtensions(m_objLicensePrepro, iPreproExtensionCount, streamWriter);
                    }
                    
                    // DocumentOutput module
                    streamWriter.WriteLine(m_objLicenseDocumentOutput != null);
                    if (m_objLicenseDocumentOutput != null) 
                    {
                        // Write the software key
                        streamWriter.WriteLine(m_objLicenseDocumentOutput.SoftwareKey);

                        // Test if the extension is enabled
                        SaveExtensions(m_objLicenseDocumentOutput, iDocumentOutputExtensionCount, streamWriter);
                    }
                    
                    // DocumentOutput Lite module
                    streamWriter.WriteLine(m_objLicenseDocumentOutputLite != null);
                    // DOCUMENT_OUTPUT_LITE keeps its fifth place to match the reader. After a
                    // console setup its flag is False unless an earlier source on this instance
                    // set it.
                    if (m_objLicenseDocumentOutputLite != null) 
                    {
                        // Write the software key
                        streamWriter.WriteLine(m_objLicenseDocumentOutputLite.SoftwareKey);

                        // Test if the extension is enabled
                        SaveExtensions(m_objLicenseDocumentOutputLite, iDocumentOutputLiteExtensionCount,streamWriter);
                    }
                    
                    // ImageFile module
                    streamWriter.WriteLine(m_objLicenseImageFile != null);
                    if (m_objLicenseImageFile != null) 
                    {
                        // Write the software key
                        streamWriter.WriteLine(m_objLicenseImageFile.SoftwareKey);

                        // Test if the extension is enabled
                        SaveExtensions(m_objLicenseImageFile, iImageFileExtensionCount, streamWriter);
                    }
                }
            }
            catch
            {
                // Reached for any exception while writing, such as a missing work folder or denied
                // access. The settings are then not saved, but setup has already succeeded.
                Console.WriteLine("WARNING: unable to save iDRS settings on disk.");
                Console.WriteLine("Press any key to continue ...");
                Console.Read();
            }
        }

        /// <summary>
        /// Save extensions to a setup file.
        /// </summary>
        /// <param name="argLicense">Licenses.</param>
        /// <param name="iExtensionCount">Number of extensions.</param>
        /// <param name="argStreamWriter">File StreamWriter.</param>
        private void SaveExtensions(CIDRSLicense argLicense, int iExtensionCount, StreamWriter argStreamWriter)
        {
            // Writes one flag line per extension index and, after a True flag, that extension's
            // key; a disabled extension writes only False. The index order must match the
            // GetExtensionAt(i) lookup in ReadSetupInfoFromFile. The OCR license is passed in here
            // as a CIDRSLicense.
            for (int iLoopCounter = 0; iLoopCounter < iExtensionCount; iLoopCounter++)
            {
                Extension extension = argLicense.GetExtensionAt(iLoopCounter);
            
                // Only enabled extensions store a key; the check is made on the extension found at
                // this index.
                if (argLicense.IsExtensionEnabled(extension))
                {
                    argStreamWriter.WriteLine(true);
                    argStreamWriter.WriteLine(argLicense.GetExtensionSoftwareKey(extension));
                }
                else
                {
                    argStreamWriter.WriteLine(false);
                }
            }
        }

        /// <summary>
        /// Ask an assertion from the user. 
        /// </summary>
        /// <returns>True if the answer from the console is y, false for n.</returns>
        private bool GetAnswerFromConsole()
        {
            // Repeats the read until the lower-cased line is exactly "y" or "n". "Y" is accepted,
            // but " y" with a space is not, since nothing is trimmed.
            string strAnswer;
            do
            {
                // The end of input answers "n".
                strAnswer = (Console.ReadLine() ?? "n").ToLower();
            } while (!(strAnswer.Equals("y") || strAnswer.Equals("n")));

            // Prints a blank line after the accepted answer to separate it from the next prompt.
            Console.WriteLine("");

            if (strAnswer.Equals("y")) 
            {
                return true;
            }
            return false;  // must be equal to "n"
        }

        /// <summary>
        /// Checks if softkeys exist in registry.
        /// </summary>
        /// <returns>True if there are softkeys in registry, false otherwise.</returns>
        private bool AreSoftwareKeysInRegistry()
        {
            // True as soon as one subkey of the iDRS key has exactly the Name of an entry in
            // listExpectedKeys, compared by case-sensitive string equality. A missing iDRS key, or
            // one whose subkeys all have other names, gives false.
            bool bSuccess = false;
            
            // Opens the key read-only under HKEY_LOCAL_MACHINE. OpenSubKey returns null if the key
            // does not exist, which skips the search.
            RegistryKey hRegistryKey = Registry.LocalMachine.OpenSubKey(RegistryLocation);
            if (hRegistryKey != null) 
            {
            
                try 
                {
                    string[] strKeyNames = hRegistryKey.GetSubKeyNames();
                
                    //Find at least one matching 
                    foreach (string strKeyName in listExpectedKeys.Select(x => x.Name))
                        {
                            // For each expected name, all subkey names are scanned; the break
                            // stops at the first hit.
                            if (strKeyNames.Any(x => x == strKeyName))
                            {
                                bSuccess = true;
                            break;
                        }

                        
                    }
                }
                finally 
                {
                    // Closed in finally, so the handle is released even if GetSubKeyNames throws.
                    hRegistryKey.Close();
                }
            }
        
            return bSuccess;
        }
        
        /// <summary>
        /// Creates license.
        /// </summary>
        /// <param name="module">The module.</param>
        /// <param name="strLicense">License.</param>
        /// <param name="ltLicenseType">License type.</param>
        /// <param name="strResourcesPath">Resources path.</param>
        private void CreateLicense(eModule module, string strLicense, eLicenseType ltLicenseType, string strResourcesPath)
        {
            // Replaces the module's license field with a new one built from the key; only OCR uses
            // strResourcesPath. A module value outside the six cases creates nothing.
            switch (module)
            {
                case eModule.BARCODE_MOD:
                    m_objLicenseBarcode = new CIDRSLicense(eModule.BARCODE_MOD, ltLicenseType, strLicense);
                    break;
                case eModule.DOCUMENT_OUTPUT:
                    m_objLicenseDocumentOutput = new CIDRSLicense(eModule.DOCUMENT_OUTPUT, ltLicenseType, strLicense);
                    break;
                case eModule.DOCUMENT_OUTPUT_LITE:
                    m_objLicenseDocumentOutputLite = new CIDRSLicense(eModule.DOCUMENT_OUTPUT_LITE, ltLicenseType,
                        strLicense);
                    break;
                case eModule.IMAGE_FILE:
                    m_objLicenseImageFile = new CIDRSLicense(eModule.IMAGE_FILE, ltLicenseType, strLicense);
                    break;
                case eModule.OCR_MOD:
                    m_objLicenseOcr = new CIDRSLicenseOcr(ltLicenseType, strLicense, strResourcesPath);
                    break;
                case eModule.PRE_PROCESSING:
                    m_objLicensePrepro = new CIDRSLicense(eModule.PRE_PROCESSING, ltLicenseType, strLicense);
                    break;
            }
        }

        /// <summary>
        /// Enables extensions.
        /// </summary>
        /// <param name="module">Module to add extension.</param>
        /// <param name="extension">Extensions to add.</param>
        /// <param name="strLicense">License.</param>
        private void EnableExtension(eModule module, Extension extension, string strLicense)
        {
            CIDRSLicense objLicense = null;

            // Looks up the module's license field. If that field is still null, or the module is
            // outside the six cases, the call below does nothing.
            switch (module)
            {
                case eModule.BARCODE_MOD:
                    objLicense = m_objLicenseBarcode;
                    break;
                case eModule.DOCUMENT_OUTPUT:
                    objLicense = m_objLicenseDocumentOutput;
                    break;
                case eModule.DOCUMENT_OUTPUT_LITE:
                    objLicense = m_objLicenseDocumentOutputLite;
                    break;
                case eModule.IMAGE_FILE:
                    objLicense = m_objLicenseImageFile;
                    break;
                case eModule.OCR_MOD:
                    objLicense = m_objLicenseOcr;
                    break;
                case eModule.PRE_PROCESSING:
                    objLicense = m_objLicensePrepro;
                    break;
            }

            objLicense?.EnableExtension(extension, strLicense);
        }
        /// <summary>
        /// Reads iDRS settings from registry.
        /// </summary>
        private void ReadSetupInfoFromRegistry()
        {
            // Each subkey of the iDRS key describes one module or one extension. Its default value
            // is the key string, a DWORD named "module" gives the eModule, and a DWORD named
            // "extension" gives the Extension, with -1 for the module itself. The subkey names are
            // not used here.
            RegistryKey hRegistryKey = Registry.LocalMachine.OpenSubKey(RegistryLocation);

            if (hRegistryKey == null)
            {
                // SetupIDRS calls this only after AreSoftwareKeysInRegistry has found the key, so
                // this throw covers the key disappearing between the two opens.
                throw new Exception(String.Format("Could not find {0} registry key", RegistryLocation));
            }

            try
            {
                string[] strKeyNames = hRegistryKey.GetSubKeyNames();
                // ResourcesPath is read from the parent key and given only to the OCR license; a
                // missing value yields null.
                string strResourcesPath = (string)hRegistryKey.GetValue("ResourcesPath");
                // The license type is read into a local and passed to each CreateLicense call;
                // m_ltLicenseType is not changed on this path.
                eLicenseType ltLicenseType = (eLicenseType)(hRegistryKey.GetValue(RegistryLicenseType));
                List<RegistryNameToLicense> moduleList = new List<RegistryNameToLicense>();

                //Get all
                foreach (string strKeyName in strKeyNames)
                {
                    RegistryKey hRegistryModuleKey = hRegistryKey.OpenSubKey(strKeyName);

                    if (hRegistryModuleKey != null)
                    {
                        // GetValue("") reads the subkey's default value, which is stored as Name
                        // and passed on as the license key string.
                        string strLicense = (string)hRegistryModuleKey.GetValue("");
                        eModule module = ReadModule(hRegistryModuleKey);
                        Extension extension = ReadExtension(hRegistryModuleKey);

                        moduleList.Add(new RegistryNameToLicense
                        {
                            Name = strLicense,
                            Module = module,
                            Extension = extension
                        });
                        // Closes each subkey right after its three values are read.
                        hRegistryModuleKey.Close();
                    }
                }

                //Create modules

                var modulesWithoutExt = moduleList.Where(x => x.Extension == (Extension) (-1)).ToList();
                foreach (var objModuleLicense in modulesWithoutExt)
                {
                    // A second module entry for the same module calls CreateLicense again,
                    // replacing the license. The loop below then re-applies that module's
                    // extensions to the new one.
                    CreateLicense(objModuleLicense.Module, objModuleLicense.Name, ltLicenseType, strResourcesPath);

                    // Add extensions
                    var extensionsInModule = moduleList.Where(x => x.Module == objModuleLicense.Module && x.Extension != (Extension) (-1)).ToList();
                    // Each extension entry is enabled with its own key through EnableExtension,
                    // which finds the license just created for the module.
                    foreach (var objModuleExtensionLicense in extensionsInModule)
                    {
                        EnableExtension(objModuleExtensionLicense.Module, objModuleExtensionLicense.Extension, objModuleExtensionLicense.Name);
                    }
                }
                
                // The console text says OcrAsian and OcrAsian2 cannot be enabled at the same time.
                // When the registry enables both, OcrAsian is dropped and OcrAsian2 is kept.
                if (m_objLicenseOcr != null && m_objLicenseOcr.IsExtensionEnabled(Extension.OcrAsian) && m_objLicenseOcr.IsExtensionEnabled(Extension.OcrAsian2))
                {
                    m_objLicenseOcr.DisableExtension(Extension.OcrAsian);
                }
            }
            finally
            {
                // Each subkey is closed in the loop once read; the parent key is closed here.
                hRegistryKey.Close();
            }
        }
        
        /// <summary>
        /// Read module from registry key
        /// </summary>
        /// <param name="hRegistryKey">Registry key.</param>
        private eModule ReadModule(RegistryKey hRegistryKey)
        {
            // Expects a DWORD value named "module", which the registry returns boxed as an int.
            // The cast to eModule accepts any number; values that CreateLicense does not list are
            // then ignored.
            int iMod = (int)hRegistryKey.GetValue("module");
            return (eModule)iMod;
        }

        /// <summary>
        /// Read extension from registry key info. Returns -1 if the key holds a module without extension.
        /// </summary>
        /// <param name="hRegistryKey">Registry key.</param>
        private Extension ReadExtension(RegistryKey hRegistryKey)
        {
            // -1 marks a module entry and stays -1. Any other DWORD is cast to Extension as it is.
            Extension extension = (Extension) (-1);
            int iExtension = (int) hRegistryKey.GetValue("extension");
            if (iExtension != -1)
            {
                extension = (Extension)iExtension;
            }

            return extension;
        }


        /// <summary>
        /// Pairs a Name with a module and an extension, where (Extension)(-1) stands for the module
        /// itself. In listExpectedKeys, Name is a subkey name to look for. In
        /// ReadSetupInfoFromRegistry, it holds the subkey's default value, the license key string
        /// handed to CreateLicense or EnableExtension.
        /// </summary>
        class RegistryNameToLicense
        {
            public string Name { get; set; }
            public eModule Module { get; set; }
            public Extension Extension { get; set; }
        }
    }
}
