// Replacement of DOTween (DG.Tweening): path tweens of a transform's localPosition, advanced each
// frame by a behaviour of their own, with loops, kill and completion callbacks.
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace DG.Tweening
{
    public enum PathType { Linear }

    public enum PathMode { Full3D }

    public delegate void TweenCallback();

    public class Tween
    {
        public TweenCallback onComplete;
        internal Component target;
        internal int loops = 1;
        internal readonly Stopwatch clock = Stopwatch.StartNew();
    }

    public class Tweener : Tween
    {
        internal Vector3[] points;
        internal float duration;

        // Moves along the points at an even speed: t is the share of the whole path, 0 to 1.
        internal void Apply(float t)
        {
            float length = 0;
            for (int i = 1; i < points.Length; i++) length += Vector3.Distance(points[i - 1], points[i]);
            float left = t * length;
            for (int i = 1; i < points.Length; i++)
            {
                float segment = Vector3.Distance(points[i - 1], points[i]);
                if (left <= segment && segment > 0)
                {
                    target.transform.localPosition = points[i - 1] + (points[i] - points[i - 1]) * (left / segment);
                    return;
                }
                left -= segment;
            }
            target.transform.localPosition = points[points.Length - 1];
        }
    }

    public class Sequence : Tween { }

    // The behaviour that advances every running tween once a frame.
    public class DOTweenComponent : MonoBehaviour
    {
        internal static readonly List<Tween> running = new List<Tween>();
        static DOTweenComponent instance;

        internal static void Add(Tween tween)
        {
            if (!instance)
            {
                instance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
                DontDestroyOnLoad(instance);
            }
            running.Add(tween);
        }

        void Update()
        {
            foreach (Tweener tween in running.ToArray())
            {
                if (!tween.target) { running.Remove(tween); continue; }
                float played = (float)tween.clock.Elapsed.TotalSeconds / tween.duration;
                if (tween.loops < 0 || played < tween.loops) { tween.Apply(played % 1); continue; }
                tween.Apply(1);
                running.Remove(tween);
                if (tween.onComplete != null) tween.onComplete();
            }
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null) DOTweenComponent.running.Remove(t);
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            List<Vector3> points = new List<Vector3> { target.localPosition };
            points.AddRange(path);
            Tweener tween = new Tweener { target = target, points = points.ToArray(), duration = duration };
            DOTweenComponent.Add(tween);
            return tween;
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            int killed = 0;
            foreach (Tween t in DOTweenComponent.running.ToArray())
                if (t.target == target) { t.Kill(complete); killed++; }
            return killed;
        }
    }
}
