using System.Linq;
using CustomControls;
using Xunit;

namespace ralroRel.Tests
{
    public class FormResourcesTests
    {
        [Fact]
        public void StreamsGraphLoadsAnImageForEachNodeState()
        {
            // InitializeComponent reads the icon and the node state images from the form's own
            // embedded resources; a missing or misnamed resource throws here.
            using (var graph = new StreamsGraph())
            {
                var tree = graph.Controls.OfType<TreeViewVirtual>().Single();
                // The nodes take StreamsGraph.ImageIndex values, Empty (0) to SinkContainsError (6).
                Assert.Equal(7, tree.SmallImageList.Images.Count);
            }
        }
    }
}
