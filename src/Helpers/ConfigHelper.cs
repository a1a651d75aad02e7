using System.Linq;
using System.Configuration;
using System.ComponentModel;

namespace ZalroLor.Core.Helpers
{
    /// <summary>
    /// Reads typed values from appSettings and connectionStrings of the application configuration.
    /// </summary>
    public class ConfigHelper
    {
        /// <summary>
        /// Gets the key value.
        /// </summary>
        public static T AppSetting<T>(string key)
        {
            // A missing or unconvertible key yields default(T), e.g. 0 for int or null for string.
            return AppSetting<T>(key, default(T));
        }

        /// <summary>
        /// Gets the key value. If key does not exists is returns default value
        /// </summary>
        public static T AppSetting<T>(string key, T defaultValue)
        {
            string value = System.Configuration.ConfigurationManager.AppSettings[key];

            // Only an absent key falls back here; an empty value still goes to the converter.
            if (value == null)
                return defaultValue;

            // Any conversion failure is swallowed and the default returned, so bad values are
            // indistinguishable from missing ones.
            try
            {
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
                return (T)converter.ConvertFrom(value);
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Gets the connection string with the specified key from the configuration.
        /// </summary>
        /// <param name="key">The connection string key.</param>
        /// <returns></returns>
        public static string ConenctionString(string key)
        {
            ConnectionStringSettings connectionString = ConfigurationManager.ConnectionStrings[key];
            // An unknown key returns an empty string, not null.
            return (connectionString == null) ? string.Empty : connectionString.ConnectionString;
        }
    }
}
