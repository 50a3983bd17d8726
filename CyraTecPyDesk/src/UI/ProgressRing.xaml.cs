/*
 * Runs the four particle storyboards of a spinning progress indicator, with a flag that stops
 * BeginAnimation from restarting an animation already in progress. StopAnimation halts all four,
 * restores each particle's transform origin to p1's starting value, and then plays a separate
 * "StopAnimation" storyboard.
 */
using System.Windows;
using System.Windows.Controls;

namespace CyraTec.PyDesk.UI
{
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for ProgressRing.xaml
    /// </summary>
    public partial class ProgressRing : UserControl
    {

        public ProgressRing()
        {
            this.InitializeComponent();
            // Captures p1's starting origin, which StopAnimation later applies to all four
            // particles.
            def = p1.RenderTransformOrigin;
            s1 = (Storyboard)Resources["Partical1Animation"];
            s2 = (Storyboard)Resources["Partical2Animation"];
            s3 = (Storyboard)Resources["Partical3Animation"];
            s4 = (Storyboard)Resources["Partical4Animation"];
            // Storyboards two to four are given s1's child timeline collection, so all four use
            // the same timelines.
            s2.Children = s3.Children = s4.Children = s1.Children;
        }

        public void BeginAnimation()
        {

            // Repeated calls while running are ignored. Only StopAnimation clears the flag.
            if (this._isRunning)
            {
                return;
            }
            this._isRunning = true;
            s1.Begin();
            s2.Begin();
            s3.Begin();
            s4.Begin();
        }

        private Point def;
        private Storyboard s1;
        private Storyboard s2;
        private Storyboard s3;
        private Storyboard s4;

        public void StopAnimation()
        {
            s1.Stop();
            s2.Stop();
            s3.Stop();
            s4.Stop();

            p1.RenderTransformOrigin = p2.RenderTransformOrigin =
                p3.RenderTransformOrigin = p4.RenderTransformOrigin = def;
            (this.Resources["StopAnimation"] as Storyboard).Begin();
            this._isRunning = false;
            this.UpdateLayout();
        }

        private bool _isRunning = false;
    }
}
