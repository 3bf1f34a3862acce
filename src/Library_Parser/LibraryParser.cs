/*
 * Reads an iTunes XML property list into Track and Playlist objects, doing all the work in the
 * constructor. It sets the music folder first, because ReadTrack uses it to make library paths
 * relative. Next it builds a table of tracks keyed by the Track ID key text. Last it resolves each
 * playlist's items against that table. Bad XML or a malformed file URL throws out of the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Library_Parser
{
    /// <summary>
    /// iTunes Music Library.xml（XML プロパティリスト）を読み込む。
    /// </summary>
    public class LibraryParser
    {
        private string musicFolder = "";
        /// <summary>ミュージックフォルダーのローカルパス（区切り文字で終わる）</summary>
        public string MusicFolder
        {
            get { return musicFolder; }
        }

        private Playlist[] playlists = new Playlist[0];
        /// <summary>ファイルの順のプレイリスト</summary>
        public Playlist[] Playlists
        {
            get { return playlists; }
        }

        public LibraryParser(string path)
        {
            XmlDocument doc = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();
            // With DTDs ignored and no resolver, the plist DOCTYPE is never fetched.
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(path, settings))
            {
                doc.Load(reader);
            }
            // Takes the root element's first dict child, which holds the top-level keys.
            Dictionary<string, XmlElement> top = ReadDict(doc.DocumentElement["dict"]);

            if (top.ContainsKey("Music Folder"))
            {
                musicFolder = ToLocalPath(top["Music Folder"].InnerText);
                // A trailing separator is added so the prefix test in ReadTrack can't match a
                // sibling folder with a longer name.
                if (!musicFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    musicFolder += Path.DirectorySeparatorChar;
            }

            Dictionary<string, Track> tracks = new Dictionary<string, Track>();
            if (top.ContainsKey("Tracks"))
            {
                foreach (KeyValuePair<string, XmlElement> pair in ReadDict(top["Tracks"]))
                {
                    // If a Track ID repeats, the later entry replaces the earlier one.
                    tracks[pair.Key] = ReadTrack(ReadDict(pair.Value));
                }
            }

            List<Playlist> lists = new List<Playlist>();
            if (top.ContainsKey("Playlists"))
            {
                foreach (XmlNode node in top["Playlists"].ChildNodes)
                {
                    if (node.Name != "dict") continue;
                    Dictionary<string, XmlElement> dict = ReadDict((XmlElement)node);
                    Playlist playlist = new Playlist();
                    if (dict.ContainsKey("Name")) playlist.Name = dict["Name"].InnerText;
                    List<Track> items = new List<Track>();
                    if (dict.ContainsKey("Playlist Items"))
                    {
                        foreach (XmlNode item in dict["Playlist Items"].ChildNodes)
                        {
                            if (item.Name != "dict") continue;
                            Dictionary<string, XmlElement> itemDict = ReadDict((XmlElement)item);
                            // A missing or unknown Track ID leaves null in the list, so item
                            // positions match the file.
                            Track track = null;
                            if (itemDict.ContainsKey("Track ID"))
                                tracks.TryGetValue(itemDict["Track ID"].InnerText, out track);
                            items.Add(track);
                        }
                    }
                    playlist.Tracks = items.ToArray();
                    lists.Add(playlist);
                }
            }
            playlists = lists.ToArray();
        }

        private Track ReadTrack(Dictionary<string, XmlElement> dict)
        {
            Track track = new Track();
            track.Name = Text(dict, "Name");
            track.Album = Text(dict, "Album");
            track.SortName = Text(dict, "Sort Name");
            track.SortAlbum = Text(dict, "Sort Album");
            track.TrackNumber = Text(dict, "Track Number");
            track.ReleaseDate = Text(dict, "Release Date");
            // Any Play Count key, even 0, marks the track as played.
            track.Unplayed = !dict.ContainsKey("Play Count");
            string location = Text(dict, "Location");
            // Only file URLs are turned into local paths; other locations, such as http URLs, are
            // kept as given.
            if (location.StartsWith("file:"))
            {
                location = ToLocalPath(location);
                track.FileName = Path.GetFileName(location);
                // ミュージックフォルダー内のファイルは MusicFolder からの相対パスにする
                if (musicFolder != "" && location.StartsWith(musicFolder, StringComparison.Ordinal))
                {
                    track.InLibrary = true;
                    location = location.Substring(musicFolder.Length);
                }
            }
            else
            {
                track.FileName = Path.GetFileName(location);
            }
            track.Location = location;
            return track;
        }

        private static string Text(Dictionary<string, XmlElement> dict, string key)
        {
            return dict.ContainsKey(key) ? dict[key].InnerText : "";
        }

        private static string ToLocalPath(string url)
        {
            // Uri.LocalPath decodes percent-escapes; a relative or invalid string makes the
            // constructor throw.
            return new Uri(url).LocalPath;
        }

        /// <summary>
        /// dict 要素の key と値の組を読む。
        /// </summary>
        private static Dictionary<string, XmlElement> ReadDict(XmlElement dict)
        {
            // Plist dicts alternate key and value elements. The last key is held until the next
            // element pairs with it, and non-element nodes are skipped. A key with no value after
            // it is dropped, and if a key repeats, the last value wins.
            Dictionary<string, XmlElement> values = new Dictionary<string, XmlElement>();
            string key = null;
            foreach (XmlNode node in dict.ChildNodes)
            {
                if (!(node is XmlElement)) continue;
                if (node.Name == "key")
                {
                    key = node.InnerText;
                }
                else if (key != null)
                {
                    values[key] = (XmlElement)node;
                    key = null;
                }
            }
            return values;
        }
    }
}
