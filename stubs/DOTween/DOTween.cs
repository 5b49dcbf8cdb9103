// Replacement for DOTween (namespace DG.Tweening) on the engine stand-in, not DOTween's code: a small
// tween engine written from the calls that src/ makes. Values really move over time with their eases,
// delays, loops, sequences and restarts, advanced once a frame from a hidden object that scene loads keep.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { OutQuad, InSine, OutSine, InQuint, OutCubic }

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        public float timeScale = 1;
        internal float delay, elapsed, createdAt = Time.time;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool relative, autoKill = true, complete, killed;
        internal TweenCallback onComplete;

        // One loop, without the delay.
        internal abstract float Duration { get; }
        internal float FullDuration => delay + Duration * loops;
        // Puts the tween at time t, its delay included.
        internal abstract void Goto(float t);
        // Puts back the start values of what has started.
        internal abstract void Rewind();
        internal abstract bool TargetDestroyed { get; }

        // Back to the start values, then plays from 0 again.
        public void Restart(bool includeDelay = true)
        {
            if (killed) return;
            Rewind();
            elapsed = includeDelay ? 0 : delay;
            complete = false;
        }

        // Advances by dt; true when it has just ended.
        internal bool Advance(float dt)
        {
            elapsed = Math.Min(elapsed + dt, FullDuration);
            Goto(elapsed);
            if (elapsed < FullDuration) return false;
            complete = true;
            onComplete?.Invoke();
            return true;
        }

        internal void Kill()
        {
            killed = true;
            DOTween.tweens.Remove(this);
        }
    }

    public class Tweener : Tween
    {
        internal readonly UnityEngine.Object target;
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly float duration;
        Vector3 start, end;
        bool started;
        internal Func<Vector3, float, Vector3> shake;

        internal Tweener(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
        }

        internal override float Duration => duration;
        internal override bool TargetDestroyed => !target;

        internal override void Goto(float t)
        {
            if (t < delay) return;
            if (!started)
            {
                started = true;
                start = getter();
                if (relative) end += start;
            }
            float local = t - delay;
            int loop = duration > 0 ? Math.Min((int)(local / duration), loops - 1) : loops - 1;
            float p = duration > 0 ? Math.Min(1, (local - loop * duration) / duration) : 1;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1 - p;
            setter(shake != null ? shake(start, p) : start + (end - start) * Eases.Apply(ease, p));
        }

        internal override void Rewind()
        {
            if (started) setter(start);
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> children = new List<(float, Tween)>();

        internal override float Duration => children.Count == 0 ? 0 : children.Max(c => c.at + c.tween.FullDuration);
        internal override bool TargetDestroyed => children.Any(c => c.tween.TargetDestroyed);

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.tweens.Remove(t);
            children.Add((atPosition, t));
            return this;
        }

        // Each child runs from the moment the sequence's time passes its insert time.
        internal override void Goto(float t)
        {
            foreach (var (at, child) in children)
                if (!child.complete && t - delay >= at) child.Advance(t - delay - at - child.elapsed);
        }

        internal override void Rewind()
        {
            for (int i = children.Count - 1; i >= 0; i--)
            {
                children[i].tween.Rewind();
                children[i].tween.elapsed = 0;
                children[i].tween.complete = false;
            }
        }
    }

    static class Eases
    {
        internal static float Apply(Ease ease, float p) => ease switch
        {
            Ease.InSine => 1 - MathF.Cos(p * MathF.PI / 2),
            Ease.OutSine => MathF.Sin(p * MathF.PI / 2),
            Ease.InQuint => p * p * p * p * p,
            Ease.OutCubic => 1 - (1 - p) * (1 - p) * (1 - p),
            _ => 1 - (1 - p) * (1 - p),
        };
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static GameObject runner;

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T tween) where T : Tween
        {
            if (!runner)
            {
                tweens.Clear();
                runner = new GameObject("[DOTween]");
                runner.AddComponent<TweenRunner>();
                UnityEngine.Object.DontDestroyOnLoad(runner);
            }
            tweens.Add(tween);
            return tween;
        }

        // A tween starts in the frame after the one that made it; one whose target is gone is killed.
        internal static void Update()
        {
            foreach (Tween t in tweens.ToList())
            {
                if (t.killed || t.complete || t.createdAt == Time.time) continue;
                if (t.TargetDestroyed) t.Kill();
                else if (t.Advance(Time.deltaTime * t.timeScale) && t.autoKill) t.Kill();
            }
        }
    }

    class TweenRunner : MonoBehaviour
    {
        void Update() => DOTween.Update();
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration) =>
            DOTween.Add(new Tweener(target, getter, setter, end, duration));

        static Tweener Float(UnityEngine.Object target, Func<float> getter, Action<float> setter, float end, float duration) =>
            To(target, () => new Vector3(getter(), 0, 0), v => setter(v.x), new Vector3(end, 0, 0), duration);

        // Random moves around the start, vibrato times a second, fading out, ending on the start.
        static Tweener Shake(Tweener t, float duration, float strength, int vibrato)
        {
            int tick = -1;
            Vector3 offset = Vector3.zero;
            t.shake = (start, p) =>
            {
                if (p >= 1) return start;
                int now = (int)(p * duration * vibrato);
                if (now != tick)
                {
                    tick = now;
                    var direction = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
                    offset = direction.normalized * strength * (1 - Eases.Apply(t.ease, p));
                }
                return start + offset;
            };
            return t;
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            Float(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);

        public static Tweener DOIntensity(this Light target, float endValue, float duration) =>
            Float(target, () => target.intensity, i => target.intensity = i, endValue, duration);

        public static Tweener DOMoveX(this Transform target, float endValue, float duration) =>
            Float(target, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);

        public static Tweener DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness) =>
            Shake(To(target, () => target.localScale, v => target.localScale = v, Vector3.zero, duration), duration, strength, vibrato);

        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness) =>
            Shake(To(target, () => target.position, v => target.position = v, Vector3.zero, duration), duration, strength, vibrato);

        // Kills the tweens on this component.
        public static int DOKill(this Component target)
        {
            List<Tweener> mine = DOTween.tweens.OfType<Tweener>().Where(t => t.target == target).ToList();
            mine.ForEach(t => t.Kill());
            return mine.Count;
        }
    }
}
