using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using FreeYouTubeToMp3Downloader;
using MetroApp.Library;
using Xunit;

namespace MetroApp.Tests
{
    [Collection("Program")]
    public class YoutubeTests
    {
        private readonly ProgramFixture fixture;

        public YoutubeTests(ProgramFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Page 1 gives the first three matches. With topMusic set, Starttopmusic runs instead,
        /// which a test below expects to ignore the keyword.
        /// </summary>
        private static List<YoutubeVideoInfo> Search(string keyword, int page, bool topMusic = false)
        {
            YoutubeSearcher searcher = new YoutubeSearcher();
            searcher.keyword = keyword;
            searcher.currentpage = page;
            return Wait.For<List<YoutubeVideoInfo>>(report =>
            {
                searcher.OnSearchFinished += (sender, e) => report(e.youtubeVideos);
                if (topMusic)
                {
                    searcher.Starttopmusic();
                }
                else
                {
                    searcher.StartSearch();
                }
            });
        }

        [Fact]
        public void SearchGivesThreeMatchesAPageAndNullForNoMatch()
        {
            List<YoutubeVideoInfo> page1 = Search("music", 1);
            Assert.Equal(new[] { "vid00000001", "vid00000002", "vid00000003" }, page1.Select(video => video.VideoID));
            YoutubeVideoInfo first = page1[0];
            Assert.Equal("Calm Piano Music", first.VideoTitile);
            Assert.Equal("Piano Hall", first.VideoAuthor);
            Assert.Equal("0:03", first.VideoDuration);
            Assert.Equal("1,204 views", first.VideoViews);
            Assert.Equal("Soft piano for the evening.", first.VideoDiscription);
            Assert.Equal("http://img.youtube.com/vi/vid00000001/default.jpg", first.VideoImage);

            // Page 2 holds the single remaining match, and a search with no matches is expected to
            // report null rather than an empty list.
            Assert.Equal(new[] { "vid00000004" }, Search("music", 2).Select(video => video.VideoID));
            Assert.Null(Search("nothing", 1));
        }

        [Fact]
        public void SearchesAtOnceEachReportAWholePageOfTheirOwn()
        {
            // One searcher runs four searches at once. Every report must be the whole first page,
            // unmixed, so the searches must not share or clear one another's results.
            YoutubeSearcher searcher = new YoutubeSearcher();
            searcher.keyword = "music";
            List<string> reported = new List<string>();
            using (CountdownEvent finished = new CountdownEvent(4))
            {
                searcher.OnSearchFinished += (sender, e) =>
                {
                    // As the window does, which fetches the thumbnails before it reads the list
                    Thread.Sleep(300);
                    // Handlers may run on different threads, so the list is locked.
                    lock (reported)
                    {
                        // A null list is recorded as "null", so a search that lost its results
                        // fails the final check.
                        reported.Add(e.youtubeVideos == null ? "null" : string.Join(",", e.youtubeVideos.Select(video => video.VideoID)));
                    }
                    finished.Signal();
                };
                for (int i = 0; i < 4; i++)
                {
                    searcher.StartSearch();
                }
                Assert.True(finished.Wait(TimeSpan.FromSeconds(60)));
            }
            Assert.All(reported, ids => Assert.Equal("vid00000001,vid00000002,vid00000003", ids));
        }

        [Fact]
        public void TopMusicSearchesForMusic()
        {
            // The keyword Cooking is expected to be replaced, since every title must contain
            // Music.
            List<YoutubeVideoInfo> videos = Search("Cooking", 1, true);
            Assert.Equal(3, videos.Count);
            Assert.All(videos, video => Assert.Contains("Music", video.VideoTitile));
        }

        [Fact]
        public void ParseReportsEachLinkAndResolvesTheKnownOne()
        {
            string output = fixture.UseStandIn(2);
            LinkParser parser = new LinkParser();
            parser.LinksToParse = new List<string> { "https://www.youtube.com/watch?v=vid00000002", "http://www.youtube.com/watch?v=unknown0000" };
            List<string> parsed = new List<string>();
            // OnLinkParsed must fire for every link in order, the unknown one included, while only
            // the known link becomes a file.
            parser.OnLinkParsed += (sender, e) => parsed.Add(e.link);

            List<YoutubeDownloadFile> files = Wait.For<List<YoutubeDownloadFile>>(report =>
            {
                parser.OnAllLinkParsed += (sender, e) => report(e.links);
                parser.StartParse();
            });

            Assert.Equal(parser.LinksToParse, parsed);
            YoutubeDownloadFile file = Assert.Single(files);
            Assert.Equal("Rock Music Live", file.title);
            Assert.Equal("Stone Band", file.VideoAuthor);
            Assert.Equal("vid00000002", file.ID);
            // Size is a number of megabytes with an optional decimal part, such as "3 MB" or "2.75
            // MB".
            Assert.Matches(@"^\d+(\.\d+)? MB$", file.Size);
            Assert.Equal("http://www.youtube.com/embed/vid00000002?autoplay=1", file.IframeCode);
            Assert.Equal("http://www.youtube.com/videoplayback?id=vid00000002", file.url);
            // Parsing also saves the thumbnail into the output folder, named after the video ID.
            Assert.True(File.Exists(Path.Combine(output, "vid00000002.jpg")));
        }

        [Fact]
        public void SystemProxySettingKeepsThePortOfTheSystemProxy()
        {
            fixture.UseStandIn(2);
            TblSettings settings = SettingHandler.Settings;
            settings.ProxyType = "Use System Proxy Settings";
            SettingHandler.Settings = settings;

            Assert.Matches(@"^\d+(\.\d+)? MB$", Helper.GetWebFileSize("http://www.youtube.com/videoplayback?id=vid00000001"));
        }
    }
}
