/*
 * Plays whole battles through the shared test helpers and checks what the player sees and what is
 * saved. Each test reaches the menu with ToMenu or StartBattle, sends text commands through Run
 * and moves game time on with waits. It then reads the screen text from Host.Show, object counts,
 * the log, and the saved diamonds and settings. Restart checks that diamonds and level progress
 * outlive a new start, and the spell tests mostly begin with 100 diamonds so that each cost shows
 * as a drop from 100.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace WoS.Tests
{
    /// <summary>
    /// Battles, results, going back, pause, spells, ads and the camera.
    /// </summary>
    public class BattleTests : GameTest
    {
        /// <summary>
        /// Places a column of swordsmen, one per row, and starts the battle.
        /// </summary>
        private void StartBattle(int soldiers, int level = 0, int diamonds = 0)
        {
            ToMenu(level, diamonds);
            for (int j = 0; j < soldiers; j++)
            {
                // Fills five second indexes before moving to the next first index: six soldiers go
                // to (0,0) through (0,4), then (1,0).
                Place(j / 5, j % 5);
            }
            Run("click Start", "wait 0.1");
        }

        /// <summary>
        /// Runs the battle until the pause button goes, that is until it is over.
        /// </summary>
        private void FightToTheEnd()
        {
            // At most 600 waits of 0.1 s, so a fight gets 60 seconds of game time before the
            // assert below fails the test.
            for (int i = 0; i < 600 && Host.Show().Contains("[Pause]"); i++)
            {
                Host.Wait(0.1f);
            }
            Assert.DoesNotContain("[Pause]", Host.Show());
        }

        /// <summary>
        /// The screen point above a world position.
        /// </summary>
        private void TapAt(Vector3 position, string spell)
        {
            Vector3 camera = Camera.main.transform.position;
            // Maps world to screen at 100 pixels per unit around the point 400,300 under the
            // camera: a spot 1 unit past the camera on x and 2 on z taps 500 500.
            Run("click " + spell, "tap " + (400 + 100 * (position.x - camera.x)) + " " + (300 + 100 * (position.z - camera.z)));
        }

        [Fact]
        public void BattleBringsTheLevelsBotsWhoFightWithSwordsArrowsAndAreaHits()
        {
            ToMenu(2);
            Place(0, 0);
            // Each click between placements changes the kind the next Place puts down, which
            // brings arrows and area hits into the fight.
            Run("click Soldier1");
            Place(0, 1);
            Run("click Soldier3");
            Place(0, 2);
            Run("click Start", "wait 0.1");
            string show = Host.Show();
            Assert.Contains("[HUDForm]", show);
            // Level index 2 is shown as 3; the HUD shows the index plus one, as the later tests do
            // with 9 shown as 10.
            Assert.Contains("Level: 关卡 3", show);
            Assert.Contains("PlayerSlider: slider 1.00", show);
            Assert.Contains("BotSlider: slider 1.00", show);
            Assert.Equal(9, Count("BotStickman"));

            bool arrows = false;
            for (int i = 0; i < 100 && !arrows; i++)
            {
                Host.Wait(0.1f);
                arrows = Count("Arrows") > 0;
            }
            Assert.True(arrows);
            FightToTheEnd();
            // The bot bar ends below full; "slider 0." also matches a bar at 0.00.
            Assert.Contains("BotSlider: slider 0.", Host.Show());
            Assert.DoesNotContain("BotSlider: slider 1.00", Host.Show());
        }

        [Fact]
        public void AreaHitHurtsEveryEnemyInRange()
        {
            ToMenu(2);
            Run("click Soldier3");
            Place(2, 2);
            SoldierLogic giant = Soldiers("PlayerStickman").Single();
            // Two type 2 bots stand 0.2 right of the giant, one 0.2 to each side on z.
            foreach (float dz in new[] { -0.2f, 0.2f })
            {
                GameEntry.Entity.ShowStickman(new SoldierData(GameEntry.Entity.GenerateSerialId(), 2, CampType.Bot)
                {
                    Position = giant.transform.position + new Vector3(0.2f, 0f, dz),
                });
            }
            Run("wait 0.02");
            giant.CauseAOEDamge();
            // Both bots drop from 80 to 50 hit points, so one area hit reaches each enemy in
            // range, not only the first.
            Assert.All(Soldiers("BotStickman"), s => Assert.Equal(80f - 30f, s.Data.Hp));
        }

        [Fact]
        public void WinShowsTheRewardAfterAPauseSavesItAndMovesToTheNextLevel()
        {
            StartBattle(6);
            FightToTheEnd();
            // Nothing is shown within 1.3 s after the fight ends, and the reward is shown by 2.6
            // s.
            Run("wait 1.3");
            Assert.DoesNotContain("SuccessReward", Host.Show());
            Run("wait 1.3");
            Assert.Contains("SuccessReward: 50", Host.Show());
            Assert.Contains("u3dToJava_msg(100)", Log.ToString());
            // Restart checks that the 50 diamonds and the level count of 1 were saved, not just
            // shown.
            Restart();
            Assert.Equal(50, Diamonds());
            Assert.Equal(1, GameEntry.Setting.GetInt("Setting.LevelCount"));
        }

        [Fact]
        public void WinAtTheLastLevelStaysOnItAndTheMenuOpensThere()
        {
            StartBattle(1, 9);
            foreach (SoldierLogic bot in Soldiers("BotStickman"))
            {
                // Ten thousand damage kills each bot at once, ending the last level without a real
                // fight.
                bot.TakeDamge(10000f);
            }
            Run("wait 4", "click SuccessBack", "wait 0.5");
            Assert.Contains("Level: 10", Host.Show());
            Restart();
            // After the restart the test waits 3.1 s and clicks Screen before the menu shows the
            // level.
            Run("wait 3.1", "click Screen", "wait 0.5");
            Assert.Contains("Level: 10", Host.Show());
        }

        [Fact]
        public void LossPaysAFifthAndStaysOnTheLevel()
        {
            StartBattle(1);
            FightToTheEnd();
            // Ten diamonds is a fifth of the 50 a win pays at this level; the saved level count
            // stays 0.
            Run("wait 2.6");
            Assert.Contains("FailureReward: 10", Host.Show());
            Assert.Equal(10, Diamonds());
            Assert.Equal(0, GameEntry.Setting.GetInt("Setting.LevelCount"));
        }

        [Fact]
        public void BackFromTheResultPanelOpensTheMenuWithItsSlotsAndTheNewDiamonds()
        {
            StartBattle(6);
            FightToTheEnd();
            Run("wait 2.6", "click SuccessBack", "wait 0.5");
            string show = Host.Show();
            Assert.Contains("[MenuForm]", show);
            Assert.DoesNotContain("[HUDForm]", show);
            Assert.Contains("Diamond: 50", show);
            Assert.Contains("Level: 2", show);
            Assert.Equal(30, Count("Slots"));
            Assert.Equal(0, Count("PlayerStickman"));
            Run("tap 100 150", "click Start", "wait 0.1");
            Assert.Contains("[HUDForm]", Host.Show());
            GameEntry.Event.Fire(this, new AddStickmanEventArgs(new Vector3(0f, 0f, -8f)));
            Run("wait 0.1");
            Assert.Equal(1, Count("PlayerStickman"));
        }

        [Fact]
        public void PauseStopsGameTimeAsksForAnAdAndExitGoesBackToTheMenu()
        {
            StartBattle(2);
            Run("click Pause");
            Vector3 position = Soldiers("PlayerStickman")[0].transform.position;
            // The stub scales each frame by timeScale, so at 0 game time stands still and the
            // soldier does not move over the second.
            Run("wait 1");
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(position, Soldiers("PlayerStickman")[0].transform.position);
            Assert.Contains("[Resume]", Host.Show());
            Assert.Contains("u3dToJava_msg(101)", Log.ToString());

            Run("click Resume", "wait 1");
            Assert.Equal(1f, Time.timeScale);
            Assert.DoesNotContain("[Resume]", Host.Show());
            Assert.NotEqual(position, Soldiers("PlayerStickman")[0].transform.position);

            // Exit from the pause sets timeScale back to 1 and removes the soldiers of both sides.
            Run("click Pause", "click Exit", "wait 0.5");
            Assert.Equal(1f, Time.timeScale);
            Assert.Contains("[MenuForm]", Host.Show());
            Assert.Equal(0, Count("BotStickman") + Count("PlayerStickman"));
        }

        [Fact]
        public void HealRestoresPlayerSoldiersInItAndAroundItAndCostsSavedDiamonds()
        {
            ToMenu(1, 100);
            Place(0, 0);
            // Slots (0,0) and (0,4): the tap lands on the first, and the second gains less, as the
            // asserts below show.
            Place(0, 4);
            Run("click Start", "wait 0.1");
            SoldierLogic inside = Soldiers("PlayerStickman")[0];
            SoldierLogic around = Soldiers("PlayerStickman")[1];
            inside.TakeDamge(50f);
            around.TakeDamge(50f);
            TapAt(inside.transform.position, "Spell0");
            Run("wait 0.5");
            // From 50 hit points the farther soldier gains 2 to 8 in 0.5 s, while the one under
            // the tap gains at least 3 more than that, up to 100; the spell costs 20 of the 100
            // diamonds.
            Assert.InRange(around.Data.Hp, 52f, 58f);
            Assert.InRange(inside.Data.Hp, around.Data.Hp + 3f, 100f);
            Assert.Contains("Diamond: 80", Host.Show());
            // Contains matches prefixes, so this accepts any fill starting 0.9 and the next check
            // any starting 0.95, read after two seconds of pause.
            Assert.Contains("CDMask0: fill 0.9", Host.Show());
            Run("click Pause", "wait 2");
            Assert.Contains("CDMask0: fill 0.95", Host.Show());
            Restart();
            Assert.Equal(80, Diamonds());
        }

        [Fact]
        public void TornadoHurtsBotsNearIt()
        {
            StartBattle(2, 1, 100);
            SoldierLogic bot = Soldiers("BotStickman")[0];
            TapAt(bot.transform.position, "Spell1");
            Run("wait 0.3");
            Assert.True(bot.Data.Hp < bot.Data.TotalHP);
            // Tornado costs 30: 100 diamonds become 70.
            Assert.Equal(70, Diamonds());
        }

        [Fact]
        public void ShieldKeepsPlayerSoldiersInItAliveWhileItLasts()
        {
            StartBattle(2, 1, 100);
            SoldierLogic soldier = Soldiers("PlayerStickman")[0];
            TapAt(soldier.transform.position, "Spell2");
            Run("wait 0.1");
            soldier.TakeDamge(1000f);
            // Inside the shield 1000 damage leaves the soldier at its full 100.
            Assert.Equal(100f, soldier.Data.Hp);
            SoldierLogic leaving = Soldiers("PlayerStickman")[1];
            Run("click Pause");
            // Moved 3 units on z while paused, so nothing else moves it, this soldier ends outside
            // the shield and dies.
            leaving.transform.position += new Vector3(0f, 0f, 3f);
            Run("wait 0.1");
            leaving.TakeDamge(1000f);
            Assert.Equal(0f, leaving.Data.Hp);
            // By 5.2 s more the shield is gone and the first soldier dies too.
            Run("wait 5.2");
            soldier.TakeDamge(1000f);
            Assert.Equal(0f, soldier.Data.Hp);
        }

        [Fact]
        public void SummonBringsSoldierEightAfterItsDelay()
        {
            StartBattle(2, 1, 100);
            TapAt(new Vector3(-1f, 0f, -7f), "Spell3");
            Run("wait 1");
            // The summoned soldier is not there after 1 s but is after 2 s; it costs 40, leaving
            // 60.
            Assert.Equal(2, Count("PlayerStickman"));
            Run("wait 1");
            Assert.Equal(3, Count("PlayerStickman"));
            Assert.Contains(Soldiers("PlayerStickman"), s => s.Data.TypeId == 8);
            Assert.Equal(60, Diamonds());
        }

        [Fact]
        public void NoSpellChosenOneCoolingDownOrOneTheDiamondsCannotPayCastsNothing()
        {
            StartBattle(2, 1, 100);
            Run("tap 300 300");
            Assert.Equal(0, Count("Spell"));
            TapAt(new Vector3(-1f, 0f, -7f), "Spell0");
            // The second Spell0 tap finds it cooling down, so one spell exists and only 20 is
            // paid.
            TapAt(new Vector3(-1f, 0f, -7f), "Spell0");
            Run("tap 300 300");
            Assert.Equal(1, Count("Spell"));
            Assert.Equal(80, Diamonds());
            TapAt(new Vector3(-1f, 0f, -7f), "Spell1");
            TapAt(new Vector3(-1f, 0f, -7f), "Spell2");
            TapAt(new Vector3(-1f, 0f, -7f), "Spell3");
            Assert.Equal(3, Count("Spell"));
            // 80 − 30 for Spell1 − 25 for Spell2 leaves 25, too little for the 40 of Spell3, so
            // only two more spells appear.
            Assert.Equal(25, Diamonds());
        }

        [Fact]
        public void RewardAdPaysTheRewardAgainOnSuccessOnly()
        {
            Run("android javaToU3d_isShowAD 1");
            StartBattle(6);
            FightToTheEnd();
            Run("wait 2.6", "click SuccessAD");
            Assert.Contains("u3dToJava_msg(150)", Log.ToString());
            // A failed ad pays nothing; only the success message doubles the 50 to 100 and
            // disables the button.
            Run("android javaToU3d_back Fail", "wait 1");
            Assert.Equal(50, Diamonds());
            Run("android javaToU3d_back success", "wait 1.1");
            Assert.Equal(100, Diamonds());
            Assert.Contains("SuccessReward: 100", Host.Show());
            Assert.Contains("[SuccessAD] disabled", Host.Show());
        }

        [Fact]
        public void WithoutAdsTheResultPanelHasNoAdButton()
        {
            StartBattle(6);
            FightToTheEnd();
            Run("wait 2.6");
            Assert.DoesNotContain("SuccessAD", Host.Show());
        }

        [Fact]
        public void PopUpAdsKeepTheirIntervals()
        {
            Run("wait 1");
            GameEntry.Pay.PopIntervalWindowAD();
            Run("wait 25.1");
            GameEntry.Pay.PopIntervalWindowAD();
            GameEntry.Pay.PopIntervalWindowAD();
            // Of three calls, one at 1 s and two at 26.1 s, exactly one logged the message.
            Assert.Single(Log.ToString().Split('\n'), l => l.EndsWith("u3dToJava_msg(100)"));

            float last = 0f;
            // With last at 0 the call at 100 passes and stores 100; 120 is refused, a gap of 20,
            // and 120.1 passes and stores 120.1.
            Assert.True(PayUtility.CanPopWindowAD(ref last, 100f));
            Assert.False(PayUtility.CanPopWindowAD(ref last, 120f));
            Assert.True(PayUtility.CanPopWindowAD(ref last, 120.1f));
            Assert.Equal(120.1f, last);
        }

        [Fact]
        public void DragOnTheBattleScreenPansTheCamera()
        {
            StartBattle(1);
            Run("drag 400 300 500 300");
            // A 100 pixel drag, one world unit at TapAt's scale, leaves the camera at x 1.2 to
            // three decimals and casts no spell.
            Assert.Equal(1.2f, Camera.main.transform.position.x, 3);
            Assert.Equal(0, Count("Spell"));
        }

        [Fact]
        public void DamageAndHealStopAtTheBoundsOfHp()
        {
            ToMenu();
            Place(0, 0);
            SoldierData data = Soldiers("PlayerStickman")[0].Data;
            // Hit points start at 100: 30 damage leaves 70 without death, a heal of 50 gives only
            // the missing 30, and Immortal turns 150 damage into 0 while without it 150 counts as
            // the remaining 100.
            Assert.Equal(30f, data.GetActualDamge(30f));
            Assert.False(data.TakeDamge(30f));
            Assert.Equal(30f, data.GetActualHeal(50f));
            data.Heal(50f);
            Assert.Equal(100f, data.Hp);
            data.GetBuff(Buff.Immortal);
            Assert.Equal(0f, data.GetActualDamge(150f));
            data.LoseBuff(Buff.Immortal);
            Assert.Equal(100f, data.GetActualDamge(150f));
            Assert.True(data.TakeDamge(150f));
            Assert.Equal(0f, data.GetHpRatio());
        }

        [Fact]
        public void TheLastBotsDeathEndsTheGameOnce()
        {
            StartBattle(6);
            int overs = 0;
            // A win adds 1 and a loss 100, so the sum tells both how many games ended and how.
            GameEntry.Event.Subscribe(GameOverEventArgs.EventId, (s, e) => overs += ((GameOverEventArgs)e).PlayerWin ? 1 : 100);
            FightToTheEnd();
            Run("wait 3");
            Assert.Equal(1, overs);
            Assert.Equal(0, Count("Spell"));

            Run("click SuccessBack", "wait 0.5", "tap 100 150", "click Start", "wait 0.1");
            foreach (SoldierLogic soldier in Soldiers("BotStickman").Concat(Soldiers("PlayerStickman")))
            {
                soldier.TakeDamge(10000f);
            }
            Run("wait 3");
            // With both sides killed in the same frame the game still ends once, and as a win: 1 +
            // 1 = 2.
            Assert.Equal(2, overs);
        }
    }
}
