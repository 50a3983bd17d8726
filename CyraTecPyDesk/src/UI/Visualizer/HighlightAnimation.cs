/*
 * Builds, once per process in the static constructor, a shared storyboard that animates a target's
 * Foreground SolidColorBrush colour. The colour turns red over 100 ms and then, starting at five
 * seconds, fades back to black over 400 ms. No target element is set here; every user shares the
 * same Object instance.
 */
using System;
using System.Windows.Media.Animation;
using System.Windows.Media;

namespace CyraTec.PyDesk.UI.Visualizer
{
    class HighlightAnimation
    {
        public static Storyboard Object { get; private set; }

        static HighlightAnimation()
        {
            Storyboard s = new Storyboard();
            Storyboard.SetTargetProperty(s, new System.Windows.PropertyPath("(Foreground).(SolidColorBrush.Color)"));
            var animation = new ColorAnimation(Brushes.Red.Color, new System.Windows.Duration(new TimeSpan(0, 0, 0, 0, 100)));
            var animation2 = new ColorAnimation(Brushes.Black.Color, new System.Windows.Duration(new TimeSpan(0, 0, 0, 0, 400)));
            // The start time is measured from the storyboard's start. The colour therefore sits
            // red from 0.1 s until 5 s, then reaches black at 5.4 s.
            animation2.BeginTime = new TimeSpan(0, 0, 5);
            s.Children.Add(animation);
            s.Children.Add(animation2);
            Object = s;
        }
    }
}
