// Stand-in for Aspose.Pdf's image devices: a plain replacement with only the members that lorvobex
// calls. A renderer is not rebuilt: the PNG device writes a blank page.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Aspose.Pdf.Devices
{
    /// <summary>
    /// Stand-in for an image resolution in dots per inch.
    /// </summary>
    public class Resolution
    {
        public int X { get; private set; }

        public Resolution(int iDotsPerInch)
        {
            X = iDotsPerInch;
        }
    }

    /// <summary>
    /// Stand-in for the PNG device: writes a blank white 8.5 by 11 inch page at its resolution.
    /// </summary>
    public class PngDevice
    {
        private readonly Resolution m_objResolution;

        public PngDevice(Resolution objResolution)
        {
            m_objResolution = objResolution;
        }

        public void Process(Page objPage, Stream stOutput)
        {
            using (Bitmap bmpPage = new Bitmap(m_objResolution.X * 17 / 2, m_objResolution.X * 11))
            {
                using (Graphics gfxPage = Graphics.FromImage(bmpPage))
                {
                    gfxPage.Clear(Color.White);
                }
                bmpPage.SetResolution(m_objResolution.X, m_objResolution.X);
                bmpPage.Save(stOutput, ImageFormat.Png);
            }
        }
    }
}
