/*
 * Unit tests of static helpers and extensions that need no host: string cutting and cleaning,
 * compression, random values, symmetric encryption, XML serialization of the blog data through a
 * file, value conversion and configuration reads. Each test feeds fixed inputs and checks the
 * outputs, the edge cases and the exception types expected on bad input. The only thing created
 * outside memory is one temporary file, which the round-trip test deletes.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Dalberio.Core.Helpers;
using Xunit;
using ZalroLor.Core.BussinessLogic.Blog;
using ZalroLor.Core.BussinessLogic.Blog.Entities;
using ZalroLor.Core.Extensions;
using ZalroLor.Core.Helpers;

namespace ZalroLor.Core.Tests
{
    public class HelperTests
    {
        [Fact]
        public void StringHelperCutsStripsAndMakesSefText()
        {
            // Left cuts to the count and adds the suffix only when something was cut, so "ab"
            // stays "ab". Null gives an empty string.
            Assert.Equal("abc", StringHelper.Left("abcdef", 3));
            Assert.Equal("abc...", StringHelper.Left("abcdef", 3, "..."));
            Assert.Equal("ab", StringHelper.Left("ab", 3, "..."));
            Assert.Equal("", StringHelper.Left(null, 3));

            Assert.Equal("bold text", StringHelper.StripHtml("<b class=\"x\">bold</b> text"));
            // The expected text shows <p> and <br/> turning into newlines, while the line breaks
            // after </p> and the two &nbsp; each become one space.
            Assert.Equal("\nFirst bold text\nend", StringHelper.ToSafeString("<p>First</p>\r\n\r\n<b>bold</b>&nbsp;&nbsp;text<br/>end", null));
            // With a length of 6, the stripped "bold text" is cut to its first 6 characters.
            Assert.Equal("bold t", StringHelper.ToSafeString("<b class=\"x\">bold</b> text", 6));

            // Turkish letters map to ASCII. Each run of spaces or punctuation becomes one hyphen,
            // so ": " gives a single hyphen and the closing "!" a trailing one.
            Assert.Equal("Cagri-soyle-Iyi-gunler-", StringHelper.ToSEFString("Çağrı şöyle: İyi günler!"));

            Assert.True(StringHelper.IsWhiteSpace(" \t\n"));
            Assert.False(StringHelper.IsWhiteSpace(" a "));
            // An empty string does not count as whitespace.
            Assert.False(StringHelper.IsWhiteSpace(""));
        }

        [Fact]
        public void CompressHelperRoundTrips()
        {
            byte[] data = Encoding.UTF8.GetBytes(new string('a', 5000) + "end");
            byte[] compressed = CompressHelper.Compress(data);
            // 5000 repeated characters compress well, so the output must be shorter than the
            // input.
            Assert.True(compressed.Length < data.Length);
            Assert.Equal(data, CompressHelper.Decompress(compressed));
        }

        [Fact]
        public void RandomHelperKeepsItsRanges()
        {
            bool[] seen = new bool[3];
            // seen has three slots, so a draw of 3 would throw. 300 draws must hit 0, 1 and 2,
            // which shows the lower bound is inclusive and the upper bound exclusive.
            for (int i = 0; i < 300; i++)
                seen[RandomHelper.GenerateInt32(0, 3)] = true;
            Assert.Equal(new[] { true, true, true }, seen);
            // Equal bounds return that bound, and a minimum above the maximum throws.
            Assert.Equal(5, RandomHelper.GenerateInt32(5, 5));
            Assert.Throws<ArgumentOutOfRangeException>(() => RandomHelper.GenerateInt32(2, 1));

            Assert.Matches("^[a-zA-Z0-9]{16}$", RandomHelper.GeneratePassword(16));
        }

        [Fact]
        public void EncryptionHelperDecryptsOnlyWithItsKey()
        {
            string encrypted = EncryptionHelper.Encrypt("key-one", "secret");
            Assert.NotEqual("secret", encrypted);
            Assert.Equal("secret", EncryptionHelper.Decrypt("key-one", encrypted));
            // Non-ASCII text survives the round trip.
            Assert.Equal("şifre", EncryptionHelper.Decrypt("key-one", EncryptionHelper.Encrypt("key-one", "şifre")));
            // Under Mono a wrong key sometimes passes the padding check and gives other bytes.
            string other;
            try
            {
                other = EncryptionHelper.Decrypt("key-two", encrypted);
            }
            catch (CryptographicException)
            {
                // Null stands for a failed decryption, so one assertion covers both outcomes.
                other = null;
            }
            Assert.NotEqual("secret", other);
        }

        [Fact]
        public void BlogDataRoundTripsThroughAFileAndADtdIsRefused()
        {
            BlogData data = new BlogData();
            data.Info.Username = "admin";
            data.Posts.Add(new Post() { Title = "Çağrı", Status = PostStatus.UnPublished });
            string path = Path.GetTempFileName();
            // The data goes through FileHelper both ways, so the check on the non-ASCII title also
            // covers the file encoding.
            FileHelper.SetText(path, SerializationHelper.XmlSerialize(data));

            BlogData read = SerializationHelper.XmlDeSerialize<BlogData>(FileHelper.GetText(path));
            File.Delete(path);
            Assert.Equal("admin", read.Info.Username);
            Assert.Equal("Çağrı", read.Posts[0].Title);
            Assert.Equal(PostStatus.UnPublished, read.Posts[0].Status);
            // Comments come back as an empty list, not null.
            Assert.Empty(read.Comments);

            // A document with a DTD is expected to be refused with InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => SerializationHelper.XmlDeSerialize<BlogData>("<!DOCTYPE BlogData [<!ENTITY x \"y\">]><BlogData/>"));
        }

        [Fact]
        public void ConvertToGivesTheDefaultForNullAndThrowsOnABadValue()
        {
            // Null converts to default(int), which is 0. An unparseable string throws instead of
            // giving the default.
            Assert.Equal(0, ((object)null).ConvertTo<int>());
            Assert.Equal(42, "42".ConvertTo<int>());
            Assert.Throws<FormatException>(() => "x".ConvertTo<int>());
        }

        [Fact]
        public void ConfigHelperFallsBackToTheDefault()
        {
            // Number must read as 42 from the test configuration. A missing key and the Text entry
            // both give the fallback 7, and a missing connection string gives an empty string.
            Assert.Equal(42, ConfigHelper.AppSetting<int>("Number"));
            Assert.Equal(7, ConfigHelper.AppSetting("Missing", 7));
            Assert.Equal(7, ConfigHelper.AppSetting("Text", 7));
            Assert.Equal("", ConfigHelper.ConenctionString("Missing"));
        }
    }
}
