/*
 * Turns a list of video page URLs into download entries on a background thread and reports
 * progress through two events. StartParse runs StartParseThread, which passes each URL through
 * parsePage, getlinks and GetDownloadUrlForBlocked. The resolver writes title, download URL, embed
 * code, clip id, size and author into instance fields, and parsePage then copies those fields into
 * a YoutubeDownloadFile. Resolving and copying must therefore run one after the other on the same
 * thread. The request helpers at the end keep one CookieContainer for each managed thread.
 */
using HtmlAgilityPack;
using YoutubeExtractor;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using System.Threading;
using System.Web;
using FreeYouTubeToMp3Downloader;


namespace MetroApp
{
    /// <summary>
    /// Event data naming the input URL that has just been handled, whether it succeeded or failed.
    /// </summary>
    public class LinkParsed : EventArgs
    {
        private string _link;
        public string link
        {
            get
            {
                return _link;
            }
            set
            {
                _link = value;
            }
        }
    }

    /// <summary>
    /// Event data for the end of a run; links is null when the run was stopped through AbortThread.
    /// </summary>
    public class AllLinkParsed : EventArgs
    {
        private List<YoutubeDownloadFile> _link;
        public List<YoutubeDownloadFile> links
        {
            get
            {
                return _link;
            }
            set
            {
                _link = value;
            }
        }
    }

    public delegate void LinkParsedEvent(object sender, LinkParsed e);

    public delegate void AllLinkParsedEvent(object sender, AllLinkParsed e);

