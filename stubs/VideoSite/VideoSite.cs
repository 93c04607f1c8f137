// Stand-in: the video site (YouTube) can't be had here. This small HTTP server on this machine
// serves clips from a folder, one subfolder a clip id: title.txt (the first line the title, the
// rest the description) and video files named by quality (360p.flv, 720p.mp4, ...).
// /watch?v=ID answers a page with the clip's player data; /videos/ID/FILE answers the stream, at
// about 1 MB a second, as a site far away would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace VideoSite
{
    public class VideoSite
    {
        private static readonly Dictionary<string, string> ContentTypes = new Dictionary<string, string>
        {
            { ".flv", "video/x-flv" },
            { ".mp4", "video/mp4" },
            { ".3gp", "video/3gpp" },
            { ".webm", "video/webm" }
        };

        private HttpListener listener = new HttpListener();
        private string folder;

        /// <summary>
        /// Serves the folder at the address, e.g. http://127.0.0.1:8642/.
        /// </summary>
        public VideoSite(string folder, string address)
        {
            this.folder = folder;
            listener.Prefixes.Add(address.TrimEnd('/') + "/");
        }

        public static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: VideoSite.exe FOLDER [ADDRESS]");
                return;
            }
            VideoSite site = new VideoSite(args[0], args.Length > 1 ? args[1] : "http://127.0.0.1:8642/");
            site.Start();
            Console.WriteLine("Serving " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(delegate { Answer(context); });
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string[] parts = context.Request.Url.AbsolutePath.Trim('/').Split('/');
                string id = parts[0] == "watch" ? context.Request.QueryString["v"] : parts.Length == 3 && parts[0] == "videos" ? parts[1] : null;
                string clipFolder = id == null || id.IndexOfAny(new[] { '.', '/', '\\' }) >= 0 ? null : Path.Combine(folder, id);
                if (clipFolder != null && parts[0] == "watch" && File.Exists(Path.Combine(clipFolder, "title.txt")))
                {
                    string address = context.Request.Url.GetLeftPart(UriPartial.Authority) + "/videos/" + id + "/";
                    Send(response, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(MakePage(clipFolder, id, address)), true);
                }
                else if (clipFolder != null && parts[0] == "videos" && parts[2].IndexOf("..") < 0 && File.Exists(Path.Combine(clipFolder, parts[2])))
                {
                    string contentType;
                    if (!ContentTypes.TryGetValue(Path.GetExtension(parts[2]), out contentType))
                        contentType = "application/octet-stream";
                    Send(response, contentType, File.ReadAllBytes(Path.Combine(clipFolder, parts[2])), context.Request.HttpMethod != "HEAD");
                }
                else
                {
                    response.StatusCode = 404;
                }
                response.Close();
            }
            catch (IOException)
            {
                // The client went away: only this request ends.
                response.Abort();
            }
        }

        private static void Send(HttpListenerResponse response, string contentType, byte[] body, bool withBody)
        {
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            for (int offset = 0; withBody && offset < body.Length; offset += 65536)
            {
                response.OutputStream.Write(body, offset, Math.Min(65536, body.Length - offset));
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// A watch page whose player data names the title, the description and one stream a file.
        /// </summary>
        private static string MakePage(string clipFolder, string id, string address)
        {
            string[] title = File.ReadAllLines(Path.Combine(clipFolder, "title.txt"));
            var formats = Directory.GetFiles(clipFolder).Where(file => ContentTypes.ContainsKey(Path.GetExtension(file))).Select(file => new Dictionary<string, object>
            {
                { "url", address + Path.GetFileName(file) },
                { "qualityLabel", Path.GetFileNameWithoutExtension(file) },
                { "mimeType", ContentTypes[Path.GetExtension(file)] }
            }).ToArray();
            var playerData = new Dictionary<string, object>
            {
                { "videoDetails", new Dictionary<string, object> { { "videoId", id }, { "title", title[0] }, { "shortDescription", string.Join("\n", title.Skip(1)) } } },
                { "streamingData", new Dictionary<string, object> { { "formats", formats } } }
            };
            return "<html><head><title>" + WebUtility.HtmlEncode(title[0]) + "</title></head><body><script>var ytInitialPlayerResponse = "
                + new JavaScriptSerializer().Serialize(playerData) + ";</script></body></html>";
        }
    }
}
