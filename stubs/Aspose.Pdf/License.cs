// Stand-in for Aspose.Pdf's licence class: a plain replacement with only the members that lorvobex
// calls. It accepts no licence, so nothing gets past the licence check.
using System;
using System.IO;

namespace Aspose.Pdf
{
    /// <summary>
    /// Stand-in for the Aspose.Pdf licence.
    /// </summary>
    public class License
    {
        /// <summary>
        /// Whether the licence is embedded in the calling assembly.
        /// </summary>
        public bool Embedded { get; set; }

        /// <summary>
        /// Always refuses the licence read from the stream.
        /// </summary>
        /// <param name="stLicense">The licence content.</param>
        public void SetLicense(Stream stLicense)
        {
            throw new InvalidOperationException("The licence is not valid for this stand-in of Aspose.Pdf.");
        }
    }
}
