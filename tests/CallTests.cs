/*
 * Tests calls of ZalroLor.Core that are reached only through Call.aspx inside a started Site,
 * along with the mail client factory and message generator, which are called directly. Each host
 * test installs a blog first. It then passes a call name and its query arguments to Site.Call and
 * compares the trimmed answer. The expected texts show that an exception comes back as its type
 * and message. The mail test runs a local SMTP server on a free port, points the settings at it
 * and reads what the server prints. The media test makes an input clip with ffmpeg before
 * converting it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Threading;
using Xunit;
using ZalroLor.Core.BussinessLogic.Email;

namespace ZalroLor.Core.Tests
{
    /// <summary>
    /// Public calls that no page of the site makes, run inside the host.
    /// </summary>
    public class CallTests
    {
        [Fact]
        public void GetThemesListsEachThemesInfo()
        {
            using (Site site = new Site())
            {
                site.Install("admin", "secret");
                // The one installed theme is listed as four fields joined by '|'.
                Assert.Equal("unembellished|1.0|ZalroLor|http://localhost/", site.Call("GetThemes"));

                // A theme folder whose info.xml breaks off inside an element makes the whole
                // listing fail rather than being skipped.
                Directory.CreateDirectory(Path.Combine(site.Root, "Themes/broken"));
                File.WriteAllText(Path.Combine(site.Root, "Themes/broken/info.xml"), "<theme><name>");
                Assert.Equal("System.Exception: The theme could not be loaded.", site.Call("GetThemes"));
            }
        }

        [Fact]
        public void SendDeliversThroughTheConfiguredServer()
        {
            int port = Site.FreePort();
            StringBuilder received = new StringBuilder();
            Process smtp = new Process();
            // -u keeps Python's output unbuffered, so each received line reaches
            // OutputDataReceived at once and not when the process ends.
            smtp.StartInfo = new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + port) { UseShellExecute = false, RedirectStandardOutput = true };
            // Output lines arrive on another thread, hence the lock on the builder.
            smtp.OutputDataReceived += (sender, e) => { lock (received) received.AppendLine(e.Data); };
            smtp.Start();
            smtp.BeginOutputReadLine();
            try
            {
                using (Site site = new Site())
                {
                    site.Install("admin", "secret");
                    // SetSettings restarts the site, so the new server and port are read at start.
                    site.SetSettings("EmailConfiguration.Server", "127.0.0.1", "EmailConfiguration.Port", port.ToString());

                    Assert.Equal("sent", site.Call("Send&from=blog@example.com&to=a@example.com,b@example.com&subject=Hello&body=A%20body"));
                    // Delivery is not awaited by Send. The loop polls up to 20 times at 250 ms,
                    // about 5 seconds, until the server prints its end-of-message marker.
                    for (int i = 0; i < 20 && !received.ToString().Contains("END MESSAGE"); i++)
                        Thread.Sleep(250);
                    string message = received.ToString();
                    Assert.Contains("From: blog@example.com", message);
                    // Both recipients are expected in one To header, joined by a comma and a
                    // space.
                    Assert.Contains("To: a@example.com, b@example.com", message);
                    Assert.Contains("Subject: Hello", message);
                    Assert.Contains("Content-Type: text/html", message);
                    // The body is expected wrapped in a paragraph, sent as HTML and
                    // Base64-encoded, so the test looks for the Base64 of the UTF-8 bytes of the
                    // wrapped text.
                    Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("<p>A body</p>")), message);

                    // A null message is refused with an ArgumentException that names the
                    // mailMessage parameter.
                    Assert.Equal("System.ArgumentException: mailMessage", site.Call("SendNull"));
                }
            }
            finally
            {
                // Killed in finally so that a failing assertion does not leave the SMTP server
                // running.
                smtp.Kill();
            }
        }

        [Fact]
        public void AMessageNeedsFromAndTheClientGetsCredentialsOnlyWithBoth()
        {
            // A generator with no sender set throws ArgumentNullException when it builds the
            // message.
            Assert.Throws<ArgumentNullException>(() => new MailMessageGenerator().GetMailMesssage());

            // Credentials stay null when either the user name or the password is empty. Only with
            // both is a NetworkCredential set, and the last argument turns SSL on.
            Assert.Null(SmtpClientFactory.CreateSmtpClient("localhost", 25, "user", "", false).Credentials);
            Assert.Null(SmtpClientFactory.CreateSmtpClient("localhost", 25, "", "password", false).Credentials);
            SmtpClient client = SmtpClientFactory.CreateSmtpClient("localhost", 25, "user", "password", true);
            Assert.Equal("user", ((NetworkCredential)client.Credentials).UserName);
            Assert.True(client.EnableSsl);
        }

        [Fact]
        public void ConvertMakesAnFlvWithMetadataAndTakeScreenShootAJpeg()
        {
            using (Site site = new Site())
            {
                site.Install("admin", "secret");
                string raw = Path.Combine(site.Root, "files/in.mp4"), target = Path.Combine(site.Root, "files/out.flv");
                // ffmpeg's lavfi test pattern and sine tone make a 2-second 320x240 clip with
                // sound; -shortest ends the output at the shorter stream.
                Process.Start(new ProcessStartInfo("ffmpeg", "-loglevel error -f lavfi -i testsrc=duration=2:size=320x240:rate=25 -f lavfi -i sine=duration=2 -shortest " + raw) { UseShellExecute = false }).WaitForExit();

                // Convert answers True on success. The output must carry FLV metadata, and the raw
                // input is deleted afterwards.
                Assert.Equal("True", site.Call("Convert&raw=" + raw + "&target=" + target));
                string flv = File.ReadAllText(target, Encoding.ASCII);
                Assert.Contains("onMetaData", flv);
                Assert.Contains("flvmeta", flv);
                Assert.False(File.Exists(raw));

                // The frame is taken one second in. For the target out.flv the JPEG is written as
                // out_k.jpg and is checked by its FF D8 start bytes.
                Assert.Equal("taken", site.Call("TakeScreenShoot&video=" + target + "&target=" + target + "&duration=00:00:01"));
                byte[] jpeg = File.ReadAllBytes(Path.Combine(site.Root, "files/out_k.jpg"));
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, new[] { jpeg[0], jpeg[1] });

                // The raw file was deleted by the first conversion, so this call is expected to
                // answer False.
                Assert.Equal("False", site.Call("Convert&raw=" + raw + "&target=" + target + ".missing.flv"));
            }
        }
    }
}
