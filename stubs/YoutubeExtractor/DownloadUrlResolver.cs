// Stand-in for YoutubeExtractor's DownloadUrlResolver (YoutubeExtractor is not served by NuGet): asks
// get_video_info for the watch URL's video and turns each stream of the answer into a VideoInfo.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;

namespace YoutubeExtractor
{
    public static class DownloadUrlResolver
    {
        private static readonly Dictionary<int, int> ResolutionByItag = new Dictionary<int, int>
        {
            { 5, 240 }, { 18, 360 }, { 22, 720 }, { 34, 360 }, { 35, 480 }, { 37, 1080 }
        };

        public static IEnumerable<VideoInfo> GetDownloadUrlsIFBlocked(string videoUrl)
        {
            return GetDownloadUrls(videoUrl);
        }

        public static IEnumerable<VideoInfo> GetDownloadUrls(string videoUrl)
        {
            string id = HttpUtility.ParseQueryString(new Uri(videoUrl).Query)["v"];
            NameValueCollection answer = HttpUtility.ParseQueryString(
                HttpHelper.GetSearchResults("http://www.youtube.com/get_video_info?video_id=" + Uri.EscapeDataString(id ?? "")));
            if (answer["status"] == "fail")
            {
                // A failed answer throws InvalidOperationException in this stub, where
                // YoutubeExtractor throws its own VideoNotAvailableException for a video it cannot
                // get.
                throw new InvalidOperationException("Video " + id + " is not available: " + answer["reason"]);
            }

            List<VideoInfo> videos = new List<VideoInfo>();
            foreach (string entry in (answer["url_encoded_fmt_stream_map"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                NameValueCollection stream = HttpUtility.ParseQueryString(entry);
                int itag;
                int resolution;
                int.TryParse(stream["itag"], out itag);
                ResolutionByItag.TryGetValue(itag, out resolution);
                videos.Add(new VideoInfo
                {
                    Title = answer["title"],
                    Author = answer["author"],
                    DownloadUrl = stream["url"],
                    VideoType = TypeOf(stream["type"] ?? ""),
                    Resolution = resolution
                });
            }
            return videos;
        }

        private static VideoType TypeOf(string mimeType)
        {
            if (mimeType.StartsWith("video/mp4"))
            {
                return VideoType.Mp4;
            }
            if (mimeType.StartsWith("video/x-flv"))
            {
                return VideoType.Flash;
            }
            return VideoType.Unknown;
        }
    }
}
