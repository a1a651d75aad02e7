using System.Data;
using System.IO;
using System.Web;
using System.Collections.Specialized;
using ZalroLor.Core.BussinessLogic.Settings;

namespace ZalroLor.Core.BussinessLogic.Languages
{
    public abstract class LanguageManager
    {
        #region Variables

        /// <summary>
        /// One shared set of texts for all requests; Reload replaces it as a whole.
        /// </summary>
        private static Language _language;

        #endregion

        #region Private Static Methods

        protected static StringDictionary LoadLanguage(string lang)
        {
            // Expects App_Data/Language/<lang>.xml; an empty language setting yields ".xml" as the
            // file name.
            string filePath = Path.Combine(HttpContext.Current.Server.MapPath("~/App_Data/Language/"), lang + ".xml");

            DataSet ds = new DataSet();
            ds.ReadXml(filePath);

            StringDictionary list = new StringDictionary();


            // The file must have a "word" table with "key" and "value" columns; otherwise this
            // throws.
            for (int i = 0; i < ds.Tables["word"].Rows.Count; i++)
            {
                // StringDictionary.Add throws on a duplicate key, and keys are stored lower-case,
                // so keys differing only in case collide.
                list.Add(ds.Tables["word"].Rows[i]["key"].ToString(), ds.Tables["word"].Rows[i]["value"].ToString());
            }


            return list;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Runs on first use; it needs HttpContext.Current to map the path.
        /// </summary>
        static LanguageManager()
        {
            LanguageManager.Reload();
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Language reload deyişirir
        /// </summary>
        public static void Reload()
        {
            Language language = new Language();
            // Before installation there is no blog data, so English texts load for both site and
            // admin.
            if (DalberioApp.Db == null)
            {
                language.Site = LoadLanguage("en");
                language.Admin = LoadLanguage("en");
            }
            else
            {
                language.Site = LoadLanguage(SettingManager.GetStringValue("Language.Site"));
                language.Admin = LoadLanguage(SettingManager.GetStringValue("Language.Admin"));
            }
            // Replaced only when filled, so readers never see a half-loaded set.
            _language = language;
        }

        /// <summary>
        /// Gets a value from language file by the given key.
        /// </summary>
        /// <param name="key">Key</param>
        /// <returns></returns>
        public static string Get(string key)
        {
            // An unknown key returns null.
            return _language.Site[key];
        }

        /// <summary>
        /// Gets a value from admin language file by the given key.
        /// </summary>
        /// <param name="key">Key</param>
        /// <returns></returns>
        public static string Admin(string key)
        {
            return _language.Admin[key];
        }

        #endregion

    }
}
