-- The tables of UtilityDataModel (see UtilityDataModel.SQLite.ssdl), made when the database file is missing.
CREATE TABLE Applications (Name nvarchar NOT NULL PRIMARY KEY, DateInstalled datetime NOT NULL, VersionInstalled nvarchar NOT NULL);
CREATE TABLE Configs (ApplicationName nvarchar NOT NULL REFERENCES Applications (Name), Name nvarchar NOT NULL, Value nvarchar, LastUpdated datetime NOT NULL, PRIMARY KEY (ApplicationName, Name));
CREATE TABLE Downloads (Path nvarchar NOT NULL PRIMARY KEY, Title nvarchar, Updated datetime NOT NULL, PercentComplete real NOT NULL, TotalBytes integer NOT NULL, BytesDownloaded integer NOT NULL, LastDownloadUpdate datetime NOT NULL, IsDownloading bit NOT NULL, FilePath nvarchar, Type nvarchar, IsReadyForPlayback bit NOT NULL, DownloadAttemptedCount int NOT NULL, ErrorMessage nvarchar, PlayOnContentType nvarchar, NeedsReset bit NOT NULL, Created datetime NOT NULL);
CREATE TABLE Favorites (Path nvarchar NOT NULL PRIMARY KEY, Title nvarchar, Updated datetime NOT NULL, Type nvarchar);
CREATE TABLE PathItems (Path nvarchar NOT NULL PRIMARY KEY, Title nvarchar, Type nvarchar, Updated datetime NOT NULL, DisableImageDisplay bit NOT NULL);
CREATE TABLE Playlists (Name nvarchar NOT NULL PRIMARY KEY);
CREATE TABLE PlaylistPaths (Path nvarchar NOT NULL PRIMARY KEY, PlaylistName nvarchar REFERENCES Playlists (Name), Title nvarchar, Updated datetime NOT NULL, Type nvarchar);
