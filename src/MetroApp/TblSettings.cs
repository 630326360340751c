namespace MetroApp
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;
    using System.Diagnostics;

    /// <summary>
    /// Maps the single settings row of tblSettings in the local SQLite database. Each setter raises
    /// PropertyChanging before the field is written and PropertyChanged after it, so the data
    /// context can snapshot the old value and mark the row dirty. If a setter wrote the field
    /// without these calls, that change would not be saved on SubmitChanges.
    /// </summary>
    [Table(Name="main.tblSettings")]
    public class TblSettings : INotifyPropertyChanging, INotifyPropertyChanged
    {
        
        /// <summary>
        /// Nearly every column is nullable, so a freshly inserted or older row can hold null.
        /// Readers have to choose their own default, for example GetValueOrDefault() giving false
        /// or 0.
        /// </summary>
        private bool? _autoPasteUrlFromClipboars;

        
        private bool? _autoStartAtWindowsStartUp;

        
        private string _desiredAudioQuality;

        
        private int _id;

        
        private bool? _mp3tAgAddArtWork;

        
        private bool? _mp3tAgAutoCompleteTagsIfPossible;

        
        private string _mp3tAgDefaultAlbum;

        
        private string _mp3tAgDefaultArtist;

        
        private string _mp3tAgDefaultComment;

        
        private string _mp3tAgDefaultGenere;

        
        private string _mp3tAgDefaultTitle;

        
        private string _mp3tAgDefaultYear;

        
        private int? _mp3tAgTrackNumber;

        
        private bool? _mp3tAgUserCurrentYearAsYearTag;

        
        private bool? _mp3tAguseYoutubeTile;

        
        private bool? _mp3tAgUseYoutubeUploaderAsArtist;

        
        private bool? _notifyWhenPastingAddedUrL;

        
        private int? _numberOfParallelDownloads;

        
        private bool? _outputAddNumberingForDownload;

        
        private string _outputFolder;

        
        private bool? _outputIncludeDownloadDate;

        
        private bool? _outPutIncludeOriginalYoutubeTile;

        
        private string _outputPostfix;

        
        private string _outputPrefix;

        
        private string _outPutSeparator;

        
        private string _proxyIp;

        
        private string _proxyPassword;

        
        private int? _proxyPort;

        
        private string _proxyType;

        
        private string _proxyUserName;

        
        private bool? _turnOfComputerIfpRocessedFinishSuccessfully;

        
        /// <summary>
        /// Leaves every field at its type default: null for the nullable and string columns, and 0
        /// for ID until the database assigns one on insert.
        /// </summary>
        public TblSettings()
        {
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        [Column(Storage="_autoPasteUrlFromClipboars", Name="AutoPasteUrlFromClipboars", DbType="bit", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode]
        public bool? AutoPasteUrlFromClipboars
        {
            get
            {
                return this._autoPasteUrlFromClipboars;
            }
            set
            {
                // The lifted != on nullable values compares both value and HasValue. This lets a
                // change from null to false count as a change even though GetValueOrDefault() gives
                // false for both. Comparing GetValueOrDefault() alone, clearing a false setting to
                // null would be silently dropped and never persisted.
                if (this._autoPasteUrlFromClipboars != value)
                {
                    this.SendPropertyChanging();
                    this._autoPasteUrlFromClipboars = value;
                    this.SendPropertyChanged("AutoPasteUrlFromClipboars");
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage="_autoStartAtWindowsStartUp", Name="AutoStartAtWindowsStartUp", DbType="bit", AutoSync=AutoSync.Never)]
        public bool? AutoStartAtWindowsStartUp
        {
            get
            {
                return this._autoStartAtWindowsStartUp;
            }
            set
            {
                if (this._autoStartAtWindowsStartUp != value)
                {
                    this.SendPropertyChanging();
                    this._autoStartAtWindowsStartUp = value;
                    this.SendPropertyChanged("AutoStartAtWindowsStartUp");
                }
            }
        }

        [Column(Storage="_desiredAudioQuality", Name="DesiredAudioQuality", DbType="varchar(256)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode]
        public string DesiredAudioQuality
        {
            get
            {
                return this._desiredAudioQuality;
            }
            set
            {
                // String comparison is by value, so assigning an equal string raises no events and
                // leaves the row clean. Null and empty are different here: going from null to
                // empty counts as a change.
                if (this._desiredAudioQuality != value)
                {
                    this.SendPropertyChanging();
                    this._desiredAudioQuality = value;
                    this.SendPropertyChanged("DesiredAudioQuality");
                }
            }
        }

        /// <summary>
        /// The database generates the key on insert, and AutoSync.Never means the new id is not
        /// read back into this object automatically. Code that needs ID after the first
        /// SubmitChanges has to read the row again.
        /// </summary>
        [Column(Storage="_id", Name="id", DbType="integer", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=AutoSync.Never, CanBeNull=false)]
        [DebuggerNonUserCode]
        public int ID
        {
            get
            {
                return this._id;
            }
            set
            {
                if (this._id != value)
                {
                    this.SendPropertyChanging();
                    this._id = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage="_mp3tAgAddArtWork", Name="mp3TagAddArtWork", DbType="bit", AutoSync=AutoSync.Never)]
        public bool? Mp3tAgAddArtWork
        {
            get
            {
                return this._mp3tAgAddArtWork;
            }
            set
            {
                if (this._mp3tAgAddArtWork != value)
                {
                    this.SendPropertyChanging();
                    this._mp3tAgAddArtWork = value;
                    this.SendPropertyChanged("Mp3tAgAddArtWork");
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage="_mp3tAgAutoCompleteTagsIfPossible", Name="mp3TagAutoCompleteTagsIfPossible", DbType="bit", AutoSync=AutoSync.Never)]
        public bool? Mp3tAgAutoCompleteTagsIfPossible
        {
            get
            {
                return this._mp3tAgAutoCompleteTagsIfPossible;
            }
            set
            {
                if (this._mp3tAgAutoCompleteTagsIfPossible != value)
                {
                    this.SendPropertyChanging();
                    this._mp3tAgAutoCompleteTagsIfPossible = value;
                    this.SendPropertyChanged("Mp3tAgAutoCompleteTagsIfPossible");
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage="_mp3tAgDefaultAlbum", Name="mp3TagDefaultAlbum", DbType="varchar(256)", AutoSync=AutoSync.Never)]
        public string Mp3tAgDefaultAlbum
        {
            get
            {
                return this._mp3tAgDefaultAlbum;
            }
            set
            {
                if (this._mp3tAgDefaultAlbum != value)
                {
                    this.SendPropertyChanging();
                    this._mp3tAgDefaultAlbum = value;
                    this.SendPropertyChanged("Mp3tAgDefaultAlbum");
                }
            }
        }

        [Column(Storage="_mp3tAgDefaultArtist", Name="mp3TagDefaultArtist", DbType="varchar(256)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode]
        public string Mp3tAgDefaultArtist
        {
            get
            {
                return this._mp3tAgDefaultArtist;
            }
            set
            {
                if (this._mp3tAgDefaultArtist != value)
                {
                    this.SendPropertyChanging();
                    this._mp3tAgDefaultArtist = value;
                    this.SendPropertyChanged("Mp3tAgDefaultArtist");
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage="_mp3tAgDefaultComment", Name="mp3TagDefaultComment", DbType="varchar(256)", AutoSync=AutoSync.Never)]
        public string Mp3tAgDefaultComment
        {
            get
            {
                return this._mp3tAgDefaultComment;
            }
            set
            {
                if (this._mp3tAgDefaultComment != value)
                {
                    this.SendPropertyChanging();
                    this._mp3tAgDefaultComment = value;
                    this.SendPropertyChanged("Mp3tAgDefaultComment");
                }
            }
        }

        [Column(Storage="_mp3tAgDefaultGenere", Name="mp3TagDefaultGenere", DbType="varchar(256)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode]
        public string Mp3tAgDefaultGenere
        {
            get
            {
                return this._mp3tAgDefaultGenere;
            }
            set
            {
                if (this._mp3tAgDefaultGenere != value)
                {
                    this.SendPropertyChanging();
                    this._mp3tAgDefaultGenere = value;
                    this.SendPropertyChanged("Mp3tAgDefaultGenere");
                }
            }
        }

        [Column(Storage="_mp3tAgDefaultTitle", Name="mp3TagDefaultTitle", DbType="varchar(256)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode]
        public string Mp3tAgDefaultTitle
        {
            get
            {
                return this._mp3tAgDefaultTitle;
            }
            set
            {
                if (this._mp3tAgDefaultTitle != value)
                {
                    this.SendPropertyChanging();
                    this._mp3tAgDefaultTitle = value;
                    this.SendPropertyChanged("Mp3tAgDefaultTitle");
                }
            }
        }

        /// <summary>
        /// The column is varchar(8), so a year string longer than 8 characters may be cut off or
        /// rejected by the database. The setter does not check the length.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Storage="_mp3tAgDefaultYear", Name="Mp3TagDefaultYear", DbType="varchar(8)", AutoSync=AutoSync.Never)]
        public string Mp3tAgDefaultYear
        {
            get
            {
                return this._mp3tAgDefaultYear;
            }
            set
            {
                if (this._mp3tAgDefaultYear != value)
                {
                    this.SendPropertyChanging();
                    this._mp3tAgDefaultYear = value;
                    this.SendPropertyChanged("Mp3tAgDefaultYear");
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage="_mp3tAgTrackNumber", Name="Mp3TagTrackNumber", DbType="integer", AutoSync=AutoSync.Never)]
        public int? Mp3tAgTrackNumber
        {
            get
            {
                return this._mp3tAgTrackNumber;
            }
            set
            {
                if (this._mp3tAgTrackNumber != value)
                {
                    this.SendPropertyChanging();
                    this._mp3tAgTrackNumber = value;
                    this.SendPropertyChanged("Mp3tAgTrackNumber");
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage="_mp3tAgUserCurrentYearAsYearTag", Name="mp3TagUserCurrentYearAsYearTag", DbType="bit", AutoSync=AutoSync.Never)]
        public bool? Mp3tAgUserCurrentYearAsYearTag
        {
            get
            {
                return this._mp3tAgUserCurrentYearAsYearTag;
            }
            set
            {
                if (this._mp3tAgUserCurrentYearAsYearTag != value)
                {
                    this.SendPropertyChanging();
                    this._mp3tAgUserCurrentYearAsYearTag = value;
                    this.SendPropertyChanged("Mp3tAgUserCurrentYearAsYearTag");
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage="_mp3tAguseYoutubeTile", Name="mp3TaguseYoutubeTile", DbType="bit", AutoSync=AutoSync.Never)]
        public bool? Mp3tAguseYoutubeTile
        {
            get
            {
                return this._mp3tAguseYoutubeTile;
            }
            set
            {
                if (this._mp3tAguseYoutubeTile != value)
                {
                    this.SendPropertyChanging();
                    this._mp3tAguseYoutubeTile = value;
                    this.SendPropertyChanged("Mp3tAguseYoutubeTile");
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage="_mp3tAgUseYoutubeUploaderAsArtist", Name="mp3TagUseYoutubeUploaderAsArtist", DbType="bit", AutoSync=AutoSync.Never)]
        public bool? Mp3tAgUseYoutubeUploaderAsArtist
        {
            get
            {
                return this._mp3tAgUseYoutubeUploaderAsArtist;
            }
            set
            {
                if (this._mp3tAgUseYoutubeUploaderAsArtist != value)
                {
                    this.SendPropertyChanging();
                    this._mp3tAgUseYoutubeUploaderAsArtist = value;
                    this.SendPropertyChanged("Mp3tAgUseYoutubeUploaderAsArtist");
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage="_notifyWhenPastingAddedUrL", Name="NotifyWhenPastingAddedURl", DbType="bit", AutoSync=AutoSync.Never)]
        public bool? NotifyWhenPastingAddedUrL
        {
            get
            {
                return this._notifyWhenPastingAddedUrL;
            }
            set
            {
                if (this._notifyWhenPastingAddedUrL != value)
                {
                    this.SendPropertyChanging();
                    this._notifyWhenPastingAddedUrL = value;
                    this.SendPropertyChanged("NotifyWhenPastingAddedUrL");
                }
            }
        }

        /// <summary>
        /// Any int, including zero or a negative number, is stored as given. Whoever consumes this
        /// value has to clamp it to a usable count of parallel downloads.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Storage="_numberOfParallelDownloads", Name="NumberOfParallelDownloads", DbType="integer", AutoSync=AutoSync.Never)]
        public int? NumberOfParallelDownloads
        {
            get
            {
                return this._numberOfParallelDownloads;
            }
            set
            {
                if (this._numberOfParallelDownloads != value)
                {
                    this.SendPropertyChanging();
                    this._numberOfParallelDownloads = value;
                    this.SendPropertyChanged("NumberOfParallelDownloads");
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage="_outputAddNumberingForDownload", Name="OutputAddNumberingForDownload", DbType="bit", AutoSync=AutoSync.Never)]
        public bool? OutputAddNumberingForDownload
        {
            get
            {
                return this._outputAddNumberingForDownload;
            }
            set
            {
                if (this._outputAddNumberingForDownload != value)
                {
                    this.SendPropertyChanging();
                    this._outputAddNumberingForDownload = value;
                    this.SendPropertyChanged("OutputAddNumberingForDownload");
                }
            }
        }

        [Column(Storage="_outputFolder", Name="OutputFolder", DbType="nvarchar(256)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode]
        public string OutputFolder
        {
            get
            {
                return this._outputFolder;
            }
            set
            {
                if (this._outputFolder != value)
                {
                    this.SendPropertyChanging();
                    this._outputFolder = value;
                    this.SendPropertyChanged("OutputFolder");
                }
            }
        }

        [Column(Storage="_outputIncludeDownloadDate", Name="OutputIncludeDownloadDate", DbType="bit", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode]
        public bool? OutputIncludeDownloadDate
        {
            get
            {
                return this._outputIncludeDownloadDate;
            }
            set
            {
                if (this._outputIncludeDownloadDate != value)
                {
                    this.SendPropertyChanging();
                    this._outputIncludeDownloadDate = value;
                    this.SendPropertyChanged("OutputIncludeDownloadDate");
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage="_outPutIncludeOriginalYoutubeTile", Name="OutPutIncludeOriginalYoutubeTile", DbType="bit", AutoSync=AutoSync.Never)]
        public bool? OutPutIncludeOriginalYoutubeTile
        {
            get
            {
                return this._outPutIncludeOriginalYoutubeTile;
            }
            set
            {
                if (this._outPutIncludeOriginalYoutubeTile != value)
                {
                    this.SendPropertyChanging();
                    this._outPutIncludeOriginalYoutubeTile = value;
                    this.SendPropertyChanged("OutPutIncludeOriginalYoutubeTile");
                }
            }
        }

        /// <summary>
        /// OutputPrefix and OutputPostfix are limited to varchar(15) in the schema, but the setter
        /// does not enforce that limit.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Storage="_outputPostfix", Name="OutputPostfix", DbType="varchar(15)", AutoSync=AutoSync.Never)]
        public string OutputPostfix
        {
            get
            {
                return this._outputPostfix;
            }
            set
            {
                if (this._outputPostfix != value)
                {
                    this.SendPropertyChanging();
                    this._outputPostfix = value;
                    this.SendPropertyChanged("OutputPostfix");
                }
            }
        }

        [Column(Storage="_outputPrefix", Name="OutputPrefix", DbType="varchar(15)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode]
        public string OutputPrefix
        {
            get
            {
                return this._outputPrefix;
            }
            set
            {
                if (this._outputPrefix != value)
                {
                    this.SendPropertyChanging();
                    this._outputPrefix = value;
                    this.SendPropertyChanged("OutputPrefix");
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage="_outPutSeparator", Name="OutPutSeparator", DbType="varchar(100)", AutoSync=AutoSync.Never)]
        public string OutPutSeparator
        {
            get
            {
                return this._outPutSeparator;
            }
            set
            {
                if (this._outPutSeparator != value)
                {
                    this.SendPropertyChanging();
                    this._outPutSeparator = value;
                    this.SendPropertyChanged("OutPutSeparator");
                }
            }
        }

        [Column(Storage="_proxyIp", Name="ProxyIp", DbType="varchar(256)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode]
        public string ProxyIp
        {
            get
            {
                return this._proxyIp;
            }
            set
            {
                if (this._proxyIp != value)
                {
                    this.SendPropertyChanging();
                    this._proxyIp = value;
                    this.SendPropertyChanged("ProxyIp");
                }
            }
        }

        /// <summary>
        /// The proxy password is held and written as plain varchar text. This class applies no
        /// transformation to it.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Storage="_proxyPassword", Name="ProxyPassword", DbType="varchar(256)", AutoSync=AutoSync.Never)]
        public string ProxyPassword
        {
            get
            {
                return this._proxyPassword;
            }
            set
            {
                if (this._proxyPassword != value)
                {
                    this.SendPropertyChanging();
                    this._proxyPassword = value;
                    this.SendPropertyChanged("ProxyPassword");
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage="_proxyPort", Name="ProxyPort", DbType="integer", AutoSync=AutoSync.Never)]
        public int? ProxyPort
        {
            get
            {
                return this._proxyPort;
            }
            set
            {
                if (this._proxyPort != value)
                {
                    this.SendPropertyChanging();
                    this._proxyPort = value;
                    this.SendPropertyChanged("ProxyPort");
                }
            }
        }

        [Column(Storage="_proxyType", Name="ProxyType", DbType="varchar(100)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode]
        public string ProxyType
        {
            get
            {
                return this._proxyType;
            }
            set
            {
                if (this._proxyType != value)
                {
                    this.SendPropertyChanging();
                    this._proxyType = value;
                    this.SendPropertyChanged("ProxyType");
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage="_proxyUserName", Name="ProxyUserName", DbType="varchar(256)", AutoSync=AutoSync.Never)]
        public string ProxyUserName
        {
            get
            {
                return this._proxyUserName;
            }
            set
            {
                if (this._proxyUserName != value)
                {
                    this.SendPropertyChanging();
                    this._proxyUserName = value;
                    this.SendPropertyChanged("ProxyUserName");
                }
            }
        }

        [Column(Storage="_turnOfComputerIfpRocessedFinishSuccessfully", Name="TurnOfComputerIFProcessedFinishSuccessfully", DbType="bit", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode]
        public bool? TurnOfComputerIfpRocessedFinishSuccessfully
        {
            get
            {
                return this._turnOfComputerIfpRocessedFinishSuccessfully;
            }
            set
            {
                if (this._turnOfComputerIfpRocessedFinishSuccessfully != value)
                {
                    this.SendPropertyChanging();
                    this._turnOfComputerIfpRocessedFinishSuccessfully = value;
                    this.SendPropertyChanged("TurnOfComputerIfpRocessedFinishSuccessfully");
                }
            }
        }

        /// <summary>
        /// The handler is copied to a local first, so a subscriber removing itself between the null
        /// check and the call cannot cause a NullReferenceException. One shared args instance with
        /// an empty property name is passed for every property, so listeners cannot tell from the
        /// args which property is about to change.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            PropertyChangingEventHandler handler = this.PropertyChanging;
            if (handler != null)
            {
                handler(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Raised only after the backing field holds the new value, so a handler that reads the
        /// property back sees the updated value.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The event args are created once and reused for every changing notification, because they
        /// carry no per-property data.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");
    }
}
