/*
 * Turns the program's event-based jobs into blocking calls with a time limit, failing the test
 * through an assertion when the limit runs out.
 */
using System;
using System.Threading;
using Xunit;

namespace MetroApp.Tests
{
    public static class Wait
    {
        /// <summary>
        /// Starts a job and returns the first value that it reports through the callback.
        /// </summary>
        public static T For<T>(Action<Action<T>> start, int seconds = 60)
        {
            T result = default(T);
            using (ManualResetEvent reported = new ManualResetEvent(false))
            {
                // The callback stores the value before setting the event, so the result is in
                // place when WaitOne returns; start must subscribe before it starts the job.
                start(value =>
                {
                    result = value;
                    reported.Set();
                });
                Assert.True(reported.WaitOne(TimeSpan.FromSeconds(seconds)), "The job did not report in time");
            }
            return result;
        }

        public static void Until(Func<bool> condition, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            // The condition is checked before any sleep, so a condition that is already true
            // returns at once; the time limit is checked only after a failed check.
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "The condition did not come true in time");
                Thread.Sleep(100);
            }
        }
    }
}
