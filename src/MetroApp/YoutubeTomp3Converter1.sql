-- Schema of the settings database, run at every start (DbHelper.CreateDatabase).
-- {0} is the output folder, bound as a parameter. The settings row is inserted only when absent.
CREATE TABLE IF NOT EXISTS tblSettings (
    id integer PRIMARY KEY,
    AutoPasteUrlFromClipboars bit,
    AutoStartAtWindowsStartUp bit,
    DesiredAudioQuality varchar(256),
    mp3TagAddArtWork bit,
    mp3TagAutoCompleteTagsIfPossible bit,
    mp3TagDefaultAlbum varchar(256),
    mp3TagDefaultArtist varchar(256),
    mp3TagDefaultComment varchar(256),
    mp3TagDefaultGenere varchar(256),
    mp3TagDefaultTitle varchar(256),
    Mp3TagDefaultYear varchar(8),
    Mp3TagTrackNumber integer,
    mp3TagUserCurrentYearAsYearTag bit,
    mp3TaguseYoutubeTile bit,
    mp3TagUseYoutubeUploaderAsArtist bit,
    NotifyWhenPastingAddedURl bit,
    NumberOfParallelDownloads integer,
    OutputAddNumberingForDownload bit,
    OutputFolder nvarchar(256),
    OutputIncludeDownloadDate bit,
    OutPutIncludeOriginalYoutubeTile bit,
    OutputPostfix varchar(15),
    OutputPrefix varchar(15),
    OutPutSeparator varchar(100),
    ProxyIp varchar(256),
    ProxyPassword varchar(256),
    ProxyPort integer,
    ProxyType varchar(100),
    ProxyUserName varchar(256),
    TurnOfComputerIFProcessedFinishSuccessfully bit
);

CREATE TABLE IF NOT EXISTS Downloads (
    Id integer PRIMARY KEY,
    DownloadStatus bit,
    VideoDownloadURL varchar(256),
    VideoID varchar(256),
    VideoTile varchar(256)
);

CREATE TABLE IF NOT EXISTS Favourites (
    id integer PRIMARY KEY,
    videoAuthor varchar(256),
    videoDuration varchar(20),
    videoID varchar(256),
    videoImage varchar(256),
    videoTitile varchar(256),
    videoViews varchar(256)
);

INSERT OR IGNORE INTO tblSettings (id, AutoPasteUrlFromClipboars, AutoStartAtWindowsStartUp, DesiredAudioQuality,
    mp3TagAddArtWork, mp3TagAutoCompleteTagsIfPossible, mp3TagDefaultAlbum, mp3TagDefaultArtist, mp3TagDefaultComment,
    mp3TagDefaultGenere, mp3TagDefaultTitle, Mp3TagDefaultYear, Mp3TagTrackNumber, mp3TagUserCurrentYearAsYearTag,
    mp3TaguseYoutubeTile, mp3TagUseYoutubeUploaderAsArtist, NotifyWhenPastingAddedURl, NumberOfParallelDownloads,
    OutputAddNumberingForDownload, OutputFolder, OutputIncludeDownloadDate, OutPutIncludeOriginalYoutubeTile,
    OutputPostfix, OutputPrefix, OutPutSeparator, ProxyIp, ProxyPassword, ProxyPort, ProxyType, ProxyUserName,
    TurnOfComputerIFProcessedFinishSuccessfully)
VALUES (1, 0, 0, 'Extreme Quality MP3( 128 Kbits/s 44 khz Stero)',
    1, 0, '', '', '',
    'No genre', '', '2000', 1, 1,
    1, 1, 1, 2,
    0, {0}, 0, 1,
    '', '', '_ (Underline)', '', '', NULL, 'No Proxy', '',
    0);
