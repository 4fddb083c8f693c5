/*
 * Plays music, sounds and UI sounds by table id: each public method looks up the row, turns its
 * asset name into a path, and Play hands that path to the sound group of the same kind. The result
 * is what PlaySound returns, or null when the table has no such row.
 */
using GameFramework;
using UnityGameFramework.Runtime;

namespace WoS
{
    public static class SoundExtension
    {
        public static int? PlayMusic(this SoundComponent soundComponent, int musicId)
        {
            // A missing id gives a null row and so a null path.
            DRMusic drMusic = GameEntry.DataTable.GetDataTable<DRMusic>().GetDataRow(musicId);
            return Play(soundComponent, drMusic == null ? null : AssetUtility.GetMusicAsset(drMusic.AssetName), "Music", musicId);
        }

        public static int? PlaySound(this SoundComponent soundComponent, int soundId)
        {
            DRSound drSound = GameEntry.DataTable.GetDataTable<DRSound>().GetDataRow(soundId);
            return Play(soundComponent, drSound == null ? null : AssetUtility.GetSoundAsset(drSound.AssetName), "Sound", soundId);
        }

        public static int? PlayUISound(this SoundComponent soundComponent, int uiSoundId)
        {
            DRUISound drUISound = GameEntry.DataTable.GetDataTable<DRUISound>().GetDataRow(uiSoundId);
            return Play(soundComponent, drUISound == null ? null : AssetUtility.GetUISoundAsset(drUISound.AssetName), "UISound", uiSoundId);
        }

        public static void Mute(this SoundComponent soundComponent, string soundGroupName, bool mute)
        {
            // Sets the group's Mute flag; Host.Show prints it as muted or on.
            soundComponent.GetSoundGroup(soundGroupName).Mute = mute;
        }

        /// <summary>
        /// An id with no row in its table warns and plays nothing.
        /// </summary>
        private static int? Play(SoundComponent soundComponent, string assetName, string soundGroupName, int id)
        {
            if (assetName == null)
            {
                Log.Warning("Can not load sound '{0}' from data table.", id.ToString());
                return null;
            }
            return soundComponent.PlaySound(assetName, soundGroupName);
        }
    }
}
