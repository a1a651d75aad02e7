/*
 * Name, value and description of one configuration entry, with every value kept as a string, so
 * readers convert it themselves.
 */
namespace ZalroLor.Core.BussinessLogic.Blog.Entities
{
    public class Setting
    {
        private string name;
        private string value;
        private string description;

        /// <summary>
        /// Ayarın Adı
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Ayarın Değeri
        /// </summary>
        public string Value
        {
            // this.value names the field, while the bare value is the setter's incoming argument.
            get { return this.value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Ayarın Açıklaması
        /// </summary>
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }
    }
}
