/*
 * Declares internal read-only views of system information. Named groups hold name/value items with
 * error and warning flags, and additional-info groups hold items with only a name and a value.
 */
using System;
using System.Collections.Generic;

namespace ralroRel
{
    internal interface ISystemInfoItem
    {
        string Name { get; }
        string Value { get;}
        bool IsError { get;}
        bool IsWarning { get; }
    }

    internal interface ISystemInfo
    {
        List<ISystemInfoItem> Items { get; }
        SystemInfoType Type { get; }
        string Name { get; }
        bool Modified { get; }
        bool ContainsError { get;  }
        bool ContainsWarning { get; }
        string BaseStreamName { get; }
        int BaseStreamIndex { get; }
        /// <summary>
        /// This is long, while the packet and message timestamps are ulong.
        /// </summary>
        long BaseStreamTimestamp { get; }
    }


    internal interface ISystemAdditionalInfoItem
    {
        string Name { get;}
        string Value { get; }
    }

    internal interface ISystemAdditionalInfo
    {
        List<ISystemAdditionalInfoItem> Items { get; }
        string Name { get; }
    }


}
