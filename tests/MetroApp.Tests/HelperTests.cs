using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galnetix.Loggers.FileLogger;
using MinoTo.FFmpeg;
using Xunit;

namespace MetroApp.Tests
{
    [Collection("Program")]
    public class HelperTests
    {
        [Fact]
        public void FileLoggerAppendsLinesAndDropsAFailedWrite()
        {
            string saved = FileLogger.logPath;
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            try
            {
                // Set through LogPath, the logger writes into a folder that did not exist before.
                // Each line ends with a space and then the message, and an exception is logged by
                // its message.
                FileLogger.LogPath = Path.Combine(folder, "log.txt");
                FileLogger.WriteLog("first");
                FileLogger.WriteException(new InvalidOperationException("broken"));
                string[] lines = File.ReadAllLines(FileLogger.logPath);
                Assert.EndsWith(" first", lines[0]);
                Assert.EndsWith(" broken", lines[1]);

                // When the logPath field is assigned directly, a write into a missing folder is
                // expected to be dropped, without an exception and without creating the file.
                FileLogger.logPath = Path.Combine(folder, "missing", "log.txt");
                FileLogger.WriteLog("dropped");
                Assert.False(File.Exists(FileLogger.logPath));
            }
            finally
            {
                // The saved path is put back so later tests log where they did before, then the
                // temporary folder is removed with its contents.
                FileLogger.logPath = saved;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void StringNumSortsNumbersByValueAfterTheText()
        {
            List<string> names = new List<string> { "b1", "a10", "a2" };
            // Runs of digits compare by value, so a2 comes before a10. The text is compared first,
            // so both a-names come before b1.
            Assert.Equal(new[] { "a2", "a10", "b1" }, names.OrderBy(name => new StringNum(name)));
            Assert.True(new StringNum("b1").CompareTo(new StringNum("a2")) > 0);
            // A name that is a prefix of another sorts first. The last pair checks that numbers
            // past the 32-bit range (about 2.1 billion) still compare by value.
            Assert.True(new StringNum("a1").CompareTo(new StringNum("a1b2")) < 0);
            Assert.True(new StringNum("a99999999999").CompareTo(new StringNum("a100000000000")) < 0);
        }

        [Fact]
        public void FuntionsReadDurationAndTimeInSeconds()
        {
            // Worked: 01:02:03.45 is 3600 + 120 + 3.45 = 3723.45 seconds, and 00:31:01.72 is 1860
            // + 1.72 = 1861.72; both are checked to two decimals.
            Assert.Equal(3723.45f, Funtions.TotalStringToSeconds(Funtions.ExtractDuration("  Duration: 01:02:03.45, start: 0.000000, bitrate: 128 kb/s")), 2);
            Assert.Equal(1861.72f, Funtions.CurrentStringToSeconds(Funtions.ExtractTime("size=  512kB time=00:31:01.72 bitrate= 128.0kbits/s speed=40x")), 2);
            // A line that ends right after the time value is expected to give an empty string, not
            // the time.
            Assert.Equal("", Funtions.ExtractTime("size=  512kB time=00:31:01.72"));
        }
    }
}
