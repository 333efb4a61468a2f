// Stand-in for the iDRS engine's exception: only the members that iDRSSetupLibNet uses.
using System;
using System.Runtime.CompilerServices;

namespace IDRSNET
{
    /// <summary>
    /// An error raised by the engine, with the source place that raised it.
    /// </summary>
    public class CIDRSException : Exception
    {
        public ErrorCode ErCode { get; private set; }
        public string SrcFile { get; private set; }
        public int SrcLine { get; private set; }

        public CIDRSException(ErrorCode erCode, string strMessage = "",
            [CallerFilePath] string strSrcFile = "", [CallerLineNumber] int iSrcLine = 0)
            : base(strMessage)
        {
            ErCode = erCode;
            SrcFile = strSrcFile;
            SrcLine = iSrcLine;
        }
    }
}
