using System;

namespace ZalroLor.Core.BussinessLogic.Themes
{
    /// <summary>
    /// Tema sınıfı
    /// </summary>
    public class Theme
    {
        private string name;
        private string author;
        private string webSite;
        /// <summary>
        /// Version is a plain string with no enforced format, so any ordering is textual: "1.10"
        /// sorts before "1.9".
        /// </summary>
        private string version;

        /// <summary>
        /// Temanın adı
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Temanın tasarım yazarı
        /// </summary>
        public string Author
        {
            get { return author; }
            set { author = value; }
        }

        /// <summary>
        /// Temanın site adresi
        /// </summary>
        public string WebSite
        {
            get { return webSite; }
            set { webSite = value; }
        }

        /// <summary>
        /// Temanın sürüm adı
        /// </summary>
        public string Version
        {
            get { return version; }
            set { version = value; }
        }
    }
}
