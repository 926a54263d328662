// Stand-in for the Transitions animation library: Transition.Run animates a Color property of a
// control (the flash the client uses to highlight changed values), stepped by a WinForms Timer.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Transitions
{
    public interface ITransitionType
    {
        /// <summary>How far from the start value (0) to the destination (1) the property is after elapsedMs.</summary>
        double Progress(double elapsedMs, out bool completed);
    }

    /// <summary>Fades to the destination colour in fadeInMs, then slowly back to the start in fadeOutMs.</summary>
    public class TransitionType_FlashSlowFadeAway : ITransitionType
    {
        readonly int fadeInMs, fadeOutMs;

        public TransitionType_FlashSlowFadeAway(int fadeInMs, int fadeOutMs)
        {
            this.fadeInMs = Math.Max(0, fadeInMs);
            this.fadeOutMs = Math.Max(0, fadeOutMs);
        }

        public double Progress(double elapsedMs, out bool completed)
        {
            completed = elapsedMs >= fadeInMs + fadeOutMs;
            if (completed) return 0;
            if (elapsedMs < fadeInMs) return elapsedMs / fadeInMs;
            var x = (elapsedMs - fadeInMs) / fadeOutMs;
            return (1 - x) * (1 - x);
        }
    }

    public static class Transition
    {
        class Running { public Timer Timer; public Color Start; }
        static readonly Dictionary<Tuple<Control, string>, Running> running = new Dictionary<Tuple<Control, string>, Running>();

        /// <summary>Animates target's Color property; a new run on the same property replaces the one under way and keeps its start colour.</summary>
        public static void Run(Control target, string propertyName, Color destinationValue, ITransitionType transitionType)
        {
            var property = target.GetType().GetProperty(propertyName);
            var key = Tuple.Create(target, propertyName);
            Running run;
            if (running.TryGetValue(key, out run)) run.Timer.Dispose();
            else run = new Running { Start = (Color)property.GetValue(target, null) };
            running[key] = run;
            var clock = Stopwatch.StartNew();
            var timer = run.Timer = new Timer { Interval = 15 };
            timer.Tick += (s, e) =>
            {
                bool completed;
                var p = transitionType.Progress(clock.ElapsedMilliseconds, out completed);
                if (!target.IsDisposed) property.SetValue(target, completed ? run.Start : Mix(run.Start, destinationValue, p), null);
                if (!completed && !target.IsDisposed) return;
                timer.Dispose();
                running.Remove(key);
            };
            timer.Start();
        }

        static Color Mix(Color from, Color to, double p)
        {
            Func<int, int, int> mix = (a, b) => (int)Math.Round(a + (b - a) * p);
            return Color.FromArgb(mix(from.A, to.A), mix(from.R, to.R), mix(from.G, to.G), mix(from.B, to.B));
        }
    }
}
