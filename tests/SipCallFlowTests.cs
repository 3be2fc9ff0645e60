/*
 * Builds one SIP call of four messages in a SipSession, hands it to SipCallFlow with three node
 * names, and checks both the text rows it produces and the keyboard selection. ProcessMessageLists
 * runs only after SipMessages and the other settings are in place, and before any text or key is
 * asked for. The assembly attribute turns off parallel runs for every test in this assembly.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Xunit;

// Windows Forms tests show forms and move the focus; run in parallel they take it from each other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ralroRel.Tests
{
    public class SipCallFlowTests
    {
        /// <summary>
        /// A call through this system: the caller's INVITE, forwarded to the callee, and the 200 OK
        /// back the same way, 2.2 seconds later. The messages are added out of order. A new
        /// Streams counts a timestamp in milliseconds.
        /// </summary>
        static SipCallFlow CallThroughThisSystem()
        {
            // Member 0 is the caller's leg and member 1 the callee's; bReceive true means the
            // system received the message. For example, order 1 at 1000 on member 0, received,
            // becomes "Caller -> System".
            SipSession Call = new SipSession();
            AddMessage(Call, 4, 3400, 0, false, "SIP/2.0 200 OK");
            AddMessage(Call, 1, 1000, 0, true, "INVITE sip:bob@example.com SIP/2.0");
            AddMessage(Call, 3, 3300, 1, true, "SIP/2.0 200 OK");
            AddMessage(Call, 2, 1100, 1, false, "INVITE sip:bob@example.com SIP/2.0");

            SipCallFlow Flow = new SipCallFlow();
            Flow.StreamManager = new Streams();
            // With the delay shown, the callee's 200 OK at 3300 carries +0:02.200, which is 3300 -
            // 1100 after the INVITE sent to the callee.
            Flow.ShowDelay = 1;
            Flow.LeftNode = "Caller";
            Flow.MiddleNode = "System";
            Flow.RightNode = "Callee";
            Flow.SipMessages = Call;
            Flow.ProcessMessageLists();
            return Flow;
        }

        static void AddMessage(SipSession Call, uint OrderId, ulong Timestamp, int MemberId, bool bReceive, string FirstLine)
        {
            // The first line, one shared Call-ID header and the blank line that ends the headers,
            // so all four messages fall into the same dialog.
            byte[] Data = Encoding.ASCII.GetBytes(FirstLine + "\r\nCall-ID: 1\r\n\r\n");
            Call.AddMessage(Timestamp, OrderId, MemberId, bReceive, Data, "udp", "192.0.2.1", "5060", "192.0.2.2", "5060", null, null, "", null, false, false);
        }

        [Fact]
        public void EachMessageIsARowInTimeOrderFromItsSenderToItsReceiverWithItsDelay()
        {
            // RemoveEmptyEntries drops the empty piece left after the final line break.
            string[] Rows = CallThroughThisSystem().GetMessageFlowText().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            Assert.Equal(new[]
            {
                "00:00:01.000\t\tCaller -> System\tINVITE sip:bob@example.com",
                "00:00:01.100\t\tSystem -> Callee\tINVITE sip:bob@example.com",
                "00:00:03.300\t+0:02.200\tCallee -> System\t200 OK",
                "00:00:03.400\t\tSystem -> Caller\t200 OK",
            }, Rows);
        }

        [Fact]
        public void TheSelectionFollowsTheKeys()
        {
            using (Form Host = new Form())
            {
                SipCallFlow Flow = CallThroughThisSystem();
                Host.Controls.Add(Flow);
                Host.Show();
                // The host is shown and the flow focused before any key is sent.
                Flow.Focus();

                // With nothing selected, Down selects row 0 and reports the key as handled; End
                // goes to the last row (3), Up to 2, and Home back to 0.
                Assert.True(Flow.ProcessKey(Keys.Down));
                Assert.Equal(0, Flow.SelectedMessageIndex);
                Flow.ProcessKey(Keys.End);
                Assert.Equal(3, Flow.SelectedMessageIndex);
                Flow.ProcessKey(Keys.Up);
                Assert.Equal(2, Flow.SelectedMessageIndex);
                Flow.ProcessKey(Keys.Home);
                Assert.Equal(0, Flow.SelectedMessageIndex);
                // A key the flow does not handle returns false.
                Assert.False(Flow.ProcessKey(Keys.A));
            }
        }
    }
}
