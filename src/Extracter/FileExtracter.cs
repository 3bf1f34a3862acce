/*
 * Picks the files to copy from a parsed playlist and reports their source paths, sizes and totals.
 * InFileSizes calls InFileNames, which calls SourceTracks, so one InFileSizes call sets
 * PlayListType, TotalCount and TotalSize. Playlists whose name matches "Podcasts?" go through
 * PodcastTracks. Other playlists are filtered by the MP3/AAC flags and labelled Album or Shuffle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Library_Parser;

namespace From_iTunes.Extracter {
	/// <summary>
	/// コピー元のファイル名とサイズを、出力側の OutFileNames_ と同じ曲・同じ順で返す。
	/// </summary>
	public class FileExtracter {
		public enum Ruby { None, Katakana, Roman }

		public string MusicLibraryPath{ get; set; } = "";
		public int PodcastMax{ get; set; } = 999;
		/// <summary>Podcast は未再生のものだけにする</summary>
		public bool UnPlayed{ get; set; } = true;
		public bool MP3Enable{ get; set; }
		public bool AACEnable{ get; set; }
		public bool AVCEnable{ get; set; }
		public int SfmTop{ get; set; }
		public int SfmLeft{ get; set; }
		/// <summary>"Album"、"Shuffle" または "Podcast"</summary>
		public string PlayListType{ get; private set; } = "";
		public int TotalCount{ get; private set; }
		public long TotalSize{ get; private set; }
		/// <summary>読みがなの警告は、ユーザーがキャンセルするまで出す</summary>
		protected bool alertRuby = true;

		/// <summary>受取りのプレイリストのコピー元ファイル名のコレクションを返す</summary>
		public List<string> InFileNames(Playlist playlist){
			List<string> inFileNames = new List<string>();
			foreach(Track track in SourceTracks(playlist)){
				// Paths inside the library are relative, so MusicLibraryPath is joined by plain
				// concatenation and needs its trailing separator, as LibraryParser.MusicFolder
				// has.
				inFileNames.Add(((track.InLibrary) ? MusicLibraryPath: "") + track.Location);
			}
			TotalCount = inFileNames.Count;
			return inFileNames;
		}

		/// <summary>受取りのプレイリストのコピー元ファイルのサイズを返す。無いファイルは 0</summary>
		public List<long> InFileSizes(Playlist playlist){
			List<long> inFileSizes = new List<long>();
			// Reset here because the loop below only adds, and it would otherwise keep the sum
			// from an earlier call.
			TotalSize = 0;
			foreach(string ifn in InFileNames(playlist)){
				FileInfo fli = new FileInfo(ifn);
				// A missing file is recorded as 0 rather than skipped, so index i still lines up
				// with InFileNames.
				inFileSizes.Add(fli.Exists ? fli.Length : 0);
				TotalSize += inFileSizes[inFileSizes.Count - 1];
			}
			return inFileSizes;
		}

		private List<Track> SourceTracks(Playlist playlist){
			List<Track> list = new List<Track>();
			// The pattern is unanchored, so a name such as "My Podcast" also matches.
			if(Regex.IsMatch(playlist.Name, "Podcasts?")){
				PlayListType = "Podcast";
				return PodcastTracks(playlist);
			}
			foreach(Track track in playlist.Tracks){
				if(track != null){
					string ext = Path.GetExtension(track.FileName).ToLower();
					// The extension is lower-cased first, so ".MP3" passes too; locations starting
					// with "http" are left out.
					if((MP3Enable && ext == ".mp3") || (AACEnable && ext == ".m4a")){
						if(!track.Location.StartsWith("http"))
							list.Add(track);
					}
				}
			}
			// アルバム毎に曲が並んでいればアルバム、でなければシャッフル
			PlayListType = (list.Count >= 2) ? "Album" : "Shuffle";
			// An album counts as scattered when its name shows up again after a run of another
			// album: A,A,B stays Album, A,B,A becomes Shuffle.
			List<string> albums = new List<string>();
			for(int i=0; i<list.Count; i++){
				if(i > 0 && list[i].Album == list[i-1].Album) continue;
				if(albums.Contains(list[i].Album)) PlayListType = "Shuffle";
				albums.Add(list[i].Album);
			}
			// Only the first two tracks are compared, and a number that won't parse counts as 0.
			// Track numbers 5,4,3 get reversed to 3,4,5.
			if(PlayListType == "Album"){
				int[] trknum = new int[2];
				int.TryParse(list[0].TrackNumber, out trknum[0]);
				int.TryParse(list[1].TrackNumber, out trknum[1]);
				if(trknum[0] > trknum[1])
					list.Reverse();
			}
			return list;
		}

		/// <summary>配信日の先頭10文字（例 2014-03-15）。短い・無い日付はそのまま</summary>
		protected static string ReleaseDay(Track track){
			return track.ReleaseDate.Substring(0, Math.Min(track.ReleaseDate.Length, 10));
		}

		/// <summary>OutFileNames_Podcast と同じく、アルバム・配信日の順に PodcastMax 本まで</summary>
		private List<Track> PodcastTracks(Playlist playlist){
			SortedList<string, Track> pdcsts = new SortedList<string, Track>();
			Dictionary<string, int> count = new Dictionary<string, int>();
			List<Track> list = new List<Track>();
			// Video (.mp4/.m4v) is chosen only when both audio flags are off and AVCEnable is on.
			bool audio = MP3Enable || AACEnable;
			foreach(Track trk in playlist.Tracks){
				if(trk != null){
					string ext = Path.GetExtension(trk.FileName).ToLower();
					bool enable = audio ? ((MP3Enable && ext == ".mp3") || (AACEnable && ext == ".m4a"))
					                    : (AVCEnable && Regex.IsMatch(ext, "(.mp4|.m4v)"));
					if(enable && !trk.Location.StartsWith("http")){
						string artRelDt = trk.Album + " " + ReleaseDay(trk);
						// Tracks with the same album and day get "@" appended until the key is
						// unique, e.g. "A 2014-03-15@", so none are dropped.
						while(pdcsts.ContainsKey(artRelDt)){ artRelDt += "@"; }
						pdcsts.Add(artRelDt, trk);
					}
				}
			}
			// Each album's counter starts at 1, and a track is taken while it is at most
			// PodcastMax. With PodcastMax 3 an album gives at most three tracks, and with 0 it
			// gives none. Tracks rejected by the unplayed filter don't use up the count.
			foreach(Track track in pdcsts.Values){
				if(!count.ContainsKey(track.Album)) count[track.Album] = 1;
				if((!this.UnPlayed || track.Unplayed) && !(count[track.Album] > this.PodcastMax)){
					count[track.Album]++;
					list.Add(track);
				}
			}
			return list;
		}
	}
}
