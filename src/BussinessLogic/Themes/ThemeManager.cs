/*
 * Reads theme descriptions from XML info files on disk. GetInfo parses one given file. GetThemes
 * walks each subfolder of the site's Themes directory, reads its info.xml when present and
 * collects the results. Both take author, name, version and website from the first row of the
 * first table the DataSet builds. Both turn any failure into an exception whose message is the
 * localized ThemeNotLoaded text, keeping the original as the inner exception.
 */
using System.Collections.Generic;
using System;
using System.Data;
using System.IO;
using System.Web;
using ZalroLor.Core.BussinessLogic.Settings;
using ZalroLor.Core.BussinessLogic.Languages;

namespace ZalroLor.Core.BussinessLogic.Themes
{
    public abstract class ThemeManager
    {
        #region Static Methods

        /// <summary>
        /// Id'si verilen temanın sadece info.xml dosyasının bilgilerini döndürüyor
        /// </summary>
        /// <param name="fullPath">Temanın fullpath'i</param>
        /// <returns></returns>
        public static Theme GetInfo(string fullPath)
        {
            // Only the first row of the first table is read. A missing table, row or column
            // throws, and the catch below wraps that error.
            Theme theme = new Theme();
            DataSet ds = new DataSet();

            try
            {
                ds.ReadXml(fullPath);
                theme.Author = ds.Tables[0].Rows[0]["author"].ToString();
                theme.Name = ds.Tables[0].Rows[0]["name"].ToString();
                theme.Version = ds.Tables[0].Rows[0]["version"].ToString();
                theme.WebSite = ds.Tables[0].Rows[0]["website"].ToString();
            }
            catch (Exception ex)
            {
                // The message text comes from the language manager's site table, and the original
                // error stays available as InnerException.
                throw new Exception(LanguageManager.Get("ThemeNotLoaded"), ex);
            }
            return theme;
        }

        /// <summary>
        /// Geçerli Themes'deki bütün themeların bilgi dosyalarını Themes tipinde döndürür
        /// </summary>
        /// <returns></returns>
        public static List<Theme> GetThemes()
        {
            List<Theme> themes = new List<Theme>();
            try
            {
                // Resolving the path needs a current HTTP request context.
                DirectoryInfo dirInfo = new DirectoryInfo(HttpContext.Current.Server.MapPath("~/Themes/"));
                DirectoryInfo themeDir;
                DirectoryInfo[] themeDirs = dirInfo.GetDirectories();

                // Themes come back in the order GetDirectories returns the folders; this code does
                // not sort them.
                for (int i = 0; i < themeDirs.Length; i++)
                {
                    themeDir = themeDirs[i];
                    string themeInfoPath = Path.Combine(themeDir.FullName, "info.xml");
                    // Folders without info.xml are skipped silently.
                    if (!File.Exists(themeInfoPath))
                        continue;

                    DataSet ds = new DataSet();

                    // One malformed info.xml aborts the whole listing through the catch below; no
                    // partial list is returned.
                    ds.ReadXml(themeInfoPath);

                    Theme theme = new Theme();
                    theme.Author = ds.Tables[0].Rows[0]["author"].ToString();
                    theme.Name = ds.Tables[0].Rows[0]["name"].ToString();
                    theme.Version = ds.Tables[0].Rows[0]["version"].ToString();
                    theme.WebSite = ds.Tables[0].Rows[0]["website"].ToString();
                    themes.Add(theme);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(LanguageManager.Get("ThemeNotLoaded"), ex);
            }
            return themes;

        }

        #endregion
    }
}
