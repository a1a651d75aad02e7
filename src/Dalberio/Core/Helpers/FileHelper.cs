using System.IO;
using System.Text;

namespace Dalberio.Core.Helpers
{
    /// <summary>
    /// Summary description for File
    /// </summary>
    public class FileHelper
    {
        /// <summary>
        /// Text içeriği okuyarı ekrana basar (Dosya yolu).
        /// </summary>
        /// <param name="path">Dosya yolu</param>
        public static string GetText(string path)
        {
            return File.ReadAllText(path, Encoding.UTF8);
        }

        /// <summary>
        /// Text içeriği yazar (Dosya yolu, içerik).
        /// </summary>
        /// <param name="path">Dosya yolu.</param>
        /// <param name="content">Dosyaya Yazılacak içerik</param>
        public static void SetText(string path, string content)
        {
            File.WriteAllText(path, content, Encoding.UTF8);
        }
    }
}
