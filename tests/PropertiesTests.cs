using System;
using System.Drawing;
using ralroRel.Properties;
using Xunit;

namespace ralroRel.Tests
{
    public class PropertiesTests
    {
        [Fact]
        public void FreshSettingsUpgradeOnceAndFitTheControlsThatShowThem()
        {
            // The defaults, not what an earlier run saved on this machine.
            var defaults = new Settings().Properties;
            // OnLoad takes over the previous version's settings while this is set, then clears it.
            Assert.True(Convert.ToBoolean(defaults["UpdateSettings"].DefaultValue));
            // StreamsGraph.LoadOptions hands these to NumericUpDowns that throw outside their range.
            Assert.InRange(Convert.ToDecimal(defaults["GraphMaxResults"].DefaultValue), 100, 10000000);
            Assert.True(Convert.ToDecimal(defaults["GraphMaxDepth"].DefaultValue) >= 2);
        }

        [Fact]
        public void MessagesShowEveryValueTheirCallersGive()
        {
            Assert.Contains("trace.xz", string.Format(Resources.ErrorOpenFile, "trace.xz"));
            Assert.Contains("a.xz,b.xz", string.Format(Resources.ErrorMultiSourceMatch, "a.xz,b.xz", Environment.NewLine));
            string tip = string.Format(Resources.StatusBarSessionCountToolTip, 12, 5);
            Assert.Contains("12", tip);
            Assert.Contains("5", tip);
            // The images come from files beside the resx and load under Mono.
            Assert.Equal(new Size(16, 16), Resources.AudioPlay.Size);
            Assert.Equal(32, Resources.MainFormIcon.Width);
        }
    }
}
