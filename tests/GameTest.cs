using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using WoS.Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WoS.Tests
{
    /// <summary>
    /// A fresh scene from the example, with its own save folder, and what it logs.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        private static readonly TextWriter s_Out = Console.Out;
        protected readonly Host Host = new Host();
        protected readonly StringWriter Log = new StringWriter();

        protected GameTest()
        {
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "wos-tests", Guid.NewGuid().ToString());
            Debug.unityLogger.logEnabled = true;
            Console.SetOut(Log);
            Launch();
        }

        private void Launch()
        {
            Scene.Build();
            Host.Wait(WoS.Example.Host.Frame);
        }

        /// <summary>
        /// Quits the program and starts it again.
        /// </summary>
        protected void Restart()
        {
            SceneManager.Quit();
            Launch();
        }

        protected void Run(params string[] lines)
        {
            foreach (string line in lines)
            {
                Host.Run(line);
            }
        }

        /// <summary>
        /// From the splash to the menu, at this level (zero-based) and with these diamonds.
        /// </summary>
        protected void ToMenu(int level = 0, int diamonds = 0)
        {
            GameEntry.Setting.SetInt("Setting.LevelCount", level);
            PlayerData data = GameEntry.Setting.GetObject<PlayerData>("PlayerData");
            data.UpdateDiamondCount(diamonds);
            GameEntry.Setting.SetObject("PlayerData", data);
            Run("wait 3.1", "click Screen", "wait 0.5");
        }

        /// <summary>
        /// Taps the slot at column i and row j of the title's 5x5 grid.
        /// </summary>
        protected void Place(int i, int j)
        {
            Run("tap " + (100 + 60 * i) + " " + (150 + 60 * j));
        }

        protected static SoldierLogic[] Soldiers(string group)
        {
            return GameEntry.Entity.GetEntityGroup(group).GetAllEntities().Select(e => ((GameObject)e.Handle).GetComponent<SoldierLogic>()).ToArray();
        }

        protected static int Count(string group)
        {
            return GameEntry.Entity.GetEntityGroup(group).GetAllEntities().Length;
        }

        protected static int Diamonds()
        {
            return GameEntry.Setting.GetObject<PlayerData>("PlayerData").Diamond;
        }

        public void Dispose()
        {
            Console.SetOut(s_Out);
        }
    }
}
