/*
 * Text utilities for display and URLs: truncating, stripping tags, flattening HTML into plain text
 * and building hyphenated slugs. ToSafeString chains the others: it collapses whitespace and
 * line-break markup, calls StripHtml, and then cuts the result with Left.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ZalroLor.Core.Helpers
{
    public class StringHelper
    {
        /// <summary>
        /// Alt metoda bakınız.
        /// </summary>
        public static string Left(string input, int length)
        {
            return Left(input, length, string.Empty);
        }

        /// <summary>
        /// Soldan önceden belirlenen karakter sayısı kadar metni alır.
        /// </summary>
        public static string Left(string input, int length, string subfix)
        {
            if (string.IsNullOrEmpty(input))
                return string.Empty;

            StringBuilder result = new StringBuilder(length);
            // The suffix is added only on truncation: Left("Merhaba", 3, "...") gives "Mer...",
            // while any length of 7 or more returns "Merhaba" unchanged.
            if (input.Length > length)
            {
                result.Append(input.Substring(0, length));
                if (subfix != null)
                    result.Append(subfix);
            }
            else
                result.Append(input);

            return result.ToString();
        }

        /// <summary>
        /// Girilen metindeki HTML taglerini temizler.
        /// </summary>
        public static string StripHtml(string input)
        {
            if (string.IsNullOrEmpty(input))
                return string.Empty;

            // Removes everything from a '<' up to the next '>', so "<b>Hi</b> 3 < 4" becomes "Hi 3
            // < 4"; a '<' with no later '>' stays.
            return Regex.Replace(input, @"((<[^>]*>)|(<(.|\n)*?>))", "", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        }

        /// <summary>
        /// Verilen metni HTML'den temizler.
        /// </summary>
        /// <param name="input">Metin</param>
        /// <param name="length">Uzunluk</param>
        public static string ToSafeString(string input, int? length)
        {
            if (string.IsNullOrEmpty(input))
                return string.Empty;

            input = Regex.Replace(input, @"\r\n", Environment.NewLine);
            // Any run of two or more whitespace characters, including line breaks, becomes one
            // space.
            input = Regex.Replace(input, @"[\s]{2,}", " ");
            // <br>, <br/> and opening <p ...> tags become newlines before the remaining tags are
            // stripped.
            input = Regex.Replace(input, @"(<[b|B][r|R]/*>)+|(<[p|P](.|\n)*?>)", "\n");
            // Each &nbsp; entity, together with the whitespace around it, collapses into one
            // space.
            input = Regex.Replace(input, @"(\s*&[n|N][b|B][s|S][p|P];\s*)+", " ");
            input = StripHtml(input);

            // Etiketler temizlendikten sonra kesilir; böylece yarım kalan etiket kalmaz.
            if (length != null)
                input = Left(input, (int)length);
            return input;
        }

        /// <summary>
        /// SEF linkleri için 
        /// </summary>
        public static string ToSEFString(string input)
        {
            // A null input gives an empty builder and therefore an empty result.
            StringBuilder str = new StringBuilder(input);
            str.Replace("ç", "c");
            str.Replace("ç", "c");
            str.Replace("ö", "o");
            str.Replace("ş", "s");
            str.Replace("ü", "u");
            str.Replace("ğ", "g");
            str.Replace("ı", "i");

            str.Replace("Ç", "C");
            str.Replace("Ö", "O");
            str.Replace("İ", "I");
            str.Replace("Ş", "S");
            str.Replace("Ü", "U");
            str.Replace("Ğ", "G");

            // Case is kept: "Çok güzel yazı!" becomes "Cok guzel yazi!", then "Cok-guzel-yazi!",
            // and the regex below turns it into "Cok-guzel-yazi-".
            str.Replace(" ", "-");

            // Tüm geri kalan özel karakterleri temizleyelim.
            return Regex.Replace(str.ToString(), @"(-|\W)+", "-");
        }

        public static bool IsWhiteSpace(string input)
        {
            // Null or empty counts as not whitespace, so "" returns false while " \t" returns
            // true.
            if (string.IsNullOrEmpty(input))
                return false;

            for (int i = 0; i < input.Length; i++)
            {
                if (!char.IsWhiteSpace(input[i]))
                    return false;
            }

            return true;
        }
    }
}
