/*
 * Fetches a results page from YouTube's mobile site on a background thread, scrapes each video
 * tile out of the HTML with HtmlAgilityPack, and hands the list to subscribers through the
 * OnSearchFinished event. StartSearch queries the keyword field and Starttopmusic a fixed "Music"
 * query, and both read currentpage, so callers set these fields before starting. The event fires
 * on the worker thread, carrying a list on success or null when fetching or parsing the page as a
 * whole throws. Tiles that fail to parse are dropped without notice.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using YoutubeExtractor;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using HtmlAgilityPack;


namespace MetroApp.Library
{
    /// <summary>
    /// Handlers run on the worker thread started by StartSearch or Starttopmusic, so UI code must
    /// marshal back to its own thread itself.
    /// </summary>
    public delegate void SearchFinishedEvent(object sender, SearchFinished e);

    /// <summary>
    /// Carries one search's results: youtubeVideos is null when the whole page failed, and may be
    /// empty when no tile parsed.
    /// </summary>
    public class SearchFinished : EventArgs
    {
        private List<YoutubeVideoInfo> _youtubeVideos;
        public List<YoutubeVideoInfo> youtubeVideos
        {
            get
            {
                return _youtubeVideos;
            }
            set
            {
                _youtubeVideos = value;
            }
        }
    }

    /// <summary>
    /// One scraped result; every field is page text kept as a string, so views and duration are not
    /// numbers.
    /// </summary>
    public class YoutubeVideoInfo
    {
        private string _videoID;
        public string VideoID
        {
            get
            {
                return _videoID;
            }
            set
            {
                _videoID = value;
            }
        }

        private string _videoImage;
        public string VideoImage
        {
            get
            {
                return _videoImage;
            }
            set
            {
                _videoImage = value;
            }
        }

        private string _videoTitile;
        public string VideoTitile
        {
            get
            {
                return _videoTitile;
            }
            set
            {
                _videoTitile = value;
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

        private string _videoDiscription;
        public string VideoDiscription
        {
            get
            {
                return _videoDiscription;
            }
            set
            {
                _videoDiscription = value;
            }
        }

        private string _videoViews;
        public string VideoViews
        {
            get
            {
                return _videoViews;
            }
            set
            {
                _videoViews = value;
            }
        }

        private string _videoDuration;
        public string VideoDuration
        {
            get
            {
                return _videoDuration;
            }
            set
            {
                _videoDuration = value;
            }
        }
    }

    public class YoutubeSearcher
    {

        /// <summary>
        /// Escaped with Uri.EscapeDataString when put into the URL, so spaces and symbols don't
        /// break the query string.
        /// </summary>
        public string keyword = "";
        /// <summary>
        /// Sent as the page parameter; the worker thread reads it when it builds its URL, not when
        /// the thread is started.
        /// </summary>
        public int currentpage = 1;
        public event SearchFinishedEvent OnSearchFinished;

/// <summary>
/// The null check skips raising when nobody has subscribed; handlers are called synchronously on
/// the calling worker thread.
/// </summary>
void raiseOnSearchFinished(List<YoutubeVideoInfo> youtubesearchresults)
        {
            if (OnSearchFinished != null)
            {
                OnSearchFinished(this, new SearchFinished(){ youtubeVideos=youtubesearchresults});
            }
        }



        /// <summary>
        /// Each call starts a new thread, so overlapping searches can finish in any order and a
        /// listener may get an older page after a newer one.
        /// </summary>
        public void StartSearch()
        {
            Thread thdAddDocument = new Thread(new ThreadStart(this.SearchYoutubeInitial2));
            thdAddDocument.Start();
        }


        /// <summary>
        /// Same flow as StartSearch, but the keyword field is ignored.
        /// </summary>
        public void Starttopmusic()
        {
            Thread thdAddDocument = new Thread(new ThreadStart(this.SearchYoutubeInitial));
            thdAddDocument.Start();
        }


        private void SearchYoutubeInitial2()
        {

            try
            {
                string songInfo = HttpHelper.GetSearchResults("http://m.youtube.com/results?client=mv-google&hl=en&gl=US&search_type=search_all&search_sort=relevance&uploaded=&q=" + Uri.EscapeDataString(this.keyword) + "&page=" + this.currentpage);
                // Each run fills a list of its own, so a list already handed to listeners is not
                // altered by another search.
                List<YoutubeVideoInfo> youtubeSearchResults = new List<YoutubeVideoInfo>();
                HtmlAgilityPack.HtmlDocument urlDoc = new HtmlAgilityPack.HtmlDocument();
                urlDoc.LoadHtml(songInfo);

                // Selects each video tile's div; if nothing matches, SelectNodes returns null and
                // the foreach throws, which the outer catch reports as a null result.
                HtmlNodeCollection divVids = urlDoc.DocumentNode.SelectNodes("//div[@id=\"results\"]/ol/li/ol[@class=\"item-section\"]/li/div");
                foreach (HtmlNode vid in divVids)
                {
                    // A failure within one tile drops only that tile; the loop goes on with the
                    // next.
                    try
                    {
                        // Anchors are read by position: [0] duration, [1] title, [2] author; a
                        // tile with fewer anchors throws and is skipped.
                        string videoTitile = vid.SelectNodes(".//a")[1].InnerText;
                        // A tile without this attribute throws a NullReferenceException here and
                        // is skipped.
                        string videoHref = vid.Attributes["data-context-item-id"].Value;
                        string videoduration = "N/A";
                        try
                        {
                            // Keeps "N/A" if reading the first anchor throws.
                            videoduration = vid.SelectNodes(".//a")[0].InnerText;
                        } catch (Exception ex2) { }
                        string videoAuthor = vid.SelectNodes(".//a")[2].InnerText;
                        // Turns the meta list into star-separated text and takes the second item:
                        // "<li>2 years ago</li><li>1,234 views</li>" becomes "2 years ago*1,234
                        // views*", split to ["2 years ago", "1,234 views", ""], giving "1,234
                        // views". With one item the result is "", and a missing list throws and
                        // skips the tile.
                        string viewssplit = vid.SelectSingleNode(".//ul[@class=\"yt-lockup-meta-info\"]").InnerHtml.Replace("<li>", "").Replace("</li>", "*").Split('*')[1];
                        string discription = " ";
                        try
                        {
                            // A missing description node throws here, leaving the single-space
                            // default.
                            discription = vid.SelectSingleNode(".//div[@class=\"yt-lockup-description yt-ui-ellipsis yt-ui-ellipsis-2\"]").InnerText;
                        }
                        catch (Exception ex)
                        { 
                        
                        }
                         
                        // The thumbnail URL is built from the ID, not scraped from the page.
                        string image = "http://img.youtube.com/vi/" + videoHref + "/default.jpg";
                        YoutubeVideoInfo vv = new YoutubeVideoInfo();
                        vv.VideoID = videoHref;
                        vv.VideoImage = image;
                        vv.VideoTitile = videoTitile;
                        vv.VideoAuthor = videoAuthor;
                        vv.VideoDiscription = discription;
                        vv.VideoViews = viewssplit;
                        vv.VideoDuration = videoduration;
                        youtubeSearchResults.Add(vv);
                       

                    }
                    catch (Exception hukukh)
                    {

                    }



                }

                // The list may be empty if every tile was skipped.
                raiseOnSearchFinished(youtubeSearchResults);
            }
            catch (Exception ex)
            {
                // Null tells listeners the request or page failed as a whole, including a page
                // with no matching tiles.
                raiseOnSearchFinished(null);
            }

        }

        /// <summary>
        /// Repeats the parsing of SearchYoutubeInitial2 with the query fixed to Music, so scraping
        /// changes must be made in both methods.
        /// </summary>
        private void SearchYoutubeInitial()
        {

            try
            {
                string songInfo = HttpHelper.GetSearchResults("http://m.youtube.com/results?client=mv-google&hl=en&gl=US&search_type=search_all&search_sort=relevance&uploaded=&q=Music&page=" + this.currentpage);
                List<YoutubeVideoInfo> youtubeSearchResults = new List<YoutubeVideoInfo>();
                HtmlAgilityPack.HtmlDocument urlDoc = new HtmlAgilityPack.HtmlDocument();
                urlDoc.LoadHtml(songInfo);

                // Null when nothing matches, which makes the foreach throw and leads to a null
                // result.
                HtmlNodeCollection divVids = urlDoc.DocumentNode.SelectNodes("//div[@id=\"results\"]/ol/li/ol[@class=\"item-section\"]/li/div");
                foreach (HtmlNode vid in divVids)
                {
                    try
                    {
                        // Same positional anchor reading as the keyword search; short tiles are
                        // skipped.
                        string videoTitile = vid.SelectNodes(".//a")[1].InnerText;
                        string videoHref = vid.Attributes["data-context-item-id"].Value;
                        string videoduration = "N/A";
                        try
                        {
                            videoduration = vid.SelectNodes(".//a")[0].InnerText;
                        } catch (Exception ex2) { }
                        string videoAuthor = vid.SelectNodes(".//a")[2].InnerText;
                        // Takes the second star-separated item of the meta list, as traced in
                        // SearchYoutubeInitial2.
                        string viewssplit = vid.SelectSingleNode(".//ul[@class=\"yt-lockup-meta-info\"]").InnerHtml.Replace("<li>", "").Replace("</li>", "*").Split('*')[1];
                        string discription = " ";
                        try
                        {
                            // Keeps the single-space default when the description node is missing.
                            discription = vid.SelectSingleNode(".//div[@class=\"yt-lockup-description yt-ui-ellipsis yt-ui-ellipsis-2\"]").InnerText;
                        }
                        catch (Exception ex)
                        {

                        }
                        
                        string image = "http://img.youtube.com/vi/" + videoHref + "/default.jpg";
                        YoutubeVideoInfo vv = new YoutubeVideoInfo();
                        vv.VideoID = videoHref;
                        vv.VideoImage = image;
                        vv.VideoTitile = videoTitile;
                        vv.VideoAuthor = videoAuthor;
                        vv.VideoDiscription = discription;
                        vv.VideoViews = viewssplit;
                        vv.VideoDuration = videoduration;
                        youtubeSearchResults.Add(vv);


                    }
                    catch (Exception hukukh)
                    {

                    }



                }

                raiseOnSearchFinished(youtubeSearchResults);
            }
            catch (Exception ex)
            {
                // Null signals a failed fetch or an unparseable page to listeners.
                raiseOnSearchFinished(null);
            }

        }








    }
}
