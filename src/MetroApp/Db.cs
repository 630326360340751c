/*
 * Maps an SQLite database to objects through DbLinq. Main is the data context: its table
 * properties hand out queryable tables of Downloads, Favourites and TblSettings rows. Downloads
 * and Favourites each mirror one table's columns as properties. Every property setter follows one
 * sequence: return if the value is unchanged, call the partial Changing hook, raise
 * PropertyChanging, store the field, raise PropertyChanged with the property name, then call the
 * partial Changed hook.
 */
using System;
using System.Data;
using System.ComponentModel;
using DbLinq.Data.Linq;
using DbLinq.Vendor;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace MetroApp
{
	/// <summary>
	/// Data context for the application database; each constructor forwards its arguments unchanged
	/// to the DbLinq base: a connection or connection string and, where given, a mapping source and
	/// SQL dialect.
	/// </summary>
	public class Main : DbLinq.Data.Linq.DataContext {
		
		public Main(string connectionString) : 
				base(connectionString)
		{
		}
		
		public Main(string connection, MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public Main(IDbConnection connection, MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}

		/// <summary>
		/// Each call asks the context for its table of this entity type, so queries built on this
		/// property run against the table named in the Downloads class's Table attribute.
		/// </summary>
		public DbLinq.Data.Linq.Table<Downloads> Downloads {
			get {
				return this.GetTable<Downloads>();
			}
		}
		
		public DbLinq.Data.Linq.Table<Favourites> Favourites {
			get {
				return this.GetTable<Favourites>();
			}
		}
		
		public DbLinq.Data.Linq.Table<TblSettings> TblSettings {
			get {
				return this.GetTable<TblSettings>();
			}
		}

		/// <summary>
		/// With only a connection given, the SQLite dialect is chosen, so a bare connection must
		/// point at an SQLite database.
		/// </summary>
		public Main(IDbConnection connection) : 
				base(connection, new DbLinq.Sqlite.SqliteVendor())
		{
		}
		
		/// <summary>
		/// Lets the caller pick the SQL dialect instead of the SQLite default used by the
		/// single-connection constructor.
		/// </summary>
		public Main(IDbConnection connection, IVendor sqlDialect) : 
				base(connection, sqlDialect)
		{
		}
		
		public Main(IDbConnection connection, MappingSource mappingSource, IVendor sqlDialect) : 
				base(connection, mappingSource, sqlDialect)
		{
		}
	}
}
namespace MetroApp
{
	[Table(Name="main.Downloads")]
	public partial class Downloads: INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is passed on every PropertyChanging
		/// event, so listeners learn that the row is about to change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Nullable so the bit column can hold null as a third state apart from true and false.
		/// </summary>
		private System.Nullable<bool> _downloadStatus;
		
		private int _id;
		
		private string _videoDownloadUrl;
		
		private string _videoID;
		
		private string _videoTile;
		
        #region Extensibility Method Declarations
        /// <summary>
        /// Partial hooks run around each property change; a hook with no body in another part of
        /// this partial class is removed by the compiler together with its calls.
        /// </summary>
        partial void OnDownloadStatusChanging(System.Nullable<bool> value);
        partial void OnDownloadStatusChanged();
        partial void OnIDChanging(int value);
        partial void OnIDChanged();
        partial void OnVideoDownloadURLChanging(string value);
        partial void OnVideoDownloadURLChanged();
        partial void OnVideoIDChanging(string value);
        partial void OnVideoIDChanged();
        partial void OnVideoTileChanging(string value);
        partial void OnVideoTileChanged();
        #endregion
		
		public Downloads()
		{
		}
		
		[Column(Storage="_downloadStatus", Name="DownloadStatus", DbType="bit", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<bool> DownloadStatus
		{
			get
			{
				return this._downloadStatus;
			}
			set
			{
                // Lifted comparison: going from null to false counts as a change and raises
                // events, while assigning the same value, null included, raises none.
                if ((this._downloadStatus != value))
				{
					// The Changing hook and PropertyChanging event run before the field is
					// written, so handlers still see the old value; the Changed hook runs last,
					// after listeners have been told of the new value.
					this.OnDownloadStatusChanging(value);
					this.SendPropertyChanging();
					this._downloadStatus = value;
					this.SendPropertyChanged("DownloadStatus");
					this.OnDownloadStatusChanged();
				}
			}
		}
		
		/// <summary>
		/// Primary key whose value the database generates; CanBeNull is false, so this int column
		/// never maps to null.
		/// </summary>
		[Column(Storage="_id", Name="Id", DbType="integer", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int ID
		{
			get
			{
				return this._id;
			}
			set
			{
                if ((this._id != value))
				{
					this.OnIDChanging(value);
					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}
		
		/// <summary>
		/// The column name VideoDownloadURL differs in case from the property name; Name and
		/// Storage tie the column to this property and its field.
		/// </summary>
		[Column(Storage="_videoDownloadUrl", Name="VideoDownloadURL", DbType="varchar(256)", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string VideoDownloadUrl
		{
			get
			{
				return this._videoDownloadUrl;
			}
			set
			{
                // String != compares text, not references, so assigning an equal string held in a
                // different instance raises no events.
                if ((this._videoDownloadUrl != value))
				{
					this.OnVideoDownloadURLChanging(value);
					this.SendPropertyChanging();
					this._videoDownloadUrl = value;
					// The event carries the property name VideoDownloadUrl, not the column name,
					// so bindings must use the property name.
					this.SendPropertyChanged("VideoDownloadUrl");
					this.OnVideoDownloadURLChanged();
				}
			}
		}
		
		[Column(Storage="_videoID", Name="VideoID", DbType="varchar(256)", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string VideoID
		{
			get
			{
				return this._videoID;
			}
			set
			{
                if ((this._videoID != value))
				{
					this.OnVideoIDChanging(value);
					this.SendPropertyChanging();
					this._videoID = value;
					this.SendPropertyChanged("VideoID");
					this.OnVideoIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Maps the column named VideoTile, spelled as it stands in the table.
		/// </summary>
		[Column(Storage="_videoTile", Name="VideoTile", DbType="varchar(256)", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string VideoTile
		{
			get
			{
				return this._videoTile;
			}
			set
			{
                if ((this._videoTile != value))
				{
					this.OnVideoTileChanging(value);
					this.SendPropertyChanging();
					this._videoTile = value;
					this.SendPropertyChanged("VideoTile");
					this.OnVideoTileChanged();
				}
			}
		}
		
		/// <summary>
		/// PropertyChanging fires with an empty name, PropertyChanged with the changed property's
		/// name.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual so a subclass can change how notices are raised; with no subscribers nothing is
		/// sent.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds fresh event args carrying the name on each call, unlike the shared empty args
		/// used before a change.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
namespace MetroApp
{
	[Table(Name="main.Favourites")]
	public partial class Favourites: INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Same shared empty-name args as in Downloads, one instance per class.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _id;
		
		private string _videoAuthor;
		
		private string _videoDuration;
		
		private string _videoID;
		
		private string _videoImage;
		
		private string _videoTitile;
		
		private string _videoViews;
		
        #region Extensibility Method Declarations
        partial void OnIDChanging(int value);
        partial void OnIDChanged();
        partial void OnVideoAuthorChanging(string value);
        partial void OnVideoAuthorChanged();
        partial void OnVideoDurationChanging(string value);
        partial void OnVideoDurationChanged();
        partial void OnVideoIDChanging(string value);
        partial void OnVideoIDChanged();
        partial void OnVideoImageChanging(string value);
        partial void OnVideoImageChanged();
        partial void OnVideoTitileChanging(string value);
        partial void OnVideoTitileChanged();
        partial void OnVideoViewsChanging(string value);
        partial void OnVideoViewsChanged();
        #endregion
		
		/// <summary>
		/// Creates a blank row; the ID field holds 0 until set.
		/// </summary>
		public Favourites()
		{
		}
		
		/// <summary>
		/// Primary key in the lower-case id column, generated by the database and never null.
		/// </summary>
		[Column(Storage="_id", Name="id", DbType="integer", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int ID
		{
			get
			{
				return this._id;
			}
			set
			{
                if ((this._id != value))
				{
					this.OnIDChanging(value);
					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}
		
		[Column(Storage="_videoAuthor", Name="videoAuthor", DbType="varchar(256)", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string VideoAuthor
		{
			get
			{
				return this._videoAuthor;
			}
			set
			{
                if ((this._videoAuthor != value))
				{
					this.OnVideoAuthorChanging(value);
					this.SendPropertyChanging();
					this._videoAuthor = value;
					this.SendPropertyChanged("VideoAuthor");
					this.OnVideoAuthorChanged();
				}
			}
		}
		
		/// <summary>
		/// Duration is declared as varchar(20) text, so in code it compares as a string, not as a
		/// time span.
		/// </summary>
		[Column(Storage="_videoDuration", Name="videoDuration", DbType="varchar(20)", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string VideoDuration
		{
			get
			{
				return this._videoDuration;
			}
			set
			{
                if ((this._videoDuration != value))
				{
					this.OnVideoDurationChanging(value);
					this.SendPropertyChanging();
					this._videoDuration = value;
					this.SendPropertyChanged("VideoDuration");
					this.OnVideoDurationChanged();
				}
			}
		}
		
		[Column(Storage="_videoID", Name="videoID", DbType="varchar(256)", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string VideoID
		{
			get
			{
				return this._videoID;
			}
			set
			{
                if ((this._videoID != value))
				{
					this.OnVideoIDChanging(value);
					this.SendPropertyChanging();
					this._videoID = value;
					this.SendPropertyChanged("VideoID");
					this.OnVideoIDChanged();
				}
			}
		}
		
		[Column(Storage="_videoImage", Name="videoImage", DbType="varchar(256)", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string VideoImage
		{
			get
			{
				return this._videoImage;
			}
			set
			{
                if ((this._videoImage != value))
				{
					this.OnVideoImageChanging(value);
					this.SendPropertyChanging();
					this._videoImage = value;
					this.SendPropertyChanged("VideoImage");
					this.OnVideoImageChanged();
				}
			}
		}
		
		/// <summary>
		/// Column and property both use the spelling videoTitile, so queries must use VideoTitile.
		/// </summary>
		[Column(Storage="_videoTitile", Name="videoTitile", DbType="varchar(256)", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string VideoTitile
		{
			get
			{
				return this._videoTitile;
			}
			set
			{
                if ((this._videoTitile != value))
				{
					this.OnVideoTitileChanging(value);
					this.SendPropertyChanging();
					this._videoTitile = value;
					this.SendPropertyChanged("VideoTitile");
					this.OnVideoTitileChanged();
				}
			}
		}
		
		/// <summary>
		/// View counts are kept as text, so ordering by this column compares characters, not
		/// numbers.
		/// </summary>
		[Column(Storage="_videoViews", Name="videoViews", DbType="varchar(256)", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string VideoViews
		{
			get
			{
				return this._videoViews;
			}
			set
			{
                if ((this._videoViews != value))
				{
					this.OnVideoViewsChanging(value);
					this.SendPropertyChanging();
					this._videoViews = value;
					this.SendPropertyChanged("VideoViews");
					this.OnVideoViewsChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Same null-checked raising as in Downloads.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
