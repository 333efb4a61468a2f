// Stand-in for the iDRS engine's .NET enumerations: only the names that iDRSSetupLibNet uses.
namespace IDRSNET
{
    /// <summary>
    /// The engine's modules. The MODULE_ names stand for the same modules as the short ones.
    /// </summary>
    public enum eModule
    {
        OCR_MOD = 0,
        BARCODE_MOD = 1,
        PRE_PROCESSING = 2,
        DOCUMENT_OUTPUT = 3,
        DOCUMENT_OUTPUT_LITE = 4,
        IMAGE_FILE = 5,
        MODULE_OCR = OCR_MOD,
        MODULE_BARCODE = BARCODE_MOD,
        MODULE_PREPRO = PRE_PROCESSING,
        MODULE_DOCUMENT_OUTPUT = DOCUMENT_OUTPUT,
        MODULE_IMAGE_FILE = IMAGE_FILE
    }

    /// <summary>
    /// The license types, numbered as the setup's console menu shows them.
    /// </summary>
    public enum eLicenseType
    {
        eLicenseTypeCustomSoftware = 2,
        eLicenseTypeSoftware = 4
    }

    /// <summary>
    /// The modules' extensions. 12 and 13 are DOCUMENT_OUTPUT_LITE's two extensions and 19 is
    /// IMAGE_FILE's fourth; they have no name here.
    /// </summary>
    public enum Extension
    {
        OcrAsian = 0,
        OcrHebrew = 1,
        OcrBankingFonts = 2,
        OcrHandwritten = 3,
        OcrArabic = 4,
        OcrAsian2 = 5,
        BarcodePdf417 = 6,
        BarcodeQRCode = 7,
        BarcodeEngineEvoI = 8,
        BarcodeDataMatrix = 9,
        PreproAdvanced = 10,
        PreproMobileCapture = 11,
        DocumentOutputIHQC = 14,
        DocumentOutputJpeg2000 = 15,
        ImageFileJpeg2000 = 16,
        ImageFileJBig2 = 17,
        ImageFilePdf = 18
    }

    /// <summary>
    /// The engine's error codes.
    /// </summary>
    public enum ErrorCode
    {
        IDRS_ERROR_BAD_FILENAME = 1002,
        IDRS_ERROR_BAD_PARAMETER = 1101,
        IDRS_ERROR_SECOND_HEBREW_NOT_READY = 1208,
        IDRS_ERROR_SECOND_HAND_WRITE_NOT_READY = 1209,
        IDRS_ERROR_SECOND_BANKING_NOT_READY = 1210,
        IDRS_ERROR_SECOND_ARABIC_NOT_READY = 1211,
        IDRS_ERROR_ASIAN_NOT_READY = 1219,
        IDRS_ERROR_IMAGE_FILE_NOT_READY = 1602,
        eIDRS_ERROR_SENTINEL_NO = 3000,
        eIDRS_ERROR_SENTINEL_DATA = 3001,
        eIDRS_ERROR_SENTINEL_DATA_TAMPERED = 3002,
        eIDRS_ERROR_SENTINEL_ENTRY_NOT_FOUND = 3003,
        eIDRS_ERROR_SENTINEL_INCORR_VERSION = 3004,
        eIDRS_ERROR_SENTINEL_SIZE_DATABEL_ZERO = 3005,
        eIDRS_ERROR_SENTINEL_TEMP_LIC_EXPIRED = 3006,
        eIDRS_ERROR_SENTINEL_LIC_MGR_NOT_INSTALLED = 3007,
        eIDRS_ERROR_SENTINEL_COMP_ID_MISMATCH = 3008,
        eIDRS_ERROR_SENTINEL_TEMP_LIC_EXHAUSTED = 3009,
        _eIDRS_ERROR_SENTINEL_BAD_ACTKEY = 3010,
        eIDRS_ERROR_SENTINEL_ACT_KEY_ALREADY_ADDED = 3011,
        eIDRS_ERROR_SENTINEL_COMP_ID_INVALID = 3012,
        _eIDRS_ERROR_SENTINEL_DLL_NOT_LOADED = 3013,
        eSS_NO_MATCH = 3014
    }
}
