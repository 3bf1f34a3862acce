namespace Library_Parser
{
    /// <summary>
    /// プレイリスト。Tracks はリストの曲順で、ライブラリに無い曲は null。
    /// </summary>
    public class Playlist
    {
        public string Name = "";
        public Track[] Tracks = new Track[0];
    }
}
