/*
 * A plain holder with setters for a GameUpdate flag, a latest game version string and a game
 * update URL.
 */
namespace WoS
{
    public class VersionInfo
    {
        public VersionInfo()
        {
        }

        public bool GameUpdate
        {
            get;
            set;
        }

        public string LatestGameVersion
        {
            get;
            set;
        }

        public string GameUpdateUrl
        {
            get;
            set;
        }
    }
}
