using System;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Security.Cryptography;

namespace ZalroLor.Core.Helpers
{
    /// <summary>
    /// Generates a random value (int, char,string, password, bool).
    /// </summary>
    public class RandomHelper
    {
        #region Variables
        /// <summary>
        /// Has 25 letters; "q" is not included, so generated text never contains it.
        /// </summary>
        private const string alphabets = "abcdefghijklmnoprstuvwxyz";
        private static RandomNumberGenerator random;
        #endregion

        #region Constructor

        /// <summary>
        /// One shared generator serves all calls; access is serialized with a lock in
        /// GenerateInt32.
        /// </summary>
        static RandomHelper()
        {
            random = RandomNumberGenerator.Create();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Generate a random int value, from int.MinValue to int.Maxvalue
        /// </summary>
        /// <returns></returns>
        public static int GenerateInt32()
        {
            // The upper bound is exclusive, so int.MaxValue itself is never returned.
            return GenerateInt32(Int32.MinValue, Int32.MaxValue);
        }

        /// <summary>
        /// Generate a random int vlue, between minValue and MaxValue
        /// </summary>
        /// <param name="minValue"></param>
        /// <param name="MaxValue"></param>
        /// <returns></returns>
        public static int GenerateInt32(int minValue, int MaxValue)
        {
            // The range is half-open [minValue, MaxValue); equal bounds return minValue without
            // reading random bytes.
            if (minValue > MaxValue)
                throw new ArgumentOutOfRangeException("minValue");

            // Computed in long to avoid overflow; for the full int span the range is 2^32 - 1.
            ulong range = (ulong)((long)MaxValue - minValue);
            if (range == 0)
                return minValue;

            // Largest multiple of range within 2^32; values at or above it are redrawn so modulo
            // has no bias. Example: range 10 gives limit 4294967290.
            ulong limit = ((ulong)uint.MaxValue + 1) / range * range;
            byte[] buffer = new byte[4];
            uint value;

            lock (random)
            {
                do
                {
                    random.GetBytes(buffer);
                    value = BitConverter.ToUInt32(buffer, 0);
                }
                while (value >= limit);
            }

            // Adding the offset in long keeps the sum within int because the result stays below
            // MaxValue.
            return (int)(minValue + (long)(value % range));
        }

        /// <summary>
        /// Generate a random character value
        /// </summary>
        /// <returns></returns>
        public static char GenerateChar(bool lowerCase)
        {
            // The upper bound is exclusive, so passing Length lets every letter be chosen.
            string result = alphabets.Substring(GenerateInt32(0, alphabets.Length), 1);

            if (lowerCase == false)
                result = result.ToUpper(System.Globalization.CultureInfo.InvariantCulture);

            return Convert.ToChar(result);
        }

        /// <summary>
        /// Generate a random bool value with a 50% chance to return true
        /// </summary>
        /// <returns></returns>
        public static bool GenerateBool()
        {
            // GenerateInt32(0, 2) returns 0 or 1, giving an even split.
            return (GenerateInt32(0, 2) == 1);
        }

        /// <summary>
        /// Generates a random string with a fixed length that contains only characters
        /// </summary>
        /// <param name="length">String length.</param>
        /// <returns></returns>
        public static string GenerateString(int length)
        {
            StringBuilder output = new StringBuilder(length);

            for (int i = 0; i < length; i++)
            {
                // Each character picks its own case, so output mixes upper and lower case letters.
                output.Append(RandomHelper.GenerateChar(RandomHelper.GenerateBool()));
            }

            return output.ToString();
        }

        /// <summary>
        /// Generates a random password with a fixed length.
        /// </summary>
        /// <param name="length">Password length.</param>
        /// <returns></returns>
        public static string GeneratePassword(int length)
        {
            StringBuilder output = new StringBuilder(length);

            for (int i = 0; i < length; i++)
            {
                // Half the positions get a letter, half a single digit 0-9; a digit appends one
                // character, so the length stays exact.
                if (RandomHelper.GenerateBool())
                    output.Append(RandomHelper.GenerateChar(RandomHelper.GenerateBool()));
                else
                    output.Append(RandomHelper.GenerateInt32(0, 10));
            }

            return output.ToString();
        }

        #endregion
    }
}
