namespace MinoTo.FFmpeg
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Threading;

    public delegate void EncodeProgressEventHandler(object sender, EncodeProgressEventArgs e);

    public delegate void EncodeFinishedEventHandler(object sender, EncodeFinishedEventArgs e);

    /// <summary>
    /// Runs ffmpeg at FFmpegPath. Paths handed to ffmpeg go through Path.GetFullPath, because a
    /// native program does not read backslash paths the way the managed file calls do.
    /// </summary>
    public class Encoder
    {
        private string ffmpegPath;

        private int IndexOfList;

        public event EncodeProgressEventHandler OnEncodeProgress;

        public event EncodeFinishedEventHandler OnEncodeFinished;

        public string FFmpegPath
        {
            get
            {
                return this.ffmpegPath;
            }
            set
            {
                this.ffmpegPath = value;
            }
        }

        /// <summary>
        /// Handed on in every progress report, so the caller can tell its jobs apart.
        /// </summary>
        public int index
        {
            get
            {
                return this.IndexOfList;
            }
            set
            {
                this.IndexOfList = value;
            }
        }

        /// <summary>
        /// Reads the duration from the "Duration:" line that ffmpeg -i prints for the file.
        /// </summary>
        public void GetVideoInfo(VideoFile input)
        {
            this.RunFFmpeg("-i \"" + Path.GetFullPath(input.Path) + "\"", line =>
            {
                if (line.Contains("Duration:"))
                {
                    input.Duration = Funtions.TotalStringToSeconds(Funtions.ExtractDuration(line));
                }
            });
        }

        /// <summary>
        /// Returns at once; the encode runs on its own thread and ends with OnEncodeFinished. A
        /// threadCount of 1 adds no -threads option, and 0 lets ffmpeg choose.
        /// </summary>
        public void EncodeVideoAsync(VideoFile input, string encodingCommand, string outputFile, int threadCount)
        {
            string arguments = "-y -i \"" + Path.GetFullPath(input.Path) + "\" " + encodingCommand
                + (threadCount == 1 ? "" : " -threads " + threadCount) + " \"" + Path.GetFullPath(outputFile) + "\"";
            int listIndex = this.index;
            Thread encodeThread = new Thread(() => this.Encode(input, arguments, outputFile, listIndex));
            encodeThread.IsBackground = true;
            encodeThread.Start();
        }

        private void Encode(VideoFile input, string arguments, string outputFile, int listIndex)
        {
            StringBuilder log = new StringBuilder();
            int exitCode = this.RunFFmpeg(arguments, line =>
            {
                log.AppendLine(line);
                if (line.Contains("time=") && this.OnEncodeProgress != null)
                {
                    EncodeProgressEventArgs progress = new EncodeProgressEventArgs();
                    progress.RawOutputLine = line;
                    progress.index = listIndex;
                    try
                    {
                        float done = Funtions.CurrentStringToSeconds(Funtions.ExtractTime(line)) / input.Duration;
                        progress.Percentage = (short)Math.Max(0, Math.Min(100, done * 100));
                    }
                    catch (Exception)
                    {
                        // "time=N/A" and lines without "bitrate=" carry no time to read.
                    }
                    this.OnEncodeProgress(this, progress);
                }
            });

            EncodedVideo encoded = new EncodedVideo();
            encoded.EncodedVideoPath = outputFile;
            encoded.EncodingLog = log.ToString();
            encoded.Success = exitCode == 0 && File.Exists(outputFile);
            if (this.OnEncodeFinished != null)
            {
                EncodeFinishedEventArgs finished = new EncodeFinishedEventArgs();
                finished.EncodedVideoInfo = encoded;
                this.OnEncodeFinished(this, finished);
            }
        }

        /// <summary>
        /// ffmpeg writes its report to standard error; each line (ended by \r or \n) goes to
        /// onLine. Returns ffmpeg's exit code.
        /// </summary>
        private int RunFFmpeg(string arguments, Action<string> onLine)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(this.ffmpegPath, arguments);
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardInput = true;
            startInfo.RedirectStandardError = true;
            using (Process ffmpeg = Process.Start(startInfo))
            {
                ffmpeg.StandardInput.Close();
                string line;
                while ((line = ffmpeg.StandardError.ReadLine()) != null)
                {
                    onLine(line);
                }
                ffmpeg.WaitForExit();
                return ffmpeg.ExitCode;
            }
        }
    }
}
