/*
 * Runs the blog over HTTP for end-to-end tests. Each Site copies src/ and the test page Call.aspx
 * to a fresh temporary folder, runs the repository's start script on free loopback ports and waits
 * until the front end stops answering 502. One HttpClient with its own cookie container and no
 * automatic redirects serves every request, so tests see 302 answers and keep cookies between
 * calls. Install, login and postbacks all go through one form path: an HTML page's input tags are
 * scraped, hidden fields kept, named fields set or dropped, and the form posted. The attribute
 * below makes tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Dalberio.Core.Helpers;
using Xunit;
using ZalroLor.Core.BussinessLogic.Blog;
using ZalroLor.Core.BussinessLogic.Blog.Entities;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalroLor.Core.Tests
{
    /// <summary>
    /// The site as the start script serves it, over a temporary copy of src/ on free loopback ports.
    /// </summary>
    public class Site : IDisposable
    {
        /// <summary>
        /// Found once by walking up from the test binaries' folder to the first directory that
        /// holds a start file.
        /// </summary>
        public static readonly string Repo = FindRepo(AppDomain.CurrentDomain.BaseDirectory);
        /// <summary>
        /// A unique folder per Site, so no two Sites share data files.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "zalrolor-" + Guid.NewGuid().ToString("N"));
        private readonly CookieContainer cookies = new CookieContainer();
        /// <summary>
        /// Set again by every Start, since each start picks new ports.
        /// </summary>
        public string Url;
        private readonly HttpClient client;
        private Process process;

        public Site()
        {
            Copy(Path.Combine(Repo, "src"), Root);
            File.Copy(Path.Combine(Repo, "tests/Call.aspx"), Path.Combine(Root, "Call.aspx"));
            // Redirects are not followed, so tests can check 302 and Location. HasAuthCookie reads
            // this cookie container.
            client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = cookies });
            Start();
        }

        public string DataFile
        {
            get { return Path.Combine(Root, "App_Data/BlogData/BlogData.xml"); }
        }

        public string BackupFile
        {
            get { return Path.Combine(Root, "App_Data/BlogData/BlogData_backup.xml"); }
        }

        public void Start()
        {
            int port = FreePort(), fcgiPort = FreePort();
            Url = "http://127.0.0.1:" + port;
            // The HTTP port, the second port and the site root are passed to the start script. The
            // paths are quoted so a path with spaces stays one argument.
            process = Process.Start(new ProcessStartInfo("bash", string.Format("\"{0}/start\" {1} {2} \"{3}\"", Repo, port, fcgiPort, Root)) { UseShellExecute = false });
            // nginx answers 502 until fastcgi-mono-server4 listens.
            for (int i = 0; i < 120; i++)
            {
                try
                {
                    // Web.config is only a probe, and any status but 502 counts as ready. A
                    // refused connection surfaces as AggregateException from .Result and is
                    // retried, up to 120 times at 500 ms.
                    if (client.GetAsync(Url + "/Web.config").Result.StatusCode != HttpStatusCode.BadGateway)
                        return;
                }
                catch (AggregateException) { }
                Thread.Sleep(500);
            }
            throw new TimeoutException("The site did not start");
        }

        public void Stop()
        {
            // kill with no signal sends SIGTERM to the script's process, and the second wait makes
            // sure that process has exited.
            Process.Start("kill", process.Id.ToString()).WaitForExit();
            process.WaitForExit();
        }

        /// <summary>
        /// ASP.NET ends the application when Web.config changes (Application_End saves, keeping the backup) and starts it on the next request.
        /// </summary>
        public void Restart()
        {
            // The backup is deleted first, so its reappearance shows the application ended and
            // saved. The wait is capped at 60 times 500 ms, with half a second of margin
            // afterwards.
            File.Delete(BackupFile);
            File.SetLastWriteTime(Path.Combine(Root, "Web.config"), DateTime.Now);
            for (int i = 0; i < 60 && !File.Exists(BackupFile); i++)
                Thread.Sleep(500);
            Thread.Sleep(500);
        }

        public BlogData Data()
        {
            return SerializationHelper.XmlDeSerialize<BlogData>(FileHelper.GetText(DataFile));
        }

        /// <summary>
        /// Writes the data file as DalberioApp.Save does; while the site is stopped, as Application_End writes over it.
        /// </summary>
        public void Save(BlogData data)
        {
            // Uses the same serializer and file helper the tests read with, so Data reads back
            // what was written.
            FileHelper.SetText(DataFile, SerializationHelper.XmlSerialize(data));
        }

        /// <summary>
        /// Stops the site, sets each name to the value after it in the data file, and starts the site again.
        /// </summary>
        public void SetSettings(params string[] nameValues)
        {
            Stop();
            BlogData data = Data();
            // Arguments are read as name and value pairs, so an even count is expected. A name not
            // yet present is added, so new settings can be created as well as changed.
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                Setting setting = data.Settings.Find(item => item.Name == nameValues[i]);
                if (setting == null)
                    data.Settings.Add(setting = new Setting() { Name = nameValues[i] });
                setting.Value = nameValues[i + 1];
            }
            Save(data);
            Start();
        }

        public HttpResponseMessage Install(string userName, string password)
        {
            return Submit("/Install/Default.aspx", "UserName", userName, "Password", password, "Install", "Install");
        }

        public HttpResponseMessage Login(string path, string userName, string password)
        {
            return Submit(path, "UserName", userName, "Password", password, "Login", "Login");
        }

        public bool HasAuthCookie
        {
            // The cookie is looked up for the current Url, and the test expects it under the name
            // .MONOAUTH.
            get { return cookies.GetCookies(new Uri(Url))[".MONOAUTH"] != null; }
        }

        public HttpResponseMessage Get(string path)
        {
            return client.GetAsync(Url + path).Result;
        }

        public string Text(string path)
        {
            return Text(Get(path));
        }

        /// <summary>
        /// Runs a call of ZalroLor.Core inside the host through the test page Call.aspx.
        /// </summary>
        public string Call(string query)
        {
            // The call name and its arguments form one query string, so argument values must
            // already be URL-safe. The answer is trimmed so comparisons ignore surrounding
            // whitespace.
            return Text("/Call.aspx?call=" + query).Trim();
        }

        public static string Text(HttpResponseMessage response)
        {
            return response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Posts the page's form back with its hidden fields; each name given sets, or with null drops, the fields that end with it.
        /// </summary>
        public HttpResponseMessage PostBack(string path, string page, params string[] fields)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            // Every input tag is visited. Only hidden inputs are copied, with HTML-decoded values,
            // so text boxes and buttons are sent only when named.
            foreach (Match input in Regex.Matches(page, "<input[^>]*>"))
            {
                string name = Attribute(input.Value, "name");
                if (Attribute(input.Value, "type") == "hidden")
                    form[name] = WebUtility.HtmlDecode(Attribute(input.Value, "value"));
                for (int i = 0; i < fields.Length; i += 2)
                {
                    // Matched by suffix, so "UserName" finds the field whatever prefix its
                    // rendered name has, and it can match more than one field.
                    if (!name.EndsWith(fields[i]))
                        continue;
                    // A null value removes the field, as LoginTests does with the view-state
                    // field.
                    if (fields[i + 1] == null)
                        form.Remove(name);
                    else
                        form[name] = fields[i + 1];
                }
            }
            return Post(path, form);
        }

        public HttpResponseMessage Post(string path, Dictionary<string, string> form)
        {
            return client.PostAsync(Url + path, new FormUrlEncodedContent(form)).Result;
        }

        public HttpResponseMessage Submit(string path, params string[] fields)
        {
            // The page is fetched first so the post carries its current hidden fields, and then
            // the named ones are filled in.
            return PostBack(path, Text(path), fields);
        }

        public void Dispose()
        {
            // The site is stopped before its folder is deleted, since the running server uses
            // those files.
            Stop();
            client.Dispose();
            Directory.Delete(Root, true);
        }

        private static string Attribute(string tag, string name)
        {
            // Only double-quoted attributes are found, and a missing attribute gives an empty
            // string because a failed match has an empty group.
            return Regex.Match(tag, name + "=\"([^\"]*)\"").Groups[1].Value;
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick a free port, which is read back and then released for
            // the caller to use.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                if (Path.GetFileName(dir) != "obj")
                    Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        private static string FindRepo(string dir)
        {
            // Climbs one level per call. Trimming the trailing slash makes GetDirectoryName return
            // the parent: "/r/tests/bin/" becomes "/r/tests/bin", whose parent is "/r/tests".
            return File.Exists(Path.Combine(dir, "start")) ? dir : FindRepo(Path.GetDirectoryName(dir.TrimEnd('/')));
        }
    }
}
