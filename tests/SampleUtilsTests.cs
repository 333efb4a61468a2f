/*
 * Calls SampleUtils' static helpers in-process and compares their console output exactly, after
 * TestConsole has turned CRLF into LF.
 */
using IDRSNET;
using iDRSSetupLibNet;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The readiness check, the error report and the console helpers of SampleUtils.
    /// </summary>
    public class SampleUtilsTests
    {
        [Fact]
        public void EnvironmentIsReadyOnlyWhenNoUnreadyModuleIsAsked()
        {
            bool bReady = false;
            Assert.Equal("", TestConsole.Run("", () => bReady = SampleUtils.IsIDRSEnvironmentReady(false, false, false, false, false)));
            Assert.True(bReady);

            // IsModuleReady reports false for every module, so each requested module prints its
            // own error, OCR before IMAGE_FILE, and the result is false; with none requested
            // nothing prints and the result is true.
            string strOutput = TestConsole.Run("", () => bReady = SampleUtils.IsIDRSEnvironmentReady(true, false, false, false, true));
            Assert.False(bReady);
            Assert.Equal("ERROR - This sample requires the OCR module to work.\n" +
                "ERROR - This sample requires the IMAGE_FILE module to work.\n", strOutput);
        }

        [Fact]
        public void ReportExceptionGivesTheCodeAndItsHint()
        {
            // The source file and line are passed explicitly so the report's Source and Line
            // fields are fixed rather than taken from the caller attributes.
            CIDRSException objException = new CIDRSException(ErrorCode.IDRS_ERROR_BAD_FILENAME, "", "Image.cpp", 42);
            string strOutput = TestConsole.Run("", () => SampleUtils.ReportException(objException));

            Assert.Equal("An error occured in the iDRS.\nSource:Image.cpp\nLine:42\nCode:IDRS_ERROR_BAD_FILENAME\n" +
                "Unable to load the specified file. Please check its path.\n\n", strOutput);
        }

        [Fact]
        public void ConsoleHelpersAskAgainUntilTheAnswerIsValid()
        {
            bool bAnswer = false;
            // "maybe" is rejected and asked again; " Y " is accepted, so surrounding spaces and
            // upper case still count as yes.
            TestConsole.Run("maybe\n Y \n", () => bAnswer = SampleUtils.GetAnswerAsBoolean("Go on?"));
            Assert.True(bAnswer);

            int iAnswer = 0;
            // With the range 1 to 5, the answers 0, "three" and 6 are each rejected, and then 5,
            // the upper bound, is accepted.
            TestConsole.Run("0\nthree\n6\n5\n", () => iAnswer = SampleUtils.GetAnswerAsInteger("Count?", 1, 5));
            Assert.Equal(5, iAnswer);
            TestConsole.Run("x\n-7\n", () => iAnswer = SampleUtils.GetAnswerAsInteger("Offset?"));
            Assert.Equal(-7, iAnswer);

            byte byAnswer = 0;
            // 256 does not fit in a byte and is asked again; 255 is accepted.
            TestConsole.Run("256\n255\n", () => byAnswer = SampleUtils.GetAnswerAsByte("Level?"));
            Assert.Equal(255, byAnswer);

            uint uiAnswer = 0;
            // -1 is rejected for an unsigned value; 4294967295, which is uint.MaxValue, is
            // accepted.
            TestConsole.Run("-1\n4294967295\n", () => uiAnswer = SampleUtils.GetAnswerAsUInteger("Size?"));
            Assert.Equal(uint.MaxValue, uiAnswer);
        }

        [Fact]
        public void ConsoleMenuTitleIsFramedInStars()
        {
            // The star line is the title's length plus four: "Title" has 5 characters, giving 9
            // stars.
            Assert.Equal("*********\n* Title *\n*********\n", TestConsole.Run("", () => SampleUtils.StartConsoleMenu("Title")));
        }

        [Fact]
        public void IntroMessageIsShownAndTheEngineUnloads()
        {
            string strOutput = TestConsole.Run("", () =>
            {
                SampleUtils.ShowSetupIntroMessage();
                SampleUtils.UnloadIDRS();
            });
            Assert.StartsWith("\nSetup iDRS15 SDK environment\n", strOutput);
        }
    }
}
