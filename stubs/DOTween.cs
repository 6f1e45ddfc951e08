// Stand-in for DG.Tweening's DOMoveX, DOMoveY and OnComplete: a linear move of one axis, advanced
// once a frame, as shared/DESIGN.md describes. It is not DOTween.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMoveX(this Transform target, float endValue, float duration) => new Tweener(target, 0, endValue, duration);

        public static Tweener DOMoveY(this Transform target, float endValue, float duration) => new Tweener(target, 1, endValue, duration);
    }

    public class Tweener
    {
        private static readonly List<Tweener> Running = new();

        private readonly Transform _target;
        private readonly int _axis;
        private readonly float _endValue;
        private readonly int _frames;
        private readonly int _createdFrame;
        private int _doneFrames;
        private float _startValue;
        private Action _onComplete;

        internal Tweener(Transform target, int axis, float endValue, float duration)
        {
            _target = target;
            _axis = axis;
            _endValue = endValue;
            _frames = Host.Frames(duration);
            _createdFrame = Host.Frame;
            Running.Add(this);
        }

        public Tweener OnComplete(Action action)
        {
            _onComplete = action;
            return this;
        }

        /// <summary>
        /// Advances each tween made before this frame; one whose target is destroyed stops.
        /// </summary>
        internal static void Step()
        {
            foreach (Tweener tween in Running.ToArray())
            {
                if (tween._target == null)
                {
                    Running.Remove(tween);
                }
                else if (tween._createdFrame < Host.Frame)
                {
                    tween.Advance();
                }
            }
        }

        private void Advance()
        {
            Vector3 position = _target.position;
            if (_doneFrames++ == 0)
            {
                _startValue = _axis == 0 ? position.x : position.y;
            }

            float value = _startValue + (_endValue - _startValue) * _doneFrames / _frames;
            _target.position = _axis == 0 ? new Vector3(value, position.y, position.z) : new Vector3(position.x, value, position.z);

            if (_doneFrames == _frames)
            {
                Running.Remove(this);
                Host.Run(() => _onComplete?.Invoke());
            }
        }
    }
}
