using System;
using System.IO;
using IDRSNET;


namespace iDRSSetupLibNet
{
    /// <summary>
    /// Utility class used to setup the SDK
    /// The SDK must be setup before using each time the .NET engine is started
    /// </summary>
    public class SampleUtils
    {

        /// <summary>
        /// This method setups the iDRS
        /// </summary>
        /// <returns>
        /// An error code to identify the success (or not) of the operation.
        /// </returns>
        public static int SetupIDRS()
        {
            SampleSetup oSampleSetup = new SampleSetup();
            // SetupIDRS reports success as a bool; it is mapped to 0 for success and -1 for
            // failure so callers can use it as an exit code.
            if (oSampleSetup.SetupIDRS())
            {
                return (0);
            }
            else
            {
                return (-1);
            }
        }
      
        
        /// <summary>
        /// Shows the setup intro message. used in the same time as  SampleSetup.SetupIDRS()
        /// </summary>
        public static void ShowSetupIntroMessage()
        {
            // Shown alongside SampleSetup.SetupIDRS, as the summary notes.
            SampleSetup.ShowIntroMessage();            
        }


        #region Methods used to test the engine environment and the configuration
        /// <summary>
        /// This method is used to check if the iDRS environment is ready to work with the given
        /// modules. If no modules are needed set in parameter then the method will return true.
        /// </summary>
        /// <param name="bCheckOcr"> Specify if you want to check the OCR module.</param>
        /// <param name="bCheckBarcode"> Specify if you want to check the Barcode module readiness.</param>
        /// <param name="bCheckDocumentOutput"> Specify if you want to check the DocumentOutput module readiness.</param>
        /// <param name="bCheckPrepro"> Specify if you want to check the Prepro module readiness.</param>
        /// <param name="bCheckImageFile"> Specify if you want to check the ImageFile module readiness.</param>
        /// <returns>
        /// True if the environment choosen by the user is ready
        /// False if a configuration does not provide the components necessary to operate.
        /// </returns>
        public static bool IsIDRSEnvironmentReady(bool bCheckOcr, bool bCheckBarcode,
                bool bCheckDocumentOutput, bool bCheckPrepro, bool bCheckImageFile)
        {
            // Return value
            bool bIsIDRSEnvironmentReady = true;

            // Every requested module is checked even after one fails, so the user sees all missing
            // modules at once rather than only the first.
            try
            {
                // Check OCR
                if (bCheckOcr && (!CIDRSSetup.IsModuleReady(eModule.MODULE_OCR)))
                {
                  
                    System.Console.Error.WriteLine("ERROR - This sample requires the OCR module to work.");
                    bIsIDRSEnvironmentReady = false;
                }

                // Check barcode
                if (bCheckBarcode && (!CIDRSSetup.IsModuleReady(eModule.MODULE_BARCODE)))
                {
                    System.Console.Error.WriteLine("ERROR - This sample requires the BARCODE module to work.");
                    bIsIDRSEnvironmentReady = false;
                }

                // Check document outputs
                if (bCheckDocumentOutput && (!CIDRSSetup.IsModuleReady(eModule.MODULE_DOCUMENT_OUTPUT)))
                {
                    System.Console.Error.WriteLine("ERROR - This sample requires the DOCUMENT_OUTPUT module to work.");
                    bIsIDRSEnvironmentReady = false;
                }

                // Check prepro
                if (bCheckPrepro && (!CIDRSSetup.IsModuleReady(eModule.MODULE_PREPRO)))
                {
                    System.Console.Error.WriteLine("ERROR - This sample requires the PREPRO module to work.");
                    bIsIDRSEnvironmentReady = false;
                }

                // Check ImageFile
                if (bCheckImageFile && (!CIDRSSetup.IsModuleReady(eModule.MODULE_IMAGE_FILE)))
                {
                    System.Console.Error.WriteLine("ERROR - This sample requires the IMAGE_FILE module to work.");
                    bIsIDRSEnvironmentReady = false;
                }

            }
            catch (CIDRSException oException)
            {
                // An engine error while querying readiness is treated as not ready, so callers
                // only need to test the returned flag.
                bIsIDRSEnvironmentReady = false;
                ReportException(oException);
            }
            return bIsIDRSEnvironmentReady;
        }

      

