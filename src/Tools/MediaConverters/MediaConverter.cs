using System;
using System.Web;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Threading;

namespace ZalroLor.Core.Tools.MediaConverters
{
    /// <summary>
    /// You need a program (ffmpeg.exe) to be able to use all functions.
    /// </summary>
    public abstract class MediaConverter
    {
        #region Variables
        /// <summary>
        /// Paths are resolved once on first use and need an active HttpContext.
        /// </summary>
        private static string ffMpegPath = System.Web.HttpContext.Current.Server.MapPath("~/files/exe/ffmpeg.exe");
        private static string flvToolPath = System.Web.HttpContext.Current.Server.MapPath("~/files/exe/flvtool2.exe");
        #endregion

        /// <summary>
        /// Converts a video file that added in the rawPath to target path's flv file.
        /// After the converting process, the rawPath will be deleted for free some space in hard disk.
        /// </summary>
        /// <param name="rawPath">Video file path. The video path will be reset.</param>
        /// <param name="targetPath">Target path should be *.flv.</param>
        /// <returns></returns>
        public static bool Convert(string rawPath, string targetPath)
        {
            // Success is judged only by whether the target file exists after ffmpeg exits.
            ConvertToFlv(rawPath, targetPath);

            if (File.Exists(targetPath))
            {
                // A short pause before flvtool2 touches the file ffmpeg just wrote.
                Thread.Sleep(250);
                EnsureBuffered(targetPath);
                // The source video is deleted only after conversion produced a target.
                File.Delete(rawPath);

                return true;
            }
            else return false;
        }

        /// <summary>
        /// Converts to flv using ffmpeg.
        /// WARNING: The ffmpeg file should be placed to the /files/exe/ folder! You can change the path by editing source-code.
        /// </summary>
        /// <param name="rawPath"></param>
        /// <param name="targetPath"></param>
        private static void ConvertToFlv(string rawPath, string targetPath)
        {
            Process pc = new Process();
            pc.StartInfo.FileName = ffMpegPath;
            // -y overwrites an existing target; output is 320x240 flv with mono 44.1 kHz audio.
            pc.StartInfo.Arguments = "-y -i " + QuoteArgument(rawPath) + " -f flv -ab 128 -ar 44100 -ac 1 -b 1000 -r 29.97 -g 12 -qmin 3 -qmax 13 -sameq -s 320x240 " + QuoteArgument(targetPath) + " ";
            pc.StartInfo.UseShellExecute = false;
            pc.StartInfo.CreateNoWindow = true;
            pc.StartInfo.RedirectStandardOutput = false;
            pc.Start();

            // Blocks the calling request until ffmpeg finishes.
            pc.WaitForExit();
            pc.Close();
        }

        /// <summary>
        /// Everytime, the program read a flv file from the beginning. Makes flash plyayer stable.
        /// WARNING: The flvtool file should be placed to the /files/exe/ folder! You can change the path by editing source-code.
        /// </summary>
        /// <param name="targetPath"></param>
        public static void EnsureBuffered(string targetPath)
        {
            Process pc = new Process();
            pc.StartInfo.FileName = flvToolPath;
            // Runs flvtool2 with -U on the file in place, writing its metadata.
            pc.StartInfo.Arguments = "-U " + QuoteArgument(targetPath);

            pc.StartInfo.UseShellExecute = false;
            pc.StartInfo.CreateNoWindow = true;
            pc.StartInfo.RedirectStandardOutput = false;
            pc.Start();

            pc.WaitForExit();
            pc.Close();
        }

        /// <summary>
        /// Take a video screenshoot thanks to ffmpeg.
        /// WARNING: Should be added to the project before using this method!
        /// </summary>
        /// <param name="videoPath">Video path that shoot will be taken.</param>
        /// <param name="targetPath">Target path; a .flv extension is replaced with _k.jpg.</param>
        /// <param name="duration">00:00:30.00. "(Second)" format. (points to the taking shoot position)</param>
        public static void TakeScreenShoot(string videoPath, string targetPath, string duration)
        {
            Process pc = new Process();
            pc.StartInfo.FileName = ffMpegPath;

            // Only the ".flv" text in targetPath is replaced; other extensions are used as given.
            pc.StartInfo.Arguments = "-i " + QuoteArgument(videoPath) + " -an -ss " + QuoteArgument(duration) + " -r 1 -vframes 1 -s 320x240 -f mjpeg -y " + QuoteArgument(targetPath.Replace(".flv", "_k.jpg"));
            pc.StartInfo.UseShellExecute = false;
            pc.StartInfo.CreateNoWindow = true;
            pc.StartInfo.RedirectStandardOutput = false;
            pc.Start();

            pc.WaitForExit();
            pc.Close();
        }

        /// <summary>
        /// Wraps a value in double quotes after removing any embedded quotes, so it stays one
        /// argument; null becomes "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            return "\"" + (value ?? string.Empty).Replace("\"", string.Empty) + "\"";
        }
    }
}
