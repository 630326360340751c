/*
 * Maps one row of the main.tblSettings table to an object through LINQ to SQL attributes. Each
 * column is held in a private field that the Column attribute names as Storage, so rows loaded by
 * a DataContext fill the fields directly without running the setters. Every setter compares the
 * new value with its field and, only when they differ, raises PropertyChanging, stores the value,
 * then raises PropertyChanged with the property's name. LINQ to SQL listens to PropertyChanging to
 * record an entity's original values before its first edit, so the order inside each setter
 * matters. Every column uses AutoSync.Never, so nothing is read back into the object after a
 * submit.
 */
namespace MetroApp
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;
    using System.Diagnostics;

    /// <summary>
    /// Every column except id leaves CanBeNull at its default, so a null bool?, int? or string is
    /// stored as NULL and read back as null; code reading these settings must choose its own
    /// default for that case.
    /// </summary>
    [Table(Name="main.tblSettings")]
    public class TblSettings : INotifyPropertyChanging, INotifyPropertyChanged
    {
        
        /// <summary>
        /// The setters below write these backing fields, and LINQ to SQL writes them directly on
        /// load; assigning a field anywhere else in the class raises neither event, so a tracking
        /// DataContext would not see that change.
        /// </summary>
        private bool? _autoPasteUrlFromClipboars;

        
        private bool? _autoStartAtWindowsStartUp;

        
        private string _desiredAudioQuality;

        
        /// <summary>
        /// This is the only non-nullable value-type field, so it reads 0 on a new instance until a
        /// value is assigned or a row is loaded.
        /// </summary>
        private int _id;

        
        private bool? _mp3TagAddArtWork;

        
        private bool? _mp3TagAutoCompleteTagsIfPossible;

        
        private string _mp3TagDefaultAlbum;

        
        private string _mp3TagDefaultArtist;

        
        private string _mp3TagDefaultComment;

        
        private string _mp3TagDefaultGenere;

        
        private string _mp3TagDefaultTitle;

        
        private string _mp3TagDefaultYear;

        
        private int? _mp3TagTrackNumber;

        
        private bool? _mp3TagUserCurrentYearAsYearTag;

        
        private bool? _mp3TagUseYoutubeTile;

        
        private bool? _mp3TagUseYoutubeUploaderAsArtist;

        
        private bool? _notifyWhenPastingAddedUrl;

        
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

        
        private bool? _turnOfComputerIfProcessedFinishSuccessfully;

        
        /// <summary>
        /// LINQ to SQL needs a public parameterless constructor to create one instance per row it
        /// materializes; until then every field is null, or 0 for the ID.
        /// </summary>
        public TblSettings()
        {
        }

        /// <summary>
        /// Always raised with an empty property name, before the field changes; a DataContext
        /// tracking this entity subscribes here.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Raised after the field is updated and carries the property's name, so listeners can
        /// refresh just that value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// LINQ to SQL finds the field by the Storage string, so it must match the field name
        /// exactly; a mismatch is a mapping error, not a compile error.
        /// </summary>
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
                    // The field still holds the old value at this point, so a tracking DataContext
                    // can copy the original state; assigning first would record the new value as
                    // original and SubmitChanges would find nothing to update.
                    this.SendPropertyChanging();
                    this._autoPasteUrlFromClipboars = value;
                    // The literal must match the property name, not the column name, or listeners
                    // filtering by name miss the change; renaming the property means editing this
                    // string too.
                    this.SendPropertyChanged("AutoPasteUrlFromClipboars");
                }
            }
        }

        /// <summary>
        /// DebuggerNonUserCode makes the debugger step over these accessors, so stepping into a
        /// settings assignment will not stop inside them unless Just My Code is turned off.
        /// </summary>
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

        /// <summary>
        /// String setters use the string != operator, which compares characters rather than
        /// references. Assigning "x" over an equal "x" raises no events, while null to "" counts as
        /// a change and is saved as an empty string instead of NULL.
        /// </summary>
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
                if (this._desiredAudioQuality != value)
                {
                    this.SendPropertyChanging();
                    this._desiredAudioQuality = value;
                    this.SendPropertyChanged("DesiredAudioQuality");
                }
            }
        }

        /// <summary>
        /// The primary key is generated by the database and marked CanBeNull=false, matching the
        /// plain int. With AutoSync set to Never, the submit does not copy a generated value back
        /// into this property.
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
                // Assigning the same number, such as 5 over 5, raises nothing; any other value,
                // including 0, raises both events like any other column.
                if (this._id != value)
                {
                    this.SendPropertyChanging();
                    this._id = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }

        /// <summary>
        /// A bit column read as bool?: a stored 1 becomes true, 0 becomes false and NULL becomes
        /// null.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Storage="_mp3TagAddArtWork", Name="mp3TagAddArtWork", DbType="bit", AutoSync=AutoSync.Never)]
        public bool? Mp3TagAddArtWork
        {
            get
            {
                return this._mp3TagAddArtWork;
            }
            set
            {
                if (this._mp3TagAddArtWork != value)
                {
                    this.SendPropertyChanging();
                    this._mp3TagAddArtWork = value;
                    this.SendPropertyChanged("Mp3TagAddArtWork");
                }
            }
        }

        /// <summary>
        /// The order of the two attributes varies from property to property; attribute order has no
        /// effect on the mapping.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Storage="_mp3TagAutoCompleteTagsIfPossible", Name="mp3TagAutoCompleteTagsIfPossible", DbType="bit", AutoSync=AutoSync.Never)]
        public bool? Mp3TagAutoCompleteTagsIfPossible
        {
            get
            {
                return this._mp3TagAutoCompleteTagsIfPossible;
            }
            set
            {
                if (this._mp3TagAutoCompleteTagsIfPossible != value)
                {
                    this.SendPropertyChanging();
                    this._mp3TagAutoCompleteTagsIfPossible = value;
                    this.SendPropertyChanged("Mp3TagAutoCompleteTagsIfPossible");
                }
            }
        }

        /// <summary>
        /// varchar(256) is declared only in the mapping. The setter accepts a string of any length
        /// and neither trims nor validates it, so any limit is left to the database at submit time.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Storage="_mp3TagDefaultAlbum", Name="mp3TagDefaultAlbum", DbType="varchar(256)", AutoSync=AutoSync.Never)]
        public string Mp3TagDefaultAlbum
        {
            get
            {
                return this._mp3TagDefaultAlbum;
            }
            set
            {
                if (this._mp3TagDefaultAlbum != value)
                {
                    this.SendPropertyChanging();
                    this._mp3TagDefaultAlbum = value;
                    this.SendPropertyChanged("Mp3TagDefaultAlbum");
                }
            }
        }

        /// <summary>
        /// The column Name starts with lower-case mp3Tag while the property uses Mp3Tag. LINQ to
        /// SQL sends the Name value to the database as written, so the schema must use that
        /// spelling.
        /// </summary>
        [Column(Storage="_mp3TagDefaultArtist", Name="mp3TagDefaultArtist", DbType="varchar(256)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode]
        public string Mp3TagDefaultArtist
        {
            get
            {
                return this._mp3TagDefaultArtist;
            }
            set
            {
                if (this._mp3TagDefaultArtist != value)
                {
                    this.SendPropertyChanging();
                    this._mp3TagDefaultArtist = value;
                    this.SendPropertyChanged("Mp3TagDefaultArtist");
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage="_mp3TagDefaultComment", Name="mp3TagDefaultComment", DbType="varchar(256)", AutoSync=AutoSync.Never)]
        public string Mp3TagDefaultComment
        {
            get
            {
                return this._mp3TagDefaultComment;
            }
            set
            {
                if (this._mp3TagDefaultComment != value)
                {
                    this.SendPropertyChanging();
                    this._mp3TagDefaultComment = value;
                    this.SendPropertyChanged("Mp3TagDefaultComment");
                }
            }
        }

        /// <summary>
        /// No event fires when the same text is assigned again, so a later submit sends no update
        /// for this column.
        /// </summary>
        [Column(Storage="_mp3TagDefaultGenere", Name="mp3TagDefaultGenere", DbType="varchar(256)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode]
        public string Mp3TagDefaultGenere
        {
            get
            {
                return this._mp3TagDefaultGenere;
            }
            set
            {
                if (this._mp3TagDefaultGenere != value)
                {
                    this.SendPropertyChanging();
                    this._mp3TagDefaultGenere = value;
                    this.SendPropertyChanged("Mp3TagDefaultGenere");
                }
            }
        }

        [Column(Storage="_mp3TagDefaultTitle", Name="mp3TagDefaultTitle", DbType="varchar(256)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode]
        public string Mp3TagDefaultTitle
        {
            get
            {
                return this._mp3TagDefaultTitle;
            }
            set
            {
                if (this._mp3TagDefaultTitle != value)
                {
                    this.SendPropertyChanging();
                    this._mp3TagDefaultTitle = value;
                    this.SendPropertyChanged("Mp3TagDefaultTitle");
                }
            }
        }

        /// <summary>
        /// The year is kept as text in a varchar(8) column, so leading zeros or non-digit
        /// characters pass through unchanged. Unlike its mp3Tag neighbours, the column Name starts
        /// with an upper-case M.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Storage="_mp3TagDefaultYear", Name="Mp3TagDefaultYear", DbType="varchar(8)", AutoSync=AutoSync.Never)]
        public string Mp3TagDefaultYear
        {
            get
            {
                return this._mp3TagDefaultYear;
            }
            set
            {
                if (this._mp3TagDefaultYear != value)
                {
                    this.SendPropertyChanging();
                    this._mp3TagDefaultYear = value;
                    this.SendPropertyChanged("Mp3TagDefaultYear");
                }
            }
        }

        /// <summary>
        /// For int?, null and 0 are different values: setting 0 over null raises both events and
        /// stores 0, while null leaves the column NULL.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Storage="_mp3TagTrackNumber", Name="Mp3TagTrackNumber", DbType="integer", AutoSync=AutoSync.Never)]
        public int? Mp3TagTrackNumber
        {
            get
            {
                return this._mp3TagTrackNumber;
            }
            set
            {
                if (this._mp3TagTrackNumber != value)
                {
                    this.SendPropertyChanging();
                    this._mp3TagTrackNumber = value;
                    this.SendPropertyChanged("Mp3TagTrackNumber");
                }
            }
        }

        /// <summary>
        /// Apart from the case of its first letter, the column Name here matches the property name.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Storage="_mp3TagUserCurrentYearAsYearTag", Name="mp3TagUserCurrentYearAsYearTag", DbType="bit", AutoSync=AutoSync.Never)]
        public bool? Mp3TagUserCurrentYearAsYearTag
        {
            get
            {
                return this._mp3TagUserCurrentYearAsYearTag;
            }
            set
            {
                if (this._mp3TagUserCurrentYearAsYearTag != value)
                {
                    this.SendPropertyChanging();
                    this._mp3TagUserCurrentYearAsYearTag = value;
                    this.SendPropertyChanged("Mp3TagUserCurrentYearAsYearTag");
                }
            }
        }

        /// <summary>
        /// The column Name differs from the property by the case of one letter (a lower-case u);
        /// the event still reports the property name.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Storage="_mp3TagUseYoutubeTile", Name="mp3TaguseYoutubeTile", DbType="bit", AutoSync=AutoSync.Never)]
        public bool? Mp3TagUseYoutubeTile
        {
            get
            {
                return this._mp3TagUseYoutubeTile;
            }
            set
            {
                if (this._mp3TagUseYoutubeTile != value)
                {
                    this.SendPropertyChanging();
                    this._mp3TagUseYoutubeTile = value;
                    this.SendPropertyChanged("Mp3TagUseYoutubeTile");
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage="_mp3TagUseYoutubeUploaderAsArtist", Name="mp3TagUseYoutubeUploaderAsArtist", DbType="bit", AutoSync=AutoSync.Never)]
        public bool? Mp3TagUseYoutubeUploaderAsArtist
        {
            get
            {
                return this._mp3TagUseYoutubeUploaderAsArtist;
            }
            set
            {
                if (this._mp3TagUseYoutubeUploaderAsArtist != value)
                {
                    this.SendPropertyChanging();
                    this._mp3TagUseYoutubeUploaderAsArtist = value;
                    this.SendPropertyChanged("Mp3TagUseYoutubeUploaderAsArtist");
                }
            }
        }

        /// <summary>
        /// The column Name ends in "URl" while the property ends in "Url"; the mapping, not the
        /// property name, decides what SQL uses.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Storage="_notifyWhenPastingAddedUrl", Name="NotifyWhenPastingAddedURl", DbType="bit", AutoSync=AutoSync.Never)]
        public bool? NotifyWhenPastingAddedUrl
        {
            get
            {
                return this._notifyWhenPastingAddedUrl;
            }
            set
            {
                if (this._notifyWhenPastingAddedUrl != value)
                {
                    this.SendPropertyChanging();
                    this._notifyWhenPastingAddedUrl = value;
                    this.SendPropertyChanged("NotifyWhenPastingAddedUrl");
                }
            }
        }

        /// <summary>
        /// Nothing here bounds the value: null, 0 and negative numbers are all stored as given, so
        /// code that reads it must decide what they mean.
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

        /// <summary>
        /// This is the only nvarchar column in the class; every other string maps to varchar.
        /// </summary>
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

        /// <summary>
        /// Here the property and the column share the same spelling, including the capital P in
        /// OutPut.
        /// </summary>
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
        /// Prefix and postfix are both mapped to varchar(15) and the separator to varchar(100);
        /// none of the setters enforce these sizes.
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

        /// <summary>
        /// The mapping holds this as free text of up to 256 characters; the setter neither parses
        /// it nor checks its form.
        /// </summary>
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
        /// Like the other strings, the value is stored and returned exactly as assigned, with no
        /// transformation in this class.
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

        /// <summary>
        /// An integer column with no range check, so a value outside the TCP port range 0 to 65535
        /// is stored as given.
        /// </summary>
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

        /// <summary>
        /// Kept as a varchar(100) string rather than an enum, so this class does not limit which
        /// values are accepted.
        /// </summary>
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

        /// <summary>
        /// The column Name spells "IF" in capitals while the property uses "If"; this is the last
        /// mapped column in the class.
        /// </summary>
        [Column(Storage="_turnOfComputerIfProcessedFinishSuccessfully", Name="TurnOfComputerIFProcessedFinishSuccessfully", DbType="bit", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode]
        public bool? TurnOfComputerIfProcessedFinishSuccessfully
        {
            get
            {
                return this._turnOfComputerIfProcessedFinishSuccessfully;
            }
            set
            {
                if (this._turnOfComputerIfProcessedFinishSuccessfully != value)
                {
                    this.SendPropertyChanging();
                    this._turnOfComputerIfProcessedFinishSuccessfully = value;
                    this.SendPropertyChanged("TurnOfComputerIfProcessedFinishSuccessfully");
                }
            }
        }

        /// <summary>
        /// Copies the delegate into a local before the null check, so a handler removed on another
        /// thread between the check and the call cannot leave a null to invoke. Every call passes
        /// the one shared emptyChangingEventArgs, so listeners cannot tell which property is
        /// changing. An override that skips this base call keeps a tracking DataContext from seeing
        /// edits.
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
        /// Unlike SendPropertyChanging, this allocates new args on each call so the name reaches
        /// listeners. With no subscribers it does nothing, as on an object created with new before
        /// it is attached or bound.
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
        /// Created once when the type is initialized and reused for every PropertyChanging call;
        /// its PropertyName is read-only, so listeners cannot change it.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");
    }
}
