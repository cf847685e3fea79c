// Stand-in for DOTween's Sequence: tweens, intervals and callbacks placed on one timeline and rendered by it.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        sealed class Item { public float at; public Tween tween; public TweenCallback callback; public bool called; }

        readonly List<Item> items = new List<Item>();
        /// <summary>
        /// Only Insert sets this, so Join follows the last tween; DOTween's Join also follows the
        /// last interval or callback added.
        /// </summary>
        float lastInsertAt;

        internal Sequence() { ease = Ease.Linear; }

        void Grow(float end) { if (end > duration) duration = end; }

        internal Sequence Insert(float at, Tween t)
        {
            if (t == null || t.killed) return this;
            DOTween.Remove(t);
            t.inSequence = true;
            t.playing = true;
            items.Add(new Item { at = at, tween = t });
            lastInsertAt = at;
            Grow(at + t.delay + (t.loops < 0 ? t.duration : t.FullDuration));
            return this;
        }
        internal Sequence Append(Tween t) => Insert(duration, t);
        /// <summary>Places the tween at the time of the last tween placed.</summary>
        internal Sequence Join(Tween t) => Insert(lastInsertAt, t);
        internal Sequence AppendInterval(float interval) { duration += interval; return this; }
        internal Sequence InsertCallback(float at, TweenCallback callback)
        {
            items.Add(new Item { at = at, callback = callback });
            Grow(at);
            return this;
        }
        internal Sequence AppendCallback(TweenCallback callback) => InsertCallback(duration, callback);

        internal override void ApplyAt(float position, int loop)
        {
            float pos = duration <= 0f ? 0f : Eased(position) * duration;
            foreach (Item i in items.ToArray())
            {
                if (killed) return;
                if (i.tween != null)
                {
                    if (pos >= i.at && !i.tween.killed) i.tween.Render(pos - i.at);
                }
                else if (!i.called && pos >= i.at)
                {
                    i.called = true;
                    Call(i.callback);
                }
            }
        }

        internal override void ResetForLoop()
        {
            foreach (Item i in items)
            {
                i.called = false;
                if (i.tween != null) { i.tween.completed = false; i.tween.completedLoops = 0; i.tween.elapsed = 0f; }
            }
        }
    }
}
