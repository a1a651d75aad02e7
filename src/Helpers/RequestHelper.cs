using System;
using System.ComponentModel;
using System.Web;

namespace ZalroLor.Core.Helpers
{
    /// <summary>
    /// Request helper class.
    /// </summary>
    public static class RequestHelper
    {
        /// <summary>
        /// Get http request instance.
        /// </summary>
        private static HttpRequest _request
        {
            // Throws InvalidOperationException when there is no current request, so the overloads
            // without a request argument work only inside a request.
            get
            {
                if (HttpContext.Current == null || HttpContext.Current.Request == null)
                    throw new InvalidOperationException("HttpContext or HttpRequest was not found!");

                return HttpContext.Current.Request;
            }
        }

        /// <summary>
        /// Gets the specified key.
        /// </summary>
        /// <typeparam name="T">Returning Value</typeparam>
        /// <param name="key">Key</param>
        public static T Get<T>(string key)
        {
            return Get<T>(_request, key, default(T));
        }

        /// <summary>
        /// Gets the specified key.
        /// </summary>
        /// <typeparam name="T">Returning Value</typeparam>
        /// <param name="key">Key</param>
        /// <param name="defaultValue">Default Value</param>
        public static T Get<T>(string key, T defaultValue)
        {
            return Get<T>(_request, key, defaultValue);
        }

        /// <summary>
        /// Gets the specified key.
        /// </summary>
        /// <typeparam name="T">Returning Value</typeparam>
        /// <param name="request">Http Request</param>
        public static T Get<T>(this HttpRequest request, string key)
        {
            return Get<T>(request, key, default(T));
        }

        /// <summary>
        /// Gets the specified key.
        /// </summary>
        /// <typeparam name="T">Returning Value</typeparam>
        /// <param name="request">Http Request</param>
        public static T Get<T>(this HttpRequest request, string key, T defaultValue)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
            string requestValue = null;

            // The query string wins over form data. With ?id=5 in the URL and id=7 posted, the
            // value read is "5".
            if (request.QueryString[key] != null)
                requestValue = request.QueryString[key];
            else if (request.Form[key] != null)
                requestValue = request.Form[key];

            if (requestValue == null)
                return defaultValue;

            if (converter == null)
                return defaultValue;

            // IsValid rejects text the converter cannot parse, and the try block covers converters
            // that still throw. In both cases defaultValue is returned instead of an exception.
            if (!converter.IsValid(requestValue))
                return defaultValue;

            try
            {
                return (T)converter.ConvertFrom(requestValue);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
    }
}
