/*
 * Holds one track as LibraryParser.ReadTrack fills it. Every string field starts as "", so code
 * such as FileExtracter can call Substring or StartsWith without null checks.
 */
namespace Library_Parser
{
    /// <summary>
    /// ライブラリの１曲。読めない項目は空文字列になる。
    /// </summary>
    public class Track
    {
        public string Name = "";
        public string Album = "";
        public string SortName = "";
        public string SortAlbum = "";
        public string TrackNumber = "";
        /// <summary>ファイルに書かれたままの日付（例 2014-03-15T08:00:00Z）</summary>
        public string ReleaseDate = "";
        /// <summary>再生回数が無ければ true</summary>
        public bool Unplayed = true;
        /// <summary>InLibrary なら MusicFolder からの相対パス、でなければ完全なパスまたは URL</summary>
        public string Location = "";
        public bool InLibrary = false;
        /// <summary>拡張子付きのファイル名</summary>
        public string FileName = "";
    }
}
