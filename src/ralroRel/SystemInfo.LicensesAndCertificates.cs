/*
 * Turns license and certificate records from the native wrapper into lists of labeled display
 * rows, each with a Normal, Warning or Error state, nested inside SystemInfo's configuration data.
 * A License fills its rows from one TraceLicense and flags itself invalid unless the native state
 * is Active. It keeps the raw UTC second counts so that SetDisplayFromUtc can rewrite the date
 * rows for a new display offset without the native data. CertificateRoot owns the Certificate
 * objects: Update either refreshes the certificate with the same identifier or creates and returns
 * a new one, and Invalid counts the flagged ones. Each Certificate judges its validity against the
 * instance start time handed down by the root, so StartTime has to be set before certificates are
 * created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace ralroRel
{
    internal partial class SystemInfo : ISystemInfo, ISystemConfiguration
    {
        
        /// <summary>
        /// Container for configuration data of system info items.
        /// <br/>Retrieved from ANS restore point file.
        /// </summary>
        private partial class Configuration : ISystemInfo
        {
            /// <summary>
            /// Container for license data of the running ANS instance.
            /// </summary>
            private partial class LicenseRoot : ISystemInfo
            {
                /// <summary>
                /// Container for a license an ANS instance has installed.
                /// </summary>
                private partial class License : ISystemInfo
                {

                    #region Functions

                    /// <summary>
                    /// Update object with data from native dll.
                    /// </summary>
                    /// <param name="Data">Data set from native dll.</param>
                    /// <param name="DisplayFromUtc">Global offset from UTC.</param>
                    public void Update(NativeCode.Wrapper.TraceLicense Data, int DisplayFromUtc)
                    {
                        // The raw UTC second counts are kept in fields because SetDisplayFromUtc
                        // rebuilds the date rows from them later, when no TraceLicense is at hand.
                        m_Identifier = Data.Identifier;
                        m_UtcValidFrom = Data.UTCValidFrom;
                        m_UtcValidUntil = Data.UTCValidUntil;
                        m_UtcSusValidUntil = Data.UTCSusValidUntil;
                        m_UtcSequenceTime = Data.UTCSequenceTime;

                        // write product info
                        SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoName, Data.Comment, SystemInfoItem.ItemState.Normal);

                        // write sequencing info
                        if (string.IsNullOrEmpty(Data.SequenceIdentifier) == false)
                        {
                            // The sequence identifier row is written only for a non-null,
                            // non-empty value; the product name row above and the identifier and
                            // product rows below are written unconditionally.
                            SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoSequenceIdentifier, Data.SequenceIdentifier, SystemInfoItem.ItemState.Normal);
                        }

                        // write license info
                        SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoIdentifier, Data.Identifier, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoProduct, Data.Product, SystemInfoItem.ItemState.Normal);

                        // write application if valid
                        if (Data.Application.Length > 0)
                        {
                            // The length test has to come first: on an empty Application, indexing
                            // element 0 would throw. A value whose first element is zero writes no
                            // row at all.
                            if (Data.Application[0] != 0)
                            {
                                SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoApplication, Data.Application, SystemInfoItem.ItemState.Normal);
                            }
                        }

                        // write lod key if valid
                        if (Data.LodKey.Length > 0)
                        {
                            // This is the same guard as for Application. An empty LodKey, or one
                            // whose first element is zero, adds no LodKey row.
                            if (Data.LodKey[0] != 0)
                            {
                                SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoLodKey, Data.LodKey, SystemInfoItem.ItemState.Normal);
                            }
                        }

                        // write license state and set internal state
                        switch (Data.State)
                        {
                            // Each listed state writes one state row with its own resource text. A
                            // state value not listed here writes no state row and leaves m_Invalid
                            // as it was before this call.
                            case NativeCode.Wrapper.TraceLicenseState.Invalid:
                                SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoState, Properties.Resources.LicenseStateInvalid, SystemInfoItem.ItemState.Error);
                                m_Invalid = true;
                                break;

                            case NativeCode.Wrapper.TraceLicenseState.Inactive:
                                SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoState, Properties.Resources.LicenseStateInactive, SystemInfoItem.ItemState.Error);
                                m_Invalid = true;
                                break;

                            // Active is the only state that gives a Normal row and clears
                            // m_Invalid. A license reported as Expired on one update and Active on
                            // a later one therefore becomes valid again.
                            case NativeCode.Wrapper.TraceLicenseState.Active:
                                SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoState, Properties.Resources.LicenseStateActive, SystemInfoItem.ItemState.Normal);
                                m_Invalid = false;
                                break;

                            case NativeCode.Wrapper.TraceLicenseState.Expired:
                                SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoState, Properties.Resources.LicenseStateExpired, SystemInfoItem.ItemState.Error);
                                m_Invalid = true;
                                break;

                            case NativeCode.Wrapper.TraceLicenseState.InvalidSignature:
                                SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoState, Properties.Resources.LicenseStateInvalidSignature, SystemInfoItem.ItemState.Error);
                                m_Invalid = true;
                                break;

                            case NativeCode.Wrapper.TraceLicenseState.InvalidSystemId:
                                SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoState, Properties.Resources.LicenseStateInvalidHardwareId, SystemInfoItem.ItemState.Error);
                                m_Invalid = true;
                                break;

                            case NativeCode.Wrapper.TraceLicenseState.InvalidProduct:
                                SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoState, Properties.Resources.LicenseStateInvalidProduct, SystemInfoItem.ItemState.Error);
                                m_Invalid = true;
                                break;

                            case NativeCode.Wrapper.TraceLicenseState.SUSExpired:
                                SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoState, Properties.Resources.LicenseStateSUSexpired, SystemInfoItem.ItemState.Error);
                                m_Invalid = true;
                                break;

                            case NativeCode.Wrapper.TraceLicenseState.InUse:
                                SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoState, Properties.Resources.LicenseStateInUse, SystemInfoItem.ItemState.Error);
                                m_Invalid = true;
                                break;
                        }

                        // write limitations
                        SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoTelSessions, Data.TelRtSessions.ToString(), SystemInfoItem.ItemState.Normal);
                        // The session limits on this and the neighbouring lines are written even
                        // when their count is 0, using the number's default ToString. This differs
                        // from the audio device group below, which is written only when it has
                        // content.
                        SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoTelStiSessions, Data.TelStiSessions.ToString(), SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoG722Encoder, Data.G722EncoderSessions.ToString(), SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoG722Decoder, Data.G722DecoderSessions.ToString(), SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoG729Encoder, Data.G729EncoderSessions.ToString(), SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoG729Decoder, Data.G729DecoderSessions.ToString(), SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoOpusEncoder, Data.OpusEncoderSessions.ToString(), SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoOpusDecoder, Data.OpusDecoderSessions.ToString(), SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoRecSessions, Data.RecSessions.ToString(), SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoTelteamsSiteSessions, Data.TelteamsSiteSessions.ToString(), SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoWebrtcClients, Data.WebrtcClients.ToString(), SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoTapiUser, Data.TapiUserSessions.ToString(), SystemInfoItem.ItemState.Normal);

                        // The three audio device rows appear together or not at all. Example:
                        // SscaCalls 0, Rx 2, Tx 0 passes the test, so all three rows are written,
                        // two of them showing 0. When all three counts are 0, no row is written.
                        if (Data.SscaCalls != 0 || Data.AudioDeviceRxChannels != 0 || Data.AudioDeviceTxChannels != 0)
                        {
                            SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoAudioDeviceRxChannels, Data.AudioDeviceRxChannels.ToString(), SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoAudioDeviceTxChannels, Data.AudioDeviceTxChannels.ToString(), SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoSscaCalls, Data.SscaCalls.ToString(), SystemInfoItem.ItemState.Normal);
                        }

                        // write valid from time
                        if (Data.UTCValidFrom != 0)
                        {
                            // Times are seconds since 1970-01-01 UTC, and DisplayFromUtc is also
                            // in seconds because both go into AddSeconds. Example: UTCValidFrom
                            // 86400 with DisplayFromUtc 3600 gives 1970-01-02 01:00. The values
                            // are cast to double before they are added.
                            DateTime dat = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double)Data.UTCValidFrom + (double)DisplayFromUtc);
                            // ToShortDateString and ToShortTimeString follow the current thread
                            // culture, so the text changes with the system's regional settings.
                            // The certificate rows below use "HH:mm:ss" instead.
                            SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoValidFrom, dat.ToShortDateString() + " " + dat.ToShortTimeString(), SystemInfoItem.ItemState.Normal);
                        }
                        else
                        {
                            // A zero valid-from time means no start limit, so the row shows the
                            // unlimited text instead of a date.
                            SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoValidFrom, Properties.Resources.LicenseInfoValidUnlimited, SystemInfoItem.ItemState.Normal);
                        }


                        // write valid until time
                        if (Data.UTCValidUntil != 0)
                        {
                            // This is the same conversion as for valid-from. A zero valid-until
                            // time shows the unlimited text.
                            DateTime dat = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double)Data.UTCValidUntil + (double)DisplayFromUtc);
                            SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoValidUntil, dat.ToShortDateString() + " " + dat.ToShortTimeString(), SystemInfoItem.ItemState.Normal);
                        }
                        else
                        {
                            SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoValidUntil, Properties.Resources.LicenseInfoValidUnlimited, SystemInfoItem.ItemState.Normal);
                        }


                        // write SUS valid until time
                        if (Data.UTCSusValidUntil != 0)
                        {
                            // Unlike valid-from and valid-until, a zero SUS time writes no row at
                            // all rather than the unlimited text.
                            DateTime dat = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double)Data.UTCSusValidUntil + (double)DisplayFromUtc);
                            SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoSusValidUntil, dat.ToShortDateString() + " " + dat.ToShortTimeString(), SystemInfoItem.ItemState.Normal);
                        }

                        // write sequencing time
                        if (m_UtcSequenceTime != 0)
                        {
                            // This branch reads m_UtcSequenceTime, which was just copied from
                            // Data.UTCSequenceTime at the top of Update, so the value is the same
                            // one.
                            DateTime dat = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double)m_UtcSequenceTime + (double)DisplayFromUtc);
                            SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoSequenceTime, dat.ToShortDateString() + " " + dat.ToShortTimeString(), SystemInfoItem.ItemState.Normal);
                        }

                        // The flag is picked up once by the Modified getter, which clears it when
                        // it is read.
                        m_Modified = true;
                    }

                    /// <summary>
                    /// Set time offset to UTC for display purposes.
                    /// </summary>
                    /// <param name="DisplayFromUtc">Current offset from UTC.</param>
                    public void SetDisplayFromUtc(int DisplayFromUtc)
                    {
                        // write valid from time
                        if (m_UtcValidFrom != 0)
                        {
                            // Only the stored fields are used here. A zero time writes nothing, so
                            // rows that Update wrote with the unlimited text are not touched by a
                            // change of offset.
                            DateTime dat = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double)m_UtcValidFrom + (double)DisplayFromUtc);
                            SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoValidFrom, dat.ToShortDateString() + " " + dat.ToShortTimeString(), SystemInfoItem.ItemState.Normal);
                        }

                        // write valid until time
                        if (m_UtcValidUntil != 0)
                        {
                            DateTime dat = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double)m_UtcValidUntil + (double)DisplayFromUtc);
                            SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoValidUntil, dat.ToShortDateString() + " " + dat.ToShortTimeString(), SystemInfoItem.ItemState.Normal);
                        }

                        // write SUS valid until time
                        if (m_UtcSusValidUntil != 0)
                        {
                            DateTime dat = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double)m_UtcSusValidUntil + (double)DisplayFromUtc);
                            SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoSusValidUntil, dat.ToShortDateString() + " " + dat.ToShortTimeString(), SystemInfoItem.ItemState.Normal);
                        }

                        // write sequencing time
                        if (m_UtcSequenceTime != 0)
                        {
                            DateTime dat = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double)m_UtcSequenceTime + (double)DisplayFromUtc);
                            SystemInfoItem.Add(m_Items, Properties.Resources.LicenseInfoSequenceTime, dat.ToShortDateString() + " " + dat.ToShortTimeString(), SystemInfoItem.ItemState.Normal);
                        }

                        // A change of offset counts as a modification, just like a data update.
                        m_Modified = true;
                    }

                    /// <summary>
                    /// Check if identifier matches.
                    /// </summary>
                    /// <param name="Identifier">License identifier.</param>
                    /// <param name="SequenceIdentifier">License sequence identifier.</param>
                    /// <returns><c>true</c> if identifier are identical.</returns>
                    public bool Match(string Identifier, string SequenceIdentifier)
                    {
                        // string.Equals(string) compares ordinally and is case-sensitive. A match
                        // on the identifier wins before the sequence identifier is looked at.
                        if (m_Identifier.Equals(Identifier))
                        {
                            return true;
                        }

                        // The sequence identifiers count as a match only when both are non-empty.
                        // Two licenses that both lack a sequence identifier never match through
                        // this branch.
                        if (!string.IsNullOrEmpty(m_SequenceIdentifier) &&
                            !string.IsNullOrEmpty(SequenceIdentifier) &&
                            m_SequenceIdentifier.Equals(SequenceIdentifier))
                        {
                            return true;
                        }
                        return false;
                    }

                    #endregion // Functions

                    #region Properties

                    public bool Invalid { get { return m_Invalid; } }
                    public List<ISystemInfoItem> Items
                    {
                        // Each read builds a new list, so callers can change the returned list
                        // without touching m_Items. The rows inside it are still the same objects.
                        get { return new List<ISystemInfoItem>(m_Items.Cast<ISystemInfoItem>()); }
                    }
                    public SystemInfoType Type { get { return SystemInfoType.License; } }
                    public string Name { get { return m_Name; } }
                    /// <summary>
                    /// The getter reads and clears the flag. The first read after Update or
                    /// SetDisplayFromUtc returns true, and later reads return false until the next
                    /// change. Any read, even a diagnostic one, therefore consumes the change.
                    /// </summary>
                    public bool Modified { get { bool backup = m_Modified; m_Modified = false; return backup; } }
                    /// <summary>
                    /// This and ContainsWarning go through Items, so every call copies the row list
                    /// before it is scanned.
                    /// </summary>
                    public bool ContainsError { get { return SystemInfo.IsErrorInList(Items); } }
                    public bool ContainsWarning { get { return SystemInfo.IsWarningInList(Items); } }
                    public string BaseStreamName
                    {
                        // License entries are not tied to a stream, so all three stream properties
                        // return fixed empty or zero values.
                        get { return ""; }
                    }
                    public int BaseStreamIndex
                    {
                        get { return 0; }
                    }
                    public long BaseStreamTimestamp
                    {
                        get { return 0; }
                    }

                    #endregion // Properties
                }
            }

            /// <summary>
            /// Container for all certificates the running ANS instance uses.
            /// </summary>
            private class CertificateRoot : ISystemInfo
            {
                #region Variables

                /// <summary>
                /// <see cref="Items"/>
                /// </summary>
                private List<SystemInfoItem> m_Items;

                /// <summary>
                /// <see cref="Certificate"/>
                /// </summary>
                private List<Certificate> m_Certificates;

                /// <summary>
                /// <see cref="StartTime"/>
                /// </summary>
                private ulong m_StartTime;

                #endregion // Variables

                #region Constructor

                /// <summary>
                /// Initializes a new instance of the <see cref="CertificateRoot"/> class.
                /// </summary>
                public CertificateRoot()
                {
                    // Both lists start empty. Certificates are added only by Update.
                    m_Items = new List<SystemInfoItem>();
                    m_Certificates = new List<Certificate>();
                }

                #endregion

                #region Functions

                /// <summary>
                /// Update or create certificate.
                /// </summary>
                /// <param name="Data">Data set from native dll.</param>
                /// <param name="DisplayFromUtc">Global offset from UTC.</param>
                /// <returns><c>ISystemInfo</c> if created else <c>null</c>.</returns>
                public ISystemInfo Update(NativeCode.Wrapper.TraceCertificate Data, int DisplayFromUtc)
                {
                    // The search is linear and stops at the first certificate whose identifier
                    // matches, so each identifier maps to one Certificate.
                    foreach (Certificate cert in m_Certificates)
                    {
                        if (cert.Match(Data.Identifier))
                        {
                            cert.Update(Data, DisplayFromUtc);
                            // Returning null tells the caller that nothing new was created. Only a
                            // newly created certificate is handed back, for example so the caller
                            // can register it once.
                            return null;
                        }
                    }

                    // The new certificate copies the current m_StartTime. A later change to
                    // StartTime does not reach certificates that already exist.
                    Certificate newCert = new Certificate(Data, m_StartTime, DisplayFromUtc);
                    m_Certificates.Add(newCert);
                    return newCert;
                }

                /// <summary>
                /// Set time offset to UTC for display purposes.
                /// </summary>
                /// <param name="Offset">Current offset from UTC.</param>
                public void SetDisplayFromUtc(int Offset)
                {
                    // The new offset is passed to every certificate, and each one rewrites its own
                    // date rows.
                    foreach (Certificate cert in m_Certificates)
                    {
                        cert.SetDisplayFromUtc(Offset);
                    }
                }

                /// <summary>
                /// Number of certificates.
                /// </summary>
                public uint Count
                {
                    // This is the number of distinct identifiers seen by Update, because matching
                    // certificates are refreshed rather than added.
                    get { return (uint)m_Certificates.Count; }
                }

                /// <summary>
                /// Number of invalid certificates.
                /// </summary>
                public uint Invalid
                {
                    get
                    {
                        // The count checks each certificate's Invalid flag when the property is
                        // read. Nothing is cached.
                        uint invalidCount = 0;

                        foreach (Certificate cert in m_Certificates)
                        {
                            if (cert.Invalid)
                            {
                                invalidCount++;
                            }
                        }
                        return invalidCount;

                    }
                }

                #endregion // Functions

                #region Properties

                /// <summary>
                /// <see cref="StartTime"/>
                /// </summary>
                public ulong StartTime
                {
                    // This is write-only and is read only when a Certificate is created. Left at
                    // 0, any nonzero valid-from time is greater than it, and the new certificate
                    // is flagged invalid.
                    set { m_StartTime = value; }
                }

                public List<ISystemInfoItem> Items
                {
                    get { return new List<ISystemInfoItem>(m_Items.Cast<ISystemInfoItem>()); }
                }
                public SystemInfoType Type { get { return SystemInfoType.CertificateRoot; } }
                public string Name { get { return Properties.Resources.SystemCertificateRoot; } }
                /// <summary>
                /// The root reports no change, error or warning of its own. Per-certificate state
                /// comes from the Certificate objects and from the Invalid count.
                /// </summary>
                public bool Modified { get { return false; } }
                public bool ContainsError { get { return false; } }
                public bool ContainsWarning { get { return false; } }
                public string BaseStreamName
                {
                    get { return ""; }
                }
                public int BaseStreamIndex
                {
                    get { return 0; }
                }
                public long BaseStreamTimestamp
                {
                    get { return 0; }
                }

                #endregion // Properties

                /// <summary>
                /// Container for a certificate an ANS instance has installed.
                /// </summary>
                private class Certificate : ISystemInfo
                {

                    #region Variables

                    /// <summary>
                    /// <see cref="Name"/>
                    /// </summary>
                    private string m_Name;

                    /// <summary>
                    /// Identifier used to identify redundant certificates.
                    /// </summary>
                    private string m_Identifier;

                    /// <summary>
                    /// Show an error if certificate is invalid.
                    /// </summary>
                    private bool m_Invalid = false;

                    /// <summary>
                    /// Inform about changes.
                    /// </summary>
                    private bool m_Modified = false;

                    /// <summary>
                    /// UTC valid from time.
                    /// </summary>
                    private ulong m_UtcValidFrom = 0;

                    /// <summary>
                    /// UTC valid until time.
                    /// </summary>
                    private ulong m_UtcValidUntil = 0;

                    /// <summary>
                    /// Start time to identfy invalid certificates.
                    /// </summary>
                    private ulong m_StartTime = 0;

                    /// <summary>
                    /// <see cref="Items"/>
                    /// </summary>
                    private List<SystemInfoItem> m_Items = new List<SystemInfoItem>();

                    #endregion // Variables

                    #region Constructors

                    /// <summary>
                    /// Create new Certificate item.
                    /// </summary>
                    /// <param name="Data">Data set from native dll.</param>
                    /// <param name="StartTime">ANS instance start time.</param>
                    /// <param name="DisplayFromUtc">Global offset from UTC.</param>
                    public Certificate(NativeCode.Wrapper.TraceCertificate Data, ulong StartTime, int DisplayFromUtc)
                    {
                        // m_StartTime has to be set before Update runs at the end of the
                        // constructor, because Update compares the validity times against it.
                        m_StartTime = StartTime;
                        m_Identifier = Data.Identifier;
                        m_Invalid = false;
                        m_Modified = false;

                        // The display name falls back from the issuer common name to Name and then
                        // to the serial number, each time the converted text is empty. If all
                        // three are empty, the name stays empty.
                        string certName = CustomControls.StringHelper.Utf8ToString(Data.IssuerCommonName);
                        if (certName.Length == 0)
                        {
                            certName = CustomControls.StringHelper.Utf8ToString(Data.Name);
                        }
                        if (certName.Length == 0)
                        {
                            certName = CustomControls.StringHelper.Utf8ToString(Data.SerialNumber);
                        }
                        m_Name = certName;
                        // The rows are filled by the same Update used for refreshes. Because
                        // Update sets m_Modified, a new certificate reports Modified as true on
                        // the first read, despite the false set just above.
                        Update(Data, DisplayFromUtc);
                    }

                    #endregion

                    #region Functions

                    /// <summary>
                    /// Update object with data from native dll.
                    /// </summary>
                    /// <param name="Data">Data set from native dll.</param>
                    /// <param name="DisplayFromUtc">Global offset from UTC.</param>
                    public void Update(NativeCode.Wrapper.TraceCertificate Data, int DisplayFromUtc)
                    {
                        // A single indent counter serves both the SAN and the security-profile
                        // lists. Each continuation row gets a label of spaces one longer than the
                        // one before, so no two continuation labels in one Update are the same.
                        int indent = 1;

                        // These are stored so SetDisplayFromUtc can redraw the two date rows with
                        // a different offset.
                        m_UtcValidFrom = Data.UTCValidFrom;
                        m_UtcValidUntil = Data.UTCValidUntil;

                        // The name and issuer/subject fields are passed as they come from Data,
                        // with the normal state. Unlike the constructor, no Utf8ToString
                        // conversion is applied here.
                        SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoName, Data.Name, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoSerial, Data.SerialNumber, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoIssuerCommonName, Data.IssuerCommonName, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoIssuerOrganization, Data.IssuerOrganization, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoIssuerOrganizationUnit, Data.IssuerOrganizationUnit, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoIssuerLocality, Data.IssuerLocality, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoIssuerState, Data.IssuerState, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoIssuerCountry, Data.IssuerCountry, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoSubjectCommonName, Data.SubjectCommonName, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoSubjectOrganization, Data.SubjectOrganization, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoSubjectOrganizationUnit, Data.SubjectOrganizationUnit, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoSubjectLocality, Data.SubjectLocality, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoSubjectState, Data.SubjectState, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoSubjectCountry, Data.SubjectCountry, SystemInfoItem.ItemState.Normal);

                        // write valid from time
                        if (Data.UTCValidFrom != 0)
                        {
                            // A certificate whose valid-from time is later than the instance start
                            // time was not yet valid when the instance started, so it is flagged.
                            if (Data.UTCValidFrom > m_StartTime)
                            {
                                m_Invalid = true;
                            }

                            DateTime dat = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double)Data.UTCValidFrom + (double)DisplayFromUtc);
                            // The row state reflects m_Invalid as it stands at this point,
                            // including a flag set by an earlier Update, because the flag is never
                            // cleared. The time uses a 24-hour format with seconds.
                            SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoValidFrom, dat.ToShortDateString() + " " + dat.ToString("HH:mm:ss"), m_Invalid ? SystemInfoItem.ItemState.Warning : SystemInfoItem.ItemState.Normal);
                        }
                        else
                        {
                            // A missing valid-from time gives an Error row, not a Warning, and
                            // flags the certificate.
                            SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoValidFrom, Properties.Resources.CertificateValidUnknown, SystemInfoItem.ItemState.Error);
                            m_Invalid = true;
                        }


                        // write valid until time
                        if (Data.UTCValidUntil != 0)
                        {
                            // A valid-until time earlier than the start time means the certificate
                            // had already expired when the instance started. Example: start 1000,
                            // valid-from 500, valid-until 900. The from row is Normal, then this
                            // test sets the flag, so the until row is a Warning.
                            if (Data.UTCValidUntil < m_StartTime)
                            {
                                m_Invalid = true;
                            }

                            DateTime dat = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double)Data.UTCValidUntil + (double)DisplayFromUtc);
                            // Because the from-check runs first, a certificate that is not yet
                            // valid also marks its until row as a Warning, even when the until
                            // time is after the start time.
                            SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoValidUntil, dat.ToShortDateString() + " " + dat.ToString("HH:mm:ss"), m_Invalid ? SystemInfoItem.ItemState.Warning : SystemInfoItem.ItemState.Normal);
                        }
                        else
                        {
                            SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoValidUntil, Properties.Resources.CertificateValidUnknown, SystemInfoItem.ItemState.Error);
                            m_Invalid = true;
                        }

                        // The four flags below are shown as the yes/no resource texts and always
                        // carry the normal state.
                        SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoUsedAsDigitalIdentity, Data.UsedAsDigitalIdentity ? Properties.Resources.InfoYes : Properties.Resources.InfoNo, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoUsedAsDigitalTrust, Data.UsedAsDigitalTrust ? Properties.Resources.InfoYes : Properties.Resources.InfoNo, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoAcmeBased, Data.AcmeBased ? Properties.Resources.InfoYes : Properties.Resources.InfoNo, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoCertificateAuthority, Data.CertificateAuthority ? Properties.Resources.InfoYes : Properties.Resources.InfoNo, SystemInfoItem.ItemState.Normal);

                        // write subject alternative names
                        if (Data.SansCount != 0)
                        {
                            // Sans points to SansCount TraceSan structures laid out one after
                            // another in native memory. This code only reads them and frees
                            // nothing.
                            IntPtr ptr = Data.Sans;
                            for (int i = 0; i < (int)Data.SansCount; ++i)
                            {
                                NativeCode.Wrapper.TraceSan San = (NativeCode.Wrapper.TraceSan)Marshal.PtrToStructure(ptr, typeof(NativeCode.Wrapper.TraceSan));
                                // Only the first SAN gets the SANs caption. Example with three
                                // SANs and indent starting at 1: labels are the caption, one
                                // space, then two spaces, and indent ends at 3.
                                SystemInfoItem.Add(m_Items, i == 0 ? Properties.Resources.CertificateInfoSans : new string(' ', indent++), San.Name, SystemInfoItem.ItemState.Normal);
                                // The pointer advances by the marshaled size of one TraceSan. This
                                // relies on that size matching the native layout of the array.
                                ptr = IntPtr.Add(ptr, Marshal.SizeOf(typeof(NativeCode.Wrapper.TraceSan)));
                            }
                        }

                        // write security profiles
                        if (Data.SecurityProfileCount != 0)
                        {
                            // The profile list continues from the indent left by the SAN list
                            // rather than restarting at 1.
                            IntPtr ptr = Data.SecurityProfiles;
                            for (int i = 0; i < (int)Data.SecurityProfileCount; ++i)
                            {
                                NativeCode.Wrapper.TraceSecProfile Profile = (NativeCode.Wrapper.TraceSecProfile)Marshal.PtrToStructure(ptr, typeof(NativeCode.Wrapper.TraceSecProfile));
                                // Continuing the example with three SANs: the first profile gets
                                // the caption, and the next two get labels of three and four
                                // spaces.
                                SystemInfoItem.Add(m_Items, i == 0 ? Properties.Resources.CertificateInfoSecurityProfiles : new string(' ', indent++), Profile.Name, SystemInfoItem.ItemState.Normal);
                                ptr = IntPtr.Add(ptr, Marshal.SizeOf(typeof(NativeCode.Wrapper.TraceSecProfile)));
                            }
                        }

                        // Every Update marks the certificate as changed, even when the data
                        // matches the previous one.
                        m_Modified = true;
                    }

                    /// <summary>
                    /// Set time offset to UTC for display purposes.
                    /// </summary>
                    /// <param name="DisplayFromUtc">Current offset from UTC.</param>
                    public void SetDisplayFromUtc(int DisplayFromUtc)
                    {

                        // write valid from time
                        if (m_UtcValidFrom != 0)
                        {
                            // The row state uses the current m_Invalid, so a redraw keeps the
                            // Warning or Normal state. Zero times write nothing, so the Error rows
                            // with the unknown text stay as Update left them.
                            DateTime dat = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double)m_UtcValidFrom + (double)DisplayFromUtc);
                            SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoValidFrom, dat.ToShortDateString() + " " + dat.ToString("HH:mm:ss"), m_Invalid ? SystemInfoItem.ItemState.Warning : SystemInfoItem.ItemState.Normal);
                        }


                        // write valid until time
                        if (m_UtcValidUntil != 0)
                        {

                            DateTime dat = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double)m_UtcValidUntil + (double)DisplayFromUtc);
                            SystemInfoItem.Add(m_Items, Properties.Resources.CertificateInfoValidUntil, dat.ToShortDateString() + " " + dat.ToString("HH:mm:ss"), m_Invalid ? SystemInfoItem.ItemState.Warning : SystemInfoItem.ItemState.Normal);
                        }


                        m_Modified = true;
                    }

                    /// <summary>
                    /// Check if identifier matches.
                    /// </summary>
                    /// <param name="Identifier">Certificate identifier.</param>
                    /// <returns><c>true</c> if identifier are identical.</returns>
                    public bool Match(string Identifier)
                    {
                        // This is an ordinal, case-sensitive comparison. Unlike License.Match,
                        // there is no second identifier to fall back on.
                        return m_Identifier.Equals(Identifier);
                    }

                    #endregion // Functions

                    #region Properties

                    /// <summary>
                    /// Once Update sets m_Invalid, it stays true for the life of this object. Only
                    /// the constructor assigns false.
                    /// </summary>
                    public bool Invalid { get { return m_Invalid; } }
                    public List<ISystemInfoItem> Items
                    {
                        get { return new List<ISystemInfoItem>(m_Items.Cast<ISystemInfoItem>()); }
                    }
                    public SystemInfoType Type { get { return SystemInfoType.Certificate; } }
                    public string Name { get { return m_Name; } }
                    /// <summary>
                    /// Like the License version, reading this consumes the change: it returns true
                    /// once after Update or SetDisplayFromUtc and false after that.
                    /// </summary>
                    public bool Modified { get { bool backup = m_Modified; m_Modified = false; return backup; } }
                    public bool ContainsError { get { return SystemInfo.IsErrorInList(Items); } }
                    public bool ContainsWarning { get { return SystemInfo.IsWarningInList(Items); } }
                    public string BaseStreamName
                    {
                        get { return ""; }
                    }
                    public int BaseStreamIndex
                    {
                        get { return 0; }
                    }
                    public long BaseStreamTimestamp
                    {
                        get { return 0; }
                    }

                    #endregion // Properties
                }
            }
        }
    }
}
