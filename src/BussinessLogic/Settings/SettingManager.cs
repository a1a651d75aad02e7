using System;
using ZalroLor.Core.BussinessLogic.Blog.Entities;

namespace ZalroLor.Core.BussinessLogic.Settings
{
    public abstract class SettingManager
    {
        #region get values

        /// <summary>
        /// Get setting string value
        /// </summary>
        public static string GetStringValue(string name)
        {
            // Lookup is a linear scan by exact, case-sensitive name; the first matching setting
            // wins if names repeat.
            Setting s = DalberioApp.Db.Settings.Find(item => item.Name == name);

            // A missing setting yields an empty string, so the typed getters below receive "" for
            // unknown names.
            if (s == null)
                return string.Empty;

            return Convert.ToString(s.Value);
        }

        /// <summary>
        /// Get setting integer value
        /// </summary>
        public static int GetIntegerValue(string name)
        {
            // Convert.ToInt32 throws FormatException on "" or non-numeric text, so a missing
            // setting fails here rather than returning zero.
            return Convert.ToInt32(SettingManager.GetStringValue(name));
        }

        /// <summary>
        /// Get setting boolean value
        /// </summary>
        public static bool GetBooleanValue(string name)
        {
            // Only "True" or "False" in any case parse; an absent setting throws FormatException.
            return Convert.ToBoolean(SettingManager.GetStringValue(name));
        }

        /// <summary>
        /// Get setting decimal value
        /// </summary>
        public static decimal GetDecimalValue(string name)
        {
            // Parsing uses the current thread culture, so "1.5" and "1,5" read differently by
            // locale.
            return Convert.ToDecimal(SettingManager.GetStringValue(name));
        }

        #endregion
    }
}
