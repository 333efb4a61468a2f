using System;

namespace lorvobex
{
    /// <summary>
    /// Manages the command line parameters.
    /// </summary>
    class CmdLineParser
    {
        /// <summary>
        /// Prefixes are matched case-sensitively with StartsWith, and any argument matching neither
        /// prefix is silently ignored.
        /// </summary>
        private const string CMD_ARG_INPUT = "/s:";
        private const string CMD_ARG_PAGE = "/p:";

        /// <summary>
        /// The file with the PDF content.
        /// </summary>
        private string m_strInputFile;
        /// <summary>
        /// The page number to render as image.
        /// </summary>
        private int m_iPageIndex;

        public string InputFile
        {
            get { return m_strInputFile; }
        }

        public int PageIndex
        {
            get { return m_iPageIndex; }
        }

        public CmdLineParser()
        {
            m_strInputFile = "";
            // -1 marks the page as unset, so validation fails when no /p: argument is given.
            m_iPageIndex = -1;
        }
        /// <summary>
        /// Reads the command line parameters.
        /// </summary>
        /// <param name="xstrArguments">Command line parameters.</param>
        public bool ParseCmdLine(string[] xstrArguments)
        {
            // When an argument appears more than once, the last occurrence wins.
            foreach (string strArgument in xstrArguments)
            {
                if (strArgument.StartsWith(CMD_ARG_INPUT))
                {
                    m_strInputFile = ReadStrParamValue(CMD_ARG_INPUT, strArgument);
                }
                else if (strArgument.StartsWith(CMD_ARG_PAGE))
                {
                    m_iPageIndex = ReadIntParamValue(CMD_ARG_PAGE, strArgument);
                }
            }
            return ValidateParams();
        }
        /// <summary>
        /// Gets the value part of a string command line argument.
        /// </summary>
        /// <param name="strArgId">The argument name.</param>
        /// <param name="strArgument">The argument string.</param>
        private string ReadStrParamValue(string strArgId, string strArgument)
        {
            // Only the prefix is stripped; the rest, including an empty value, is returned
            // unchanged.
            return strArgument.Remove(0, strArgId.Length);
        }
        /// <summary>
        /// Gets the value part of an integer command line argument.
        /// </summary>
        /// <param name="strArgId">The argument name.</param>
        /// <param name="strArgument">The argument string.</param>
        private int ReadIntParamValue(string strArgId, string strArgument)
        {
            // A non-numeric value throws FormatException and a value beyond the Int32 range throws
            // OverflowException; neither is caught here, so Main reports them with the Exception
            // exit code.
            return Convert.ToInt32(ReadStrParamValue(strArgId, strArgument));
        }
        /// <summary>
        /// Determines whether the specified command line arguments are complete and valid.
        /// </summary>
        /// <returns>
        ///   Returns <c>true</c> if the command line arguments are the specified are valid; otherwise, <c>false</c>. 
        /// </returns>
        private bool ValidateParams()
        {
            // Both arguments are required and the page must be zero or more; whether the file
            // exists is not checked here.
            return (m_strInputFile.Length > 0) && (m_iPageIndex > -1);
        }
    }
}
