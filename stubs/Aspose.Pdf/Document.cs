// Stand-in for Aspose.Pdf's document classes: a plain replacement with only the members that
// lorvobex calls. It opens the file and counts its page objects; it parses nothing else.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Aspose.Pdf
{
    /// <summary>
    /// Stand-in for a PDF document.
    /// </summary>
    public class Document
    {
        /// <summary>
        /// The pages of the document.
        /// </summary>
        public PageCollection Pages { get; private set; }

        /// <summary>
        /// Opens a PDF file; a missing file throws.
        /// </summary>
        /// <param name="strFileName">The PDF file.</param>
        public Document(string strFileName)
        {
            string strContent = Encoding.GetEncoding("ISO-8859-1").GetString(File.ReadAllBytes(strFileName));
            // Each page object carries "/Type /Page"; the page tree nodes carry "/Type /Pages".
            Pages = new PageCollection(Regex.Matches(strContent, @"/Type\s*/Page(?![a-zA-Z])").Count);
        }
    }

    /// <summary>
    /// Stand-in for the 1-based page collection of a document.
    /// </summary>
    public class PageCollection
    {
        private readonly int m_iCount;

        public PageCollection(int iCount)
        {
            m_iCount = iCount;
        }

        public int Count
        {
            get { return m_iCount; }
        }

        public Page this[int iPageNumber]
        {
            get
            {
                if (iPageNumber < 1 || iPageNumber > m_iCount)
                {
                    throw new IndexOutOfRangeException("Invalid index: index should be in the range [1..n] where n equals to the pages count.");
                }
                return new Page();
            }
        }
    }

    /// <summary>
    /// Stand-in for a page of a document.
    /// </summary>
    public class Page
    {
    }
}
