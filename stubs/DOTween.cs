// Stand-in for DOTween (DG.Tweening), a tween library that can't be had here. With no clock in the
// stand-in engine a tween sets its end value at once, and OnComplete runs at once since it is complete.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        public Tween OnComplete(TweenCallback action)
        {
            action();
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            target.position = endValue;
            return new Tween();
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            target.localScale = endValue;
            return new Tween();
        }
    }
}
