// Stand-in for the outside ID3 tag library, which no package registry serves: only the members
// that the extracters call, handing the reading on to the TagLibSharp package.
namespace ID3
{
    /// <summary>
    /// Reads the sort tags of an MP3 file; a tag that is absent gives "".
    /// </summary>
    public class ID3Tags
    {
        public string TitleSort = "";
        public string AlbumSort = "";

        public ID3Tags(string path)
        {
            using (TagLib.File file = TagLib.File.Create(path, TagLib.ReadStyle.None))
            {
                TitleSort = file.Tag.TitleSort ?? "";
                AlbumSort = file.Tag.AlbumSort ?? "";
            }
        }
    }
}
