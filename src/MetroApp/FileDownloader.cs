/*
 * Downloads one video over HTTP, saves it to disk under a name built from the settings, converts
 * it to MP3 with an FFmpeg encoder, and writes ID3v2 tags and cover art. Downloadurl starts a
 * worker thread that runs DownloadFile. DownloadFile copies the response to disk while raising
 * progress events, then calls ConvertToMp3AndUpdateTags. That method calls Convert to start an
 * asynchronous encode and spins on the volatile convert flag until the encoder's finish handler or
 * Convert's catch clears it. It then tags the file named in mp3file and deletes the poster image
 * and the downloaded video. Both events are raised synchronously on the worker thread, so handlers
 * that touch UI controls must marshal to the UI thread themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using MinoTo.FFmpeg;
using System.Drawing;
using TagLib.Id3v2;
using System.Windows.Forms;
namespace MetroApp
{
    /// <summary>
    /// Raised for each chunk written during a download; handlers run on the download thread.
    /// </summary>
    public delegate void DownloadProgressChangedEvent(object sender, DownloadProgressChanged e);

    /// <summary>
    /// Raised when a download ends, with success or failure in the arguments.
    /// </summary>
    public delegate void DownloadProgressFinishedEvent(object sender, DownloadComplete e);

    /// <summary>
    /// Arguments for progress: index names the FileDownloader that raised it, and percentage runs
    /// from 0 to 100.
    /// </summary>
    public class DownloadProgressChanged : EventArgs
    {
        private int _index;
        public int index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }

        private int _percentage;
        public int percentage
        {
            get
            {
                return _percentage;
            }
            set
            {
                _percentage = value;
            }
        }
    }

    /// <summary>
    /// Arguments for completion: on success done is true and message is "done"; on failure done is
    /// false and message holds the exception's message.
    /// </summary>
    public class DownloadComplete : EventArgs
    {
        private int _index;
        public int index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }

        private bool _done;
        public bool done
        {
            get
            {
                return _done;
            }
            set
            {
                _done = value;
            }
        }

        private string _message;
        public string message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
            }
        }
    }

    /// <summary>
    /// Each instance handles the single video in File, and index is echoed in every event so one
    /// handler can tell several downloaders apart.
    /// </summary>
    public class FileDownloader
    {

        /// <summary>
        /// Must be set before Downloadurl; its title, ID, url and VideoAuthor are read during the
        /// download and tagging.
        /// </summary>
        public YoutubeDownloadFile File;   
        public int index;
        public string folderPath = "";       
        private Random r = new Random();        
        /// <summary>        
        /// This event has fired every time the downloading progress is changed      
        /// </summary>   
        public event DownloadProgressChangedEvent OnDownloadProgressChanged;
        /// <summary>
        /// This event is fired once the download action is finished and the download thread        
        /// is terminated        
        /// </summary>        
        public event DownloadProgressFinishedEvent OnDownloadCompleted;
        /// <summary>
        /// Holds the thread started by Downloadurl; a later call replaces the reference with a new
        /// thread.
        /// </summary>
        private Thread DownLoadThread;

        ///
        /// The Code in this section is pinpointed at Raising the Download Events
        /// and Recognizing their Arguments and Types
        /// also Raising Event if the Download is Finished or canceled
        private void raiseOnDownloadProgressChanged(int index, int percentage)
        {

            //raise the event on condition          

            if (OnDownloadProgressChanged != null)
            {
                //create the event argument       
                DownloadProgressChanged aDownloadProgressChanged = new DownloadProgressChanged();
                aDownloadProgressChanged.index = index;
                //give the argument with the downloaded percentage of the file            
                aDownloadProgressChanged.percentage = percentage;                //invoke the event          
                OnDownloadProgressChanged(this, aDownloadProgressChanged);
            }
          
        }

        /// <summary>
        /// With no subscribers nothing happens, so failures then go unreported.
        /// </summary>
        private void raiseOnDownloadCompleted(int index, bool done,string message)
        { //raise the event on condition          
            if (OnDownloadCompleted != null)
            {                                //create the event arguments   
                DownloadComplete aDownloadComplete = new DownloadComplete();
                aDownloadComplete.index = index;              
                aDownloadComplete.done = done;
                aDownloadComplete.message = message;
                //invoke the event event                            
                OnDownloadCompleted(this, aDownloadComplete);
            }
        }

        /// <summary>
        /// Returns at once; calling DownloadFile directly instead blocks the caller until the
        /// conversion and tagging finish.
        /// </summary>
        public void Downloadurl()
        {
            DownLoadThread = new Thread(new ThreadStart(this.DownloadFile));
            DownLoadThread.Start();
        }
     
        ///
        /// Code in this region is the heart of this entire class
        /// As the name suggests it downloads the url (in our case the downloadlink)
        public void DownloadFile()
        {

            try
            {
                string strFilename = File.title;
                // Underscores are stripped from the title before it is combined, so "my_song"
                // becomes "mysong".
                strFilename = strFilename.Replace("_", string.Empty);
                var s = SettingHandler.Settings;
                var sep = s.OutPutSeparator;
                // Maps the separator label stored in the settings to a single character, or to
                // empty for an unknown label.
                sep = GetSeparator(sep);
                // GetValueOrDefault is already false for null, so the title is used only when the
                // setting is true; otherwise the video ID takes its place, e.g. prefix "A",
                // separator "-", title "Song", postfix "B" gives "A-Song-B".
                if (s.OutPutIncludeOriginalYoutubeTile.GetValueOrDefault() && s.OutPutIncludeOriginalYoutubeTile.HasValue)
                {
                    strFilename = s.OutputPrefix + sep + strFilename + sep + s.OutputPostfix;
                }
                else
                {
                    strFilename = s.OutputPrefix + sep + File.ID + sep + s.OutputPostfix;
                }
                  
                    // Value throws when the setting is null; the outer catch reports that as a
                    // failed download.
                    if (s.OutputIncludeDownloadDate.Value)
                    {
                        // Appends a 14-digit local timestamp running from the year down to the
                        // seconds.
                        strFilename = strFilename + sep + DateTime.Now.ToString("yyyyMMddHHmmss");
                    }

            // Cleaning runs after assembly and also replaces '.', so a dot separator turns
            // "A.Song.B" into "A_Song_B".
            strFilename = cleaninvalidcharacters(strFilename);
            // The extension is added after cleaning so its dot survives.
            strFilename = s.OutputFolder + @"\" + strFilename + ".mp4";


                string url = File.url;

              // This limit is process-wide and applies to every later request to any host.
              ServicePointManager.DefaultConnectionLimit = 99;
              //An HttpWebRequest object is created by WebRequest.Create and cast to a new HttpWebRequest object
              HttpWebRequest hwrequest = (HttpWebRequest)WebRequest.Create(url);
              hwrequest.AllowAutoRedirect = true;
              // Apply HTTP method to the request
              hwrequest.Method = "GET";
              // The proxy is built from the settings on every download.
              hwrequest.Proxy = FreeYouTubeToMp3Downloader.Helper.InitialProxy(s.ProxyIp, s.ProxyPort.ToString(), s.ProxyUserName, s.ProxyPassword, s.ProxyType);

                  // An HttpWebResponse object is created by GetResponse and cast to a new HttpWebResponse object
                  using (HttpWebResponse hResponse = (HttpWebResponse)hwrequest.GetResponse())
                  {

                      //Length of the file is stored into flength
                      long lFlength = hResponse.ContentLength;

                      //to read the postings, call the GetResponseStream method to return a Stream instance
                      Byte[] buffer = new Byte[256];


                      // opens the response data stream reading the response stream using downstream instance
                      using (Stream lDownstream = hResponse.GetResponseStream())
                      {

                          // Each single Read may block for up to 185 seconds before it times out
                          // and the download fails.
                          lDownstream.ReadTimeout = 185000;
                          //opens a file stream for the specified path and with specified mode, access, and sharing options.
                          using (FileStream sFstream = System.IO.File.Open(strFilename, FileMode.Create, FileAccess.Write, FileShare.None))
                          {
                              // Reading stops once the file reaches Content-Length; if the server
                              // sends no length, ContentLength is -1, the loop never runs, and the
                              // length check below throws.
                              while (sFstream.Length < lFlength)
                              {

                                  int r = lDownstream.Read(buffer, 0, buffer.Length);
                                  if (r > 0)
                                  {
                                      sFstream.Write(buffer, 0, r);
                                      // Multiplying before dividing keeps integer precision: 512
                                      // of 2048 bytes gives 51200 / 2048 = 25.
                                      raiseOnDownloadProgressChanged(index, (int)((sFstream.Length * 100) / lFlength));
                                  }
                                  else
                                  {
                                      // The stream ended before Content-Length was reached; the
                                      // length check below turns this into a failure.
                                      break;
                                  }
                              }

                              // A short file is thrown as a WebException, which the outer catch
                              // reports through the completion event.
                              if (sFstream.Length != lFlength)
                              {
                                  throw new WebException("File content is corrupted.");
                              }

                          }

                      }



                  }

                  // Conversion and tagging errors are reported here, so they do not reach the
                  // outer catch.
                  try
                  {
                      ConvertToMp3AndUpdateTags(strFilename, s);
                  }
                  catch (Exception e)
                  {

                      raiseOnDownloadCompleted(index, false, e.Message);
                  }

            }

            catch(Exception e)
            {
                string error = e.Message;
                // Covers naming, request and transfer errors; no success event is raised on this
                // path.
                raiseOnDownloadCompleted(index, false,error);
            }

        }

        /// <summary>
        /// Converts to mp3 and updates tags.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="s">The s.</param>
        private void ConvertToMp3AndUpdateTags(string filename,TblSettings s)
        {
            // Set before the encode starts, because the encoder's finish handler clears this flag
            // from another thread.
            convert = true;
            // Quality and folder are read from SettingHandler.Settings, not from s, and the MP3
            // keeps the video's base name in the output folder.
            Convert(SettingHandler.Settings.DesiredAudioQuality, SettingHandler.Settings.OutputFolder, filename);
            // Busy-waits, burning a core, until a_OnEncodeFinished clears the flag, or Convert does
            // when it starts no encode.
            while (convert)
            {

            }
            // No encode started; Convert has reported why.
            if (mp3file == "")
            {
                // Convert has already raised the failure event, so returning here raises no second
                // one.
                return;
            }
            // The video ID names the poster image that is downloaded, attached and then deleted.
            string mp3name = File.ID;             
            try
            {
                using (TagLib.File f = TagLib.File.Create(mp3file))
                {


                    // These are static TagLib settings, so every tag saved in the process is
                    // forced to ID3v2.3.
                    TagLib.Id3v2.Tag.DefaultVersion = 3;
                    TagLib.Id3v2.Tag.ForceDefaultVersion = true;

                    // The thumbnail is fetched only when ID.jpg is not already in the output
                    // folder.
                    if (!System.IO.File.Exists(SettingHandler.Settings.OutputFolder + @"\" + File.ID + ".jpg"))
                    {
                        string posterurl = "http://i1.ytimg.com/vi/" + File.ID + "/default.jpg";
                        YoutubeExtractor.HttpHelper.DownloadFile(posterurl, SettingHandler.Settings.OutputFolder + @"\" + File.ID + ".jpg");
                    }
                    // SETTING THE TAG
                    var sett = SettingHandler.Settings;

                    // As with the file name, null counts as false, so the video title is used only
                    // when the setting is true.
                    if (sett.Mp3TagUseYoutubeTile.GetValueOrDefault() && sett.Mp3TagUseYoutubeTile.HasValue)
                    {
                        f.Tag.Title = File.title;
                    }
                    else
                    {
                        f.Tag.Title = sett.Mp3TagDefaultTitle;
                    }
                    // Cleared first, then set again by one of the branches below.
                    f.Tag.Performers = null;

                    if (sett.Mp3TagUserCurrentYearAsYearTag.GetValueOrDefault() && sett.Mp3TagUserCurrentYearAsYearTag.HasValue)
                    {
                        f.Tag.Year = (uint)(DateTime.Now.Year);
                    }
                    else
                    {
                        // int.Parse throws on a non-numeric default year, which the catch below
                        // reports as a failure.
                        f.Tag.Year = (uint)int.Parse(sett.Mp3TagDefaultYear);
                    }

                    f.Tag.Comment = sett.Mp3TagDefaultComment;

                    if (s.Mp3TagUseYoutubeUploaderAsArtist.GetValueOrDefault() && s.Mp3TagUseYoutubeUploaderAsArtist.HasValue)
                    {
                        f.Tag.Performers = new string[] { File.VideoAuthor };
                    }
                    else
                    {
                        f.Tag.Performers = new[] { sett.Mp3TagDefaultArtist };
                    }
                    // "No genre" acts as a marker that leaves the genre tag unset.
                    if (sett.Mp3TagDefaultGenere != "No genre")
                        f.Tag.Genres = new[] { sett.Mp3TagDefaultGenere };

                  
                    // Value throws when the track number setting is null.
                    f.Tag.Track = (uint)sett.Mp3TagTrackNumber.Value;
                    
                        // The poster is loaded whether or not artwork is enabled, so a missing
                        // ID.jpg fails the tagging even when no cover is added.
                        var pic = new TagLib.Picture(SettingHandler.Settings.OutputFolder + @"\" + mp3name + ".jpg");
                        var albumCover = new TagLib.Id3v2.AttachedPictureFrame(pic);
                        albumCover.MimeType = System.Net.Mime.MediaTypeNames.Image.Jpeg;
                        albumCover.Type = TagLib.PictureType.FrontCover;
                        if (sett.Mp3TagAddArtWork.GetValueOrDefault() && sett.Mp3TagAddArtWork.HasValue)
                        {
                            f.Tag.Pictures = new TagLib.IPicture[] { albumCover };
                        }
                  

                                          
                    // Saves inside the using block, before the file is disposed.
                    f.Save();
                    pic = null;
                }

                // DELETE THE POSTER NOT MORE NEEDED
                System.IO.File.Delete(SettingHandler.Settings.OutputFolder + @"\" + mp3name + ".jpg");
                // DELETE THE DOWNLOADED VIDEO ALSO NOT MORE NEEDED !!!

                System.IO.File.Delete(outputfile);

                // Success is reported only after the poster and the downloaded video are both
                // deleted; a failed delete is reported as a failure even though the MP3 is already
                // saved.
                raiseOnDownloadCompleted(index, true,"done");


            }


            catch (Exception e)
            {

                // Tag, poster download and delete errors all end here.
                raiseOnDownloadCompleted(index, false, e.Message);
            }

        }

        /// <summary>
        /// Works in two passes: first the characters the OS forbids in file names, then a fixed
        /// list that adds '.', '#', '%', '&amp;', '{', '}', '~' and ';', each replaced by '_', so
        /// "a.b#c" becomes "a_b_c".
        /// </summary>
        private static string cleaninvalidcharacters(string filename)
        {
            // Get the invalid file name chars
            var invalidFilenameChars = Path.GetInvalidFileNameChars();

            // Foreach invalid file name char generated by windows.
            foreach (var specialChar in invalidFilenameChars) 
            {
                filename = filename.Replace(specialChar, '_');

            }
             var illegal = "\\/:*?\"<>|#%&.{}~.;";
            Array.ForEach(illegal.ToCharArray(), specialChar => filename = filename.Replace(specialChar, '_'));
            return filename;  
        }
        /// <summary>
        /// Labels must match exactly, including their inner spaces; ".  (Dot)" has two spaces, so
        /// ". (Dot)" with one would map to empty.
        /// </summary>
        private static string GetSeparator(string separator)
        {
            if (separator == "_ (Underline)")
                separator = "_";
            else if (separator == ".  (Dot)")
                separator = ".";
            else if (separator == ",  (Coma)")
                separator = ",";
            else if (separator == "- (Dash)")
                separator = "-";
            else if (separator == "   (Space)")
                separator = " ";
            else
                separator = "";

            return separator;
        }
        /// <summary>
        /// Converts byte counts to a whole percentage by truncation, so 1 of 3 bytes gives 33.33
        /// and reports 33.
        /// </summary>
        private void downloadProgressChanged(Object sender, System.Net.DownloadProgressChangedEventArgs e)
        {   //percentage of downloded file        
            double bytesIn = e.BytesReceived;           
            double totalBytes = e.TotalBytesToReceive;          
            double percentage = bytesIn / totalBytes * 100; //raise event..        
            raiseOnDownloadProgressChanged(index, int.Parse(Math.Truncate(percentage).ToString()));
        }

        /// <summary>        
        /// Download is finished so release the download thread       
        /// </summary>        
        /// <param name="sender">Hosted by this class</param>       
        /// <param name="e">Hosted by this class</param>
        private void downloadCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            DownLoadThread = null;

        }
        /// <summary>
        /// Volatile so the spinning loop in ConvertToMp3AndUpdateTags sees the write made on the
        /// encoder's thread.
        /// </summary>
        volatile bool convert = true;
        /// <summary>
        /// Path of the MP3 being encoded; set to empty when no encode was started.
        /// </summary>
        string mp3file = ""; 
       
    /// <summary>
    /// Starts the encode and returns before it finishes; completion is signalled only through the
    /// convert flag.
    /// </summary>
    public void Convert(string format, string outputFolder, string VideoFilePath)
        {
            try
            {
                // Recorded first so the later delete targets the downloaded video.
                outputfile = VideoFilePath;

                VideoFile input = new VideoFile(VideoFilePath);

                Encoder enc = new Encoder();
                enc.OnEncodeProgress += new EncodeProgressEventHandler(a_OnEncodeProgress);
                enc.OnEncodeFinished += new EncodeFinishedEventHandler(a_OnEncodeFinished);
                // ffmpeg.exe is expected in an ffmpeg folder beside the application executable.
                enc.FFmpegPath = System.Windows.Forms.Application.StartupPath + @"\ffmpeg\ffmpeg.exe";
                enc.GetVideoInfo(input);
                enc.index = 0;
                // The logger's path is static, so this changes it for every other user of the
                // logger.
                Galnetix.Loggers.FileLogger.FileLogger.logPath = @"c:\2\log.txt";
                Galnetix.Loggers.FileLogger.FileLogger.WriteLog(System.Windows.Forms.Application.StartupPath);


                FileInfo i = new FileInfo(VideoFilePath);
                // Every matched case overwrites this default before encoding.
                string commands = "-ab 320k -ac 2 -ar 44100 -vn";
                switch (format)
                {
                    // The case labels must match the quality setting text exactly, including
                    // spacing and spelling; an unmatched label starts no encode and is reported.
                    case "Insane Quality MP3(320 Kbits/s 44 khz Stero)":
                        // -ab sets the audio bitrate, -ac 2 gives stereo, -ar the sample rate
                        // (48000 in this case), and -vn drops the video stream.
                        commands = "-ab 320k -ac 2 -ar 48000 -vn";
                        // The extension is swapped in the file name, so "clip.mp4" becomes
                        // outputFolder\clip.mp3.
                        mp3file = outputFolder + "\\" + System.IO.Path.GetFileName(i.Name).Replace(i.Extension, ".mp3");
                        enc.EncodeVideoAsync(input, commands, outputFolder + "\\" + System.IO.Path.GetFileName(i.Name).Replace(i.Extension, ".mp3"), 0);
                        break;
                    case "Extreme Quality MP3( 128 Kbits/s 44 khz Stero)":
                        commands = "-ab 128k -ac 2 -ar 44100 -vn";
                        mp3file = outputFolder + "\\" + System.IO.Path.GetFileName(i.Name).Replace(i.Extension, ".mp3");
                        enc.EncodeVideoAsync(input, commands, outputFolder + "\\" + System.IO.Path.GetFileName(i.Name).Replace(i.Extension, ".mp3"), 0);
                        break;
                    case "High Quality MP3(96 Kbits/s 44 khz Stero)":
                        commands = "-ab 96k -ac 2 -ar 44100 -vn";
                        mp3file = outputFolder + "\\" + System.IO.Path.GetFileName(i.Name).Replace(i.Extension, ".mp3");
                        enc.EncodeVideoAsync(input, commands, outputFolder + "\\" + System.IO.Path.GetFileName(i.Name).Replace(i.Extension, ".mp3"), 0);
                        break;
                    case "Medium Quality MP3( 64 Kbits/s 44 khz Stero)":
                        commands = "-ab 64k -ac 2 -ar 44100 -vn";
                        mp3file = outputFolder + "\\" + System.IO.Path.GetFileName(i.Name).Replace(i.Extension, ".mp3");
                        enc.EncodeVideoAsync(input, commands, outputFolder + "\\" + System.IO.Path.GetFileName(i.Name).Replace(i.Extension, ".mp3"), 0);
                        break;
                    case "Low Quality MP3(32 Kbits/s 44 khz Stero)":
                        commands = "-ab 32k -ac 2 -ar 44100 -vn";
                        mp3file = outputFolder + "\\" + System.IO.Path.GetFileName(i.Name).Replace(i.Extension, ".mp3");
                        enc.EncodeVideoAsync(input, commands, outputFolder + "\\" + System.IO.Path.GetFileName(i.Name).Replace(i.Extension, ".mp3"), 0);
                        break;
                    default:
                        // Caught below, which clears the flag and reports the unknown label.
                        throw new ArgumentException("Unknown audio quality: " + format);
                }
            }
            catch (Exception e)
            {
                // Clearing both lets the waiting loop exit and makes the caller skip tagging.
                mp3file = "";
                convert = false;
                raiseOnDownloadCompleted(index, false, e.Message);
            }
        }

       
        /// <summary>
        /// Runs on the encoder's thread and only releases the waiting loop; tagging continues on
        /// the download thread.
        /// </summary>
        private void a_OnEncodeFinished(object sender, EncodeFinishedEventArgs e)
        {
           
            convert = false;
        }

        private void edittags(EncodeFinishedEventArgs e)
        {

          
        }
       /// <summary>
       /// Looks through the decoders, not the encoders, for one whose FormatID matches the format's
       /// Guid, and returns null when none matches.
       /// </summary>
       private  System.Drawing.Imaging.ImageCodecInfo GetEncoder(System.Drawing.Imaging.ImageFormat format)
        {

            System.Drawing.Imaging.ImageCodecInfo[] codecs = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders();
            foreach (System.Drawing.Imaging.ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }
        /// <summary>
        /// Encode progress is ignored, so the progress event stops changing once the download
        /// reaches 100.
        /// </summary>
        private void a_OnEncodeProgress(object sender, EncodeProgressEventArgs e)
        {

        }

        /// <summary>
        /// Path of the downloaded video, which is deleted after tagging succeeds.
        /// </summary>
        private string outputfile = "";
        public string startupPath = "";
    }




}
