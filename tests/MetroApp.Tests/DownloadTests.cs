using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using MetroApp.Library;
using MinoTo.FFmpeg;
using Xunit;

namespace MetroApp.Tests
{
    [Collection("Program")]
    public class DownloadTests
    {
        private readonly ProgramFixture fixture;

        public DownloadTests(ProgramFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Runs one download and returns its completion report, collecting every progress
        /// percentage on the way; index is set to 7 so the caller can check that the completion
        /// carries the same value back.
        /// </summary>
        private static DownloadComplete Download(YoutubeDownloadFile file, List<int> percentages)
        {
            FileDownloader downloader = new FileDownloader();
            downloader.File = file;
            downloader.index = 7;
            downloader.OnDownloadProgressChanged += (sender, e) => percentages.Add(e.percentage);
            return Wait.For<DownloadComplete>(report =>
            {
                // The completion handler is attached inside the start action, before Downloadurl
                // runs, so a download that finishes at once still reaches Wait.For.
                downloader.OnDownloadCompleted += (sender, e) => report(e);
                downloader.Downloadurl();
            });
        }

        [Fact]
        public void ParsedLinkEndsAsTaggedMp3()
        {
            // Comment and genre go into the settings before parsing, so the tags written after the
            // download can be compared with them.
            string output = fixture.UseStandIn(2);
            TblSettings settings = SettingHandler.Settings;
            settings.Mp3TagDefaultComment = "from the stand-in";
            settings.Mp3TagDefaultGenere = "Jazz";
            SettingHandler.Settings = settings;
            LinkParser parser = new LinkParser();
            parser.LinksToParse = new List<string> { "http://www.youtube.com/watch?v=vid00000003" };
            // Parsing one known link should report a list with exactly one file; Single fails the
            // test on none or several.
            YoutubeDownloadFile file = Wait.For<List<YoutubeDownloadFile>>(report =>
            {
                parser.OnAllLinkParsed += (sender, e) => report(e.links);
                parser.StartParse();
            }).Single();

            List<int> percentages = new List<int>();
            DownloadComplete completed = Download(file, percentages);

            Assert.Equal("done", completed.message);
            Assert.True(completed.done);
            Assert.Equal(7, completed.index);
            Assert.Equal(100, percentages.Last());
            // The file name is the title with the underline separator on both sides, and the
            // folder must hold only that MP3, with no intermediate video left behind.
            Assert.Equal(new[] { "_Jazz Music Evening_.mp3" }, Directory.GetFiles(output).Select(Path.GetFileName));
            using (TagLib.File mp3 = TagLib.File.Create(Path.Combine(output, "_Jazz Music Evening_.mp3")))
            {
                Assert.Equal("Jazz Music Evening", mp3.Tag.Title);
                Assert.Equal(new[] { "Blue Notes" }, mp3.Tag.Performers);
                // The year is compared with the current year, so the tag is expected to hold the
                // year of the download.
                Assert.Equal((uint)DateTime.Now.Year, mp3.Tag.Year);
                Assert.Equal("from the stand-in", mp3.Tag.Comment);
                Assert.Equal(new[] { "Jazz" }, mp3.Tag.Genres);
                Assert.Equal(1u, mp3.Tag.Track);
                // Exactly one picture, of type FrontCover, is expected; Assert.Single fails on
                // none or several.
                Assert.Equal(TagLib.PictureType.FrontCover, Assert.Single(mp3.Tag.Pictures).Type);
            }
        }

        [Fact]
        public void MissingVideoCompletesWithTheError()
        {
            fixture.UseStandIn(2);
            YoutubeDownloadFile file = new YoutubeDownloadFile();
            file.title = "Gone";
            file.ID = "missing0000";
            file.url = "http://www.youtube.com/videoplayback?id=missing0000";

            DownloadComplete completed = Download(file, new List<int>());

            Assert.False(completed.done);
            // Only the status code is checked, so the rest of the message wording may change.
            Assert.Contains("404", completed.message);
        }

        [Fact]
        public void UnknownAudioQualityEndsTheDownloadAsFailed()
        {
            fixture.UseStandIn(2);
            TblSettings settings = SettingHandler.Settings;
            string quality = settings.DesiredAudioQuality;
            // A quality name the converter is not expected to know; the failure must name it in
            // the message.
            settings.DesiredAudioQuality = "Best MP3";
            SettingHandler.Settings = settings;
            YoutubeDownloadFile file = new YoutubeDownloadFile();
            file.title = "Rock Music Live";
            file.ID = "vid00000002";
            file.url = "http://www.youtube.com/videoplayback?id=vid00000002";
            try
            {
                DownloadComplete completed = Download(file, new List<int>());

                Assert.False(completed.done);
                Assert.Contains("Best MP3", completed.message);
            }
            finally
            {
                // Restored in finally because the settings database outlives this test, and later
                // downloads would otherwise run with the unknown quality.
                settings.DesiredAudioQuality = quality;
                SettingHandler.Settings = settings;
            }
        }

        [Fact]
        public void AudioConverterTurnsALocalVideoIntoMp3()
        {
            string folder = fixture.UseStandIn(2);
            string video = Path.Combine(folder, "clip.mp4");
            new WebClient().DownloadFile(fixture.Url("/videoplayback?id=vid00000005"), video);

            new AudioConverter().Convert("High Quality MP3(96 Kbits/s 44 khz Stero)", folder, video);

            string mp3 = Path.Combine(folder, "clip.mp3");
            // The test does not assume the conversion has finished when Convert returns, so it
            // polls. TagLib throws while the file is missing or unreadable, which counts as not
            // yet, and a length over 2.5 seconds shows that more than a partial file was written.
            Wait.Until(() =>
            {
                try
                {
                    using (TagLib.File file = TagLib.File.Create(mp3))
                    {
                        return file.Properties.Duration.TotalSeconds > 2.5;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            });
        }

        [Fact]
        public void EncoderReportsProgressAndTheResult()
        {
            string folder = fixture.UseStandIn(2);
            VideoFile video = new VideoFile(Path.Combine(folder, "clip.mp4"));
            new WebClient().DownloadFile(fixture.Url("/videoplayback?id=vid00000006"), video.Path);
            Encoder encoder = new Encoder();
            encoder.FFmpegPath = "/usr/bin/ffmpeg";
            encoder.index = 3;
            // GetVideoInfo reads the clip and fills its Duration. The check rounds to one decimal,
            // so 3.04 passes as 3.0 and 3.06 fails as 3.1.
            encoder.GetVideoInfo(video);
            Assert.Equal(3, video.Duration, 1);

            List<EncodeProgressEventArgs> progress = new List<EncodeProgressEventArgs>();
            encoder.OnEncodeProgress += (sender, e) => progress.Add(e);
            // The progress handler is attached before the encode starts and the finished handler
            // inside the start action, so neither the first progress event nor a quick finish is
            // missed.
            EncodedVideo encoded = Wait.For<EncodedVideo>(report =>
            {
                encoder.OnEncodeFinished += (sender, e) => report(e.EncodedVideoInfo);
                encoder.EncodeVideoAsync(video, "-ab 64k -vn", Path.Combine(folder, "clip.mp3"), 1);
            });

            Assert.True(encoded.Success);
            Assert.Contains("Duration: 00:00:03", encoded.EncodingLog);
            // Every progress event must carry the encoder's index 3, the last must be 100, and the
            // percentages may never go down. The list must equal its sorted copy, so 10, 40, 100
            // passes and 10, 40, 30, 100 fails.
            Assert.All(progress, e => Assert.Equal(3, e.index));
            Assert.Equal(100, progress.Last().Percentage);
            Assert.Equal(progress.Select(e => e.Percentage).OrderBy(p => p), progress.Select(e => e.Percentage));

            // A second encoder, given an input file that does not exist, must still raise
            // OnEncodeFinished, with Success false, instead of leaving the caller waiting.
            Encoder missing = new Encoder();
            missing.FFmpegPath = encoder.FFmpegPath;
            EncodedVideo failed = Wait.For<EncodedVideo>(report =>
            {
                missing.OnEncodeFinished += (sender, e) => report(e.EncodedVideoInfo);
                missing.EncodeVideoAsync(new VideoFile(Path.Combine(folder, "none.mp4")), "-vn", Path.Combine(folder, "none.mp3"), 0);
            });
            Assert.False(failed.Success);
        }
    }
}
