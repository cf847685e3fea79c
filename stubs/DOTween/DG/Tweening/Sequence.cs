// Stand-in for DOTween's Sequence: tweens, intervals and callbacks placed on one timeline and rendered by it.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        sealed class Item { public float at; public Tween tween; public TweenCallback callback; public bool called; }

        readonly List<Item> items = new List<Item>();
        float lastAppendedAt;

        internal Sequence() { ease = Ease.Linear; }

        void Grow(float end) { if (end > duration) duration = end; }

        internal Sequence Insert(float at, Tween t)
        {
            if (t == null || t.killed) return this;
            DOTween.Remove(t);
            t.inSequence = true;
            t.playing = true;
            items.Add(new Item { at = at, tween = t });
            Grow(at + t.delay + (t.loops < 0 ? t.duration : t.FullDuration));
            return this;
        }
        internal Sequence Append(Tween t) { lastAppendedAt = duration; return Insert(duration, t); }
        internal Sequence Join(Tween t) => Insert(lastAppendedAt, t);
        internal Sequence Prepend(Tween t)
        {
            float shift = t.delay + t.FullDuration;
            foreach (Item i in items) i.at += shift;
            duration += shift;
            lastAppendedAt = 0f;
            return Insert(0f, t);
        }
        internal Sequence AppendInterval(float interval) { duration += interval; return this; }
        internal Sequence PrependInterval(float interval)
        {
            foreach (Item i in items) i.at += interval;
            duration += interval;
            return this;
        }
        internal Sequence InsertCallback(float at, TweenCallback callback)
        {
            items.Add(new Item { at = at, callback = callback });
            Grow(at);
            return this;
        }
        internal Sequence AppendCallback(TweenCallback callback) => InsertCallback(duration, callback);
        internal Sequence PrependCallback(TweenCallback callback) => InsertCallback(0f, callback);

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

        internal void KillChildren()
        {
            foreach (Item i in items) i.tween?.Kill(false);
        }
    }
}
