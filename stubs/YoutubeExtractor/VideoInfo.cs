// Stand-in for YoutubeExtractor's VideoInfo and VideoType (YoutubeExtractor is not served by NuGet).
namespace YoutubeExtractor
{
    public enum VideoType
    {
        Mp4,
        Flash,
        Unknown
    }

    public class VideoInfo
    {
        public string Title { get; set; }

        public string Author { get; set; }

        public string DownloadUrl { get; set; }

        public VideoType VideoType { get; set; }

        public int Resolution { get; set; }
    }
}
