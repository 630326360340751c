/*
 * Extracts the audio track of a video file into an MP3 using an external ffmpeg.exe beside the
 * program. Convert reads the file's info, picks ffmpeg options from a quality label and starts the
 * encode into the output folder under the same base name. The encoder's progress and finish events
 * are wired to handlers with empty bodies.
 */
using System;
using System.Text;
using System.Windows.Forms;

using MinoTo.FFmpeg;
using System.IO;


namespace MetroApp.Library
{
    class AudioConverter
    {
        public void Convert(string format, string outputFolder, string VideoFilePath)
        {
           
            VideoFile videoFile    = new VideoFile(VideoFilePath);
            MinoTo.FFmpeg.Encoder   encoder = new MinoTo.FFmpeg.Encoder();
            encoder.OnEncodeProgress += new EncodeProgressEventHandler(a_OnEncodeProgress);
            encoder.OnEncodeFinished += new EncodeFinishedEventHandler(a_OnEncodeFinished);

            // ffmpeg.exe must sit in the program's startup folder, and no other location is tried.
            encoder.FFmpegPath = Application.StartupPath + "\\ffmpeg.exe";
            encoder.GetVideoInfo(videoFile);

            encoder.index = 0;

            // In these ffmpeg options, -ab sets the audio bitrate, -ac 2 gives two channels, -ar
            // 44100 sets the sample rate in hertz, and -vn drops the video stream.
            string param = "-ab 320k -ac 2 -ar 44100 -vn";
            // The label must match a case exactly, spaces included, such as the space after the
            // parenthesis in the 128 and 64 kbit labels. Any other label starts no encode, and
            // Convert returns without error.
            switch (format)
            {
                case "Insane Quality MP3(320 Kbits/s 44 khz Stero)":
                    param = "-ab 320k -ac 2 -ar 44100 -vn";
                    // For example, "C:\In\song.mp4" with outputFolder "C:\Out" gives
                    // "C:\Out\song.mp3". Only the final extension is changed, and a name without one
                    // gets ".mp3".
                    encoder.EncodeVideoAsync(videoFile, param, outputFolder + "\\" + Path.ChangeExtension(Path.GetFileName(VideoFilePath), ".mp3"), 0);
                    break;
                case "Extreme Quality MP3( 128 Kbits/s 44 khz Stero)":
                    param = "-ab 128k -ac 2 -ar 44100 -vn";
                    encoder.EncodeVideoAsync(videoFile, param, outputFolder + "\\" + Path.ChangeExtension(Path.GetFileName(VideoFilePath), ".mp3"), 0);
                    break;
                case "High Quality MP3(96 Kbits/s 44 khz Stero)":
                    param = "-ab 96k -ac 2 -ar 44100 -vn";
                    encoder.EncodeVideoAsync(videoFile, param, outputFolder + "\\" + Path.ChangeExtension(Path.GetFileName(VideoFilePath), ".mp3"), 0);
                    break;
                case "Medium Quality MP3( 64 Kbits/s 44 khz Stero)":
                    param = "-ab 64k -ac 2 -ar 44100 -vn";
                    encoder.EncodeVideoAsync(videoFile, param, outputFolder + "\\" + Path.ChangeExtension(Path.GetFileName(VideoFilePath), ".mp3"), 0);
                    break;
                case "Low Quality MP3(32 Kbits/s 44 khz Stero)":
                    param = "-ab 32k -ac 2 -ar 44100 -vn";
                    encoder.EncodeVideoAsync(videoFile, param, outputFolder + "\\" + Path.ChangeExtension(Path.GetFileName(VideoFilePath), ".mp3"), 0);
                    break;
            }
            



        }


        private void a_OnEncodeFinished(object sender, MinoTo.FFmpeg.EncodeFinishedEventArgs e)
        {
        }

        private void a_OnEncodeProgress(object sender, MinoTo.FFmpeg.EncodeProgressEventArgs e)
        {
        }

    }
}
