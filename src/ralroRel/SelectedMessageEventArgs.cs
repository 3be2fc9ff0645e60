/*
 * Event data carrying one unsigned 32-bit Id, which is set once by the constructor and only
 * readable afterwards.
 */
using System;

namespace ralroRel
{
    public class SelectedMessageEventArgs : EventArgs
    {
        private UInt32 m_Id;
        public SelectedMessageEventArgs(UInt32 Id) {
            m_Id = Id;
        }
        public UInt32 Id
        {
            get
            {
                return m_Id;
            }
        }
    }
}
