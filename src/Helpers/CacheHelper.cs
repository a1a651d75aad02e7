using System;
using System.Web;
using System.Web.Caching;

namespace ZalroLor.Core.Helpers
{
    public class CacheHelper
    {
        /// <summary>
        /// Get http context instance
        /// </summary>
        private static HttpContext GetHttpContext()
        {
            HttpContext context = HttpContext.Current;

            // Every member needs a live request context. Outside one, this throws instead of
            // returning null.
            if (context == null)
                throw new Exception("HttpContext is null");

            return context;
        }

        /// <summary>
        /// Cache ekler
        /// </summary>
        public static void Add<T>(T t, string key, int minute)
            where T : class
        {
            // Expiry is absolute. An entry added at 10:00 with minute = 5 is dropped at 10:05,
            // however often it is read.
            GetHttpContext().Cache.Insert(key, t, null, DateTime.Now.AddMinutes(minute), Cache.NoSlidingExpiration);
        }

        /// <summary>
        /// Cache temizler
        /// </summary>
        public static void Clear(string key)
        {
            GetHttpContext().Cache.Remove(key);
        }

        public static bool Exists(string key)
        {
            return GetHttpContext().Cache[key] != null;
        }

        /// <summary>
        /// Cache nesnesini döner
        /// </summary>
        public static bool Get<T>(string key, out T value)
            where T : class
        {
            // Any failure, including a missing HttpContext or a cached object of another type, is
            // reported as a miss with value set to null.
            try
            {
                if (!Exists(key))
                {
                    value = null;
                    return false;
                }

                // The entry may expire after the check, so a null value is reported as a miss.
                value = (T)GetHttpContext().Cache[key];
                return value != null;

            }
            catch
            {
                value = null;
                return false;
            }
        }
    }
}