    /// <summary>
    /// One resolved video, filled by parsePage from the LinkParser fields written during the last
    /// resolve.
    /// </summary>
    public class YoutubeDownloadFile
    {
        private string _title;
        public string title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
            }
        }

        /// <summary>
        /// Holds whatever text Helper.GetWebFileSize returned, kept as a string rather than a
        /// number.
        /// </summary>
        private string _size;
        public string Size
        {
            get
            {
                return _size;
            }
            set
            {
                _size = value;
            }
        }

        private string _url;
        public string url
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
            }
        }

        private string _id;
        public string ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        private string _iframeCode;
        public string IframeCode
        {
            get
            {
                return _iframeCode;
            }
            set
            {
                _iframeCode = value;
            }
        }

        private string _videoAuthor;
        public string VideoAuthor
        {
            get
            {
                return _videoAuthor;
            }
            set
            {
                _videoAuthor = value;
            }
        }
    }

    /// <summary>
    /// Set LinksToParse and subscribe to the events before calling StartParse; both events are
    /// raised on the worker thread.
    /// </summary>
    public class LinkParser
    {
        public event LinkParsedEvent OnLinkParsed;
        /// <summary>
        /// Copying into a local is skipped, so a handler removed by another thread between the
        /// check and the call can still be invoked.
        /// </summary>
        private void raiseOnLinkParsed(string link)
        {
            if (OnLinkParsed != null)
            {
                LinkParsed args = new LinkParsed();
                args.link = link;

                OnLinkParsed(this, args);
            }
        }

        public event AllLinkParsedEvent OnAllLinkParsed;
        private void raiseOnAllLinkParsed(List<YoutubeDownloadFile> links)
        {
            if (OnAllLinkParsed != null)
            {
                AllLinkParsed args = new AllLinkParsed();
                args.links = links;
                OnAllLinkParsed(this, args);
            }
        }

        /// <summary>
        /// Read by the worker thread while it loops, so replacing or changing it during a run
        /// affects that run.
        /// </summary>
        public List<string> LinksToParse;

        /// <summary>
        /// Starts as a player template but is overwritten with a YouTube embed URL on every
        /// successful resolve.
        /// </summary>
        public string embedcode = "https://player.vimeo.com/video/-clipid-";
        /// <summary>
        /// Stays empty until a resolve succeeds; parsePage treats an empty value as failure.
        /// </summary>
        public string Size = "";
        public string clipId = null;
        public string videoAuthor = "";
        public string title;
        public string downloadurl;
        Thread startParseThread;


        /// <summary>
        /// Keyed by ManagedThreadId and only read or written through GetCookieContainerPerThread.
        /// </summary>
        Dictionary<int, System.Net.CookieContainer> m_cookieContainer = new Dictionary<int, System.Net.CookieContainer>();


        /// <summary>
        /// Startet das Parsen in einem Extra Thread
        /// </summary>
        public void StartParse()
        {
            startParseThread = new Thread(StartParseThread);
            startParseThread.Start();
        }

        /// <summary>
        /// Each URL is handled in turn, and an exception from one URL does not stop the rest of the
        /// loop.
        /// </summary>
        public void StartParseThread()
        {
            List<YoutubeDownloadFile> links = new List<YoutubeDownloadFile>();

            foreach (var linkParse in LinksToParse)
            {
                try
                {
                    List<YoutubeDownloadFile> parsedLinks = parsePage(linkParse.Replace("https:", "http:"));

                    if (parsedLinks != null)
                    {
                        links.AddRange(parsedLinks);
                    }
                    // Raised after every URL, on both success and failure, so a listener can count
                    // progress against LinksToParse.Count.
                    raiseOnLinkParsed(linkParse);
                }
                catch (Exception ex)
                {
                    raiseOnLinkParsed(linkParse);
                }
            }
            // The list can be empty but is never null here; with three inputs and one success it
            // holds one entry.
            raiseOnAllLinkParsed(links);
        }
        /// <summary>
        /// Thread.Abort stops the worker wherever it is, and the null list signals the stop to
        /// OnAllLinkParsed listeners.
        /// </summary>
        public void AbortThread()
        {
            startParseThread.Abort();
            raiseOnAllLinkParsed(null);
        }

        /// <summary>
        /// Returns a one-element list, or null when no URL was resolved or no size is known.
        /// </summary>
        private List<YoutubeDownloadFile> parsePage(string url)
        {
            List<YoutubeDownloadFile> links = new List<YoutubeDownloadFile>();

            string downloadURL = getlinks(url);

            if (downloadURL == null || downloadURL == "")
            {
                return null;
            }

            // Size is only reset by a later successful resolve, so a value from an earlier URL
            // still counts here.
            if (Size == "")
            {
                return null;
            }
            YoutubeDownloadFile singleLink = new YoutubeDownloadFile();

            // The title is HTML-decoded before storing, so "&amp;" becomes "&".
            singleLink.title = HttpUtility.HtmlDecode(title);
            singleLink.Size = Size;
            singleLink.url = downloadurl;
            singleLink.ID = clipId;
            singleLink.IframeCode = embedcode;
            singleLink.VideoAuthor = videoAuthor;
            links.Add(singleLink);

            return links;
        }

        /// <summary>
        /// Tries the resolver at most twice: one retry when the first attempt returns an empty
        /// string.
        /// </summary>
        public string getlinks(string url)
        {
            string GetLinks = GetDownloadUrlForBlocked(url);
            if (GetLinks == "")
            {
                GetLinks = GetDownloadUrlForBlocked(url);
            }
            return GetLinks;
        }
        /// <summary>
        /// Returns the chosen download URL, or "" on any exception, and writes the result fields as
        /// side effects.
        /// </summary>
        private string GetDownloadUrlForBlocked(string url)
        {
            string _link = "";

            try
            {
                var resultVideoInfos = YoutubeExtractor.DownloadUrlResolver.GetDownloadUrlsIFBlocked(url);

                // Preference order is MP4 at 360, then any MP4, then Flash; the first match in the
                // resolver's order wins each step.
                VideoInfo video = resultVideoInfos.FirstOrDefault(info => info.VideoType == YoutubeExtractor.VideoType.Mp4 && info.Resolution == 360);
                if (video == null)
                {
                    video = resultVideoInfos.FirstOrDefault(info => info.VideoType == YoutubeExtractor.VideoType.Mp4);

                }
                // When none of the three steps match, video stays null and the next line throws,
                // which the catch turns into "".
                if (video == null)
                {
                    video = resultVideoInfos.FirstOrDefault(info => info.VideoType == YoutubeExtractor.VideoType.Flash);
                }

                title = video.Title;
                downloadurl = video.DownloadUrl;

                // The video id is taken from the page URL rather than the resolver result, for
                // both the embed code and clipId.
                embedcode = "http://www.youtube.com/embed/" + Helper.GetVideoIDFromUrl(url) + "?autoplay=1";
                clipId = Helper.GetVideoIDFromUrl(url);
                Size = Helper.GetWebFileSize(downloadurl);
                String thumbnailurl = "http://i1.ytimg.com/vi/" + clipId + "/default.jpg";
                // The thumbnail is saved as "<clipId>.jpg" in the configured output folder, and a
                // failure here also ends in "".
                YoutubeExtractor.HttpHelper.DownloadFile(thumbnailurl, SettingHandler.Settings.OutputFolder + "\\" + clipId + ".jpg");
                _link = downloadurl;
                videoAuthor = video.Author;
            }
            catch (Exception ex)
            {
                // Fields assigned before the failure keep their new values, while later ones keep
                // values from the previous URL.
                _link = "";
            }

            return _link;
        }

        /// <summary>
        /// Follows the same steps through GetDownloadUrls, with no Flash fallback, and is not
        /// called by the code in this class.
        /// </summary>
        private string GetDownloadUrlsnormal(string url)
        {
            string _link = "";
            try
            {

                var resultVideoInfos = YoutubeExtractor.DownloadUrlResolver.GetDownloadUrls(url);
                VideoInfo video = resultVideoInfos.FirstOrDefault(info => info.VideoType == YoutubeExtractor.VideoType.Mp4 && info.Resolution == 360);
                if (video == null)
                {
                    video = resultVideoInfos.FirstOrDefault(info => info.VideoType == YoutubeExtractor.VideoType.Mp4);

                }
                title = video.Title;
                downloadurl = video.DownloadUrl;

                embedcode = "http://www.youtube.com/embed/" + Helper.GetVideoIDFromUrl(url) + "?autoplay=1";
                clipId = Helper.GetVideoIDFromUrl(url);
                Size = Helper.GetWebFileSize(downloadurl);
                String thumbnailurl = "http://i1.ytimg.com/vi/" + clipId + "/default.jpg";
                YoutubeExtractor.HttpHelper.DownloadFile(thumbnailurl, SettingHandler.Settings.OutputFolder + "\\" + clipId + ".jpg");
                _link = downloadurl;
                videoAuthor = video.Author;
            }
            catch (Exception ex)
            {
                _link = "";
            }
            return _link;
        }

        private List<YoutubeDownloadFile> soundcloudMp3s;
        #region web request funktion
        /// <summary>
        /// Creates a container the first time a thread asks and returns the same one on every later
        /// call from that thread.
        /// </summary>
        private CookieContainer GetCookieContainerPerThread()
        {
            int ThreadID = Thread.CurrentThread.ManagedThreadId;
            // The lock covers only the check and the add, guarding the dictionary against two
            // threads inserting at once.
            lock (typeof(LinkParser))
            {
                if (!m_cookieContainer.ContainsKey(ThreadID))
                {
                    CookieContainer t_cookieContainer = new CookieContainer();
                    m_cookieContainer.Add(ThreadID, t_cookieContainer);
                }
            }
            return m_cookieContainer[ThreadID];
        }

        /// <summary>
        /// Every request made this way shares cookies with the calling thread's earlier requests.
        /// </summary>
        public HttpWebRequest CreateRequest(string url)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);

            req.CookieContainer = GetCookieContainerPerThread();
            return req;
        }

        /// <summary>
        /// Copies the response cookies into the calling thread's container so later CreateRequest
        /// calls on that thread send them.
        /// </summary>
        public HttpWebResponse GetResponse(HttpWebRequest req)
        {
            HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
            CookieContainer t_cookieContainer = GetCookieContainerPerThread();
            t_cookieContainer.Add(resp.Cookies);
            return resp;
        }
        #endregion
    }
}
