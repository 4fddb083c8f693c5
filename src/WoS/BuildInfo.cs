/*
 * A plain holder with setters for a build's game version string, its internal version number and a
 * version-check URL.
 */
namespace WoS
{
    public class BuildInfo
    {
        public BuildInfo()
        {
        }

        public string GameVersion
        {
            get;
            set;
        }

        public int InternalVersion
        {
            get;
            set;
        }

        public string CheckVersionUrl
        {
            get;
            set;
        }
    }
}
