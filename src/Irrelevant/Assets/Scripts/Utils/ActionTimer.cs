/*
 * A countdown that subtracts each frame's time and, once it reaches zero, runs an optional
 * callback with a parameter and restarts from Interval. The non-generic form passes a null
 * callback and only reports expiry.
 */
using System;

namespace Irrelevant.Assets.Scripts.Utils
{
    public class ActionTimer : ActionTimer<object>
    {
        public ActionTimer(float interval)
            : base(null, interval)
        {
        }

        public bool Tick(float deltaTime)
        {
            return Tick(null, deltaTime);
        }
    }

    public class ActionTimer<TActionParam>
    {
        private readonly Action<TActionParam> action;

        private float timer;

        /// <summary>
        /// With this constructor the countdown starts at zero, so the first Tick with any positive
        /// delta fires at once.
        /// </summary>
        public ActionTimer(Action<TActionParam> action, float interval)
        {
            this.action = action;
            Interval = interval;
        }

        public ActionTimer(Action<TActionParam> action, float interval, float startInterval) : this(action, interval)
        {
            timer = startInterval;
        }

        public float Interval { get; private set; }

        public void ResetTimer()
        {
            timer = Interval;
        }

        /// <summary>
        /// The countdown is restored only inside DoAction, so with a null action it stays at or
        /// below zero and every later Tick returns true until ResetTimer is called.
        /// </summary>
        public bool Tick(TActionParam param, float deltaTime)
        {
            timer -= deltaTime;

            if (timer <= 0)
            {
                DoAction(param);

                return true;
            }

            return false;
        }

        private void DoAction(TActionParam actionParam)
        {
            if (action != null)
            {
                action(actionParam);
                ResetTimer();
            }
        }
    }
}
