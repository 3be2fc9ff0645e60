/*
 * Builds Streams objects by hand through the same calls a trace delivers (StreamBegin,
 * OnStreamLink, OnStreamSetProperty, OnStreamMessage, StreamEnd) and checks what is read back from
 * them: SIP messages, RTP packets, node names, link deletions, transaction failures, analyze
 * findings, filtering, times and pcap export. Call builds the shared fixture, a SIP dialog with
 * one INVITE transaction and an RTP session with three packets, which several tests extend.
 * Streams are addressed by numeric id in the callbacks and afterwards looked up by their string
 * key such as "u10" or by list index. In every test, each link is made after both of its streams
 * have begun. The pcap tests parse the exporter's output with RecordLengths.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace ralroRel.Tests
{
    /// <summary>
    /// Drives Streams with the calls that MainForm's stream callbacks make (begin, link, message,
    /// property, end), as the native trace library delivers them.
    /// </summary>
    public class StreamsTests
    {
        /// <summary>
        /// Invite and Ok share Call-ID c1 and CSeq 1 INVITE, and each ends in an empty CRLF line
        /// that closes its headers.
        /// </summary>
        const string Invite = "INVITE sip:200@10.0.0.2 SIP/2.0\r\nCall-ID: c1\r\nCSeq: 1 INVITE\r\n\r\n";
        const string Ok = "SIP/2.0 200 OK\r\nCall-ID: c1\r\nCSeq: 1 INVITE\r\n\r\n";

        /// <summary>
        /// ASCII gives one byte per character, so the byte counts match the text.
        /// </summary>
        static byte[] Bytes(string Text) { return Encoding.ASCII.GetBytes(Text); }

        static void Link(Streams StreamManager, ulong Timestamp, uint Source, uint Sink)
        {
            // Source is the parent and Sink the child; the links are unnamed and of type Use.
            // Tests that need named links call OnStreamLink directly.
            StreamManager.OnStreamLink(Timestamp, Source, Sink, "", "", Streams.StreamLinkType.Use);
        }

        /// <summary>
        /// A SIP dialog whose client transaction sends an INVITE and receives the 200 OK, and an
        /// RTP session that receives two packets and sends one.
        /// </summary>
        static Streams Call(string Request = Invite)
        {
            var s = new Streams();
            // Dialog 10 links to component 11, which links to transaction 12, which in turn links
            // to outgoing message 13 and incoming message 14; each message carries its raw text in
            // the sipTpMessage property.
            s.StreamBegin(1000, 10, "SIPDI_DIALOG", "u10");
            s.StreamBegin(1001, 11, "SIPDI_CLIENT_TRANSACTION", "u11");
            Link(s, 1001, 10, 11);
            s.StreamBegin(1001, 12, "SIPTA_CLIENT_TRANSACTION", "u12");
            Link(s, 1001, 11, 12);
            s.StreamBegin(1002, 13, "SIPTP_MESSAGE_OUTGOING", "u13");
            Link(s, 1002, 12, 13);
            s.OnStreamSetProperty(1002, 13, "sipTpMessage", Bytes(Request));
            s.StreamBegin(1010, 14, "SIPTP_MESSAGE_INCOMING", "u14");
            Link(s, 1010, 12, 14);
            s.OnStreamSetProperty(1010, 14, "sipTpMessage", Bytes(Ok));
            // The transaction ends at tick 1011, after the response that arrived at 1010.
            s.StreamEnd(1011, 12);

            // RTP session 20 owns receive stream 21 and send stream 22.
            s.StreamBegin(1020, 20, "RTP_SESSION", "u20");
            s.StreamBegin(1020, 21, "RTP_RECEIVE_STREAM", "u21");
            Link(s, 1020, 20, 21);
            s.StreamBegin(1020, 22, "RTP_SEND_STREAM", "u22");
            Link(s, 1020, 20, 22);
            // The received packets carry seq 1 and seq 3, so seq 2 is missing, which the first
            // test expects to be reported as packet loss.
            s.OnStreamMessage(1021, 21, "[rtp___ReceiveStreamReceive()] bytesReceived: 172, m: 1, pt: 8, plen: 160, seq: 1, ts: 0x00a0", null);
            s.OnStreamMessage(1041, 21, "[rtp___ReceiveStreamReceive()] bytesReceived: 172, m: 0, pt: 8, plen: 160, seq: 3, ts: 0x0140", null);
            // The sent packet is logged at tick 1022, between the two receives, with its own
            // sequence numbering.
            s.OnStreamMessage(1022, 22, "[rtp___SendStreamSend()] bytesSent: 172, m: 1, pt: 0, plen: 160, seq: 7, ts: 0x00a0", null);
            return s;
        }

        [Fact]
        public void ACallGivesItsSipMessagesInOrderAndItsRtpPackets()
        {
            Streams s = Call();

            var session = new SipSession();
            // Reading from dialog u10 collects the messages of its linked children: the outgoing
            // INVITE first, then the incoming 200 response.
            s.GetStream("u10").GetSipMessages(session, 0, true, true, 0, 0);
            List<ISipMessage> messages = session.GetMessages();
            Assert.Equal(2, messages.Count);
            Assert.True(messages[0].Outgoing);
            Assert.StartsWith("INVITE", messages[0].MessageText);
            Assert.True(messages[1].Incoming && messages[1].Response);

            // Three packets result: two from stream 21 and one from stream 22. The gap from seq 1
            // to seq 3 sets ContainsPacketLoss.
            RtpSession rtp = s.GetStream("u20").GetRtpPackets(0, true, true, 0, 0);
            Assert.Equal(3, rtp.PacketCount);
            Assert.Equal(2, rtp.GetPackets().FindAll(p => p.Incoming).Count);
            Assert.True(rtp.ContainsPacketLoss);
        }

        [Fact]
        public void ATransactionComponentGivesItsTransactionsMessagesInTheirDirection()
        {
            Streams s = Call();
            // Component 15 begins at tick 1000 but becomes the parent of transaction 12 only at
            // 1011. Reading from it yields the same two messages, in the same directions.
            s.StreamBegin(1000, 15, "SIPTA_COMPONENT", "u15");
            Link(s, 1011, 15, 12);

            var session = new SipSession();
            s.GetStream("u15").GetSipMessages(session, 0, true, true, 0, 0);
            List<ISipMessage> messages = session.GetMessages();
            Assert.True(messages[0].Outgoing);
            Assert.StartsWith("INVITE", messages[0].MessageText);
            Assert.True(messages[1].Incoming && messages[1].Response);
        }

        [Fact]
        public void ADialogOfAProxysSecondaryLegIsNamedByTheSecondaryStackSidesStack()
        {
            Streams s = Call();
            // Each side of the proxy has its own SIP stack, named by its object record.
            uint id = 70;
            // Ids are handed out from 70 upward. Here the proxy is 70 and its sides are 71 and 72;
            // the Branch record and stack are 73 and 74, the Carrier record and stack 75 and 76,
            // the dialog 77, and the legs 78 and 79.
            Func<string, uint> begin = name => { s.StreamBegin(1011, id, name, "u" + id); return id++; };
            // Creates an object record holding the given comment, with a SIP stack as its child,
            // and returns the stack's id.
            Func<string, uint> stack = comment =>
            {
                uint record = begin("CS_OBJECT_RECORD");
                s.OnStreamSetProperty(1011, record, "csObjectRecordComment", comment, false);
                uint sipStack = begin("SIPST_STACK");
                Link(s, 1011, record, sipStack);
                return sipStack;
            };
            uint proxy = begin("SIPPX_STACK"), primarySide = begin("SIPPX_STACK_SIDE"), secondarySide = begin("SIPPX_STACK_SIDE");
            // The link names are what mark one side as primary and the other as secondary.
            s.OnStreamLink(1011, proxy, primarySide, "primaryStackSide", "", Streams.StreamLinkType.Use);
            s.OnStreamLink(1011, proxy, secondarySide, "secondaryStackSide", "", Streams.StreamLinkType.Use);
            Link(s, 1011, primarySide, stack("Branch"));
            Link(s, 1011, secondarySide, stack("Carrier"));
            uint dialog = begin("SIPPX_DIALOG"), primaryLeg = begin("SIPPX_LEG"), secondaryLeg = begin("SIPPX_LEG");
            Link(s, 1011, proxy, dialog);
            s.OnStreamLink(1011, dialog, primaryLeg, "primaryLeg", "", Streams.StreamLinkType.Use);
            s.OnStreamLink(1011, dialog, secondaryLeg, "secondaryLeg", "", Streams.StreamLinkType.Use);
            // The fixture's dialog 10 is placed under the secondary leg, so its messages are named
            // "Carrier", from the record above the secondary side's stack, and not "Branch".
            Link(s, 1011, secondaryLeg, 10);

            var session = new SipSession();
            s.GetStream("u10").GetSipMessages(session, 0, true, true, 0, 0);
            Assert.Equal("Carrier", session.GetMessages()[0].NodeName);
        }

        [Fact]
        public void ATelephoneEventIsNamedFromItsGroupsTable()
        {
            // The line events run from 64 to 89.
            Assert.Equal("Off Hook", RtpSession.FormatTelephonyEvent(64));
            // 90 is just past that range, so the fallback text shows the raw number.
            Assert.Equal("Unknown Event 90", RtpSession.FormatTelephonyEvent(90));
        }

        [Fact]
        public void AMultipartInviteWhoseLastLineEndsInABareLineFeedIsRead()
        {
            // An empty ISUP part closes the body, its blank line a lone line feed.
            Streams s = Call("INVITE sip:200@10.0.0.2 SIP/2.0\r\nCall-ID: c1\r\nContent-Type: multipart/mixed;boundary=b1\r\n\r\n--b1\r\nContent-Type: application/ISUP\r\n\n");

            var session = new SipSession();
            // The read runs on a task with a five-second wait, so a read that never finishes fails
            // the test instead of hanging it.
            Assert.True(Task.Run(() => s.GetStream("u10").GetSipMessages(session, 0, true, true, 0, 0)).Wait(5000), "the messages are read");
            // The empty ISUP part's header still appears among the INVITE's headers.
            Assert.Contains("Content-Type: application/ISUP", session.GetMessages()[0].Headers);
        }

        [Fact]
        public void ALinkDeletedOnItsSinkIsRecordedAsItsOwnKindOnEachSide()
        {
            var s = new Streams();
            s.StreamBegin(100, 60, "SIPTA_COMPONENT", "u60");
            s.StreamBegin(100, 61, "SIPTA_CLIENT_TRANSACTION", "u61");
            // The link carries "arm" as its sink-side name.
            s.OnStreamLink(100, 60, 61, "", "arm", Streams.StreamLinkType.Use);

            // The deletion names only the sink id and that annotation.
            s.OnStreamLinkDelete(200, 61, "arm");

            // The last item of each stream is taken as the record the deletion added. The sink
            // gets the source-delete kind with the annotation, and the source gets the sink-delete
            // kind.
            Streams.IStreamItem sink = s.GetStream("u61").Items[s.GetStream("u61").Items.Count - 1];
            Streams.IStreamItem source = s.GetStream("u60").Items[s.GetStream("u60").Items.Count - 1];
            Assert.True(sink.IsLinkSourceDelete && sink.Annotation == "arm");
            Assert.True(source.IsLinkSinkDelete);
        }

        [Fact]
        public void AFailedOptionsTransactionIsReportedWithItsNode()
        {
            var s = new Streams();
            // Record 30 has the name node-1 and the comment Carrier. Below it are stack 31,
            // component 32 and server transaction 33.
            s.StreamBegin(100, 30, "CS_OBJECT_RECORD", "u30");
            s.OnStreamSetProperty(100, 30, "csObjectRecordName", "node-1", false);
            s.OnStreamSetProperty(100, 30, "csObjectRecordComment", "Carrier", false);
            s.StreamBegin(100, 31, "SIPST_STACK", "u31");
            Link(s, 100, 30, 31);
            s.StreamBegin(100, 32, "SIPTA_COMPONENT", "u32");
            Link(s, 100, 31, 32);
            s.StreamBegin(200, 33, "SIPTA_SERVER_TRANSACTION", "u33");
            Link(s, 200, 32, 33);
            s.OnStreamSetProperty(200, 33, "siptaServerTransactionMethod", "OPTIONS", false);
            // The status 503 set before the end makes this OPTIONS transaction count as a failure.
            s.OnStreamSetProperty(201, 33, "siptaServerTransactionStatusCode", "503", false);

            // StreamEnd's return value is passed on directly. The failure names the node by the
            // record's comment, not by node-1.
            TransactionFailureInfo failure = s.GetOptionsTransactionFailure(s.StreamEnd(202, 33));

            Assert.NotNull(failure);
            Assert.Equal("Carrier", failure.NodeDisplayName);
            Assert.Equal("OPTIONS", failure.Method);
            // This is transaction index 0, the only one begun.
            Assert.True(s.GetTransaction(0).Error);
        }

        [Fact]
        public void AFailedTlsHandshakeIsAnAnalyzeFinding()
        {
            var s = new Streams();
            s.StreamBegin(100, 50, "INS_TLS_CHANNEL", "u50");
            // The handshake result is given as the string "false".
            s.OnStreamSetProperty(101, 50, "insTlsHandshakeSucceeded", "false", false);

            // The ended TLS channel, passed to ProcessStream, yields a finding in the TLS
            // category.
            AnalyzeInfo.IAnalyzeMessage finding = new AnalyzeInfo().ProcessStream(s.StreamEnd(102, 50), null, false);

            Assert.NotNull(finding);
            Assert.Equal(AnalyzeInfo.MessageCategory.TLS, finding.Category);
        }

        [Fact]
        public void TheTextFilterListsTheMatchingStreamsOnly()
        {
            Streams s = Call();
            var done = new ManualResetEvent(false);
            // Before reading the counts, the test waits up to five seconds for the progress event
            // that reports 100 percent.
            s.FilterProgressEventHandler += (sender, e) => { if (e.PercentageComplete == 100) done.Set(); };

            // Of the eight streams Call begins (10 to 14 and 20 to 22), only incoming message 14
            // is left. Total still counts all eight.
            s.SetFilter("ok", Streams.FilterMode.Properties);

            Assert.True(done.WaitOne(5000));
            Assert.Equal(1, s.Count);
            Assert.Equal("SIPTP_MESSAGE_INCOMING", s.GetStream(0).Name);
            Assert.Equal(8, s.Total);

            // An empty filter restores all eight, and Count is read right away without waiting.
            s.SetFilter("", Streams.FilterMode.Properties);
            Assert.Equal(8, s.Count);
        }

        [Fact]
        public void TimesHonourTheReferenceTimeAndTheUtcOffsets()
        {
            var s = new Streams();
            // 1000 ticks a second; tick 5000 is 10:00:00 local time of a system at UTC+2.
            s.SetReferenceTime(5000, 86400000, 2024, 5, 6, 10, 0, 0, 2 * 3600 * 1000);
            // This is the expected UTC time in milliseconds since the Unix epoch.
            ulong utc = (ulong)(new DateTime(2024, 5, 6, 8, 0, 1, 500, DateTimeKind.Utc) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;

            Assert.Equal(utc, s.GetUtcTimeStamp(6500));
            Assert.Equal(6500UL, s.GetStreamTimeStamp(utc));
            // The offset, given in milliseconds, is read back in seconds: 7200000 ms is 7200 s.
            Assert.Equal(7200, s.LocalFromUtc);

            // Shown at UTC+1, 08:00:01.500 UTC becomes 09:00:01.500.
            s.DisplayFromUtc = 3600;
            s.DisplayTimeType = TimeTypeOption.DateTime;
            Assert.Equal("2024-05-06 09:00:01.500", s.GetTime(6500, 0));

            s.DisplayTimeType = TimeTypeOption.DiffRefPoint;
            s.ReferenceTimestamp = 7000;
            // 6500 minus 7000 is -500 ticks, or -0.5 s, printed with six decimals.
            Assert.Equal("-0.500000", s.GetTime(6500, 0));
        }

        [Fact]
        public void PcapOfAUdpChannelHoldsTheHeaderAndOneRecordPerDatagram()
        {
            var s = new Streams();
            // The reference is tick 0, with no offset from UTC.
            s.SetReferenceTime(0, 86400000, 2024, 5, 6, 10, 0, 0, 0);
            s.StreamBegin(10, 40, "IN_UDP_CHANNEL", "u40");
            s.OnStreamSetProperty(10, 40, "inLocalUdpAddress", "10.0.0.1:5060", false);
            // Remote addresses are taken from the message text, and the payload from the attached
            // bytes.
            s.OnStreamMessage(11, 40, "[inUdpChannelReceive()] bytesReceived: 5 remoteAddress: 10.0.0.2:5062", Bytes("hello"));
            s.OnStreamMessage(12, 40, "[inUdpChannelSendBytes()] bytesSent: 3 remoteAddress: 10.0.0.2:5062", Bytes("bye"));
            // A remote address that is no IP address is dropped.
            s.OnStreamMessage(13, 40, "[inUdpChannelReceive()] bytesReceived: 2 remoteAddress: sbc.example.net:5062", Bytes("hi"));

            int selected;
            byte[] pcap = PcapConverter.GetData(new List<Streams.IStream> { s.GetStream("u40") }, null, 0, 0, s, out selected);

            // The file starts with the libpcap magic number 0xa1b2c3d4, written most significant
            // byte first.
            Assert.Equal(new byte[] { 0xa1, 0xb2, 0xc3, 0xd4 }, new[] { pcap[0], pcap[1], pcap[2], pcap[3] });
            // Two records result, "hello" received and "bye" sent. The third datagram is dropped.
            Assert.Equal(2, RecordLengths(pcap).Count);
        }

        [Fact]
        public void PcapOfATcpChannelSplitsABufferLargerThanAPacket()
        {
            var s = new Streams();
            s.SetReferenceTime(0, 86400000, 2024, 5, 6, 10, 0, 0, 0);
            s.StreamBegin(10, 41, "IN_TCP_CHANNEL", "u41");
            s.OnStreamSetProperty(10, 41, "inLocalTcpAddress", "10.0.0.1:5060", false);
            s.OnStreamSetProperty(10, 41, "inRemoteTcpAddress", "10.0.0.2:5062", false);
            // A single 70000-byte receive; both addresses come from the properties set above.
            s.OnStreamMessage(11, 41, "[in___TcpChannelDoReceive()] bytesReceived: 70000", new byte[70000]);

            int selected;
            // 65535 is the largest IPv4 total length. 65495 + 40 = 65535 and 4505 + 40 = 4545,
            // together 70000 bytes of payload. The records start at the IP header, with no header
            // in front of it.
            byte[] pcap = PcapConverter.GetData(new List<Streams.IStream> { s.GetStream("u41") }, null, 0, 0, s, out selected);

            // Each part has 20 bytes of IP and 20 of TCP header: 65495 bytes of the buffer, then the
            // 4505 left.
            Assert.Equal(new[] { 65535, 4545 }, RecordLengths(pcap));
        }

        /// <summary>
        /// The captured length of each record after the 24 byte file header.
        /// </summary>
        static List<int> RecordLengths(byte[] Pcap)
        {
            var lengths = new List<int>();
            // Records follow the 24-byte file header. Each record has a 16-byte header followed by
            // its captured bytes, so the next record starts 16 plus the last length further on.
            for (int offset = 24; offset < Pcap.Length; offset += 16 + lengths[lengths.Count - 1])
                lengths.Add((Pcap[offset + 8] << 24) | (Pcap[offset + 9] << 16) | (Pcap[offset + 10] << 8) | Pcap[offset + 11]);
            return lengths;
        }
    }
}
