/*
 * Builds the scene, steps one frame, then runs typed commands until quit or end of input, and
 * quits the scene.
 */
using System;

namespace WoS.Example
{
    public static class Program
    {
        public static void Main()
        {
            Scene.Build();
            Host host = new Host();
            host.Wait(Host.Frame);
            string line;
            while ((line = Console.ReadLine()) != null && host.Run(line))
            {
            }
            UnityEngine.SceneManagement.SceneManager.Quit();
        }
    }
}
