/*
 * Keeps CPU load intervals in a list, each covering a half-open timestamp range [start, end), and
 * answers lookups by scanning the entries in insertion order while holding a lock on the list.
 * AddCPUInterval appends an interval. GetInterval returns the first matching interval or null.
 * GetLoad returns just the load value, or -1 when there is no answer.
 */
using System;
using System.Collections.Generic;

namespace ralroRel
{
    public class ResourceManager : IResourceManager
    {
        List<CpuLoadInterval> m_CpuLoadList = new List<CpuLoadInterval>();

        /// <summary>
        /// Constructor
        /// </summary>
        public ResourceManager()
        {

        }

        /// <summary>
        /// Add a CPU load interval for different timestamp
        /// </summary>
        /// <param name="Load"> CPU Load</param>
        /// <param name="Start">Start Timestamp</param>
        /// <param name="End">End Timestamp</param>
        public void AddCPUInterval(UInt32 Load, UInt64 Start, UInt64 End)
        {
            CpuLoadInterval Interval = new CpuLoadInterval((int)Load, Start, End);

            // The list itself is the lock object, so adds and lookups on other threads never see
            // it mid-update; both lookups take the same lock.
            lock (m_CpuLoadList)
            {
                m_CpuLoadList.Add(Interval);
            }
        }


        /// <summary>
        /// Returns the CPU Interval matches the given timestamp
        /// </summary>
        public ICPULoad GetInterval(UInt64 Timestamp)
        {
            lock (m_CpuLoadList)
            {
                foreach (ICPULoad LoadInterval in m_CpuLoadList)
                {
                    // End is exclusive: an interval 100..200 matches 100 and 199 but not 200, so
                    // back-to-back intervals never both match one timestamp.
                    if (Timestamp >= LoadInterval.StartTimeStamp && Timestamp < LoadInterval.EndTimeStamp)
                        return LoadInterval;
                }
            }
            return null;
        }

        public int GetLoad(ulong Timestamp)
        {
            lock (m_CpuLoadList)
            {
                if (m_CpuLoadList.Count == 0)
                    return -1;
                // The bounds come from the first and last added entries, not a sort; with one
                // interval 100..200, timestamp 50 gives -1.
                if (Timestamp < m_CpuLoadList[0].StartTimeStamp)
                    return -1;
                // At or past the last entry's end, that entry's load carries on: timestamp 250 in
                // the example above returns that interval's load.
                if (Timestamp >= m_CpuLoadList[m_CpuLoadList.Count-1].EndTimeStamp)
                    return m_CpuLoadList[m_CpuLoadList.Count - 1].Load;
                foreach (ICPULoad LoadInterval in m_CpuLoadList)
                {
                    if (Timestamp >= LoadInterval.StartTimeStamp && Timestamp < LoadInterval.EndTimeStamp)
                        return LoadInterval.Load;
                }
            }
            // Reached when the timestamp falls in a gap between intervals.
            return -1;
        }

        class CpuLoadInterval : ICPULoad
        {
            int m_Load;
            UInt64 m_StartTimeStamp;
            UInt64 m_EndTimeStamp;

            public CpuLoadInterval(int Load, UInt64 StartTimeStamp, UInt64 EndTimeStamp)
            {
                m_Load = Load;
                m_StartTimeStamp = StartTimeStamp;
                m_EndTimeStamp = EndTimeStamp;
            }

            /// <summary>
            /// This is the same half-open test the lookups use.
            /// </summary>
            public bool MatchTimeStamp(UInt64 Reference)
            {
                if (Reference >= m_StartTimeStamp && Reference < m_EndTimeStamp)
                    return true;
                else
                    return false;
            }
            /// <summary>
            /// CPU Load (in terms of percentage, 0...100)
            /// </summary>
            public int Load
            {
                get { return m_Load; }
            }
            /// <summary>
            /// Starting Timestamp
            /// </summary>
            public UInt64 StartTimeStamp
            {
                get { return m_StartTimeStamp; }
            }
            /// <summary>
            /// Ending Timestamp
            /// </summary>
            public UInt64 EndTimeStamp
            {
                get { return m_EndTimeStamp; }
            }
        }
    }

}
