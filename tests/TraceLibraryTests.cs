/*
 * Drives the native trace library through Wrapper on the sample traces in stubs/. Load wires
 * GUICallbacks so that each pointer and length pair becomes text or bytes handed to Streams, then
 * waits for the end of the trace. The tests use the open instance or the filled Streams to decrypt
 * an SRTP packet, decode a certificate into its dialog, and list and open files inside a zip.
 * Every instance made by CreateInstance is freed with ReleaseInstance once the test has done with
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using NativeCode;
using Xunit;

namespace ralroRel.Tests
{
    /// <summary>
    /// The jobs that end in the trace library's other calls (stubs/media.c, certificate.c, zip.c), on
    /// the sample traces in stubs/.
    /// </summary>
    public partial class TraceLibraryTests
    {
        static TraceLibraryTests()
        {
            // Runs once, before any test of this class touches the library.
            Wrapper.Initialize();
        }

        internal static string Stub(string Name)
        {
            // Walks up from the base directory through each parent, so the first stubs folder
            // holding the file is found wherever the tests run from; if none holds it,
            // FileNotFoundException is thrown.
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(dir.FullName, "stubs", Name)))
                {
                    return Path.Combine(dir.FullName, "stubs", Name);
                }
            }
            throw new FileNotFoundException(Name);
        }

        static string Text(IntPtr Data, uint Size)
        {
            // Native strings arrive as a pointer and a byte count and are decoded as UTF-8.
            return Encoding.UTF8.GetString(Bytes(Data, Size));
        }

        static byte[] Bytes(IntPtr Data, uint Size)
        {
            var bytes = new byte[Size];
            // The native bytes are copied into a new managed array of exactly Size bytes.
            Marshal.Copy(Data, bytes, 0, (int)Size);
            return bytes;
        }

        /// <summary>
        /// Reads a trace with the library into Streams (and the calls to OnSession), as MainForm's
        /// callbacks hand it on. The instance stays open, for the media calls.
        /// </summary>
        static IntPtr Load(string TraceFiles, Streams streams, Wrapper.SessionInfo OnSession = null)
        {
            var ended = new ManualResetEvent(false);
            var callbacks = new Wrapper.GUICallbacks();
            callbacks.fnSessionInfo = OnSession;
            // Each callback turns its pointer and length pairs into text or bytes and calls the
            // matching Streams method.
            callbacks.fnStreamBegin = (t, id, n, ns, u, us) => streams.StreamBegin(t, id, Text(n, ns), Text(u, us));
            callbacks.fnStreamEnd = (t, id) => streams.StreamEnd(t, id);
            callbacks.fnStreamLink = (t, source, sink, sa, sas, da, das, type) =>
                streams.OnStreamLink(t, source, sink, Text(sa, sas), Text(da, das), (Streams.StreamLinkType)type);
            callbacks.fnStreamMessage = (t, id, m, ms, d, ds) => streams.OnStreamMessage(t, id, Text(m, ms), ds > 0 ? Bytes(d, ds) : null);
            callbacks.fnStreamProperty = (t, id, n, ns, v, vs, type) =>
            {
                // Buffer properties stay bytes; all others become text, flagged when their type is
                // Store.
                if (type == Wrapper.TracePropertyType.Buffer)
                    streams.OnStreamSetProperty(t, id, Text(n, ns), Bytes(v, vs));
                else
                    streams.OnStreamSetProperty(t, id, Text(n, ns), Text(v, vs), type == Wrapper.TracePropertyType.Store);
            };
            callbacks.fnStreamClearProperty = (t, id, n, ns) => streams.OnStreamClearProperty(t, id, Text(n, ns));
            callbacks.fnTraceEnded = (r, c, t, ts) => ended.Set();

            IntPtr instance = Wrapper.CreateInstance();
            // After OpenFile returns, the test waits up to 10 s for the end callback, failing if
            // the trace does not end in time.
            Assert.Equal(Wrapper.TraceResult.Success, Wrapper.OpenFile(instance, TraceFiles, ref callbacks));
            Assert.True(ended.WaitOne(10000));
            // Keeps the callback delegates reachable until the trace has ended, since the native
            // side calls through them.
            GC.KeepAlive(callbacks);
            return instance;
        }

        static List<Streams.IStreamItem> Packets(Streams StreamManager, string UniqueId)
        {
            // A packet is a message item that carries a buffer.
            return StreamManager.GetStream(UniqueId).Items.Where(i => i.IsMessage && i.Buffer != null).ToList();
        }

        [Fact]
        public void AnSrtpPacketOfTheSampleDecryptsToThePayloadItWasMadeFrom()
        {
            var streams = new Streams();
            // Two trace files go into one OpenFile call, joined by a comma; the instance is
            // released at once because only the streams are needed.
            Wrapper.ReleaseInstance(Load(Stub("sample.trace") + "," + Stub("sample-2.trace"), streams));
            // Call 3 takes the carrier's SRTP (stream 177) on to the PBX as RTP (stream 168), payload unchanged.
            Streams.IStream carrier = streams.GetStream("5f0c2a8e.177.27005");
            List<Streams.IStreamItem> received = Packets(streams, "5f0c2a8e.177.27005");
            List<Streams.IStreamItem> forwarded = Packets(streams, "5f0c2a8e.168.27005");
            var setup = new List<Streams.IStreamItem>();
            var secSetup = new List<Streams.IStreamItem>();
            var roc = new List<Streams.IStreamItem>();
            // Fills the three lists from the carrier stream; the first item of each of the first
            // two supplies the values DecryptRtp takes.
            carrier.GetRtpSecureSetup(setup, secSetup, roc);

            byte[] srtp = received[3].Buffer;
            // Twice the packet's size leaves enough room for the decrypted output.
            var rtp = new byte[srtp.Length * 2];
            int length;
            Assert.Equal(Wrapper.TraceResult.Success, Wrapper.DecryptRtp(1, srtp, srtp.Length, 0, setup[0].PropertyValue, secSetup[0].PropertyValue, rtp, rtp.Length, out length));
            // 172 bytes: the 12 byte header and 160 bytes of payload.
            Assert.Equal(172, length);
            // Only the payloads are compared with the fourth forwarded RTP packet, not the
            // headers.
            Assert.Equal(forwarded[3].Buffer.Skip(12), rtp.Take(length).Skip(12));
            // The encrypted payload differs from the plain one, so the match above comes from
            // decryption, not from bytes passed through.
            Assert.NotEqual(srtp.Skip(12).Take(160), rtp.Skip(12).Take(160));
        }

        [Fact]
        public void TheCertificateDialogShowsTheSampleCertificatesSubjectAndIssuer()
        {
            // The peer certificate's PEM as the TLS analysis takes it from the Store: a line a <n>=<line>.
            string store = Regex.Match(File.ReadAllText(Stub("sample.trace")), "PropertyName=insTlsPeerCertificate Value=\"([^\"]*)\"").Groups[1].Value;
            // The Store value keeps its lines separated by a literal backslash-n. The text after
            // the first '=' of each line is kept and given a real line break, so "3=ABC" becomes
            // "ABC" followed by a newline.
            string pem = string.Concat(store.Split(new[] { "\\n" }, StringSplitOptions.None).Select(l => l.Substring(l.IndexOf('=') + 1) + Environment.NewLine));

            Wrapper.TraceDecodedCertificate certificate;
            Assert.Equal(Wrapper.TraceResult.Success, Wrapper.DecodePemCertificate(pem, out certificate));
            using (var dialog = new ShowCertificate(certificate, pem))
            {
                // Each row of the dialog's single list reads as "name: value".
                var rows = dialog.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>()
                    .Select(i => i.Text + ": " + i.SubItems[1].Text).ToList();
                Assert.Contains(Properties.Resources.CertificateSubject + ": C = DE, ST = NRW, L = Aachen, O = Example Labs, OU = Telephony, CN = pbx.example.net", rows);
                Assert.Contains(Properties.Resources.CertificateIssuer + ": C = DE, ST = NRW, L = Aachen, O = Example Labs, OU = Test CA, CN = Example Labs Test CA", rows);
            }
        }

        [Fact]
        public void TheZipsDirectoryListsItsFilesAndOpeningTwoLoadsBothFilesCalls()
        {
            string selected;
            using (var dialog = new SelectRollingTraceFiles())
            {
                // The zip's two traces are listed in archive order.
                Assert.True(dialog.LoadDirectory(Stub("sample.zip")));
                var files = dialog.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().ToList();
                Assert.Equal(new[] { "sample.trace", "sample-2.trace" }, files.Select(i => i.Text));
                // Checking both rows builds SelectedFiles, which is then passed to OpenZipFile as
                // it is.
                files.ForEach(i => i.Checked = true);
                selected = dialog.SelectedFiles;
            }

            // A set keeps each session id once, however often its info is reported.
            var calls = new HashSet<uint>();
            var ended = new ManualResetEvent(false);
            var callbacks = new Wrapper.GUICallbacks();
            callbacks.fnSessionInfo = (ref Wrapper.TraceSession session) => calls.Add(session.SessionId);
            callbacks.fnTraceEnded = (r, c, t, ts) => ended.Set();
            IntPtr instance = Wrapper.CreateInstance();
            Assert.Equal(Wrapper.TraceResult.Success, Wrapper.OpenZipFile(instance, Stub("sample.zip"), selected, ref callbacks));
            Assert.True(ended.WaitOne(10000));
            Wrapper.ReleaseInstance(instance);
            // Sessions 1 to 3 come from both files; the ids are sorted because the callbacks'
            // order is not compared.
            Assert.Equal(new uint[] { 1, 2, 3 }, calls.OrderBy(c => c));
        }
    }
}
