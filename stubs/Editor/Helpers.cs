// Stand-in for the editor program: the helpers the plug-in calls for delays, downloads, tips and cursors.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace DalviTra
{
    public static class TimerHelper
    {
        static readonly Dictionary<string, DispatcherTimer> keyedDelays = new Dictionary<string, DispatcherTimer>();

        /// <summary>
        /// Runs action once on the UI thread after ms. A keyed delay replaces the pending one of
        /// the same key; delays without a key are independent.
        /// </summary>
        public static void Deley(int ms, Action action, string key = null)
        {
            if (key != null)
            {
                CancelDelay(key);
            }
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(ms) };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                if (key != null)
                {
                    keyedDelays.Remove(key);
                }
                action();
            };
            if (key != null)
            {
                keyedDelays[key] = timer;
            }
            timer.Start();
        }

        public static void CancelDelay(string key)
        {
            DispatcherTimer timer;
            if (keyedDelays.TryGetValue(key, out timer))
            {
                timer.Stop();
                keyedDelays.Remove(key);
            }
        }
    }

    public static class HttpDownloadHelper
    {
        const string CdnPrefix = "https://cdn.example";
        /// <summary>
        /// The folder of the open presentation, which holds its files.
        /// </summary>
        static readonly string PresentationFolder = Path.Combine(Path.GetTempPath(), "DalviTra.Presentation");

        /// <summary>
        /// Downloads url into the presentation's folder, then calls finish with the file's full
        /// path and whether the download succeeded. The setting DALVITRA_CDN, when set, replaces
        /// the https://cdn.example prefix of url.
        /// </summary>
        public static void DownloadFileToPresentation(string url, Action<string, bool> finish, object userToken)
        {
            var cdn = Environment.GetEnvironmentVariable("DALVITRA_CDN");
            if (!string.IsNullOrEmpty(cdn) && url.StartsWith(CdnPrefix))
            {
                url = cdn + url.Substring(CdnPrefix.Length);
            }
            Directory.CreateDirectory(PresentationFolder);
            // A new name for each download: a file that a view shows stays locked.
            var localFile = Path.Combine(PresentationFolder, Guid.NewGuid().ToString("N"));
            var client = new WebClient();
            // WebClient raises this on the thread that started the download, the UI thread.
            client.DownloadFileCompleted += (sender, e) =>
            {
                client.Dispose();
                finish(localFile, e.Error == null && !e.Cancelled);
            };
            client.DownloadFileAsync(new Uri(url), localFile, userToken);
        }
    }

    public static class TipManager
    {
        /// <summary>
        /// Raised with each tip, for the editor window's status line.
        /// </summary>
        public static event Action<string> TipShown;

        public static void Tips(string tip)
        {
            TipShown?.Invoke(tip);
        }
    }

    public static class BitmapCursor
    {
        /// <summary>
        /// Makes a cursor of a PNG resource, with its hotspot at the centre. WPF reads cursors in
        /// the .cur format, so the PNG is wrapped in a one-image .cur header.
        /// </summary>
        public static Cursor CreateBmpCursor(string packUri)
        {
            byte[] png;
            using (var resource = Application.GetResourceStream(new Uri(packUri)).Stream)
            using (var buffer = new MemoryStream())
            {
                resource.CopyTo(buffer);
                png = buffer.ToArray();
            }
            // The PNG's IHDR chunk holds its width and height, big-endian, from byte 16.
            int width = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
            int height = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
            var cur = new MemoryStream();
            var writer = new BinaryWriter(cur);
            // The header: reserved, type 2 (cursor), one image; then the image's entry: width,
            // height, no palette, hotspot, size, and the offset of the PNG that follows.
            writer.Write((short)0);
            writer.Write((short)2);
            writer.Write((short)1);
            writer.Write((byte)width);
            writer.Write((byte)height);
            writer.Write((short)0);
            writer.Write((short)(width / 2));
            writer.Write((short)(height / 2));
            writer.Write(png.Length);
            writer.Write(22);
            writer.Write(png);
            cur.Position = 0;
            return new Cursor(cur);
        }
    }
}
