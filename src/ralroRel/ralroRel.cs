/*
 * Declares five int-backed enums: time formats, time display types, timezone choices, system
 * information kinds and view modes. Most members carry explicit values, but SystemInfoType numbers
 * all but its first member implicitly.
 */
using System;
using System.Windows.Forms;

namespace ralroRel
{
    /// <summary>
    /// Members are named only by position, and each explicit value is one less than the number in
    /// its name.
    /// </summary>
    public enum TimeFormatOption : int
    {
        Format1 = 0,
        Format2 = 1,
        Format3 = 2,
        Format4 = 3,
        Format5 = 4
    }
    public enum TimeTypeOption : int
    {
        Time = 0,
        DateTime = 1,
        TimeUs = 2,
        DateTimeUs = 3,
        TimeStamp = 4,
        DiffBegin = 5,
        DiffRefPoint = 6,
        DiffPrevious = 7
    }
    public enum TimezoneOption : int
    {
        UTC = 0,
        Local = 1,
        UserSpecified = 2
    }
    /// <summary>
    /// Only SystemInformation is numbered explicitly, so each later member takes the previous value
    /// plus one. ProxyRoot is 14 and RouteSupervisor is 25, and inserting a member shifts every
    /// value after it.
    /// </summary>
    public enum SystemInfoType : int
    {
        SystemInformation = 0,
        SystemFirewallRoot,
        SystemFirewall,
        SystemDiskRoot,
        SystemDisk,
        SystemNetworkInterfaceRoot,
        SystemNetworkInterface,
        SystemAdditionalInfo,
        Configuration,
        NodeRoot,
        Node,
        RouteDomainRoot,
        RouteDomain,
        Route,
        ProxyRoot,
        Proxy,
        LicenseRoot,
        License,
        CertificateRoot,
        Certificate,
        LdapConnectionRoot,
        LdapConnection,
        DialStringDirectoryRoot,
        DialStringDirectory,
        RouteSupervisorRoot,
        RouteSupervisor
    }
    public enum ViewMode : int
    {
        System = 0,
        Analyze = 1,
        Registrations = 2,
        MessageWaiting = 3,
        Failures = 4,
        Sessions = 5,
        Details = 6,
        Objects = 7,
        Transactions = 8,
        Streams = 9
    }
}
