/*
 * Owns the application's single in-memory BlogData and its XML file under App_Data. At start, the
 * file is loaded if it exists. Until data is present, every request outside the install pages is
 * redirected to the installer, which creates the data and calls Save. Save copies the current file
 * to a backup name before overwriting it, and the data is saved once more when the application
 * ends.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Dalberio.Core.Helpers;
using ZalroLor.Core.BussinessLogic.Blog;
using System.IO;
using ZalroLor.Core.Helpers;
using System.Xml.Serialization;
using ZalroLor.Core.BussinessLogic.Settings;

namespace ZalroLor.Core
{
    public class DalberioApp : System.Web.HttpApplication
    {
        private static string BlogDataXmlPath;
        private static string BlogDataXmlBackupPath;

        /// <summary>
        /// Paths are mapped through the current request context, so the first use of this class
        /// must happen while one exists.
        /// </summary>
        static DalberioApp()
        {
            BlogDataXmlPath = HttpContext.Current.Server.MapPath("~/App_Data/BlogData/BlogData.xml");
            BlogDataXmlBackupPath = HttpContext.Current.Server.MapPath("~/App_Data/BlogData/BlogData_backup.xml");
        }

        private static BlogData _Db;
        public static BlogData Db
        {
            get { return _Db; }
            set { _Db = value; }
        }

        public void Application_Start(Object sender, EventArgs args)
        {
            if (File.Exists(BlogDataXmlPath))
                Load();
        }

        public void Application_BeginRequest(Object sender, EventArgs args)
        {
            // Excluding URLs that contain /Install/ keeps the installer reachable and stops the
            // redirect from looping back to itself.
            if (Db == null && !this.Request.RawUrl.Contains("/Install/"))
                Response.Redirect("~/Install/Default.aspx", true);
        }

        public void Application_End(Object sender, EventArgs args)
        {
            // سيتم استدعاء هذه الطريقة في نهاية العمر لهذا التطبيق
            Application.Lock();
            // Persists the in-memory data once more when the application stops; before installation
            // there is nothing to persist.
            if (Db != null)
                Save();
            Application.UnLock();
        }

        /// <summary>
        /// Veritabanında yapılan son değişiklikleri uygular
        /// </summary>
        public static void Save()
        {
            // Copying before writing keeps the previous version as the backup, replacing any older
            // backup.
            if (File.Exists(BlogDataXmlPath))
                File.Copy(BlogDataXmlPath, BlogDataXmlBackupPath, true);

            FileInfo fi = new FileInfo(BlogDataXmlPath);
            if (!Directory.Exists(fi.DirectoryName))
                Directory.CreateDirectory(fi.DirectoryName);

            // The whole data object is serialized and written at once, replacing the file's
            // contents.
            FileHelper.SetText(BlogDataXmlPath, SerializationHelper.XmlSerialize(_Db));
        }

        /// <summary>
        /// Kaydedilmiş son değişiklikleri Blog Veritabanına yükler
        /// </summary>
        private static void Load()
        {
            if (!File.Exists(BlogDataXmlPath) && _Db == null)
                throw new Exception("Blog data file not found!");

            _Db = SerializationHelper.XmlDeSerialize<BlogData>(FileHelper.GetText(BlogDataXmlPath));
        }
    }
}
