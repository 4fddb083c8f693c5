// Replacement of the tween library (DG.Tweening): tweens of a float or a scale, sequences, eases, loops and
// delays, advanced each frame on scaled time by a hidden engine object.
using System;
using System.Collections.Generic;
using DG.Tweening.Core.Easing;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void DOSetter<T>(T value);

    /// <summary>
    /// Only two eases here; DOTween's Ease has many more and starts with Unset, so Linear is 0 here
    /// but 1 there.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    public abstract class Tween
    {
        internal float m_Elapsed;
        internal float m_Delay;
        internal int m_Loops = 1;
        internal LoopType m_LoopType;
        internal bool m_AutoKill = true;
        internal bool m_Complete;

        internal abstract float Duration { get; }

        /// <summary>
        /// Puts the tween at this time within one loop.
        /// </summary>
        internal abstract void Goto(float time);

        /// <summary>
        /// Moves the tween on; returns whether it has played all its loops.
        /// </summary>
        internal bool Advance(float deltaTime)
        {
            m_Elapsed += deltaTime;
            float local = m_Elapsed - m_Delay;
            if (local < 0f)
            {
                return false;
            }
            float d = Duration;
            if (m_Loops >= 0 && local >= d * m_Loops)
            {
                Goto(m_LoopType == LoopType.Yoyo && m_Loops % 2 == 0 ? 0f : d);
                return true;
            }
            int loop = d > 0f ? (int)(local / d) : 0;
            float t = local - loop * d;
            Goto(m_LoopType == LoopType.Yoyo && loop % 2 == 1 ? d - t : t);
            return false;
        }
    }

    public class Tweener : Tween
    {
        private readonly Func<float> m_From;
        private readonly Action<float, float> m_Apply;
        private readonly float m_Duration;
        private float? m_Start;
        internal Ease m_Ease = Ease.OutQuad;

        internal Tweener(Func<float> from, Action<float, float> apply, float duration)
        {
            m_From = from;
            m_Apply = apply;
            m_Duration = duration;
        }

        internal override float Duration { get { return m_Duration; } }

        internal override void Goto(float time)
        {
            m_Start ??= m_From();
            m_Apply(m_Start.Value, EaseManager.Evaluate(m_Ease, m_Duration > 0f ? time / m_Duration : 1f));
        }
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> m_Tweens = new List<Tween>();

        internal override float Duration
        {
            get
            {
                float d = 0f;
                m_Tweens.ForEach(t => d += t.Duration * Math.Max(t.m_Loops, 1));
                return d;
            }
        }

        internal override void Goto(float time)
        {
            float start = 0f;
            foreach (Tween tween in m_Tweens)
            {
                if (time < start)
                {
                    return;
                }
                tween.m_Elapsed = tween.m_Delay;
                tween.Advance(time - start);
                start += tween.Duration * Math.Max(tween.m_Loops, 1);
            }
        }
    }

    public static class DOTween
    {
        private sealed class DOTweenComponent : MonoBehaviour
        {
            private void Update()
            {
                foreach (Tween tween in s_Tweens.ToArray())
                {
                    if (!tween.m_Complete && tween.Advance(Time.deltaTime))
                    {
                        tween.m_Complete = true;
                        if (tween.m_AutoKill)
                        {
                            s_Tweens.Remove(tween);
                        }
                    }
                }
            }
        }

        private static readonly List<Tween> s_Tweens = new List<Tween>();
        private static DOTweenComponent s_Component;

        internal static T Play<T>(T tween) where T : Tween
        {
            if (s_Component == null)
            {
                s_Tweens.Clear();
                s_Component = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            s_Tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            s_Tweens.Remove(tween);
        }

        public static Sequence Sequence()
        {
            return Play(new Sequence());
        }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Play(new Tweener(() => startValue, (from, t) => setter(from + (endValue - from) * t), duration));
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return DOTween.Play(new Tweener(() => { start = target.localScale; return 0f; }, (from, t) => target.localScale = Vector3.Lerp(start, endValue, t), duration));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t)
        {
            DOTween.Remove(t);
            s.m_Tweens.Add(t);
            return s;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tweener
        {
            t.m_Ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.m_Loops = loops;
            t.m_LoopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.m_Delay = delay;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            t.m_AutoKill = autoKillOnCompletion;
            return t;
        }
    }
}

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        /// <summary>
        /// The eased share of the way at the share t of the time.
        /// </summary>
        public static float Evaluate(Ease ease, float t)
        {
            // Any ease but Linear is eased as OutQuad here: t = 0.5 gives 0.75. DOTween's
            // EaseManager.Evaluate also takes the custom ease, duration, overshoot and period.
            return ease == Ease.Linear ? t : -t * (t - 2f);
        }
    }
}
