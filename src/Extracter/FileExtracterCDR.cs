/*
 * Turns a playlist into the destination paths its tracks would be copied to, in one of three
 * layouts: album folders with a shared Singles folder, numbered ten-track shuffle folders, or
 * per-show podcast folders. Each layout first keeps tracks whose extension is enabled and whose
 * location does not start with "http". It then makes each name Windows-safe through StringConvert
 * and, when NameRuby asks for it, replaces Japanese text with a katakana or romaji reading taken
 * from the name, the sort field or an MP3's ID3 sort tag. A missing reading can raise a dialog and
 * set lostRuby, which stays set on the instance and turns off further reading lookups in the album
 * and shuffle layouts. OutFldrNames then reduces any of these path lists to its distinct folders.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using Library_Parser;
using ID3;

namespace From_iTunes.Extracter {
	public class  FileExtracterCDR : FileExtracter{
		/// <summary>
		/// Starts as the working directory at construction. The setter accepts only a directory
		/// that exists; otherwise it throws ArgumentException and keeps the old value.
		/// </summary>
		DirectoryInfo    audioDirectory = new DirectoryInfo(".");
		public string AudioDirectory{
			get{ return audioDirectory.FullName; }
			set{
				DirectoryInfo di2 = new DirectoryInfo(value);
				if(!di2.Exists) throw new ArgumentException("指定された出力ディレクトリが有りません。");
				audioDirectory = di2;
			}
		}
		/// <summary>
		/// Destination root for podcast video files, with the same existence check as
		/// AudioDirectory; video paths do not add the playlist name below it.
		/// </summary>
		DirectoryInfo    videoDirectory = new DirectoryInfo(".");
		public string VideoDirectory{
			get{ return videoDirectory.FullName; }
			set{
				DirectoryInfo di2 = new DirectoryInfo(value);
				if(!di2.Exists) throw new ArgumentException("指定された出力ディレクトリが有りません。");
				videoDirectory = di2;
			}
		}
		/// <summary>
		/// Only Katakana and Roman turn on reading conversion; any other value keeps the
		/// Windows-safe names.
		/// </summary>
		private Ruby nameRuby;
		public Ruby NameRuby{
			get{ return nameRuby; }
			set{ nameRuby = value; }
		}
		/// <summary>
		/// Character limit for folder and file names before the extension. Shuffle folder names
		/// need at least 8, and over-long titles need at least 4, or Substring throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private int maxLength = 999;
		public int MaxLength{
			get{ return maxLength;  }
			set{ maxLength = value; }
		}
		/// <summary>
		/// Set when a missing reading is reported. Nothing in this class clears it, so later calls
		/// on the same instance skip reading conversion in the album and shuffle layouts.
		/// </summary>
		private bool lostRuby = false;
		public bool LostRuby{ get{ return lostRuby; } }

		/// <summary>受取りのアルバムのファイル名のコレクションを返す</summary>
		/// <param name="playlist">受取りのアルバム</param>
		public List<string> OutFileNames_Album(Playlist playlist){
			// Each path is AudioDirectory\playlist\NN album\NN title.ext: the folder number counts
			// album changes, and the file number is the track's own number.
			DirectoryInfo di = new DirectoryInfo(this.AudioDirectory + "\\" + playlist.Name);
			List<string> outFileNames = new List<string>();
			StringConvert strCnv = new StringConvert();
			int  trckNmbr1 = 0, trckNmbr2 = 0, sngls = 0;
			string trck = null, 
				s1=null, an=null,
				an1=null, an2=null;
//リストの曲順でアルバム・シャッフルかを決める
			int[] trknum = new int[2];
			// Null entries, disabled extensions and locations starting with "http" are dropped
			// before any numbering, so they never take a folder or Singles slot.
			List<Track> list = new List<Track>();
			foreach(Track track in playlist.Tracks){
				if(track != null){
					string ext = Path.GetExtension(track.FileName).ToLower();
					if((MP3Enable && ext == ".mp3") || (AACEnable && ext == ".m4a")){
						if(!track.Location.StartsWith("http"))
							list.Add(track);
					}
				}
			}
			// A track number that does not parse counts as 0. With fewer than two tracks there is
			// no order to read.
			if(list.Count > 1){
				int.TryParse(list[0].TrackNumber, out trknum[0]);
				int.TryParse(list[1].TrackNumber, out trknum[1]);
				if(trknum[0] > trknum[1])
					list.Reverse();
			}
//-- リストの曲順でアルバム・シャッフルかを決める-
			for(int i=0; i<list.Count; i++){
				// trck holds the track-number prefix while s1 is built and is reused later for the
				// folder number, so s1 must be built first. A track number that does not parse
				// gives no prefix.
				trck = null;
				if(int.TryParse(list[i].TrackNumber, out trckNmbr1))
					trck = string.Format("{0:D2} ", trckNmbr1);
				s1 =trck + strCnv.ToWindows(list[i].Name);
				// an2 keeps the previous track's folder name after any Singles substitution, so
				// runs can be compared below.
				an2 = an1;
				an1 = list[i].Album;
				// A track whose album differs from both of its neighbours goes to a shared Singles
				// folder. The first and last tracks have only one neighbour to compare. A lone
				// track has none and keeps its album folder.
				if(i==0){
					if(list.Count > 1 && list[i+1].Album != list[i].Album){
						an1 = (sngls == 0) ? "Singles": "Singles_" + sngls;
					}
				}else if(i < list.Count-1){
					if(list[i-1].Album != list[i].Album&& list[i+1].Album != list[i].Album){
						an1 = (sngls == 0) ? "Singles": "Singles_" + sngls;
					}
				}else{
					if(list[i-1].Album != list[i].Album){
						an1 = (sngls == 0) ? "Singles": "Singles_" + sngls;
					}
				}
				// sngls counts finished runs of singles. When the previous track was in a Singles
				// folder and this one is not, the next run goes to Singles_1, then Singles_2,
				// which keeps separate runs apart.
				if(an2 != null){
					if(an2 == "Singles" || Regex.IsMatch(an2, "^Singles_\\d")){
						if(!(an1 == "Singles") && !(Regex.IsMatch(an1, "^Singles_\\d"))){
							sngls++;
						}
					}
				}
				// Each change of folder advances the folder number, and the first track always
				// counts as a change because an2 is null. Example: albums A, A, B, C, C leave B
				// with no matching neighbour, giving 01 A, 02 Singles, 03 C; at the first C, sngls
				// becomes 1.
				if(an1 != an2){
					trckNmbr2++;
					trckNmbr1 =0;
				}
				an = strCnv.ToWindows(an1);
				//以下 カタカナ読み・ローマ字読みへの変換
				if(nameRuby == FileExtracter.Ruby.Katakana || nameRuby == FileExtracter.Ruby.Roman){
					
					// The reading comes from, in order, the converted title, the SortName, then
					// the ID3 TitleSort of MP3 files; a candidate is used only if its katakana
					// form passes JpnsChr. A title that already passes JpnsChr is left alone.
					ChrCheck chk = new ChrCheck();
					if(!lostRuby && chk.JpnsChr(s1)){
						if(!chk.JpnsChr(strCnv.ToKatakana(s1))){
							s1 = trck + strCnv.ToKatakana(list[i].Name);
						}else if(list[i].SortName != "" && !chk.JpnsChr(strCnv.ToKatakana(list[i].SortName))){
							s1 = trck + strCnv.ToKatakana(list[i].SortName);
						}else{
							// The ID3 file path is MusicLibraryPath plus the location for library
							// tracks, otherwise the location as stored.
							string src = ((list[i].InLibrary) ? MusicLibraryPath: "") + list[i].Location;
							string sortN = "";
							if((Path.GetExtension(src)).ToLower() == ".mp3"){
								ID3.ID3Tags id3 = new ID3.ID3Tags(src);
								sortN = id3.TitleSort;
							}
							if(sortN != "" && !chk.JpnsChr(strCnv.ToKatakana(sortN))){
								s1 = trck + strCnv.ToKatakana(sortN);
							}else if(alertRuby){
								// With alertRuby on, a missing reading sets lostRuby and shows an
								// OK/Cancel warning, and Cancel turns alertRuby off so no further
								// dialogs appear. With alertRuby off, the Windows name is kept
								// silently and lostRuby is unchanged.
								lostRuby = true;
								DialogResult r = MessageBox.Show("アルバム「" + list[i].Album + "」の\r曲名「" + list[i].Name + "」の読みがなが有りません。\r「名前(読み)」フィールドに記入してください。", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
								if(r == DialogResult.Cancel) alertRuby = false;
							}
						}
					}
					// The album name goes through the same fallbacks using SortAlbum and the ID3
					// AlbumSort. It is skipped when this track's title lookup has just set
					// lostRuby.
					if(!lostRuby && chk.JpnsChr(an)){
						if(!chk.JpnsChr(strCnv.ToKatakana(an))){ an = strCnv.ToKatakana(an); }
						else if(list[i].SortAlbum != "" && !chk.JpnsChr(strCnv.ToKatakana(list[i].SortAlbum))){ an = strCnv.ToKatakana(list[i].SortAlbum); }
						else{
							string src = ((list[i].InLibrary) ? MusicLibraryPath: "") + list[i].Location;
							string sortA = "";
							if((Path.GetExtension(src)).ToLower() == ".mp3"){
								ID3.ID3Tags id3 = new ID3.ID3Tags(src);
								sortA = id3.AlbumSort;
							}
							if(sortA != "" && !chk.JpnsChr(strCnv.ToKatakana(sortA))){ an = strCnv.ToKatakana(sortA); }
							else if(alertRuby){
								lostRuby = true;
								DialogResult r = MessageBox.Show("アルバム「" + list[i].Album + "」の読みがなが有りません。\r「アルバム(読み)」フィールドに記入してください。", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
								if(r == DialogResult.Cancel) alertRuby = false;
							}
						}
					}
//以下 ローマ字読みへの変換
					if(nameRuby == FileExtracter.Ruby.Roman){	
						// Romaji is made from whatever an and s1 hold now, so a name with no
						// reading found reaches ToRoman in its Windows form.
						an = strCnv.ToRoman(an);
						s1 = strCnv.ToRoman(s1);
					}
					// Only now does trck switch to the folder number, after s1 already carries its
					// track prefix.
					trck = string.Format("{0:D2} ", trckNmbr2);
					an =  trck + an;
					if( an.Length > maxLength){ //歴史的な文字のへんかんによる文字列の伸長に備える
						an = an.Substring(0, maxLength);
					}
					if(an.Length > maxLength){
						an = an.Substring(0, maxLength);
					}
					// Titles over the limit are cut to four below it, leaving room for the
					// extension: with maxLength 20, a 25-character title becomes 16 characters,
					// then 20 with ".mp3".
					if(s1.Length > maxLength){
						s1 = s1.Substring(0, maxLength - 4);
					}
				}else{
					// Without a reading mode, neither folder nor file names are trimmed to
					// maxLength.
					trck = string.Format("{0:D2} ", trckNmbr2);
					an =  trck + an;
				}
//-- 以上 カタカナ読み・ローマ読みへの変換ここまで--------
				s1 += Path.GetExtension(list[i].FileName);
				outFileNames.Add(di.FullName + "\\" + an + "\\" + s1);
			}
			return outFileNames;
		}
		//受取りのシャフルのファイル名のコレクションを返す
		public List<string> OutFileNames_Shuffle(Playlist playlist){
			// Paths are AudioDirectory\playlist\name range\NNN title.ext, with files numbered from
			// 001 across the whole list and ten tracks in each folder.
			DirectoryInfo di = new DirectoryInfo(this.AudioDirectory + "\\" + playlist.Name);
			List<string> outFileNames = new List<string>();
			StringConvert strCnv = new StringConvert();
			List<Track> list = new List<Track>();
			int trackNumber = 1, durNo =0, count = 0;
			string s1 =null, s2=null, trck=null;
			// The range width comes from the full track array, including entries filtered out
			// below, so 100 or more listed tracks give three-digit ranges even if fewer are kept.
			int howSongs = playlist.Tracks.Length;
			foreach(Track track in playlist.Tracks){
				if(track != null){
					string ext = Path.GetExtension(track.FileName).ToLower();
					if((MP3Enable && ext == ".mp3") || (AACEnable && ext == ".m4a")){
						if(!track.Location.StartsWith("http"))
							list.Add(track);
					}
				}
			}
			foreach(Track trk in list){
				// Every tenth kept track opens a new folder name. The post-increment makes the two
				// ends differ: with durNo 0 the start is 0*10+1 = 1 and the end uses the new durNo
				// 1, giving "01-10", then "11-20". The playlist name is cut to leave eight
				// characters for the space and range.
				if(count % 10 == 0){
					if(playlist.Name.Length <= maxLength - 8)
						s2 = playlist.Name + " ";
					else
						s2 = playlist.Name.Substring(0, maxLength - 8) + " ";
					if(howSongs < 100)
						s2 += string.Format("{0:D2}-", durNo++ * 10 + 1) + string.Format("{0:D2}", durNo * 10);
					else
						s2 += string.Format("{0:D3}-", durNo++ * 10 + 1) + string.Format("{0:D3}", durNo * 10);
				}
				count++;
				s1 = strCnv.ToWindows(trk.Name);
				//以下 カタカナ読み・ローマ字変換
				if(nameRuby == FileExtracter.Ruby.Katakana || nameRuby == FileExtracter.Ruby.Roman){
					ChrCheck chk = new ChrCheck();
					// This uses the same title fallbacks as the album layout; there is no album
					// folder name to convert here.
					if(!lostRuby && chk.JpnsChr(s1)){
						if(!chk.JpnsChr(strCnv.ToKatakana(s1))){
							s1 = strCnv.ToKatakana(trk.Name);
						}else if(trk.SortName != "" && !chk.JpnsChr(strCnv.ToKatakana(trk.SortName))){
							s1 = strCnv.ToKatakana(trk.SortName);
						}else{
							string src = ((trk.InLibrary) ? MusicLibraryPath: "") + trk.Location;
							string sortN = "";
							if((Path.GetExtension(src)).ToLower() == ".mp3"){
								ID3.ID3Tags id3 = new ID3.ID3Tags(src);
								sortN = id3.TitleSort;
							}
							if(sortN != "" && !chk.JpnsChr(strCnv.ToKatakana(sortN))){
								s1 = strCnv.ToKatakana(sortN);
							}else if(alertRuby){
								lostRuby = true;
								DialogResult r = MessageBox.Show("アルバム「" + trk.Album + "」の\r曲名「" + trk.Name + "」の読みがなが有りません。\r「名前(読み)」フィールドに記入してください。", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
								if(r == DialogResult.Cancel) alertRuby = false;
							}
						}
					}
				}
				if(nameRuby == FileExtracter.Ruby.Roman) s1 = strCnv.ToRoman(s1);
				trck = string.Format("{0:D3} ", (trackNumber++));
				s1 = trck + s1;
				// Unlike the album layout, this trim applies whether or not a reading mode is set.
				if(s1.Length > maxLength) s1 = s1.Substring(0, maxLength - 4);
				s1 += Path.GetExtension(trk.FileName);
				outFileNames.Add(di.FullName  + "\\" + s2 + "\\" +  s1);
			}
			// The last folder's range end is cut back to the real count. For example, with 23
			// tracks, durNo is 3, and indexes 20 to 22 have "-30" replaced with "-23" throughout
			// the path. With no tracks there is nothing to cut back.
			for(int j= Math.Max(durNo * 10 -10, 0); j < count; j++){
				if(howSongs < 100)
					outFileNames[j] = outFileNames[j].Replace(string.Format("-{0:D2}",durNo * 10), string.Format("-{0:D2}", count));
				else
					outFileNames[j] = outFileNames[j].Replace(string.Format("-{0:D3}",durNo * 10), string.Format("-{0:D3}", count));
				
			}
			return outFileNames;
		}
		//受取りのPodcastのファイル名のコレクションを返す
		public List<string> OutFileNames_Podcast(Playlist playlist){
			// Audio episodes go to AudioDirectory\playlist\show\title.ext and video episodes to
			// VideoDirectory\show\title.ext.
			DirectoryInfo musicFldrInf = new DirectoryInfo(this.AudioDirectory + "\\" + playlist.Name);
			DirectoryInfo movieFldrInf = new DirectoryInfo(this.VideoDirectory);
			List<string> outFileNames = new List<string>();
			StringConvert strCnv = new StringConvert();
			// pdcstCount maps each album to one more than the number of its episodes taken so far.
			Dictionary<string, int> pdcstCount = new Dictionary<string, int>();
			SortedList<string, Track> pdcsts = new SortedList<string, Track>();
			string s1=null, s2= null, an = null;
			bool xst = false ;
			// When MP3 or AAC is enabled, only audio is handled and the method returns at the end
			// of this block, so the video branch runs only when both are off.
			if(MP3Enable || AACEnable){
				foreach(Track trk in playlist.Tracks){
					if(trk != null){
						string ext = Path.GetExtension(trk.FileName).ToLower();
						if((MP3Enable && ext == ".mp3") || (AACEnable && ext == ".m4a")){
							if(!trk.Location.StartsWith("http")){
								// The key is the album plus the first ten characters of the
								// release date, or all of a shorter or missing one. Episodes with
								// the same key get "@" added until the key is unique. SortedList
								// then gives the episodes in order of album, then date.
								string artRelDt = trk.Album + " " + ReleaseDay(trk);
								while(pdcsts.ContainsKey(artRelDt)){ artRelDt += "@"; }
								pdcsts.Add(artRelDt, trk);
							}
						}
					}
				}
				foreach(Track track in pdcsts.Values){
					// For a new album the indexer throws KeyNotFoundException, which is caught to
					// start that album at 1.
					try{ int d = pdcstCount[track.Album]; }catch{ pdcstCount[track.Album] = 1; }
					// An episode is taken when unplayed-only mode is off or the episode is
					// unplayed, and its album count is not above PodcastMax. With PodcastMax 2,
					// counts 1 and 2 pass and become 2 and 3, and the third episode sees 3 and is
					// skipped. Skipped episodes do not advance the count.
					xst = ((!this.UnPlayed || track.Unplayed) && !(pdcstCount[track.Album] > this.PodcastMax));
					if(xst){
						s1 = strCnv.ToWindows(track.Name);
						pdcstCount[track.Album]++;
						an = strCnv.ToWindows(track.Album);
						//以下 日付をファイル名に挿入
						if(track.ReleaseDate != ""){
							// The date prefix is added only when the title shows none of these
							// numbering forms: vol. numbers, digit groups split by any character
							// (the unescaped dot matches anything), month-day or episode-number
							// forms, or #n. The date loses its hyphens and is joined with an
							// underscore; Path.GetFileName keeps only the text after a last slash
							// or backslash.
							if(!( Regex.IsMatch(s1.ToLower(), "vol\\.\\w+\\d+") || Regex.IsMatch(s1.ToLower(), "vol\\.\\d+")
							  || Regex.IsMatch(s1, "\\d\\d.\\d\\d.\\d\\d") || Regex.IsMatch(s1, "\\d\\d.\\d\\d.\\d") || Regex.IsMatch(s1, "\\d\\d.\\d.\\d\\d") ||  Regex.IsMatch(s1, "\\d\\d.\\d.\\d")
							  || Regex.IsMatch(s1, "\\d+月\\d+日") || Regex.IsMatch(s1, "第\\d+回") || Regex.IsMatch(s1, "#\\d+") )){
								s1 = ReleaseDay(track).Replace("-", "") + "_" + Path.GetFileName(s1);
							}
						}
						//以上 日付をファイル名に挿入
						//以下 カタカナ読み・ローマ字変換
						if(nameRuby == FileExtracter.Ruby.Katakana || nameRuby == FileExtracter.Ruby.Roman){
							// The fallbacks match the album layout, but lostRuby is not checked
							// here, so each episode is still tried after an earlier one was
							// reported.
							ChrCheck chk = new ChrCheck();
							if(chk.JpnsChr(s1)){
								if(!chk.JpnsChr(strCnv.ToKatakana(s1))){
									s1 = s2 + strCnv.ToKatakana(track.Name);
								}else if(track.SortName != "" && !chk.JpnsChr(strCnv.ToKatakana(track.SortName))){
									s1 = s2 + strCnv.ToKatakana(track.SortName);
								}else{
									string src = ((track.InLibrary) ? MusicLibraryPath: "") + track.Location;
									string sortN = "";
									if((Path.GetExtension(src)).ToLower() == ".mp3"){
										ID3.ID3Tags id3 = new ID3.ID3Tags(src);
										sortN = id3.TitleSort;
									}
									if(sortN != "" && !chk.JpnsChr(strCnv.ToKatakana(sortN))){
										s1 = s2 + strCnv.ToKatakana(sortN);
									}else if(alertRuby){
										lostRuby = true;
										DialogResult r = MessageBox.Show("PodCast「" + track.Album + "」の\r題名「" + track.Name + "」の読みがなが有りません。\r「名前(読み)」フィールドに記入してください。", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
										if(r == DialogResult.Cancel) alertRuby = false;
									}
								}
							}
							if(chk.JpnsChr(an)){
								if(!chk.JpnsChr(strCnv.ToKatakana(an))){
									an = strCnv.ToKatakana(an);
								}else if(track.SortAlbum != "" && !chk.JpnsChr(strCnv.ToKatakana(track.SortAlbum))){
									an = strCnv.ToKatakana(track.SortAlbum);
								}else{
									string src = ((track.InLibrary) ? MusicLibraryPath: "") + track.Location;
									string sortA = "";
									if((Path.GetExtension(src)).ToLower() == ".mp3"){
										ID3.ID3Tags id3 = new ID3.ID3Tags(src);
										sortA = id3.AlbumSort;
									}
									if(sortA != "" && !chk.JpnsChr(strCnv.ToKatakana(sortA))){
										an = strCnv.ToKatakana(sortA);
									}else if(alertRuby){
										lostRuby = true;
										DialogResult r = MessageBox.Show("PodCast「" + track.Album + "」の読みがなが有りません。\r「アルバム名(読み)」フィールドに記入してください。", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
										if(r == DialogResult.Cancel) alertRuby = false;
									}
								}
							}
							if(nameRuby == FileExtracter.Ruby.Roman){
								an = strCnv.ToRoman(an);
								s1 = strCnv.ToRoman(s1);
							}
							// Like romaji, trimming to maxLength happens only in a reading mode.
							if(an.Length > maxLength){ an = an.Substring(0, maxLength); }
							if(an.Length > maxLength){ an = an.Substring(0, maxLength); }
							if(s1.Length > maxLength){ s1 = s1.Substring(0, maxLength - 4); }
						}
//-- 以上 カタカナ読み・ローマ字変換ここまで --
						s1 += Path.GetExtension(track.FileName);
						outFileNames.Add(musicFldrInf.FullName + "\\" + an + "\\" + s1);
					}
				}
				return outFileNames;
			}
			// Video files are picked by an extension matching .mp4 or .m4v and keyed exactly like
			// audio episodes.
			if(AVCEnable){
				foreach(Track trk in playlist.Tracks){
					if(trk != null){
						string ext = Path.GetExtension(trk.FileName).ToLower();
						if(AVCEnable && Regex.IsMatch(ext, "(.mp4|.m4v)")){
							if(!trk.Location.StartsWith("http")){
								string artRelDt = trk.Album + " " + ReleaseDay(trk);
								while(pdcsts.ContainsKey(artRelDt)){ artRelDt += "@"; }
								pdcsts.Add(artRelDt, trk);
							}
						}
					}
				}
				foreach(Track track in pdcsts.Values){
					try{ int d = pdcstCount[track.Album]; }catch{ pdcstCount[track.Album] = 1; }
					xst = ((!this.UnPlayed || track.Unplayed) && !(pdcstCount[track.Album] > this.PodcastMax));
					if(xst){
						s1 = track.Name + Path.GetExtension(track.FileName).ToLower();
						pdcstCount[track.Album]++;
						an = strCnv.ToWindows(track.Album);
						s1 = strCnv.ToWindows(track.Name);
						//以下 番号をファイル名に挿入
						if(track.ReleaseDate != ""){
							if(!( Regex.IsMatch(s1.ToLower(), "vol\\.\\w+\\d+") || Regex.IsMatch(s1.ToLower(), "vol\\.\\d+")
							  || Regex.IsMatch(s1, "\\d\\d.\\d\\d.\\d\\d") || Regex.IsMatch(s1, "\\d\\d.\\d\\d.\\d") || Regex.IsMatch(s1, "\\d\\d.\\d.\\d\\d") ||  Regex.IsMatch(s1, "\\d\\d.\\d.\\d")
							  || Regex.IsMatch(s1, "\\d+月\\d+日") || Regex.IsMatch(s1, "第\\d+回") || Regex.IsMatch(s1, "#\\d+") )){
								// Instead of a date, video titles get the episode's ordinal within
								// its show. The first episode taken leaves the count at 2, so it
								// is numbered 1.
								s1 = (pdcstCount[track.Album]-1).ToString()  + " " + Path.GetFileName(s1);
							}
						}
						//以上 番号をファイル名に挿入
						//以下 カタカナ読み・ローマ字変換
						if(nameRuby == FileExtracter.Ruby.Katakana || nameRuby == FileExtracter.Ruby.Roman){
							ChrCheck chk = new ChrCheck();
							if(chk.JpnsChr(s1)){
								if(!chk.JpnsChr(strCnv.ToKatakana(s1))){
									s1 = s2 + strCnv.ToKatakana(track.Name);
								}else if(track.SortName != "" && !chk.JpnsChr(strCnv.ToKatakana(track.SortName))){
									s1 = s2 + strCnv.ToKatakana(track.SortName);
								}else{
									string src = ((track.InLibrary) ? MusicLibraryPath: "") + track.Location;
									string sortN = "";
									if((Path.GetExtension(src)).ToLower() == ".mp3"){
										ID3.ID3Tags id3 = new ID3.ID3Tags(src);
										sortN = id3.TitleSort;
									}
									if(sortN != "" && !chk.JpnsChr(strCnv.ToKatakana(sortN))){
										s1 = s2 + strCnv.ToKatakana(sortN);
									}else if(alertRuby){
										lostRuby = true;
										DialogResult r = MessageBox.Show("PodCast「" + track.Album + "」の\r題名「" + track.Name + "」の読みがなが有りません。\r「名前(読み)」フィールドに記入してください。", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
										if(r == DialogResult.Cancel) alertRuby = false;
									}
								}
							}
							if(chk.JpnsChr(an)){
								if(!chk.JpnsChr(strCnv.ToKatakana(an))){
									an = strCnv.ToKatakana(an);
								}else if(track.SortAlbum != "" && !chk.JpnsChr(strCnv.ToKatakana(track.SortAlbum))){
									an = strCnv.ToKatakana(track.SortAlbum);
								}else{
									string src = ((track.InLibrary) ? MusicLibraryPath: "") + track.Location;
									string sortA = "";
									if((Path.GetExtension(src)).ToLower() == ".mp3"){
										ID3.ID3Tags id3 = new ID3.ID3Tags(src);
										sortA = id3.AlbumSort;
									}
									if(sortA != "" && !chk.JpnsChr(strCnv.ToKatakana(sortA))){
										an = strCnv.ToKatakana(sortA);
									}else if(alertRuby){
										lostRuby = true;
										DialogResult r = MessageBox.Show("PodCast「" + track.Album + "」の読みがなが有りません。\r「アルバム名(読み)」フィールドに記入してください。", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
										if(r == DialogResult.Cancel) alertRuby = false;
									}
								}
							}
							if(nameRuby == FileExtracter.Ruby.Roman){
								an = strCnv.ToRoman(an);
								s1 = strCnv.ToRoman(s1);
							}
							if(an.Length > maxLength){ an = an.Substring(0, maxLength); }
							if(an.Length > maxLength){ an = an.Substring(0, maxLength); }
							if(s1.Length > maxLength){ s1 = s1.Substring(0, maxLength - 4); }
						}
//-- 以上 カタカナ読み・ローマ字変換ここまで --
						s1 += Path.GetExtension(track.FileName);
						outFileNames.Add(movieFldrInf.FullName + "\\" + an + "\\" + s1);
					}
				}
			}
			return outFileNames;
		}
		//ファイル名コレクションからフォルダ名コレクションを得る
		public List<string> OutFldrNames(List<string> outFileNames, bool sort){
			// Collects each path's directory once, in first-seen order; Find stops at the first
			// match, which sets fldrxst. When sort is true, the list is then ordered by
			// List.Sort's default string comparison.
			List<string> outFldrNames = new List<string>();
			outFileNames.ForEach(delegate(string ofn){
				bool fldrxst = false;
				outFldrNames.Find(delegate(string fdn){
					if(fdn == Path.GetDirectoryName(ofn)) fldrxst = true;
					return fldrxst;
				});
				if(!fldrxst) outFldrNames.Add(Path.GetDirectoryName(ofn));	
			});
			if(sort) outFldrNames.Sort();
			return outFldrNames;
		}
	}
//-- FileExtract ここまで ------
	public class ChrCheck{
		/// <summary>
		/// Returns true at the first character whose code is below 20, or above 127 and outside
		/// 65377 to 65439, the Unicode halfwidth katakana block (U+FF61 to U+FF9F). ASCII codes 20
		/// to 127 and halfwidth katakana therefore pass, and an empty string returns false. Callers
		/// treat false as a name usable without a reading.
		/// </summary>
		public bool JpnsChr(string inString){
			bool retVa = false;
			for(int i=0; i<inString.Length; i++){
				int a = inString[i];
				if(a < 20 || 127 < a){
					if(a < 65377 || 65439 < a){
						retVa = true;
						break;
					}
				}
			}
			return retVa;
		}
	}
}
