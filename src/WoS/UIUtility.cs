/*
 * DOTween-based UI animation helpers: a rolling counter, a rolling slider, a two-step scale flash
 * and an endless yoyo scale. The first three build auto-killed sequences and return nothing. Only
 * the looping scale returns its tweener, with auto-kill off, so the caller can keep, control or
 * kill it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityGameFramework.Runtime;

namespace WoS
{
    /// <summary>
    /// UI工具类
    /// </summary>
    public static class UIUtility
    {
        /// <summary>
        /// 文本滚动效果
        /// </summary>
        /// <param name="text">目标文本</param>
        /// <param name="startValue">起始值</param>
        /// <param name="endValue">终值</param>
        /// <param name="duration">滚动时长</param>
        public static void TextRolling(Text text, float startValue, float endValue, float duration)
        {
            Sequence seq = DOTween.Sequence();
            seq.SetAutoKill(true);
            seq.Append(DOTween.To((value) =>
            {
                // Floor drops the fraction so the text shows whole numbers, e.g. 12.7 displays as
                // 12.
                float n = Mathf.Floor(value);
                text.text = n + "";
            }, startValue, endValue, duration));
        }
        
        /// <summary>
        /// 血量滚动效果
        /// </summary>
        /// <param name="slider">滑动条</param>
        /// <param name="startValue">起始值</param>
        /// <param name="endValue">终值</param>
        /// <param name="duration">滚动时长</param>
        public static void SliderRolling(Slider slider, float startValue, float endValue, float duration)
        {
            Sequence seq = DOTween.Sequence();
            seq.SetAutoKill(true);
            seq.Append(DOTween.To((value) =>
            {
                // The slider gets the raw interpolated value with no rounding.
                slider.value = value;
            }, startValue, endValue, duration));
        }

        /// <summary>
        /// 缩放闪烁效果
        /// </summary>
        /// <param name="trans">目标物体</param>
        /// <param name="scale">二段缩放</param>
        /// <param name="duration_1">起始缩放时长</param>
        /// <param name="duration_2">完成缩放时长</param>
        public static void ScaleFlash(Transform trans, Vector3 scale, float duration_1, float duration_2)
        {
            Sequence seq = DOTween.Sequence();
            seq.SetAutoKill(true);
            seq.Append(trans.DOScale(scale, duration_1));
            // The second step always ends at unit scale, whatever the scale before the flash.
            seq.Append(trans.DOScale(Vector3.one, duration_2));
        }
        
        /// <summary>
        /// 无限长缩放效果
        /// </summary>
        public static Tweener WidgetScaleAnimate(Transform trans, float scale, float duration, float delay)
        {
            RectTransform transform = trans.GetComponent<RectTransform>();
            Tweener tween = transform.DOScale(Vector3.one * scale, duration);
            // A loop count of -1 repeats forever, ping-ponging between the starting scale and the
            // target. With TitleForm's 1.1 and 1.1 seconds, the widget grows 10% over 1.1 s and
            // shrinks back.
            tween.SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).SetDelay(delay);
            tween.SetAutoKill(false);
            return tween;
        }
    }
}
