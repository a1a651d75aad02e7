/*
 * Pairs two string lookup tables, one for public site text and one for admin text. The language
 * loader fills each one from a key/value XML file.
 */
using System.Collections.Specialized;

namespace ZalroLor.Core.BussinessLogic.Languages
{
    /// <summary>
    /// Free to change everytime!
    /// </summary>
    public class Language
    {
        private StringDictionary _site;

        public StringDictionary Site
        {
            get { return _site; }
            set { _site = value; }
        }

        private StringDictionary _admin;

        public StringDictionary Admin
        {
            get { return _admin; }
            set { _admin = value; }
        }
    }
}
