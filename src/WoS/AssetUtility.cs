/*
 * Maps asset names to file paths under Assets/GameMain, one folder and extension per kind: tables
 * as .txt, dictionaries as .xml, entities and UI forms as .json, music as .mp3, sounds and UI
 * sounds as .wav.
 */
namespace WoS
{
    /// <summary>
    /// Asset paths, relative to the program's folder.
    /// </summary>
    public static class AssetUtility
    {
        public static string GetDataTableAsset(string assetName)
        {
            // The name is put in as given, with no check: "Level" becomes
            // Assets/GameMain/DataTables/Level.txt.
            return string.Format("Assets/GameMain/DataTables/{0}.txt", assetName);
        }

        public static string GetDictionaryAsset(string assetName)
        {
            return string.Format("Assets/GameMain/Localization/Dictionaries/{0}.xml", assetName);
        }

        public static string GetEntityAsset(string assetName)
        {
            return string.Format("Assets/GameMain/Entities/{0}.json", assetName);
        }

        public static string GetUIFormAsset(string assetName)
        {
            return string.Format("Assets/GameMain/UI/UIForms/{0}.json", assetName);
        }

        public static string GetMusicAsset(string assetName)
        {
            return string.Format("Assets/GameMain/Music/{0}.mp3", assetName);
        }

        public static string GetSoundAsset(string assetName)
        {
            return string.Format("Assets/GameMain/Sounds/{0}.wav", assetName);
        }

        public static string GetUISoundAsset(string assetName)
        {
            return string.Format("Assets/GameMain/UI/UISounds/{0}.wav", assetName);
        }
    }
}
