/*
 * Examines recorded trace streams and turns recognised failure patterns into short diagnostic
 * messages, each with links back to the evidence. ProcessStream picks a handler by the stream's
 * Name. Each handler walks the stream's Items and the neighbouring streams reached through
 * GetDirectSourceStream and GetDirectSinkStream, collecting flags and names. It returns an
 * AnalyzeNodeMessage, or null when nothing is wrong. Every non-null message is appended to the
 * shared m_Messages list, which only Clear empties.
 */
using System;
using System.Collections.Generic;
using static NativeCode.Wrapper;

namespace ralroRel
{
  /// <summary>
  /// Accumulates messages across ProcessStream calls until Clear is called; the list is the only
  /// state the instance holds.
  /// </summary>
  public class AnalyzeInfo
  {
    /// <summary>
    /// Groups messages by the kind of stream that produced them; each handler below assigns one
    /// fixed category, and All (0) is never assigned in this class.
    /// </summary>
    public enum MessageCategory
    {
      All = 0,
      TCP = 1,
      TLS = 2,
      License = 3,
      SipTransp = 4,
      SipUserAgent = 5
    };

    /// <summary>
    /// Read-only view handed back to callers; the concrete AnalyzeNodeMessage stays private, so
    /// only this class can add text or links.
    /// </summary>
    public interface IAnalyzeMessage
    {
      MessageCategory Category { get; }
      string Text { get; }
      List<IAnalyzeLinkInfo> LinkInfo { get; }
    }

    /// <summary>
    /// Mutable message built by the handlers. Text starts as an empty string and LinkInfo as an
    /// empty list, so neither is ever null.
    /// </summary>
    private class AnalyzeNodeMessage : IAnalyzeMessage
    {
      public MessageCategory Category { get; private set; }
      public List<IAnalyzeLinkInfo> LinkInfo { get; private set; }
      public string Text { get; private set; }

      public AnalyzeNodeMessage(MessageCategory Category)
      {
        this.Category = Category;
        LinkInfo = new List<IAnalyzeLinkInfo>();
        Text = "";
      }
      /// <summary>
      /// Inserts a single space only when text already exists, so no leading space appears; e.g.
      /// AddText("A.") then AddText("B.") yields "A. B.".
      /// </summary>
      public void AddText(string Text)
      {
        if (this.Text.Length > 0)
        {
          this.Text += " ";
        }
        this.Text += Text;
      }
      public void AddLink(AnalyzeLinkInfo Info)
      {
        LinkInfo.Add(Info);
      }
      /// <summary>
      /// Two messages are equal when their Text strings match exactly; category and links are not
      /// compared.
      /// </summary>
      public override bool Equals(object obj)
      {
        AnalyzeNodeMessage other = (obj as AnalyzeNodeMessage);
        if (other == null)
        {
          return false;
        }
        if (!Text.Equals(other.Text)) return false;
        else return true;
      }
      public override int GetHashCode()
      {
        return LinkInfo.GetHashCode();
      }
    }
    /// <summary>
    /// One clickable reference. Exactly one of IsStreamLink, IsSessionLink and IsCertificateInfo is
    /// true, and it tells whether Stream/StreamItem or CertificateInfo holds the content.
    /// </summary>
    public interface IAnalyzeLinkInfo
    {
      string Text { get; }
      bool IsStreamLink { get; }
      bool IsSessionLink { get; }
      bool IsCertificateInfo { get; }
      Streams.IStream Stream { get; }
      Streams.IStreamItem StreamItem { get; }
      string[] CertificateInfo { get; }
    }
    private class AnalyzeLinkInfo : IAnalyzeLinkInfo
    {
      public bool IsStreamLink { get; private set; }
      public bool IsSessionLink { get; private set; }
      public bool IsCertificateInfo { get; private set; }
      public Streams.IStream Stream { get; private set; }
      public Streams.IStreamItem StreamItem { get; private set; }
      public string[] CertificateInfo { get; private set; }
      public string Text { get; private set; }

