/*
 * Keeps the application settings in a SQLite database in the user's application-data folder,
 * reached through the Main data context. The connection string starts with a file-name placeholder
 * that SetInitDb fills in, so CreateDatabase or LoadSettings must run before UpdateSettings, which
 * does not fill it itself. Settings live in one row with ID 1: LoadSettings reads it, and
 * UpdateSettings copies a caller's values onto it and saves.
 */
using System;
using System.IO;
using System.Linq;

namespace MetroApp
{
    public static class DbHelper
    {
        /// <summary>
        /// The placeholder is replaced in this field itself, so after the first fill every later
        /// Replace finds nothing and the path stays as first set.
        /// </summary>
        public static string dbconnection = "DbLinqProvider=Sqlite;DbLinqConnectionType=System.Data.SQLite.SQLiteConnection, System.Data.SQLite, Version=1.0.61.0, Culture=neutral, PublicKeyToken=db937bc2d44ff139;Data Source=\"-filename-\"";


        public static void SetInitDb()
        {
            // For example, with the application-data folder C:\Data this gives
            // C:\Data\YoutubeTomp3Converter1.db.
            string OutputFile = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + "YoutubeTomp3Converter1.db";
            dbconnection = dbconnection.Replace("-filename-", OutputFile);

        }
        /// <summary>
        /// Runs the schema file beside the program against the settings database. Tables and the
        /// settings row are created only where absent, so what the user saved stays.
        /// </summary>
        public static void CreateDatabase()
        {
            SetInitDb();
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            // The user's music folder is created if missing and passed along with the schema to
            // ExecuteCommand.
            string outputFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
            Directory.CreateDirectory(outputFolder);
            // The schema is read from the program's base directory, and a missing file throws
            // before any connection is opened.
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "YoutubeTomp3Converter1.sql"));
            using (Main db = new Main(dbconnection))
            {
                db.ExecuteCommand(schema, outputFolder);
            }
        }

        /// <summary>
        /// Expects the connection string already filled by an earlier CreateDatabase or
        /// LoadSettings call. Every stored field except ID is overwritten from the argument, so a
        /// caller changing one value should start from LoadSettings and edit that object.
        /// </summary>
        public static void UpdateSettings(TblSettings settings)
        {
            using (Main db = new Main(dbconnection))
            {
                // The row with ID 1 must exist. The properties are set on that row and written
                // together by SubmitChanges.
                TblSettings ts = db.TblSettings.SingleOrDefault(o => (o.ID == 1));
                ts.Mp3TagAddArtWork = settings.Mp3TagAddArtWork;
                ts.Mp3TagAutoCompleteTagsIfPossible = settings.Mp3TagAutoCompleteTagsIfPossible;
                ts.Mp3TagDefaultComment = settings.Mp3TagDefaultComment;
                ts.Mp3TagUserCurrentYearAsYearTag = settings.Mp3TagUserCurrentYearAsYearTag;
                ts.Mp3TagUseYoutubeTile = settings.Mp3TagUseYoutubeTile;
                ts.NotifyWhenPastingAddedUrl = settings.NotifyWhenPastingAddedUrl;
                ts.NumberOfParallelDownloads = settings.NumberOfParallelDownloads;
                ts.OutputAddNumberingForDownload = settings.OutputAddNumberingForDownload;
                ts.OutputFolder = settings.OutputFolder;
                ts.OutputIncludeDownloadDate = settings.OutputIncludeDownloadDate;
                ts.OutPutIncludeOriginalYoutubeTile = settings.OutPutIncludeOriginalYoutubeTile;
                ts.OutputPostfix = settings.OutputPostfix;
                ts.OutputPrefix = settings.OutputPrefix;
                ts.OutPutSeparator = settings.OutPutSeparator;
                ts.ProxyIp = settings.ProxyIp;
                ts.ProxyPassword = settings.ProxyPassword;
                ts.ProxyPort = settings.ProxyPort;
                ts.ProxyType = settings.ProxyType;
                ts.ProxyUserName = settings.ProxyUserName;
                ts.TurnOfComputerIfProcessedFinishSuccessfully = settings.TurnOfComputerIfProcessedFinishSuccessfully;
                ts.AutoPasteUrlFromClipboars = settings.AutoPasteUrlFromClipboars;
                ts.AutoStartAtWindowsStartUp = settings.AutoStartAtWindowsStartUp;
                ts.Mp3TagTrackNumber = settings.Mp3TagTrackNumber;
                ts.Mp3TagDefaultTitle = settings.Mp3TagDefaultTitle;
                ts.Mp3TagDefaultArtist = settings.Mp3TagDefaultArtist;
                ts.Mp3TagDefaultAlbum = settings.Mp3TagDefaultAlbum;
                ts.Mp3TagDefaultYear = settings.Mp3TagDefaultYear;
                ts.Mp3TagDefaultGenere = settings.Mp3TagDefaultGenere;
                ts.Mp3TagUseYoutubeUploaderAsArtist = settings.Mp3TagUseYoutubeUploaderAsArtist;
                ts.DesiredAudioQuality = settings.DesiredAudioQuality;
                db.SubmitChanges();

            }

        }
        public static TblSettings LoadSettings()
        {
            SetInitDb();
             

           
            TblSettings ts = null;

            using (MetroApp.Main db = new Main(dbconnection))
            {
                // Returns null when no row has ID 1. The context is disposed before returning, so
                // edits to the result are stored only when it is passed to UpdateSettings.
                ts = db.TblSettings.SingleOrDefault(o => (o.ID == 1));
            }

            return ts;
        }
    }
}
