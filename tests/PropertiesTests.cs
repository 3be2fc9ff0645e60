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
            var settings = new Settings();
            // OnLoad takes over the previous version's settings while this is set, then clears it.
            Assert.True(settings.UpdateSettings);
            // StreamsGraph.LoadOptions hands these to NumericUpDowns that throw outside their range.
            Assert.InRange(settings.GraphMaxResults, 100, 10000000);
            Assert.True(settings.GraphMaxDepth >= 2);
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