      /// <summary>
      /// Stream or session link. IsSessionLink is always the negation of IsStreamLink, so passing
      /// false makes a session link to the same Stream. StreamItem may be null or point at one item
      /// within the stream.
      /// </summary>
      public AnalyzeLinkInfo(string Text, Streams.IStream Stream, Streams.IStreamItem StreamItem, bool IsStreamLink)
      {
        this.Text = Text;
        this.Stream = Stream;
        this.StreamItem = StreamItem;
        IsSessionLink = !IsStreamLink;
        this.IsStreamLink = IsStreamLink;
        IsCertificateInfo = false;
        CertificateInfo = null;
      }
      /// <summary>
      /// Certificate link: no stream is attached, both link flags are false, and only
      /// CertificateInfo carries the content.
      /// </summary>
      public AnalyzeLinkInfo(string Text, string[] CertificateInfo)
      {
        this.Text = Text;
        Stream = null;
        StreamItem = null;
        IsSessionLink = false;
        IsStreamLink = false;
        IsCertificateInfo = true;
        this.CertificateInfo = CertificateInfo;
      }
    }
    /// <summary>
    /// Drops every message gathered so far; the handlers keep no other state, so this fully resets
    /// the instance.
    /// </summary>
    public void Clear()
    {
      m_Messages.Clear();
    }
    /// <summary>
    /// Returns the message for one stream, or null in three cases: the stream is skipped, its Name
    /// matches no handler, or the handler finds no problem. OnlyNotable restricts analysis to
    /// streams flagged Notable. Mgr is passed on only to the license handler, which needs it to
    /// resolve sessions.
    /// </summary>
    public IAnalyzeMessage ProcessStream(Streams.IStream Stream, SessionManager Mgr, bool OnlyNotable)
    {
      AnalyzeNodeMessage result = null;

      if (!OnlyNotable || Stream.Notable)
      {
        // Names are matched with ordinal, case-sensitive Equals, so a name that differs only in
        // case falls through and yields null.
        if (Stream.Name.Equals("IN_TCP_CHANNEL_LISTENER"))
        {
          result = ProcessInTcpChannelListener(Stream);
        }
        else if (Stream.Name.Equals("IN_TLS_CHANNEL"))
        {
          result = ProcessInTlsChannel(Stream);
        }
        else if (Stream.Name.Equals("INS_TLS_CHANNEL"))
        {
          result = ProcessInsTlsChannel(Stream);
        }
        else if (Stream.Name.Equals("LIC_FACILITY"))
        {
          result = ProcessLicFacility(Stream, Mgr);
        }
        else if (Stream.Name.Equals("SIPTP_COMPONENT"))
        {
          result = ProcessSiptpComponent(Stream);
        }
        else if (Stream.Name.Equals("SIPUA_REGISTRATION"))
        {
          result = ProcessSipuaRegistration(Stream);
        }

        // Only non-null results are recorded, so m_Messages gets one entry per stream that
        // produced a finding.
        if (result != null)
        {
          if (result != null)
          {
            m_Messages.Add(result);
          }
        }
      }
      return result;
    }
    /// <summary>
    /// Reports a failed TCP listen. The port comes from the inTcpChannelListenerTryCreate trace
    /// message, while the controller name and local address come from the linked IN_STACK stream.
    /// Any value not found stays "&lt;UNKNOWN&gt;" in the text. Returns null unless the
    /// invalid-listener marker appears in a trace message.
    /// </summary>
    private AnalyzeNodeMessage ProcessInTcpChannelListener(Streams.IStream InTcpChannelListenerStream)
    {
      AnalyzeNodeMessage result = null;
      string port = "<UNKNOWN>";
      string localAddress = "<UNKNOWN>";
      string networkControllerSystemName = "<UNKNOWN>";
      bool isError = false;

      foreach (var item in InTcpChannelListenerStream.Items)
      {
        if (item.IsLinkSource)
        {
          if (item.LinkedStream != null)
          {
            if (item.LinkedStream.Name.Equals("IN_STACK"))
            {
              var inStackStream = item.LinkedStream;
              // The object record's comment supplies the display name, and the status reporter
              // supplies the address when it exists.
              var csObjectRecordStream = inStackStream.GetDirectSourceStream("CS_OBJECT_RECORD");
              var csStatusReporterStream = inStackStream.GetDirectSinkStream("CS_STATUS_REPORTER");
              if (csObjectRecordStream != null)
              {
                var systemName = csObjectRecordStream.GetProperty("csObjectRecordComment");
                if (!string.IsNullOrEmpty(systemName))
                {
                  networkControllerSystemName = systemName;
                }
              }
              if (csStatusReporterStream != null)
              {
                var inStackAddress = csStatusReporterStream.GetProperty("inStackAddress");
                if (!string.IsNullOrEmpty(inStackAddress))
                {
                  localAddress = inStackAddress;
                }
              }
              else
              {
                // Search preceeding property sets
                for(int i = 0; i < inStackStream.Items.Count; i++)
                {
                  // Without a status reporter, find the IN_STACK item that links back to this
                  // listener. Then scan that item and every earlier one for an extended
                  // trConfiguration property holding an address.
                  if ((inStackStream.Items[i].IsLinkSink) && (inStackStream.Items[i].LinkedStream == InTcpChannelListenerStream))
                    for(int j = i; j >= 0; j--)
                    {
                      // The backward scan runs to index 0 without stopping, so each non-empty
                      // match overwrites localAddress; with matches at items 5 and 2, item 2's
                      // address is kept.
                      if ((inStackStream.Items[j].IsPropertySetExtended) && (inStackStream.Items[j].PropertyName.Equals("trConfiguration")))
                      {
                        // ExtendedProperty wraps the raw property value so that named keys such as
                        // address can be read with Get.
                        Streams.ExtendedProperty config = new Streams.ExtendedProperty(inStackStream.Items[j].PropertyValue);
                        var address = config.Get("address");
                        if (!string.IsNullOrEmpty(address))
                        {
                          localAddress = address;
                        }
                      }
                    }
                }
              }
            }
          }
        }
        else if ((item.IsMessage) && (item.Message.StartsWith("[inTcpChannelListenerTryCreate()]")))
        {
          // The port is everything after the label up to the end of the message, trimmed; e.g.
          // "... optionalLocalPort: 5060 " gives "5060". Without the label, port stays
          // "<UNKNOWN>".
          int pos = item.Message.IndexOf("optionalLocalPort: ");
          if (pos >= 0)
          {
            port = item.Message.Substring(pos + ("optionalLocalPort: ").Length);
            port = port.Trim();
          }
          // Only this marker sets isError, so a listener whose messages lack it produces no
          // message at all.
          if (item.Message.Contains("IN___IMP_TCP_CHANNEL_LISTENER_INVALID"))
          {
            isError = true;
          }
        }
      }
      if (isError)
      {
        result = new AnalyzeNodeMessage(MessageCategory.TCP);
        result.AddText(string.Format("Listen on TCP port '{0}' using network controller '{1}' local address '{2}' failed. Potential port conflict inside anynode configuration or with other programs.", port, networkControllerSystemName, localAddress));
        result.AddLink(new AnalyzeLinkInfo("Show stream", InTcpChannelListenerStream, null, true));
      }
      return result;
    }
    /// <summary>
    /// Reports a failed TLS handshake for an IN_TLS_CHANNEL stream. The failure itself is signalled
    /// by inTlsHandshakeSucceeded being "false". Trace messages from the handshake routine then
    /// choose which explanation is appended. The profile name and remote address come from
    /// neighbouring streams.
    /// </summary>
    private AnalyzeNodeMessage ProcessInTlsChannel(Streams.IStream InTlsChannelStream)
    {
      AnalyzeNodeMessage result = null;
      string networkSecurityId = "<UNKNOWN>";
      bool isError = false;
      bool isCertificateError = false;
      bool isTcpCloseError = false;
      bool isTimeOutError = false;
      string errorCategory = null;
      string errorReason = null;
      string remoteTcpAddress = "<UNKNOWN>";

      foreach (var item in InTlsChannelStream.Items)
      {
        if (item.IsLinkSource)
        {
          if (item.LinkedStream != null)
          {
            if (item.LinkedStream.Name.Equals("IN_TLS_STACK"))
            {
              var csObjectRecordStream = item.LinkedStream.GetDirectSourceStream("CS_OBJECT_RECORD");
              // The remote address is read from the TCP channel sink of this TLS channel, not from
              // the linked stack, and is only looked up once an IN_TLS_STACK link item is seen.
              var inTcpChannelStream = InTlsChannelStream.GetDirectSinkStream("IN_TCP_CHANNEL");
              if (csObjectRecordStream != null)
              {
                var systemName = csObjectRecordStream.GetProperty("csObjectRecordComment");
                if (!string.IsNullOrEmpty(systemName))
                {
                  networkSecurityId = systemName;
                }
              }
              if (inTcpChannelStream != null)
              {
                var inTcpChannelAddress = inTcpChannelStream.GetProperty("inRemoteTcpAddress");
                if (!string.IsNullOrEmpty(inTcpChannelAddress))
                {
                  remoteTcpAddress = inTcpChannelAddress;
                }
              }
            }
          }
        }
        else if (item.IsPropertySet)
        {
          if ((item.PropertyName.Equals("inTlsHandshakeSucceeded")) && (item.PropertyValue.Equals("false")))
          {
            isError = true;
          }
        }
        else if (item.IsMessage && (item.Message.StartsWith("[in___TlsChannelImpHandshakeInitial()]")))
        {
          // Strips the routine prefix and any following whitespace, so the remainder can be
          // compared with "error:" and the two fixed status strings.
          string message = item.Message.Substring("[in___TlsChannelImpHandshakeInitial()]".Length).TrimStart();
          if (message.StartsWith("error:"))
          {
            // Splitting on ':' gives fields: index 0 is tested against one specific code, index 2
            // becomes the category and index 3 the reason. E.g. "a:b:c:d" gives category "c" and
            // reason "d"; with fewer fields they stay null.
            var fields = message.Substring("error:".Length).Split(':');
            if ((fields.Length > 0) && (fields[0].TrimStart().Equals("1416f086")))
            {
              isCertificateError = true;
            }
            if (fields.Length > 2)
            {
              errorCategory = fields[2];
            }
            if (fields.Length > 3)
            {
              errorReason = fields[3];
            }
          }
          else if (message.Equals("inTcpChannelEnd(): true"))
          {
            isTcpCloseError = true;
          }
          else if (message.Equals("pbTimerScheduled(): false"))
          {
            isTimeOutError = true;
          }
        }

        // This check sits inside the item loop, so once isError is set the message is rebuilt for
        // every later item. The returned message reflects the flags gathered by the last item.
        if (isError)
        {
          string text = string.Format("TLS connection to '{0}' for network security profile '{1}' failed. ", remoteTcpAddress, networkSecurityId);
          // The explanations exclude each other and are checked in this order. The category/reason
          // sentence needs both parts non-empty; otherwise the text ends after "failed. ".
          if (isCertificateError)
          {
            text += "The server certificate is missing in the 'Trusted peer certificates' of the network security profile. Adding the certificate will solve the problem.";
          }
          else if (isTcpCloseError)
          {
            text += "The TCP connection terminated unexpected.";
          }
          else if (isTimeOutError)
          {
            text += "The certificate handshake timed out.";
          }
          else if ( (!string.IsNullOrEmpty(errorCategory)) && (!string.IsNullOrEmpty(errorReason)) )
          {
            text += string.Format("The error category is '{0}', the reason is '{1}'", errorCategory, errorReason);
          }
          result = new AnalyzeNodeMessage(MessageCategory.TLS);
          result.AddText(text);
          result.AddLink(new AnalyzeLinkInfo("Show stream ", InTlsChannelStream, null, true));
        }
      }
      return result;
    }

