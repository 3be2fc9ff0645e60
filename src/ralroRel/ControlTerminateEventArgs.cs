using System;

namespace ralroRel
{
    /// <summary>
    /// This event is send by a tab, to terminate the tab, for example because no more contents are there!
    /// </summary>
    public class ControlTerminateEventArgs : EventArgs
    {
        /// <summary>
        /// Identifies which tab should be closed, so the receiver can find and remove the matching
        /// one.
        /// </summary>
        public ControlTerminateEventArgs(String Identifier)
        {
            this.Identifier = Identifier;
        }
        public String Identifier { get; private set; }
    }
}
