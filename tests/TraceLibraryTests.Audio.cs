/*
 * Loads the sample trace through the native library, assigns its streams to sessions, and shows an
 * AudioControl for call 1 to check the waves it builds. The expected samples are the A-law payload
 * of the carrier leg's send stream, expanded by Alaw. The test then reads the WAV that play and
 * save use and compares its samples with the same values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NativeCode;
using Xunit;

namespace ralroRel.Tests
{
    public partial class TraceLibraryTests
    {
        static short Alaw(byte Value)
        {
            // A-law expansion: XOR with 0x55 restores the inverted bits, bits 4 to 6 give the
            // segment and the low four bits the mantissa, a half step is added, and segments above
            // 0 also get their leading bit (0x100) before the shift by segment - 1. For example,
            // 0xD5 becomes 0x80: segment 0, mantissa 0, sample 8, and the set sign bit makes it
            // +8.
            Value ^= 0x55;
            int segment = (Value & 0x70) >> 4;
            int sample = ((Value & 0x0f) << 4) + (segment == 0 ? 8 : 0x108);
            sample <<= Math.Max(segment - 1, 0);
            return (short)((Value & 0x80) != 0 ? sample : -sample);
        }

        [Fact]
        public void PlayAndSaveTakeWavFilesWhoseSamplesDecodeFromTheSampleCallsPayload()
        {
            var streams = new Streams();
            var sessions = new SessionManager(streams);
            IntPtr instance = Load(Stub("sample.trace"), streams, (ref Wrapper.TraceSession session) => sessions.Add(session));
            // Streams are assigned to sessions before the call's nodes are looked up.
            sessions.UpdateStreamAssignment();
            // call 1 with both legs; the carrier leg (media session 81) sends A-law on stream 90
            List<SessionManager.INodeTag> call = sessions.GetNodes(new List<Streams.IStream> { streams.GetStream("5f0c2a8e.49.5001") });
            using (var form = new Form())
            {
                var audio = new AudioControl { TraceHandle = instance, StreamManager = streams, Nodes = call };
                form.Controls.Add(audio);
                form.Show();
                audio.SetActive();
                List<WaveAudioControl> waves = null;
                // The wave controls appear only after messages are processed, so the loop pumps
                // events and looks up to 250 times, 20 ms apart, until four waves are found among
                // the AudioControl's children's children.
                for (int i = 0; i < 250 && (waves == null || waves.Count < 4); i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                    waves = audio.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<WaveAudioControl>()).ToList();
                }
                Assert.Equal(4, waves.Count);

                // The wave of media session 81 in the sending direction.
                WaveAudioControl sent = waves.Single(w => w.Match(81, true));
                // Each packet's payload starts after its 12 byte RTP header, and every byte
                // becomes one 16 bit sample.
                short[] expected = Packets(streams, "5f0c2a8e.90.7005").SelectMany(p => p.Buffer.Skip(12)).Select(Alaw).ToArray();
                Assert.Equal(expected, sent.Samples);
                // what play and save take: a WAV of the samples (RIFF, fmt, then the data chunk at 36)
                var wave = new BinaryReader(sent.GetWave(false, false));
                wave.ReadBytes(42);
                // The data chunk size is in bytes, two per 16 bit sample.
                Assert.Equal(expected.Length * 2, wave.ReadInt32());
                Assert.Equal(expected, Enumerable.Range(0, expected.Length).Select(i => wave.ReadInt16()));
            }
            // The native instance is released after the form and its audio control are disposed.
            Wrapper.ReleaseInstance(instance);
        }
    }
}
