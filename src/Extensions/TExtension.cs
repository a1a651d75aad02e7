/*
 * Adds ConvertTo<T> to any object: null gives default(T), and otherwise Convert.ChangeType does
 * the work, so "12".ConvertTo<int>() yields 12 while "abc" throws FormatException.
 */
using System;

namespace ZalroLor.Core.Extensions
{
    public static class TExtension
    {
        public static T ConvertTo<T>(this object obj) where T : IConvertible
        {
            if (obj == null)
                return default(T);

            try
            {
                return (T)Convert.ChangeType(obj, typeof(T));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
