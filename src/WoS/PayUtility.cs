/*
 * Decides whether an ad popup may show by comparing the time elapsed since the caller's stored
 * last-pop time against a gap. The fixed check uses a 20-second gap. The interval check uses a
 * random 20 to 25 second gap held in static state that all its callers share.
 */
using System;
using GameFramework.Event;
using GameFramework.Resource;
using GameFramework.Sound;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityGameFramework.Runtime;

namespace WoS
{
    /// <summary>
    /// 支付工具类
    /// </summary>
    public static class PayUtility
    {
        // 间隔时间固定为20秒
        private static float fixedInterval = 20;
        // 临时间隔时间
        private static float tmpInterval = 0;

        /// <summary>
        /// 是否可以弹出广告弹窗，20秒的间隔时间
        /// </summary>
        public static bool CanPopWindowAD(ref float lastTime, float now)
        {
            // A lastTime of 0 counts as never shown, so the first call passes. For example,
            // lastTime 10 and now 31 give 21 > 20, so 31 is stored and true is returned.
            if (now - lastTime > fixedInterval || lastTime == 0)
            {
                lastTime = now;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 是否可以弹出广告弹窗，20到25秒的间隔浮动时间
        /// </summary>
        public static bool CanPopIntervalWindowAD(int strategy, ref float lastTime, float now)
        {
            // A zero gap means none has been drawn yet.
            if (tmpInterval == 0) tmpInterval = GetIntervalTime(strategy);
            if (now - lastTime > tmpInterval)
            {
                lastTime = now;
                // A fresh random gap is drawn after each pop, so successive intervals vary.
                tmpInterval = GetIntervalTime(strategy);
                return true;
            }

            return false;
        }

        private static float GetIntervalTime(int strategy)
        {
            return UnityEngine.Random.Range(20f, 25f);
        }
    }
}
