/*
 * Drives the example game through GameTest's text commands and checks the splash, title and menu
 * by the text that Host.Show renders, the captured console log, entity group counts and saved
 * settings. Each test starts on a fresh scene with its own save folder. Most tests call ToMenu
 * first, which writes the saved level and diamonds and then passes the splash and title. Restart
 * relaunches without changing the save folder, so saved data carries over.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace WoS.Tests
{
    /// <summary>
    /// The start and the menu: splash, title, placing, choosing, clearing, upgrading, sound and exit.
    /// </summary>
    public class MenuTests : GameTest
    {
        [Fact]
        public void SplashLeadsToTheTitleWithMusicAndAPulsingTip()
        {
            Assert.Contains("[InfoForm]", Host.Show());
            // At 2.9 seconds the splash is still up, and by 3.5 seconds the title has replaced it.
            Run("wait 2.9");
            Assert.DoesNotContain("[TitleForm]", Host.Show());
            Run("wait 0.6");
            string show = Host.Show();
            Assert.DoesNotContain("[InfoForm]", show);
            Assert.Contains("[TitleForm]", show);
            Assert.Contains("Music on (Assets/GameMain/Music/Title.mp3)", show);
            // The pattern accepts a scale of 1.01 to 1.09, so the tip must already be scaled above
            // 1.
            Assert.Matches(@"Tip: .* \(scale 1\.0[1-9]\)", show);
        }

        [Fact]
        public void TitleClickOpensTheMenuWithLevelGoldDiamondsAndSlots()
        {
            // The zero-based level 1 reads as "Level: 2". Gold starts at 120 here, while level 0
            // starts at 100.
            ToMenu(1, 35);
            string show = Host.Show();
            Assert.DoesNotContain("[TitleForm]", show);
            Assert.Contains("Level: 2", show);
            Assert.Contains("Gold: 120", show);
            Assert.Contains("Diamond: 35", show);
            Assert.Equal(25, Count("Slots"));
        }

        [Fact]
        public void TappingFreeSlotsPlacesSoldiersUntilTheGoldRunsShort()
        {
            ToMenu();
            Assert.Contains("[Start] disabled", Host.Show());
            Place(0, 0);
            // A second tap on an occupied slot places nothing: one soldier, one effect, and gold
            // goes from 100 to 90, so type 0 costs 10.
            Place(0, 0);
            Run("wait 0.5");
            Assert.Equal(1, Count("PlayerStickman"));
            Assert.Equal(1, Count("Effect"));
            Assert.Contains("Gold: 90", Host.Show());
            Assert.Contains("[Start]\n", Host.Show());

            Run("click Soldier1");
            for (int j = 0; j < 5; j++)
            {
                Place(1, j);
            }
            // Six type 1 placements spend the remaining 90 gold, so each costs 15. At 0 gold, type
            // 0 becomes disabled and the next tap places nothing.
            Place(2, 0);
            Run("wait 0.5");
            Assert.Equal(7, Count("PlayerStickman"));
            Assert.Contains("Gold: 0", Host.Show());
            Assert.Contains("[Soldier0] disabled", Host.Show());
            Assert.Contains("[SoldierTip1]", Host.Show());
            Place(3, 0);
            Assert.Equal(7, Count("PlayerStickman"));
        }

        [Fact]
        public void ChoosingASoldierTypeShowsItsModelStatsAndTips()
        {
            ToMenu(1);
            Assert.Contains("AttackSlider: slider 0.10", Host.Show());
            Run("click Soldier1");
            string show = Host.Show();
            Assert.Contains("AttackSlider: slider 0.08", show);
            Assert.Contains("HPSlider: slider 0.14", show);
            Assert.Contains("UpgradePrice: 100", show);
            Assert.Equal(1, Count("MenuStickman"));
            // Single throws unless exactly one skinned mesh exists, so the chosen model is the
            // only one, and it sits on the UI layer.
            Assert.Equal(Constant.Layer.UILayerId, Object.FindObjectsOfType<SkinnedMeshRenderer>().Single().gameObject.layer);

            Run("click SoldierTip3", "wait 0.1");
            Assert.Contains("LockTip", Host.Show());
            // At saved level 1, type 3 is locked and its tip names the level that unlocks it.
            Assert.Contains("RequiredLevel: 3", Host.Show());

            for (int i = 0; i < 5; i++)
            {
                Place(i, 0);
                Place(i, 1);
            }
            // After the ten taps on rows 0 and 1, type 2's tip reports resources rather than a
            // lock.
            Run("click SoldierTip2", "wait 0.1");
            Assert.DoesNotContain("LockTip", Host.Show());
            Assert.Contains("ResourcesTip", Host.Show());
        }

        [Fact]
        public void ClearTakesThePlacedSoldiersAwayAndGivesTheGoldBack()
        {
            ToMenu();
            Place(0, 0);
            Place(1, 0);
            // Clear removes both soldiers and brings gold back to its starting 100, and placing
            // works again afterwards.
            Run("click Clear", "wait 0.5");
            Assert.Equal(0, Count("PlayerStickman"));
            Assert.Contains("Gold: 100", Host.Show());
            Assert.Contains("[Start] disabled", Host.Show());
            Place(0, 0);
            Assert.Equal(1, Count("PlayerStickman"));
        }

        [Fact]
        public void StartWithNobodyPlacedShowsTheEmptyTip()
        {
            ToMenu();
            // The disabled Start button only logs. The EmptyTip comes from StartTip and is gone
            // within 1.6 seconds.
            Run("click Start", "click StartTip");
            Assert.Contains("Start is disabled.", Log.ToString());
            Assert.Contains("EmptyTip", Host.Show());
            Run("wait 1.6");
            Assert.DoesNotContain("EmptyTip", Host.Show());
        }

        [Fact]
        public void UpgradeSpendsSavedDiamondsUpToTheTopLevel()
        {
            // With 350 diamonds, one upgrade costs 100 and leaves 250. The next price is 200 and
            // one star shows.
            ToMenu(0, 350);
            Run("click Upgrade", "wait 0.5");
            string show = Host.Show();
            Assert.Contains("Diamond: 250", show);
            Assert.Contains("UpgradePrice: 200", show);
            Assert.Contains("Star1", show);
            Assert.Contains("AttackSlider: slider 0.13", show);

            Restart();
            Assert.Equal(250, Diamonds());
            Assert.Equal(1, GameEntry.Setting.GetObject<PlayerData>("PlayerData").GetSoldierLevel(0));
            // ToMenu adds 0 diamonds rather than setting the count, so the saved 250 remains. The
            // second upgrade costs 200 and leaves 50.
            ToMenu();
            Run("click Upgrade", "wait 0.5");
            Assert.Contains("UpgradePrice: --", Host.Show());
            Assert.Contains("[Upgrade] disabled", Host.Show());
            Assert.Contains("Star2", Host.Show());
            Assert.Equal(50, Diamonds());
            // Type 1 is still at level 0 and costs 100, which 50 diamonds cannot pay, so its
            // upgrade is disabled too.
            Run("click Soldier1");
            Assert.Contains("[Upgrade] disabled", Host.Show());
        }

        [Fact]
        public void VocalMutesEverySoundGroupAndMuteUnmutesThem()
        {
            ToMenu();
            // Clicking Vocal mutes all three sound groups, and clicking Mute turns them back on.
            Run("click Vocal");
            Assert.Contains("Sound: Music muted (Assets/GameMain/Music/Title.mp3), Sound muted, UISound muted", Host.Show());
            Run("click Mute");
            Assert.Contains("Sound: Music on (Assets/GameMain/Music/Title.mp3), Sound on, UISound on", Host.Show());
        }

        [Fact]
        public void ExitAsksAndroidToExit()
        {
            ToMenu();
            Run("click Exit");
            // Exit is seen only as the Android call written to the captured console.
            Assert.Contains("[Android] com.unity3d.player.UnityPlayer.currentActivity.u3dToJava_exit()", Log.ToString());
        }

        [Fact]
        public void SoldierRowsGiveStatsAndPricesByUpgradeLevel()
        {
            DRSoldier row = GameEntry.DataTable.GetDataTable<DRSoldier>("Player").GetDataRow(2);
            // Index 3 is past the top level and yields 0 for the price, attack and HP alike.
            Assert.Equal(new[] { 100, 200, 99999, 0 }, Enumerable.Range(0, 4).Select(row.GetUpgradePrice));
            Assert.Equal(new[] { 20f, 26f, 32f, 0f }, Enumerable.Range(0, 4).Select(row.GetAttackValue));
            Assert.Equal(new[] { 100f, 130f, 160f, 0f }, Enumerable.Range(0, 4).Select(row.GetHPValue));
            Assert.Equal(80f, GameEntry.DataTable.GetDataTable<DRSoldier>("Bot").GetDataRow(2).HP);
            // The seven player rows, ids 2 to 8, match the seven saved soldier levels checked
            // below.
            Assert.Equal(new[] { 2, 3, 4, 5, 6, 7, 8 }, GameEntry.DataTable.GetDataTable<DRSoldier>("Player").GetAllDataRows().Select(r => r.Id));
        }

        [Fact]
        public void PlayerDataStopsAtTheTopLevelAndAffordsOnlyWhatItHolds()
        {
            PlayerData data = GameEntry.Setting.GetObject<PlayerData>("PlayerData");
            Assert.Equal(7, data.SoldierLevel.Count);
            data.UpdateDiamondCount(100);
            Assert.True(data.CanDiamondAfford(100));
            // Affordability is inclusive: holding 100 covers exactly 100.
            Assert.False(data.CanDiamondAfford(101));
            for (int i = 0; i < 3; i++)
            {
                // Three upgrades stop at level 2, the top.
                data.UpgradeSoldier(1);
            }
            Assert.Equal(2, data.GetSoldierLevel(1));
            Assert.True(data.IsSoldierOnTopLevel(1));
            Assert.False(data.IsSoldierOnTopLevel(0));
        }
    }
}
