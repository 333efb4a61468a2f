/*
 * Renders one PDF page as a 300 DPI PNG and writes it to standard output as a single Base64
 * string. Failures print a message and return a negative exit code. Main runs in a fixed order:
 * parse arguments, activate the license, open the document, check the page number. Each step runs
 * only if the one before it succeeded. Any exception from these steps becomes the Exception code.
 */
using System;
using System.IO;
using Aspose.Pdf;
using Aspose.Pdf.Devices;

namespace lorvobex
{
    /// <summary>
    /// Converts a page in a PDF document into an image.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Describes the exit codes of this process.
        /// </summary>
        private enum ExitCodes
        {
            /// <summary>
            /// Each failure has its own negative value so a calling process can tell them apart.
            /// Only Success is zero.
            /// </summary>
            Exception = -4,
            LicenseIssue = -3,
            IndexOutOfBounds = -2,
            InvalidUsage = -1,
            Success = 0
        }

        static int Main(string[] args)
        {
            int iExitCode = 0;
            try
            {
                CmdLineParser cliParser = new CmdLineParser();
                // False when /s: or /p: is missing or /p: is negative. For example, /p:0 passes
                // this check but fails the page range test below.
                if (cliParser.ParseCmdLine(args))
                {
                    if (AsposeActivator.ActivateAspose())
                    {
                        Document pdfDocument = new Document(cliParser.InputFile);
                        // Aspose.Pdf page collections are 1-based, so 1 is the first and Count the
                        // last valid page number.
                        if ((cliParser.PageIndex >= 1) && (cliParser.PageIndex <= pdfDocument.Pages.Count))
                        {
                            Resolution pageRes = new Resolution(300);

                            PngDevice pngDevice = new PngDevice(pageRes);

                            using (MemoryStream imgStream = new MemoryStream())
                            {
                                pngDevice.Process(pdfDocument.Pages[cliParser.PageIndex], imgStream);

                                // Write rather than WriteLine keeps stdout to the bare Base64
                                // text, with no trailing newline.
                                Console.Out.Write(Convert.ToBase64String(imgStream.ToArray()));

                                imgStream.Close();
                            }
                            iExitCode = (int)ExitCodes.Success;
                        }
                        else
                        {
                            // Error messages also go to stdout, so a caller must check the exit
                            // code before decoding the output as Base64.
                            Console.WriteLine("Index out of bounds.");
                            iExitCode = (int)ExitCodes.IndexOutOfBounds;
                        }
                    }
                    else
                    {
                        Console.WriteLine("License issue.");
                        iExitCode = (int)ExitCodes.LicenseIssue;
                    }
                }
                else
                {
                    Console.WriteLine("Invalid usage.");
                    iExitCode = (int)ExitCodes.InvalidUsage;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception caught: " + ex.Message);
                // Catches errors such as a non-numeric /p: value rejected by Convert.ToInt32 in
                // the parser, an unreadable input file or a failed decryption.
                iExitCode = (int)ExitCodes.Exception;
            }

            return iExitCode;
        }

    }
}
