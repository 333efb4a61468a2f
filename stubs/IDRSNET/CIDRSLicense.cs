// Stand-in for the iDRS engine's license objects: only the members that iDRSSetupLibNet uses.
// They hold a module's software key and the keys of its enabled extensions.
using System.Collections.Generic;

namespace IDRSNET
{
    /// <summary>
    /// A module's license: its software key and its extension slots in one fixed order.
    /// </summary>
    public class CIDRSLicense
    {
        /// <summary>
        /// Each module's extension slots, in the order that GetExtensionAt walks them.
        /// </summary>
        private static readonly Dictionary<eModule, Extension[]> s_dictExtensionSlots = new Dictionary<eModule, Extension[]>
        {
            { eModule.OCR_MOD, new[] { Extension.OcrAsian, Extension.OcrHebrew, Extension.OcrBankingFonts,
                Extension.OcrHandwritten, Extension.OcrArabic, Extension.OcrAsian2 } },
            { eModule.BARCODE_MOD, new[] { Extension.BarcodePdf417, Extension.BarcodeQRCode,
                Extension.BarcodeEngineEvoI, Extension.BarcodeDataMatrix } },
            { eModule.PRE_PROCESSING, new[] { Extension.PreproAdvanced, Extension.PreproMobileCapture } },
            { eModule.DOCUMENT_OUTPUT, new[] { Extension.DocumentOutputIHQC, Extension.DocumentOutputJpeg2000 } },
            { eModule.DOCUMENT_OUTPUT_LITE, new[] { (Extension)12, (Extension)13 } },
            { eModule.IMAGE_FILE, new[] { Extension.ImageFileJpeg2000, Extension.ImageFileJBig2,
                Extension.ImageFilePdf, (Extension)19 } }
        };

        private readonly eModule m_eModule;
        private readonly Dictionary<Extension, string> m_dictEnabledExtensions = new Dictionary<Extension, string>();

        public string SoftwareKey { get; private set; }

        public CIDRSLicense(eModule module, eLicenseType ltLicenseType, string strSoftwareKey)
        {
            m_eModule = module;
            SoftwareKey = strSoftwareKey;
        }

        /// <summary>
        /// Returns the extension in the given slot of this license's module.
        /// </summary>
        public Extension GetExtensionAt(int iIndex)
        {
            return s_dictExtensionSlots[m_eModule][iIndex];
        }

        public void EnableExtension(Extension extension, string strSoftwareKey)
        {
            m_dictEnabledExtensions[extension] = strSoftwareKey;
        }

        public void DisableExtension(Extension extension)
        {
            m_dictEnabledExtensions.Remove(extension);
        }

        public bool IsExtensionEnabled(Extension extension)
        {
            return m_dictEnabledExtensions.ContainsKey(extension);
        }

        public string GetExtensionSoftwareKey(Extension extension)
        {
            return m_dictEnabledExtensions[extension];
        }
    }

    /// <summary>
    /// The OCR module's license, which also names the OCR resource folder.
    /// </summary>
    public class CIDRSLicenseOcr : CIDRSLicense
    {
        public string ResourcePath { get; set; }

        public CIDRSLicenseOcr(eLicenseType ltLicenseType, string strSoftwareKey)
            : this(ltLicenseType, strSoftwareKey, "")
        {
        }

        public CIDRSLicenseOcr(eLicenseType ltLicenseType, string strSoftwareKey, string strResourcePath)
            : base(eModule.OCR_MOD, ltLicenseType, strSoftwareKey)
        {
            ResourcePath = strResourcePath;
        }
    }
}