    /// <summary>
    /// Same pattern as ProcessInTlsChannel for INS_TLS_CHANNEL streams linked to INS_STACK, with
    /// two additions. The first error field becomes the reported code and is matched against two
    /// codes. An insTlsPeerCertificate property becomes a certificate link.
    /// </summary>
    private AnalyzeNodeMessage ProcessInsTlsChannel(Streams.IStream InsTlsChannelStream)
    {
      AnalyzeNodeMessage result = null;
      string networkSecurityId = "<UNKNOWN>";
      bool isError = false;
      bool isCertificateError = false;
      bool isTcpCloseError = false;
      bool isTimeOutError = false;
      string errorCategory = null;
      string errorFunction = null;
      string errorReason = null;
      string remoteTcpAddress = "<UNKNOWN>";
      string[] peerCertificates = null;

      foreach (var item in InsTlsChannelStream.Items)
      {
        if (item.IsLinkSource)
        {
          if (item.LinkedStream != null)
          {
            if (item.LinkedStream.Name.Equals("INS_STACK"))
            {
              var csObjectRecordStream = item.LinkedStream.GetDirectSourceStream("CS_OBJECT_RECORD");
              var inTcpChannelStream = InsTlsChannelStream.GetDirectSinkStream("IN_TCP_CHANNEL");
              if (csObjectRecordStream != null)
              {
                var systemName = csObjectRecordStream.GetProperty("csObjectRecordComment");
                if (!string.IsNullOrEmpty(systemName))
                {
                  networkSecurityId = systemName;
                }
              }
              if (inTcpChannelStream != null)
              {
                var inTcpChannelAddress = inTcpChannelStream.GetProperty("inRemoteTcpAddress");
                if (!string.IsNullOrEmpty(inTcpChannelAddress))
                {
                  remoteTcpAddress = inTcpChannelAddress;
                }
              }
            }
          }
        }
        else if (item.IsPropertySet)
        {
          if ((item.PropertyName.Equals("insTlsHandshakeSucceeded")) && (item.PropertyValue.Equals("false")))
          {
            isError = true;
          }
        }
        else if (item.IsPropertySetExtended)
        {
          if ((item.PropertyName.Equals("insTlsPeerCertificate")))
          {
            // The property is read as key=value lines, and only the text after each line's first
            // '=' is kept, one per output line. A line with no '=', or one starting with '=',
            // discards this certificate and leaves any earlier one in place.
            var lines = item.PropertyValue.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            string value = "";
            foreach (var line in lines)
            {
              // Only the first '=' splits the line; e.g. for "Subject=CN=host", pos is 7 and
              // "CN=host" is kept.
              int pos = line.IndexOf('=');
              if ((pos > 0) && (line.Length > pos))
              {
                value += line.Substring(pos + 1) + Environment.NewLine;
              }
              else
              {
                value = null;
                break;
              }
            }
            if (value != null)
            {
              // A later certificate property replaces an earlier one, and the link always carries
              // a single-element array.
              peerCertificates = new string[] { value };
            }
          }
        }
        else if (item.IsMessage && (item.Message.StartsWith("[ins___TlsChannelImpHandshakeInitial()]")))
        {
          string message = item.Message.Substring("[ins___TlsChannelImpHandshakeInitial()]".Length).TrimStart();
          if (message.StartsWith("error:"))
          {
            // Field 0 is kept as errorCategory even when it matches neither code, so that the
            // fallback text below can report it. Field 2 is the function and field 3 the reason.
            var fields = message.Substring("error:".Length).Split(':');
            if (fields.Length > 0)
            {
              errorCategory = fields[0].TrimStart();
              if ((errorCategory.Equals("1416f086")) || (errorCategory.Equals("0a000086")))
              {
                isCertificateError = true;
              }
            }
            if (fields.Length > 2)
            {
              errorFunction = fields[2];
            }
            if (fields.Length > 3)
            {
              errorReason = fields[3];
            }
          }
          else if (message.Equals("inTcpChannelEnd(): true"))
          {
            isTcpCloseError = true;
          }
          else if (message.Equals("pbTimerScheduled(): false"))
          {
            isTimeOutError = true;
          }
        }

        // As in ProcessInTlsChannel, the message is rebuilt for each item once isError has been
        // set.
        if (isError)
        {
          string text = string.Format("TLS connection to '{0}' for network security profile '{1} failed. ", remoteTcpAddress, networkSecurityId);
          if (isCertificateError)
          {
            text += "The peer certificate may be missing in the 'Trusted peer certificates' of the network security profile. Adding the certificate may solve the problem.";
          }
          else if (isTcpCloseError)
          {
            text += "The TCP connection terminated unexpected.";
          }
          else if (isTimeOutError)
          {
            text += "The certificate handshake timed out.";
          }
          else if (!string.IsNullOrEmpty(errorCategory))
          {
            // Fallback when no specific cause was recognised: the code, then function and reason
            // only if present; e.g. "SSL error code: X SSL function: Y".
            text += "SSL error code: " + errorCategory;
            if (!string.IsNullOrEmpty(errorFunction))
            {
              text += " SSL function: " + errorFunction;
            }
            if (!string.IsNullOrEmpty(errorReason))
            {
              text += " SSL reason: " + errorReason;
            }
          }


          result = new AnalyzeNodeMessage(MessageCategory.TLS);
          result.AddText(text);
          result.AddLink(new AnalyzeLinkInfo("Show stream ", InsTlsChannelStream, null, true));
          // The certificate link is added only when a certificate was parsed completely.
          if (peerCertificates != null)
          {
            result.AddLink(new AnalyzeLinkInfo("Show peer certificate ", peerCertificates));
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Reports a license that could not be allocated or was taken away. The facility's state comes
    /// from its licFacilityActive, licFacilityEnd and licFacilityName properties. For the OPUS and
    /// G722 licenses, the owning session is looked up through Mgr to say whether media is affected.
    /// </summary>
    private AnalyzeNodeMessage ProcessLicFacility(Streams.IStream LicFacilityStream, SessionManager Mgr)
    {
      AnalyzeNodeMessage result = null;
      bool isEndLicFacilityStream = false;
      bool isEndLicFacilityStreamActiveTrue = false;
      bool hasLinkToSourceStream = false;
      string licFacilityName = null;

      // Later property sets overwrite earlier ones, so the last value of each property in the
      // stream decides the outcome.
      foreach (var item in LicFacilityStream.Items)
      {
        if ((item.IsPropertySet) && (item.PropertyName.Equals("licFacilityActive")))
        {
          isEndLicFacilityStreamActiveTrue = "true".Equals(item.PropertyValue);
        }
        else if ((item.IsPropertySet) && (item.PropertyName.Equals("licFacilityEnd")))
        {
          isEndLicFacilityStream = "true".Equals(item.PropertyValue);
        }
        else if ((item.IsPropertySet) && (item.PropertyName.Equals("licFacilityName")))
        {
          licFacilityName = item.PropertyValue;
        }
        else if ((item.IsLinkSource) && (item.LinkedStream != null) && (item.LinkedStream.Name.Equals("LIC_FACILITY")))
        {
          hasLinkToSourceStream = true;
        }
      }
      if (licFacilityName != null)
      {
        // This one facility name is never reported, whatever its state.
        if (!licFacilityName.Equals("susUpdateCheckAttempts"))
        {
          // && binds tighter than ||, so this reads: ended and not active (allocation failed), or
          // ended, active and linked to another LIC_FACILITY stream (removed). Ended and active
          // without that link produces no message.
          if ((isEndLicFacilityStream) && (!isEndLicFacilityStreamActiveTrue) || (isEndLicFacilityStream) && (isEndLicFacilityStreamActiveTrue) && (hasLinkToSourceStream))
          {
            string text;
            string mediaText = null;
            Streams.IStream telrtSessionStream = null;

            // The session is looked up as TELRT_SESSION first, then as TELRT_SESSION_ESTABLISH. If
            // neither exists, the message gets no media sentence and no session link.
            telrtSessionStream = LicFacilityStream.GetDirectSourceStream("TELRT_SESSION");
            if (telrtSessionStream == null)
            {
              telrtSessionStream = LicFacilityStream.GetDirectSourceStream("TELRT_SESSION_ESTABLISH");
            }

            if ((isEndLicFacilityStream) && (!isEndLicFacilityStreamActiveTrue))
            {
              text = string.Format("Failed to allocate license '{0}'.", licFacilityName);
            }
            else
            {
              text = string.Format("License '{0}' removed by call with higher priority.", licFacilityName);
            }

            if (telrtSessionStream != null)
            {
              NativeCode.Wrapper.MediaCodec codec = NativeCode.Wrapper.MediaCodec.Unknown;

              // Only the OPUS and G722 encoder and decoder names map to a codec; any other name
              // leaves Unknown and skips the media check.
              if ((licFacilityName.Equals("opusDecoder")) || (licFacilityName.Equals("opusEncoder")))
              {
                codec = MediaCodec.OPUS;
              }
              else if ((licFacilityName.Equals("g722Decoder")) || (licFacilityName.Equals("g722Encoder")))
              {
                codec = MediaCodec.G722;
              }
              if (codec != MediaCodec.Unknown)
              {
                // GetNodes takes a list, so the single session stream is wrapped. Only the first
                // returned node is used, and it must be a session.
                List<Streams.IStream> check = new List<Streams.IStream>();
                check.Add(telrtSessionStream);
                var sessions = Mgr.GetNodes(check);

                if ((sessions.Count > 0) && (sessions[0].IsSession))
                {
                  var session = sessions[0].Session;
                  if (session.UsesMediaCodec(codec))
                  {
                    mediaText = "The codec was negotiated, impact on media is expected.";
                  }
                  else
                  {
                    mediaText = "The codec is not negotiated, no impact on media expected.";
                  }
                }
              }
            }


            // The license sentence comes first, then the optional media sentence, joined by
            // AddText with one space.
            result = new AnalyzeNodeMessage(MessageCategory.License);
            result.AddText(text);
            if (!string.IsNullOrEmpty(mediaText))
            {
              result.AddText(mediaText);
            }
            // The session link passes IsStreamLink false, so it becomes a session link rather than
            // a stream link.
            result.AddLink(new AnalyzeLinkInfo("Show license stream", LicFacilityStream, null, true));
            if (telrtSessionStream != null)
            {
              result.AddLink(new AnalyzeLinkInfo("Show session details", telrtSessionStream, null, false));
            }
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Reports a SIP transport that lacks an expected UDP channel, TCP listener or TLS listener.
    /// The expected transports come from the SIPST_STACK stream's trConfiguration, whose defaults
    /// preset and flags disable transports. SIPTP_FLAG_EXPLICIT_FLOWS_ONLY suppresses the report
    /// entirely.
    /// </summary>
    private AnalyzeNodeMessage ProcessSiptpComponent(Streams.IStream SiptpComponentStream)
    {
      AnalyzeNodeMessage result = null;


      // isDisabledFlows concerns UDP alone: presets and the UDP-disable flag set it, and it is
      // checked only against the UDP channel.
      bool isDisabledFlows = false;
      bool isTcpFlowsDisabled = false;
      bool isTlsFlowsDisabled = false;
      bool isExplicitFlows = false;
      // 5060 and 5061 stay in place when the configuration gives no parsable port; only a value of
      // 0 is reported as invalid.
      int port = 5060;
      int tlsPort = 5061;
      string flags = null;
      string netname = null;
      Streams.IStreamItem configurationStreamItem = null;

      // The stack is a source stream, while each channel or listener is a sink stream whose
      // absence is the finding.
      var siptpStackStream = SiptpComponentStream.GetDirectSourceStream("SIPST_STACK");
      var udpChannelStream = SiptpComponentStream.GetDirectSinkStream("IN_UDP_CHANNEL");
      var tcpChannelListenerStream = SiptpComponentStream.GetDirectSinkStream("IN_TCP_CHANNEL_LISTENER");
      var tlsChannelListenerStream = SiptpComponentStream.GetDirectSinkStream("IN_TLS_CHANNEL_LISTENER");

      if (siptpStackStream != null)
      {
        string configuration = null;
        // Scans from the newest item backward and stops at the first trConfiguration found, so the
        // most recent configuration wins.
        for (int i = siptpStackStream.Items.Count - 1; i > 0; i--)
        {
          if (siptpStackStream.Items[i].IsPropertySetExtended)
          {
            if (siptpStackStream.Items[i].PropertyName.Equals("trConfiguration"))
            {
              configuration = siptpStackStream.Items[i].PropertyValue;
              configurationStreamItem = siptpStackStream.Items[i];
              break;
            }
          }
        }
        var csObjectRecordStream = siptpStackStream.GetDirectSourceStream("CS_OBJECT_RECORD");
        if (configuration != null)
        {
          // Each line must split into exactly two parts on '='; a line whose value contains
          // another '=' is ignored.
          var lines = configuration.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
          foreach (var line in lines)
          {
            var kv = line.Split('=');
            if (kv.Length == 2)
            {
              if (kv[0].Equals("transportOptions.flags"))
              {
                flags = kv[1];
              }
              else if (kv[0].Equals("transportOptions.port"))
              {
                // An unparsable or out-of-range value leaves the default; e.g. "abc" keeps 5060.
                try
                {
                  port = Convert.ToInt32(kv[1]);
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                }
              }
              else if (kv[0].Equals("transportOptions.tlsPort"))
              {
                try
                {
                  tlsPort = Convert.ToInt32(kv[1]);
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                }
              }
              else if (kv[0].Equals("transportOptions.defaults"))
              {
                // Presets in this group disable UDP and TCP, leaving only TLS expected.
                if ((kv[1].Equals("SIPTP_DEFAULTS_STANDARD_SECURE")) ||
                  (kv[1].Equals("SIPTP_DEFAULTS_AVAYA_ACM_SECURE")) ||
                  (kv[1].Equals("SIPTP_DEFAULTS_CISCO_WEBEX")) ||
                  (kv[1].Equals("SIPTP_DEFAULTS_INNOVAPHONE_SECURE")) ||
                  (kv[1].Equals("SIPTP_DEFAULTS_MICROSOFT_LYNC_SECURE")) ||
                  (kv[1].Equals("SIPTP_DEFAULTS_MICROSOFT_SKYPE_FOR_BUSINESS_SECURE")) ||
                  (kv[1].Equals("SIPTP_DEFAULTS_MICROSOFT_TEAMS")) ||
                  (kv[1].Equals("SIPTP_DEFAULTS_PLUSNET_IPFONIE_EXTENDED_CONNECT_1_6_TLS"))
                  )
                {
                  isDisabledFlows = true;
                  isTcpFlowsDisabled = true;
                }
                else if ((kv[1].Equals("SIPTP_DEFAULTS_AVAYA_ACM")) ||
                  (kv[1].Equals("SIPTP_DEFAULTS_INNOVAPHONE")) ||
                  (kv[1].Equals("SIPTP_DEFAULTS_MICROSOFT_LYNC")) ||
                  (kv[1].Equals("SIPTP_DEFAULTS_MICROSOFT_SKYPE_FOR_BUSINESS"))
                  )
                {
                  // These presets disable UDP and TLS, leaving only TCP expected.
                  isDisabledFlows = true;
                  isTlsFlowsDisabled = true;
                }
                else if ((kv[1].Equals("SIPTP_DEFAULTS_ETSI_TS_103_389")) ||
                  (kv[1].Equals("SIPTP_DEFAULTS_UDP_ONLY")))
                {
                  // These presets disable TCP and TLS, leaving only UDP expected.
                  isTcpFlowsDisabled = true;
                  isTlsFlowsDisabled = true;
                }
              }
            }
          }
        } // configuration
        // netname stays null without an object record or comment, and is shown as "Unknown" later.
        if (csObjectRecordStream != null)
        {
          var csComment = csObjectRecordStream.GetProperty("csObjectRecordComment");
          if (csComment != null)
          {
            netname = csComment;
          }
        }

        // Check flags
        if (!string.IsNullOrEmpty(flags))
        {
          // Flags are '|'-separated and can only add disables on top of the preset, never
          // re-enable a transport. E.g. "SIPTP_FLAG_DISABLE_UDP|SIPTP_FLAG_DISABLE_TLS" with no
          // preset leaves only TCP expected.
          var split = flags.Split('|');
          foreach (var s in split)
          {
            if ("SIPTP_FLAG_DISABLE_UDP".Equals(s))
            {
              isDisabledFlows = true;
            }
            else if ("SIPTP_FLAG_DISABLE_TCP".Equals(s))
            {
              isTcpFlowsDisabled = true;
            }
            else if ("SIPTP_FLAG_DISABLE_TLS".Equals(s))
            {
              isTlsFlowsDisabled = true;
            }
            else if ("SIPTP_FLAG_EXPLICIT_FLOWS_ONLY".Equals(s))
            {
              isExplicitFlows = true;
            }
          }
        }
      } // stack
      if (isExplicitFlows == false)
      {
        // A transport counts as missing when it is enabled and its stream is absent; any single
        // missing transport triggers the message.
        if ((isDisabledFlows == false) && (udpChannelStream == null) ||
          (isTcpFlowsDisabled == false) && (tcpChannelListenerStream == null) ||
          (isTlsFlowsDisabled == false) && (tlsChannelListenerStream == null))
        {
          string text = null;
          if (string.IsNullOrEmpty(netname))
          {
            netname = "Unknown";
          }

          // Combinations are tested from all three down to single ones, so the fullest description
          // wins. E.g. UDP present with TCP and TLS missing gives "Missing TCP and TLS listener".
          if ((isDisabledFlows == false) && (udpChannelStream == null) &&
              (isTcpFlowsDisabled == false) && (tcpChannelListenerStream == null) &&
              (isTlsFlowsDisabled == false) && (tlsChannelListenerStream == null))
          {
            text = string.Format("Missing UDP channel, TCP and TLS listener on SIP transport '{0}'.", netname);
          }
          else if ((isDisabledFlows == false) && (udpChannelStream == null) &&
              (isTcpFlowsDisabled == false) && (tcpChannelListenerStream == null))
          {
            text = string.Format("Missing UDP channel and TCP listener on SIP transport '{0}'.", netname);
          }
          else if ((isDisabledFlows == false) && (udpChannelStream == null) &&
              (isTlsFlowsDisabled == false) && (tlsChannelListenerStream == null))
          {
            text = string.Format("Missing UDP channel and TLS listener on SIP transport '{0}'.", netname);
          }
          else if ((isTcpFlowsDisabled == false) && (tcpChannelListenerStream == null) &&
              (isTlsFlowsDisabled == false) && (tlsChannelListenerStream == null))
          {
            text = string.Format("Missing TCP and TLS listener on SIP transport '{0}'.", netname);
          }
          else if ((isTcpFlowsDisabled == false) && (tcpChannelListenerStream == null))
          {
            text = string.Format("Missing TCP listener on SIP transport '{0}'.", netname);
          }
          else if ((isTlsFlowsDisabled == false) && (tlsChannelListenerStream == null))
          {
            text = string.Format("Missing TLS listener on SIP transport '{0}'.", netname);
          }
          else if ((isDisabledFlows == false) && (udpChannelStream == null))
          {
            text = string.Format("Missing UDP channel on SIP transport '{0}'.", netname);
          }
          // Port 0 is blamed for a missing UDP channel or TCP listener, since both use port;
          // tlsPort is checked only for a missing TLS listener.
          if (port == 0)
          {
            if ((isDisabledFlows == false) && (udpChannelStream == null))
            {
              text += " UDP port is invalid (0).";
            }
            if ((isTcpFlowsDisabled == false) && (tcpChannelListenerStream == null))
            {
              text += " TCP port is invalid (0).";
            }
          }
          if ((tlsPort == 0) && (isTlsFlowsDisabled == false) && (tlsChannelListenerStream == null))
          {
            text += " TLS port is invalid (0).";
          }
          // Every SIP transport message ends with this sentence, whichever cause was found.
          text += " Check configuration.";

          result = new AnalyzeNodeMessage(MessageCategory.SipTransp);
          result.AddText(text);
          // configurationStreamItem points the link at the trConfiguration item that was used.
          // Both it and siptpStackStream are stored as null when no stack or configuration was
          // found.
          result.AddLink(new AnalyzeLinkInfo("Show SIP transport stream", siptpStackStream, configurationStreamItem, true));
          result.AddLink(new AnalyzeLinkInfo("Show SIP component stream", SiptpComponentStream, null, true));
        }
      }

      return result;
    }
    /// <summary>
    /// Reports a SIP registration that is up but not bound. Bound means the chain SIPUA_STACK,
    /// TELSIP_STACK, TEL_STACK exists, each found as a direct source of the previous stream.
    /// </summary>
    private AnalyzeNodeMessage ProcessSipuaRegistration(Streams.IStream SipuaRegistrationStream)
    {
      AnalyzeNodeMessage result = null;
      bool isBound = false;
      var sipuaStackStream = SipuaRegistrationStream.GetDirectSourceStream("SIPUA_STACK");
      if (sipuaStackStream != null)
      {
        var telsipStackStream = sipuaStackStream.GetDirectSourceStream("TELSIP_STACK");
        if (telsipStackStream != null)
        {
          var telStackStream = telsipStackStream.GetDirectSourceStream("TEL_STACK");
          if (telStackStream != null)
          {
            isBound = true;
          }
        }
      }
      if (isBound == false)
      {
        // Only an active registration is reported: the status reporter's csUp must be exactly
        // "true"; a missing reporter or property produces no message.
        var csStatusReporterStream = SipuaRegistrationStream.GetDirectSinkStream("CS_STATUS_REPORTER");
        if (csStatusReporterStream != null)
        {
          var state = csStatusReporterStream.GetProperty("csUp");
          if ((state != null) && state.Equals("true"))
          {
            string name = null;
            var objectRecordStream = SipuaRegistrationStream.GetDirectSourceStream("CS_OBJECT_RECORD");
            if (objectRecordStream != null)
            {
              name = objectRecordStream.GetProperty("csObjectRecordComment");
            }

            // A missing object record or an empty comment is shown as "Unknown".
            if (string.IsNullOrEmpty(name))
            {
              name = "Unknown";
            }
            string text = string.Format("The registration'{0}' is active, but not bound to a node.", name);
            text += " Incoming calls may be declined if processed by this registration.";

            result = new AnalyzeNodeMessage(MessageCategory.SipUserAgent);
            result.AddText(text);
            result.AddLink(new AnalyzeLinkInfo("Show SIP registration stream", SipuaRegistrationStream, null, true));
          }
        }
      }
      return result;
    }
    /// <summary>
    /// Shared store filled by ProcessStream and emptied by Clear.
    /// </summary>
    List<AnalyzeNodeMessage> m_Messages = new List<AnalyzeNodeMessage>();
  }
}
