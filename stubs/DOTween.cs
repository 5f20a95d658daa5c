// Stand-in for DOTween (DG.Tweening): sequences of intervals and callbacks, and DOMove, each run as
// a coroutine on a hidden object that lives across scene loads. Every ease is linear here.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear
    }

    public delegate void TweenCallback();

    public class Tween
    {
        internal float delay;
    }

    public class Tweener : Tween
    {
    }

    /// <summary>Its steps are intervals (float) and callbacks, run in order from the next frame.</summary>
    public class Sequence : Tween
    {
        internal readonly List<object> steps = new List<object>();
    }

    public static class DOTween
    {
        static MonoBehaviour runner;

        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            Run(Play(sequence));
            return sequence;
        }

        internal static void Run(IEnumerator routine)
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<MonoBehaviour>();
            }
            runner.StartCoroutine(routine);
        }

        static IEnumerator Play(Sequence sequence)
        {
            yield return null;
            foreach (object step in sequence.steps)
            {
                if (step is float interval)
                {
                    yield return new WaitForSeconds(interval);
                }
                else
                {
                    ((TweenCallback)step)();
                }
            }
        }

        internal static IEnumerator Move(Transform target, Vector3 to, float duration, Tweener tweener)
        {
            yield return null;
            if (tweener.delay > 0)
            {
                yield return new WaitForSeconds(tweener.delay);
            }
            Vector3 from = target.position;
            for (float elapsed = 0; elapsed < duration; elapsed += Time.deltaTime)
            {
                target.position = Vector3.Lerp(from, to, elapsed / duration);
                yield return null;
            }
            target.position = to;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            var tweener = new Tweener();
            DOTween.Run(DOTween.Move(target, endValue, duration, tweener));
            return tweener;
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// Returns the tween unchanged; DOTween would apply the given ease instead of a linear one.
        /// </summary>
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween => tween;

        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween.delay = delay;
            return tween;
        }

        public static Sequence AppendInterval(this Sequence sequence, float interval)
        {
            sequence.steps.Add(interval);
            return sequence;
        }

        public static Sequence AppendCallback(this Sequence sequence, TweenCallback callback)
        {
            sequence.steps.Add(callback);
            return sequence;
        }
    }
}
