/*
 * Loads the embedded resource named lorvobex.license, decrypts it with Rijndael and applies the
 * result as the Aspose.Pdf license. ActivateAspose passes the resource stream to DecryptStream,
 * which returns the whole plaintext buffered in a MemoryStream that the caller rewinds before
 * handing it to SetLicense. A missing resource returns false instead of throwing. Decryption or
 * license errors are not caught here and reach the caller.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

namespace lorvobex
{
    /// <summary>
    /// Activates the Aspose classes.
    /// </summary>
    static class AsposeActivator
    {
        public static bool ActivateAspose()
        {
            using (Stream stLicenseStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("lorvobex.license"))
            {
                // GetManifestResourceStream returns null when no resource has this name, which
                // falls through to return false.
                if (stLicenseStream != null)
                {
                    using (MemoryStream msLicenseContent = DecryptStream(stLicenseStream))
                    {
                        Aspose.Pdf.License asLicense = new Aspose.Pdf.License();
                        asLicense.Embedded = false;
                        // DecryptStream leaves the position at the end of the data, so without
                        // this reset SetLicense would read nothing.
                        msLicenseContent.Position = 0;
                        asLicense.SetLicense(msLicenseContent);
                        msLicenseContent.Close();

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads an encrypted stream and decrypts it.
        /// </summary>
        /// <param name="argInputStream">Input stream.</param>
        static private MemoryStream DecryptStream(Stream argInputStream)
        {
            //Key should match the one used to encrypt the file
            byte[] key = new byte[16];
            int keyIndex = 0;
            for (char loopAsChar = 'A'; loopAsChar < 'n'; loopAsChar = Convert.ToChar(Convert.ToInt32(loopAsChar) + 6))
            {
                key[keyIndex++] = Convert.ToByte(loopAsChar);
                keyIndex++;
            }

            RijndaelManaged encryptor = new RijndaelManaged();
            // The same array is passed as both key and IV.
            using (CryptoStream cryptorStream = new CryptoStream(argInputStream, encryptor.CreateDecryptor(key, key), CryptoStreamMode.Read))
            {
                MemoryStream msContent = new MemoryStream();
                int contentLength;
                // ReadByte returns -1 only at the end of the stream. Every other value is one
                // decrypted byte.
                while ((contentLength = cryptorStream.ReadByte()) != -1)
                {
                    msContent.WriteByte((byte)contentLength);
                }

                cryptorStream.Close();

                // The caller owns and disposes this stream, and must rewind it first.
                return msContent;
            }
        }
    }
}
