// Stand-in for YoutubeExtractor's HttpHelper (YoutubeExtractor is not served by NuGet): plain HTTP GETs
// through WebRequest's default proxy.
using System.IO;
using System.Net;

namespace YoutubeExtractor
{
    public static class HttpHelper
    {
        public static string GetSearchResults(string url)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = System.Text.Encoding.UTF8;
                return client.DownloadString(url);
            }
        }

        public static void DownloadFile(string url, string path)
        {
            using (WebClient client = new WebClient())
            {
                client.DownloadFile(url, path);
            }
        }
    }
}
