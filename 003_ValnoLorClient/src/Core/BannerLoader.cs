/*
 * Downloads a list of banner images on a background thread and hands them to subscribers in one
 * event. LoadBannersAsync starts a named thread that runs LoadBanners, which fetches each URL in
 * turn through LoadBanner and then raises BannerLoaded with the collected list. A failed download
 * is logged and leaves null in its slot, so the list keeps one entry per URL in the same order.
 * The event is raised on the download thread, not on the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using ValnoLor.Logging;

namespace ValnoLor.Client.Core
{
    class BannerLoader
    {
        internal void LoadBannersAsync(List<string> urls)
        {
            // The lambda captures the caller's list, and the new thread reads it after this method
            // has returned.
            ThreadStart method = new ThreadStart(() => LoadBanners(urls));
            Thread loadThread = new Thread(method) { Name = "LoadBanners" };
            loadThread.Start();
        }

        private void LoadBanners(List<string> urls)
        {
            List<Image> banners = new List<Image>(urls.Count);
            // Select calls LoadBanner once per URL, one after another, and keeps nulls from failed
            // downloads, so Banners[i] belongs to urls[i].
            banners.AddRange(urls.Select(LoadBanner));
            OnBannerLoaded(new BannersLoadedEventArgs(banners));
        }

        private Image LoadBanner(string url)
        {
            Image img = null;
            try
            {
                WebRequest request = WebRequest.Create(url);
                // WebRequest.Timeout is in milliseconds, so 20000 is 20 seconds.
                request.Timeout = 20000; //20 seconds
                using (WebResponse response = request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        // With no response stream, img stays null and that URL's slot in the list
                        // is null.
                        if (stream != null)
                        {
                            // The image needs its source stream for its whole lifetime, so it reads
                            // from an in-memory copy that stays open with it.
                            MemoryStream buffer = new MemoryStream();
                            stream.CopyTo(buffer);
                            buffer.Position = 0;
                            img = Image.FromStream(buffer);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged with its full text, including unreadable image data from
                // Image.FromStream, and the method then returns null instead of throwing.
                LogEngine.Log(string.Format("Failed to download banner image from {0}. {1}", url, ex), LogLevel.ERROR);
            }
            return img;
        }

        private void OnBannerLoaded(BannersLoadedEventArgs ea)
        {
            // Without subscribers the loaded list is dropped. Handlers run on the LoadBanners
            // thread, so UI code must marshal back to its own thread.
            if (BannerLoaded != null)
            {
                BannerLoaded(this, ea);
            }
        }

        public event EventHandler<BannersLoadedEventArgs> BannerLoaded;

        #region Nested type: BannersLoadedEventArgs

        internal class BannersLoadedEventArgs : EventArgs
        {
            public List<Image> Banners { get; private set; }

            public BannersLoadedEventArgs(List<Image> banners)
            {
                Banners = banners;
            }
        }
        #endregion
    }
}
