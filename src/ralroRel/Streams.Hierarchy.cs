/*
 * Records items on a stream and walks the links between streams to build indented hierarchy lists.
 * AddItem folds each item's property set or clear into the stream's notable state and colour flag
 * before appending it, and HasLink scans the same item list for one matching link. The public
 * GetSinkStreamHierarchy overloads do a depth-first walk over link-sink items, with depth,
 * result-count and interrupt limits and loop detection through a path list. The specialised
 * Get...StreamHierarchy methods follow known stream names, each choosing how to descend for every
 * sink by its name, and fall back to a private unlimited walk that skips listed names. The
 * remaining methods follow fixed chains of named direct sink streams and hand message collection
 * to calls on the stream they reach.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.Contracts;

namespace ralroRel
{
    public partial class Streams
    {
        private partial class XzwoStream : IStream
        {
            /// <summary>
            /// Returns true only when one item matches all four parts: the timestamp, the link
            /// direction, the same linked stream instance (reference comparison for the interface),
            /// and the annotation.
            /// </summary>
            public Boolean HasLink(UInt64 Timestamp, IStream LinkedStream, Boolean IsSource, String Annotation)
            {
                // The scan holds the m_Items lock, the same lock AddItem takes around its Add.
                lock(m_Items)
                {
                    foreach(XzwoStreamItem Each in m_Items)
                    {
                        if(Timestamp == Each.Timestamp)
                        {
                            // && binds tighter than ||, so this reads (source item and IsSource)
                            // or (sink item and not IsSource); an item flagged as both matches
                            // either direction.
                            if(Each.IsLinkSource && IsSource || Each.IsLinkSink && !IsSource)
                            {
                                if(Each.LinkedStream == LinkedStream)
                                {
                                    // Null and empty annotations count as equal to each other;
                                    // otherwise the comparison is exact and case-sensitive, so a
                                    // stored "x" never matches a null argument.
                                    if((String.IsNullOrEmpty(Each.Annotation) && String.IsNullOrEmpty(Annotation)) || (Each.Annotation != null && Each.Annotation.Equals(Annotation)))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// Null items are ignored. The state changes below happen outside the lock; only the
            /// final Add is locked.
            /// </summary>
            public void AddItem(XzwoStreamItem New)
            {
                if(New != null)
                {
                    if(New.IsPropertySet)
                    {
                        if(New.PropertyValue != null)
                        {
                            // Only two property names change stream state; any other name is
                            // stored without side effects.
                            if(New.PropertyName.Equals(m_PropertyNotable))
                            {
                                // Only the value in m_PropertyValueTrue or the literal "false"
                                // change the notable state; any other value leaves it as it was.
                                if(New.PropertyValue.Equals(m_PropertyValueTrue))
                                {
                                    m_Notable = true;
                                }
                                else if(New.PropertyValue.Equals("false"))
                                {
                                    m_WasNotable = m_Notable;       // Revert to an eventually earlier setting
                                    m_Notable = false;
                                }
                            }
                            else if(New.PropertyName.Equals(m_PropertyStreamFlag))
                            {
                                // A flag property is applied only while the current flag still
                                // equals the last flag set by a property. After a clear, m_Flag is
                                // None while m_FlagByProperty keeps its old value, so a later set
                                // takes effect only if that old value was None.
                                if(m_Flag == m_FlagByProperty)
                                {
                                    if(New.PropertyValue.Equals(m_StreamFlagGreen))
                                    {
                                        m_Flag = StreamFlag.Green;
                                    }
                                    else if(New.PropertyValue.Equals(m_StreamFlagRed))
                                    {
                                        m_Flag = StreamFlag.Red;
                                    }
                                    else if(New.PropertyValue.Equals(m_StreamFlagYellow))
                                    {
                                        m_Flag = StreamFlag.Yellow;
                                    }
                                    else if(New.PropertyValue.Equals(m_StreamFlagOrange))
                                    {
                                        m_Flag = StreamFlag.Orange;
                                    }
                                    else if(New.PropertyValue.Equals(m_StreamFlagPink))
                                    {
                                        m_Flag = StreamFlag.Pink;
                                    }
                                    else if(New.PropertyValue.Equals(m_StreamFlagPurple))
                                    {
                                        m_Flag = StreamFlag.Purple;
                                    }
                                    else if(New.PropertyValue.Equals(m_StreamFlagBlue))
                                    {
                                        m_Flag = StreamFlag.Blue;
                                    }
                                    else if(New.PropertyValue.Equals(m_StreamFlagBlack))
                                    {
                                        m_Flag = StreamFlag.Black;
                                    }
                                    // Runs even when no colour matched, in which case m_Flag is
                                    // unchanged and this assignment changes nothing.
                                    m_FlagByProperty = m_Flag;
                                }
                            }
                        }
                    }
                    else if(New.IsPropertyClear)
                    {
                        if(New.PropertyName.Equals(m_PropertyNotable))
                        {
                            m_WasNotable = m_Notable;       // Revert to an eventually earlier setting
                            m_Notable = false;
                        }
                        else if(New.PropertyName.Equals(m_PropertyStreamFlag))
                        {
                            // Clear stream flag
                            m_Flag = StreamFlag.None;
                        }
                    }

                    // Each item is stamped with the notable state after its own property has been
                    // applied, so an item that sets notable to true is itself marked notable.
                    New.Notable = m_Notable;
                    lock(m_Items)
                    {
                        m_Items.Add(New);
                    }
                }
            }

            /// <summary>
            /// Depth-first walk over this stream's link-sink items that appends one entry per sink
            /// and recurses one indent deeper. Processed holds only the streams on the current
            /// path, because each is added before its recursion and removed after, so a stream
            /// reached by two separate branches is listed twice unless OnlyOnce is set.
            /// </summary>
            public void GetSinkStreamHierarchy(List<IStream> Processed, List<IStreamHierarchyItem> Result, int Indent, Boolean OnlyOnce, Int32 MaxResults, Int32 MaxDepth, ref Boolean Interrupt)
            {
                // Result must already hold at least one entry, normally the caller's entry for
                // this stream; an empty list throws ArgumentOutOfRangeException. That entry
                // collects the redundancy count and loop target found at this level.
                StreamHierarchyItem LastItem = Result[Result.Count - 1] as StreamHierarchyItem;
                // A MaxDepth of zero means no depth limit. With MaxDepth 2, calls at Indent 1 and
                // 2 proceed and a call at Indent 3 returns before adding anything.
                if(MaxDepth != 0)
                {
                    if(Indent > MaxDepth)
                    {
                        return;
                    }
                }

                foreach(IStreamItem Each in Items)
                {
                    // Interrupt is checked before every item on every level, so once it is true
                    // each active level returns at its next item.
                    if(Interrupt)
                    {
                        return;
                    }

                    if(Each.IsLinkSink)
                    {
                        XzwoStream LinkedStream = Each.LinkedStream as XzwoStream;
                        if(LinkedStream != null)
                        {
                            if(!Processed.Contains(LinkedStream))
                            {
                                IStreamHierarchyItem New = new StreamHierarchyItem(Each.LinkedStream, Indent, true);
                                // Contains uses the item type's Equals, so how this duplicate
                                // check behaves depends on the equality that type defines.
                                if(!OnlyOnce || !Result.Contains(New))
                                {
                                    // A MaxResults of zero means no limit. Reaching the limit
                                    // returns only from this level. Each caller level then returns
                                    // as well when it reaches its next candidate, because the
                                    // count is still at or above the limit.
                                    if(MaxResults != 0)
                                    {
                                        if(Result.Count >= MaxResults)
                                        {
                                            return;
                                        }
                                    }

                                    Result.Add(New);
                                    Processed.Add(LinkedStream);

                                    // The same Processed and Result lists are shared by every
                                    // level of the walk.
                                    LinkedStream.GetSinkStreamHierarchy(Processed, Result, Indent + 1, OnlyOnce, MaxResults, MaxDepth, ref Interrupt);

                                    // Removing the stream after the recursion lets a sibling
                                    // branch list it again. Without this, Processed would become a
                                    // global visited set.
                                    Processed.Remove(LinkedStream);
                                }
                                else
                                {
                                    if(LastItem != null)
                                    {
                                        // A sink skipped as a duplicate under OnlyOnce is counted
                                        // on the parent entry instead of being listed.
                                        LastItem.IncrementRemovedRedundant();
                                    }
                                }
                            }
                            else
                            {
                                // The sink is already on the current path, so it is recorded as a
                                // loop target on the parent entry and not descended into. This
                                // stops cycles in the link graph.
                                LastItem.LoopTo = LinkedStream;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Same walk as the overload above, plus a name filter. Any sink whose Name contains
            /// StopIfContains (a case-sensitive substring test) is skipped entirely. It is not
            /// listed, not counted as redundant and not descended into.
            /// </summary>
            public void GetSinkStreamHierarchy(List<IStream> Processed, List<IStreamHierarchyItem> Result, int Indent, Boolean OnlyOnce, string StopIfContains, Int32 MaxResults, Int32 MaxDepth, ref Boolean Interrupt)
            {
                StreamHierarchyItem LastItem = Result[Result.Count - 1] as StreamHierarchyItem;
                if (MaxDepth != 0)
                {
                    if (Indent > MaxDepth)
                    {
                        return;
                    }
                }

                foreach (IStreamItem Each in Items)
                {
                    if (Interrupt)
                    {
                        return;
                    }

                    if (Each.IsLinkSink)
                    {
                        XzwoStream LinkedStream = Each.LinkedStream as XzwoStream;
                        if (LinkedStream != null)
                        {
                            if (!Processed.Contains(LinkedStream))
                            {
                                // The filter runs after the loop check, so a filtered stream that
                                // is already on the path still sets LoopTo below. A null or empty
                                // StopIfContains disables the filter.
                                if (String.IsNullOrEmpty(StopIfContains) || !LinkedStream.Name.Contains(StopIfContains))
                                {
                                    IStreamHierarchyItem New = new StreamHierarchyItem(Each.LinkedStream, Indent, true);
                                    if (!OnlyOnce || !Result.Contains(New))
                                    {
                                        if (MaxResults != 0)
                                        {
                                            if (Result.Count >= MaxResults)
                                            {
                                                return;
                                            }
                                        }

                                        Result.Add(New);
                                        Processed.Add(LinkedStream);

                                        LinkedStream.GetSinkStreamHierarchy(Processed, Result, Indent + 1, OnlyOnce, StopIfContains, MaxResults, MaxDepth, ref Interrupt);

                                        Processed.Remove(LinkedStream);
                                    }
                                    else
                                    {
                                        if (LastItem != null)
                                        {
                                            LastItem.IncrementRemovedRedundant();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                LastItem.LoopTo = LinkedStream;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Unlimited walk used by the specialised methods. It has no depth, count or interrupt
            /// checks and no path list, so Result.Contains is the only guard against listing a
            /// stream twice.
            /// </summary>
            private void GetSinkStreamHierarchy(List<IStreamHierarchyItem> Result, int Indent, String[] StopIfEquals)
            {
                foreach(IStreamItem Each in Items)
                {
                    if(Each.IsLinkSink)
                    {
                        XzwoStream SinkStream = Each.LinkedStream as XzwoStream;
                        if(SinkStream != null)
                        {
                            // Sinks whose Name exactly equals an entry of StopIfEquals are neither
                            // listed nor descended into. A null array lets every sink through, as
                            // GetSipDiSessionStreamHierarchy relies on.
                            if
                            (
                                StopIfEquals == null ||
                                !StopIfEquals.Any(s => { return s.Equals(SinkStream.Name); })
                            )
                            {
                                IStreamHierarchyItem New = new StreamHierarchyItem(Each.LinkedStream, Indent, true);
                                if(!Result.Contains(New))
                                {
                                    Result.Add(New);
                                    SinkStream.GetSinkStreamHierarchy(Result, Indent + 1, StopIfEquals);
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Lists every direct sink at Indent and then chooses how to descend by the sink's
            /// name. Unlike the generic walk, entries here are added without any duplicate check.
            /// </summary>
            public void GetTelRtSessionEstablishStreamHierarchy(List<IStreamHierarchyItem> Result, int Indent)
            {
                // Looked up once before the loop, because the rule for the tel session sink
                // depends on whether this stream also has a session-base sink.
                Boolean bHaveSessionBase = GetDirectSinkStream(m_SessionBaseStreamName) != null;
                foreach(IStreamItem Each in Items)
                {
                    if(Each.IsLinkSink)
                    {
                        XzwoStream SinkStream = Each.LinkedStream as XzwoStream;
                        if(SinkStream != null)
                        {
                            Result.Add(new StreamHierarchyItem(SinkStream, Indent, true));

                            if(SinkStream.Name.Equals(m_TelSessionStreamName))
                            {
                                // When a session-base sink exists, the tel session sink is still
                                // listed but not expanded here.
                                if(!bHaveSessionBase)
                                {
                                    SinkStream.GetTelSessionStreamHierarchy(Result, Indent + 1);
                                }
                            }
                            else if(SinkStream.Name.Equals(m_SessionBaseStreamName))
                            {
                                SinkStream.GetTelRtSessionStreamHierarchy(Result, Indent + 1);
                            }
                            else
                            {
                                // Any other sink is expanded by the generic walk, which stops at
                                // the session stream types listed in the array.
                                SinkStream.GetSinkStreamHierarchy(Result, Indent + 1,
                                    new String[] { m_MnsSessionStreamName, m_TelSessionStreamName, m_TelUcmaSessionStreamName, m_TelSipSessionStreamName});
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Same pattern as the establish variant without the session-base check. A tel session
            /// sink is always expanded, and other sinks stop at the mns and tel session names.
            /// </summary>
            public void GetTelRtSessionStreamHierarchy(List<IStreamHierarchyItem> Result, int Indent)
            {
                foreach(IStreamItem Each in Items)
                {
                    if(Each.IsLinkSink)
                    {
                        XzwoStream SinkStream = Each.LinkedStream as XzwoStream;
                        if(SinkStream != null)
                        {
                            Result.Add(new StreamHierarchyItem(SinkStream, Indent, true));

                            if(SinkStream.Name.Equals(m_TelSessionStreamName))
                            {
                                SinkStream.GetTelSessionStreamHierarchy(Result, Indent + 1);
                            }
                            else
                            {
                                SinkStream.GetSinkStreamHierarchy(Result, Indent + 1,
                                    new String[] { m_MnsSessionStreamName, m_TelSessionStreamName});
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Descends into the sip, ucma, policy and registration session types by name. Every
            /// other sink gets the generic walk with a longer stop list.
            /// </summary>
            public void GetTelSessionStreamHierarchy(List<IStreamHierarchyItem> Result, int Indent)
            {
                foreach(IStreamItem Each in Items)
                {
                    if(Each.IsLinkSink)
                    {
                        XzwoStream SinkStream = Each.LinkedStream as XzwoStream;
                        if(SinkStream != null)
                        {
                            Result.Add(new StreamHierarchyItem(SinkStream, Indent, true));

                            if(SinkStream.Name.Equals(m_TelSipSessionStreamName))
                            {
                                SinkStream.GetTelSipSessionStreamHierarchy(Result, Indent + 1);
                            }
                            else if(SinkStream.Name.Equals(m_TelUcmaSessionStreamName))
                            {
                                SinkStream.GetTelUcmaSessionStreamHierarchy(Result, Indent + 1);
                            }
                            else if(SinkStream.Name.Equals(m_TelPolSessionStreamName) || SinkStream.Name.Equals(m_TelSipRegSessionStreamName))
                            {
                                // For a policy or registration sink, only its direct tel session
                                // sink is followed. That sink is listed one level below the policy
                                // or registration entry and expanded two levels below Indent.
                                XzwoStream SessionStream = SinkStream.GetDirectSinkStream(m_TelSessionStreamName) as XzwoStream;
                                if(SessionStream != null)
                                {
                                    Result.Add(new StreamHierarchyItem(SessionStream, Indent + 1, true));
                                    SessionStream.GetTelSessionStreamHierarchy(Result, Indent + 2);
                                }
                            }
                            else
                            {
                                SinkStream.GetSinkStreamHierarchy(Result, Indent + 1,
                                    new String[] {m_MnsSessionStreamName, m_TelSessionStreamName, m_TelUcmaSessionStreamName, m_TelBrcSessionStreamName, m_SipRtSessionStreamName, m_SipTaServerTransactionStreamName});
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Looks at only one direct sink, the sip UA session. When it is absent, nothing is
            /// added.
            /// </summary>
            public void GetTelSipSessionStreamHierarchy(List<IStreamHierarchyItem> Result, int Indent)
            {
                XzwoStream SipUaSessionStream = GetDirectSinkStream(m_SipUaSessionStreamName) as XzwoStream;
                if(SipUaSessionStream != null)
                {
                    Result.Add(new StreamHierarchyItem(SipUaSessionStream, Indent, true));
                    SipUaSessionStream.GetSipUaSessionStreamHierarchy(Result, Indent + 1);
                }
            }

            /// <summary>
            /// Adds up to two branches in fixed order: the UA dialog with its generic walk, then
            /// the mns session. Either branch is skipped when its stream is absent.
            /// </summary>
            public void GetSipUaSessionStreamHierarchy(List<IStreamHierarchyItem> Result, int Indent)
            {
                XzwoStream SipUaDialogStream = GetDirectSinkStream(m_SipUaDialogStreamName) as XzwoStream;
                if(SipUaDialogStream != null)
                {
                    Result.Add(new StreamHierarchyItem(SipUaDialogStream, Indent, true));
                    SipUaDialogStream.GetSinkStreamHierarchy(Result, Indent + 1,
                        new String[] {m_SipUaDialogProposalStreamName, m_SipDiDialogProposalStreamName, m_SipTpFlowStreamName, m_SipRtRouteStreamName, m_SipRtPlainRouteStreamName, m_SipTpComponentStreamName});
                }

                XzwoStream MnsSessionStream = GetDirectSinkStream(m_MnsSessionStreamName) as XzwoStream;
                if(MnsSessionStream != null)
                {
                    Result.Add(new StreamHierarchyItem(MnsSessionStream, Indent, true));
                    MnsSessionStream.GetMnsSessionStreamHierarchy(Result, Indent + 1);
                }
            }

            /// <summary>
            /// Unlike its siblings, this method adds an entry for this stream itself before walking
            /// its sinks with no stop list.
            /// </summary>
            public void GetSipDiSessionStreamHierarchy(List<IStreamHierarchyItem> Result, int Indent)
            {
                Result.Add(new StreamHierarchyItem(this, Indent, true));
                GetSinkStreamHierarchy(Result, Indent + 1, null);
            }

            /// <summary>
            /// An mns session sink gets its dedicated expansion. Other sinks stop at the mns, tel
            /// and ucma session names.
            /// </summary>
            public void GetTelUcmaSessionStreamHierarchy(List<IStreamHierarchyItem> Result, int Indent)
            {
                foreach(IStreamItem Each in Items)
                {
                    if(Each.IsLinkSink)
                    {
                        XzwoStream SinkStream = Each.LinkedStream as XzwoStream;
                        if(SinkStream != null)
                        {
                            Result.Add(new StreamHierarchyItem(SinkStream, Indent, true));
                            if(SinkStream.Name.Equals(m_MnsSessionStreamName))
                            {
                                SinkStream.GetMnsSessionStreamHierarchy(Result, Indent + 1);
                            }
                            else
                            {
                                SinkStream.GetSinkStreamHierarchy(Result, Indent + 1,
                                    new String[] { m_MnsSessionStreamName, m_TelSessionStreamName, m_TelUcmaSessionStreamName});
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Lists every sink, but only an mns handler sink is expanded further.
            /// </summary>
            public void GetMnsSessionStreamHierarchy(List<IStreamHierarchyItem> Result, int Indent)
            {
                foreach(IStreamItem Each in Items)
                {
                    if(Each.IsLinkSink)
                    {
                        XzwoStream SinkStream = Each.LinkedStream as XzwoStream;
                        if(SinkStream != null)
                        {
                            Result.Add(new StreamHierarchyItem(SinkStream, Indent, true));
                            if(SinkStream.Name.Equals(m_MnsHandlerStreamName))
                            {
                                SinkStream.GetMnsHandlerStreamHierarchy(Result, Indent + 1);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Walks upward to a source stream first and then back down, so the third argument is
            /// false for the entries reached as sources and true for those reached as sinks. Each
            /// Indent++ places the next found stream one level deeper.
            /// </summary>
            public void GetMnsHandlerStreamHierarchy(List<IStreamHierarchyItem> Result, int Indent)
            {
                XzwoStream TransportHandler = GetDirectSourceStream(m_MnsTransportHandlerStreamName) as XzwoStream;
                XzwoStream TransportComponent = null;
                if(TransportHandler != null)
                {
                    // The transport handler is preferred. The payload path below is tried only
                    // when no transport handler source exists.
                    Result.Add(new StreamHierarchyItem(TransportHandler, Indent++, false));
                    TransportComponent = TransportHandler.GetDirectSinkStream(m_MnsTransportComponentStreamName) as XzwoStream;
                }
                else
                {
                    XzwoStream PayloadHandler = GetDirectSourceStream(m_MnsPayloadHandlerStreamName) as XzwoStream;
                    if(PayloadHandler != null)
                    {
                        Result.Add(new StreamHierarchyItem(PayloadHandler, Indent++, false));
                        XzwoStream PayloadComponent = PayloadHandler.GetDirectSinkStream(m_MnsPayloadComponentStreamName) as XzwoStream;
                        if(PayloadComponent != null)
                        {
                            Result.Add(new StreamHierarchyItem(PayloadComponent, Indent++, true));
                            TransportComponent = PayloadComponent.GetDirectSinkStream(m_MnsTransportComponentStreamName) as XzwoStream;
                        }
                    }
                }

                // Worked example on the transport path with Indent 3: the handler goes at 3, the
                // transport component at 4, its sinks at 5, and the children of a negotiated-state
                // sink at 6. On the payload path every level is one deeper.
                if(TransportComponent != null)
                {
                    Result.Add(new StreamHierarchyItem(TransportComponent, Indent++, true));
                    foreach(IStreamItem Each in TransportComponent.Items)
                    {
                        if(Each.IsLinkSink)
                        {
                            XzwoStream SinkStream = Each.LinkedStream as XzwoStream;
                            if(SinkStream != null)
                            {
                                Result.Add(new StreamHierarchyItem(SinkStream, Indent, true));
                                // Only the sink named by m_MnsTransportNegotiatedState is
                                // expanded, through the unlimited walk with no stop list.
                                if(SinkStream.Name.Equals(m_MnsTransportNegotiatedState))
                                {
                                    SinkStream.GetSinkStreamHierarchy(Result, Indent + 1, null);
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Follows a fixed chain of five named direct sinks: session forwarder, forward, sip
            /// rec forward, recording, then tel sip session. If any link is missing, nothing is
            /// collected. Only the last stream in the chain gets the call that fills Instance.
            /// </summary>
            public void GetRecSipRecMessages(SipSession Instance)
            {
                IStream RecSessionStream = GetDirectSinkStream(m_SessionForwarderStreamName);
                if(RecSessionStream != null)
                {
                    IStream RecForwardStream = RecSessionStream.GetDirectSinkStream(m_RecForwardStreamName);
                    if(RecForwardStream != null)
                    {
                        {
                            IStream RecSipRecForwardStream = RecForwardStream.GetDirectSinkStream(m_RecSipRecForwardStreamName);
                            if(RecSipRecForwardStream != null)
                            {
                                IStream RecSipRecRecordingStream = RecSipRecForwardStream.GetDirectSinkStream(m_RecSipRecRecordingStreamName);
                                if(RecSipRecRecordingStream != null)
                                {
                                    IStream TelSipSessionStream = RecSipRecRecordingStream.GetDirectSinkStream(m_TelSipSessionStreamName);
                                    if(TelSipSessionStream != null)
                                    {
                                        // The arguments are fixed, so this path does not take the
                                        // send, receive or timestamp filters that the route
                                        // methods accept.
                                        TelSipSessionStream.GetSipMessages(Instance, 1, true, true, 0L, 0L);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Differs from GetRouteSvSessionMessages only in the two booleans passed ahead of the
            /// caller's filters (true, false here and false, true there).
            /// </summary>
            public void GetRouteSvQueryMessages(SipSession Instance, Boolean bSend, Boolean bReceive, UInt64 StartTimeStamp, UInt64 EndTimeStamp)
            {
                GetRouteSvMessagesFromTelSession(Instance, true, false, bSend, bReceive, StartTimeStamp, EndTimeStamp);
            }

            public void GetRouteSvSessionMessages(SipSession Instance, Boolean bSend, Boolean bReceive, UInt64 StartTimeStamp, UInt64 EndTimeStamp)
            {
                GetRouteSvMessagesFromTelSession(Instance, false, true, bSend, bReceive, StartTimeStamp, EndTimeStamp);
            }
        }
    }
}
