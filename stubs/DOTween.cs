// Plain stand-in for DOTween (DG.Tweening): only the shake the game calls and its completion. Lets the
// game's scripts run under .NET; the host's frame runs it.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static readonly List<Transform> completing = new List<Transform>();

        /// <summary>
        /// Shakes the local position by up to strength, fading out when asked, for duration seconds,
        /// then puts it back.
        /// </summary>
        public static void DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            Host.tweens.Add(Shake(target, duration, strength, fadeOut));
        }

        /// <summary>
        /// Completes the shakes running on the target at once, each putting the position back.
        /// </summary>
        public static void DOComplete(this Transform target)
        {
            completing.Add(target);
            foreach (IEnumerator tween in Host.tweens.FindAll(t => t.Current == (object)target))
            {
                tween.MoveNext();
                Host.tweens.Remove(tween);
            }
            completing.Remove(target);
        }

        static IEnumerator Shake(Transform target, float duration, float strength, bool fadeOut)
        {
            Vector3 origin = target.localPosition;
            for (float time = 0f; time < duration && target && !completing.Contains(target); time += Time.deltaTime)
            {
                float s = fadeOut ? strength * (1f - time / duration) : strength;
                target.localPosition = origin + Vector3.ClampMagnitude(new Vector3(Random.Range(-s, s), Random.Range(-s, s), 0f), s);
                yield return target;
            }
            if (target) target.localPosition = origin;
        }
    }
}
