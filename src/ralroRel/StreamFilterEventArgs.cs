/*
 * Event data carrying one integer percentage, set in the constructor and read-only afterwards.
 */
using System;

namespace ralroRel
{
    public class StreamFilterEventArgs : EventArgs
    {
        public StreamFilterEventArgs(int PercentageComplete)
        {
            this.PercentageComplete = PercentageComplete;
        }

        public int PercentageComplete { get; private set; }
    }
}