        #endregion Methods used to test the engine environment and the configuration

        #region Method used to unload the iDRS


        /// <summary>
        /// Method used to close the iDRS.
        /// </summary>
        public static void UnloadIDRS()
        {
            // Shuts down the engine started by SetupIDRS; modules must be set up again before the
            // engine is used after this.
            CIDRSSetup.Unload();
        }
        #endregion Method used to unload the iDRS

        #region ExceptionsReporting
        /// <summary>
        /// This method is used to report a iDRS Exception in case of the return of a method is not equal 
        /// to ERROR_SUCCESS (0x00000000UL)
        /// </summary>
        /// <param name="argException">
        /// An iDRS exception
        /// </param>
        public static void ReportException(CIDRSException argException)
        {
            System.Console.Error.WriteLine("An error occured in the iDRS.");
            System.Console.Error.WriteLine("Source:" + argException.SrcFile);
            System.Console.Error.WriteLine("Line:" + argException.SrcLine);
            System.Console.Error.WriteLine("Code:" + argException.ErCode);            

            // Codes without a case below print only the source, line and code above, with no extra
            // hint.
            switch (argException.ErCode)
            {
                // ***************************************************************
                // Error Section: Some common error
                // ***************************************************************
                //
                // Parameter passed to a method are unreliable 
                case ErrorCode.IDRS_ERROR_BAD_PARAMETER: // 1101
                    {
                        System.Console.Error.WriteLine("The set of parameters provided is not supported. " + 
                                     "Please check the parameters.");
                        break;
                    }
                case ErrorCode.IDRS_ERROR_BAD_FILENAME: // 1002
                    {
                        System.Console.Error.WriteLine("Unable to load the specified file. " + 
                                     "Please check its path.");
                        break;
                    }
                case ErrorCode.IDRS_ERROR_IMAGE_FILE_NOT_READY: // 1602
                    {
                        System.Console.Error.WriteLine("The Image File module is not ready. " +
                                     "Image File module is necessary to load/save JPEG files");
                        break;
                    }
                case ErrorCode.IDRS_ERROR_ASIAN_NOT_READY: // 1219
                    {
                        System.Console.Error.WriteLine("No Asian OCR add-on is ready.");
                        break;
                    }
                case ErrorCode.IDRS_ERROR_SECOND_HEBREW_NOT_READY: // 1208
                    {
                        System.Console.Error.WriteLine("The Hebrew OCR add-on is not ready.");
                        break;
                    }
                case ErrorCode.IDRS_ERROR_SECOND_HAND_WRITE_NOT_READY: // 1209
                    {
                        System.Console.Error.WriteLine("The Hand Write module is not ready.");
                        break;
                    }
                case ErrorCode.IDRS_ERROR_SECOND_BANKING_NOT_READY: // 1210
                    {
                        System.Console.Error.WriteLine("The banking fonts recognition add-on is not ready.");
                        break;
                    }
                case ErrorCode.IDRS_ERROR_SECOND_ARABIC_NOT_READY: // 1211
                    {
                            System.Console.Error.WriteLine("The Arabic OCR add-on is not ready.");
                            break;
                    }
            }
            // The blank line separates this report from any following output.
            System.Console.Error.WriteLine("");
        }
        #endregion ExceptionsReporting
        
