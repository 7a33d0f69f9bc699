using DG.Tweening;
using UnityEngine;

namespace FairyGUI
{
    /// <summary>
    /// cocos-style actions on FairyGUI objects, built on DOTween: sequences owned by the object and
    /// tweens of its alpha, position and scale, each read from the object when the tween starts. A
    /// tween stops writing once its object is disposed.
    /// </summary>
    public static class GObjectConvert
    {
        /// <summary>
        /// A sequence owned by obj (see FairyGUIAction.CreateSequence).
        /// </summary>
        public static Sequence CreateSequence(this GObject obj)
        {
            return FairyGUIAction.CreateSequence(obj);
        }

        /// <summary>
        /// Kills obj's sequences and its FairyGUI tweens (TweenMove, TweenResize...); with complete
        /// they first jump to their end.
        /// </summary>
        public static void stopAllActions(this GObject obj, bool complete)
        {
            FairyGUIAction.StopAllSequences(obj, complete);
            GTween.Kill(obj, complete);
        }

        /// <summary>
        /// Tweens alpha from its value when the tween starts to endAlpha.
        /// </summary>
        public static Tweener DoTweenFade(this GObject obj, float endAlpha, float duration, bool ignoreTimeScale = false)
        {
            Tweener tweener = DOTween.To(() => obj.alpha, alpha =>
            {
                if (!obj.isDisposed)
                {
                    obj.alpha = alpha;
                }
            }, endAlpha, duration);
            if (ignoreTimeScale)
            {
                tweener.SetUpdate(true);
            }
            return tweener;
        }

        /// <summary>
        /// Tweens xy from where obj is when the tween starts to endXY.
        /// </summary>
        public static Tweener DoTweenMove(this GObject obj, Vector2 endXY, float duration)
        {
            return DOTween.To(() => obj.xy, xy =>
            {
                if (!obj.isDisposed)
                {
                    obj.xy = xy;
                }
            }, endXY, duration);
        }

        /// <summary>
        /// Tweens scale from its value when the tween starts to endScale.
        /// </summary>
        public static Tweener DoTweenScale(this GObject obj, Vector2 endScale, float duration)
        {
            return DOTween.To(() => obj.scale, scale =>
            {
                if (!obj.isDisposed)
                {
                    obj.scale = scale;
                }
            }, endScale, duration);
        }
    }
}
