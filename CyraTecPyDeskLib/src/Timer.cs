/*
 * Repeating timer that calls a script function at each interval; start and stop also keep a
 * running flag that is_running reports.
 */
using System;
using System.Timers;


namespace CyraTec.PyDesk.Lib{
    public class Timer : System.Timers.Timer {
        private Func<Object> tickHandler;
        private Boolean _running;

        public Timer(double interval, Func<Object> func)
            : base(interval) {
            tickHandler = func;
            this.Elapsed += Timer_Elapsed;
            this.AutoReset = true;
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e) {
                // System.Timers.Timer raises Elapsed on a thread-pool thread, so this callback
                // does not run on the UI thread.
                tickHandler();
        }


        public void start() {
            this.Start();
            _running = true;
        }

        public void stop() {
            this.Stop();
            _running = false;
        }

        /// <summary>
        /// Reflects only start and stop calls made through these two methods.
        /// </summary>
        public Boolean is_running() { return _running; }
    }
}