        #region Console Utilities managment
        /// <summary>
        /// Start a console menu with a given title
        /// </summary>
        /// <param name="strTitle">String to be used as the menu title</param>
        public static void StartConsoleMenu(string strTitle)
        {
            string strTitleBorder = "";
            // Padding an empty string to the title length plus 4 gives an all-'*' border as wide
            // as the framed line, e.g. a 5-character title gives "*********" (9 stars) above and
            // below "* Title *".
            strTitleBorder = strTitleBorder.PadLeft(strTitle.Length + 4,'*');
            // add 2 spaces +2 '*' character
            System.Console.WriteLine(strTitleBorder);
            System.Console.WriteLine("* " + strTitle+" *");
            System.Console.WriteLine(strTitleBorder);

        }
        /// <summary>
        /// Method used to request an answer to a question (a question 
        /// with a boolean answer)
        /// </summary>
        /// <param name="strQuestionText"> 
        /// Text to be displayed and used as question
        /// </param>
        /// <returns>True if the user response is "y". False if it is "n"</returns>
        public static bool GetAnswerAsBoolean(string strQuestionText)
        {
            string strUserAnswer = "";
            System.Console.WriteLine(strQuestionText + " (y/n):");
            do
            {
                // The end of input answers "n"; the answer is lowercased first so "Y" and " n "
                // are also accepted.
                strUserAnswer = (System.Console.ReadLine() ?? "n").Trim().ToLower();
            } while ((!strUserAnswer.Equals("y")) && (!strUserAnswer.Equals("n")));
            System.Console.WriteLine("");
            // Only "y" and "n" can leave the loop, so anything other than "y" here means "n".
            if (strUserAnswer.Equals("y"))
            {
                return true;
            }
            return false;
        }

        public static byte GetAnswerAsByte(string strQuestionText)
        {
            
            System.Console.WriteLine(strQuestionText);

            // The range 0..255 keeps the byte cast lossless, so the value returned is exactly what
            // the user typed.
            byte iAnswer = (byte)ReadValueFromConsole(Byte.MinValue, Byte.MaxValue);
            System.Console.WriteLine();
            return iAnswer;

        }
        public static int GetAnswerAsInteger(string strQuestionText)
        {
            System.Console.WriteLine(strQuestionText);

            // The full Int32 range means any integer that parses is accepted.
            int iAnswer = ReadValueFromConsole(Int32.MinValue, Int32.MaxValue);
            System.Console.WriteLine("");
            return iAnswer;
        }

        public static int GetAnswerAsInteger(string strQuestionText, int iMinValue, int iMaxValue)
        {
            System.Console.WriteLine(strQuestionText);

            // Both bounds are inclusive; if iMinValue is greater than iMaxValue no input can pass
            // and the call only ends, with an exception, when input ends.
            int iAnswer = ReadValueFromConsole(iMinValue, iMaxValue);
            System.Console.WriteLine("");
            return iAnswer;
        }


        public static uint GetAnswerAsUInteger(string strQuestionText)
        {
            System.Console.WriteLine(strQuestionText);
            // The uint literals select the uint overload of ReadValueFromConsole; the int overload
            // would reject values above Int32.MaxValue.
            uint uiAnswer = ReadValueFromConsole(UInt32.MinValue, UInt32.MaxValue);
            
            System.Console.WriteLine();

            return uiAnswer;
        }

        public static int ReadValueFromConsole(int iMinValue, int iMaxValue)
        {
            bool bState = false;

            int iInputValue = -1;

            while (!bState)
            {
                string strInput = System.Console.ReadLine();
                // The end of input can give no value, so it ends the question instead of reading
                // null forever.
                if (strInput == null)
                {
                    throw new EndOfStreamException("Standard input ended before a valid value was entered.");
                }
                // TryParse fails on empty, non-numeric or out-of-Int32 input, so those lines are
                // ignored and the loop reads again until a value within [iMinValue, iMaxValue] is
                // entered.
                if (Int32.TryParse(strInput, out iInputValue) &&
                    (iInputValue >= iMinValue) &&
                    (iInputValue <= iMaxValue))
                {
                    bState = true;
                }
            }
            return (iInputValue);
        }
        public static uint ReadValueFromConsole(uint uiMinValue, uint uiMaxValue)
        {
            bool bState = false;
            uint uiInputValue = 0;

            while (!bState)
            {
                string strInput = System.Console.ReadLine();
                if (strInput == null)
                {
                    throw new EndOfStreamException("Standard input ended before a valid value was entered.");
                }
                // UInt32.TryParse rejects negative numbers and anything above UInt32.MaxValue, so
                // "-1" is asked for again rather than wrapping around.
                if ( UInt32.TryParse(strInput, out uiInputValue) &&
                    (uiInputValue >= uiMinValue) &&
                    (uiInputValue <= uiMaxValue))
                {
                    bState = true;
                }
            }
            return (uiInputValue);
        }
        #endregion 
    }
}
