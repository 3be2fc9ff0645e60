/*
 * Declares read-only views of a SIP message and of a SIP session that groups messages. A session
 * reports its message count and returns its messages all at once or for a given MemberId. It also
 * combines with another session through Union.
 */
using System;
using System.Collections.Generic;


using NPP = System.Math;

namespace ralroRel
{
    //
    //  The interface
    //
    public interface ISipMessage
    {
        bool Incoming { get; }
        bool Outgoing { get; }
        bool Error { get;  } 
        string MessageText { get; }
        bool Response { get; }
        string ErrorText { get; }
        string[] Headers { get; }
        ulong Timestamp { get; }
        int MemberId { get; }
        uint MessageId { get; }
        string Transport { get; }
        string Address { get; }
        string Port { get; }
        string LocalAddress { get; }
        string LocalPort { get; }
        Streams.IStream Stream { get; }
        Streams.IStreamItem StreamItem { get; }
        string NodeName { get; }
        bool OutOfTime { get; }
        bool InternalMessage { get; }
    }

   
    public interface ISipSession
    {
        int MessageCount { get; }
        List<ISipMessage> GetMessages();
        List<ISipMessage> GetMessages(int MemberId);
        /// <summary>
        /// Unlike IRtpSession.Union, this takes no flag for the same stream.
        /// </summary>
        ISipSession Union(ISipSession Add);

        string NodeName { get;  }
        
    }

}
