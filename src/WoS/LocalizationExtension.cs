/*
 * Extension that loads a localization dictionary by name: a null or empty name only logs a
 * warning, otherwise the name is turned into an asset path through AssetUtility and passed on
 * together with userData.
 */
using GameFramework;
using UnityEngine;
using UnityGameFramework.Runtime;


namespace WoS
{
    public static class LocalizationExtension
    {
        public static void LoadDictionary(this LocalizationComponent localizationComponent, string dictionaryName, object userData = null)
        {
            if (string.IsNullOrEmpty(dictionaryName))
            {
                Log.Warning("Dictionary name is invalid.");
                return;
            }
            localizationComponent.LoadDictionary(dictionaryName, AssetUtility.GetDictionaryAsset(dictionaryName), userData);
        }
    }
}
