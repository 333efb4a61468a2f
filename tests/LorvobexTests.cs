/*
 * Runs lorvobex's entry point in this process through reflection and checks its exit code and
 * console text: -1 with "Invalid usage." when the source or a usable page is missing, -3 with
 * "License issue." once both are given, and -4 when the page is not a number.
 */
using System.Reflection;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs lorvobex's own Main with command-line arguments.
    /// </summary>
    public class LorvobexTests
    {
        private static int RunMain(string strArguments, out string strOutput)
        {
            int iExitCode = 0;
            // Main's single string[] is wrapped in a one-element object array because Invoke
            // spreads that array over Main's parameters.
            object[] objArguments = { strArguments.Split(' ') };
            // The exit code is set inside the lambda because TestConsole.Run returns only the
            // console text.
            strOutput = TestConsole.Run("", () => iExitCode = (int)Assembly.Load("lorvobex").EntryPoint.Invoke(null, objArguments));
            return iExitCode;
        }

        [Fact]
        public void GoodArgumentsStopAtTheLicenceCheck()
        {
            string strOutput;
            Assert.Equal(-3, RunMain("/s:document.pdf /p:1", out strOutput));
            Assert.Equal("License issue.\n", strOutput);
        }

        [Theory]
        [InlineData("/p:1")]
        [InlineData("/s:document.pdf")]
        [InlineData("/s:document.pdf /p:-1")]
        public void IncompleteArgumentsAreInvalidUsage(string strArguments)
        {
            string strOutput;
            Assert.Equal(-1, RunMain(strArguments, out strOutput));
            Assert.Equal("Invalid usage.\n", strOutput);
        }

        [Fact]
        public void PageThatIsNotANumberIsReportedAsAnException()
        {
            string strOutput;
            Assert.Equal(-4, RunMain("/s:document.pdf /p:two", out strOutput));
            Assert.StartsWith("Exception caught: ", strOutput);
        }

        /// <summary>
        /// The last repeated switch wins: ending on /p:0 reaches the licence check (-3), while
        /// ending on /p:-1 is invalid (-1). /x:1 is ignored, and the upper-case /S: is not taken as
        /// the source.
        /// </summary>
        [Theory]
        [InlineData("/s:document.pdf /p:-1 /p:0", -3)]
        [InlineData("/s:document.pdf /p:1 /p:-1", -1)]
        [InlineData("/x:1 /s:document.pdf /p:1", -3)]
        [InlineData("/S:document.pdf /p:1", -1)]
        public void LastArgumentWinsAndUnknownOnesAreIgnored(string strArguments, int iExpectedExitCode)
        {
            string strOutput;
            Assert.Equal(iExpectedExitCode, RunMain(strArguments, out strOutput));
        }
    }
}
