namespace ELNONO.Classes
{
    /// <summary>
    /// 最新バージョン情報（新しいバージョンがなければ desc は ""）
    /// </summary>
    public class LatestVersionJson
    {
        public bool success;
        public string desc;
        public string url;
    }
}
