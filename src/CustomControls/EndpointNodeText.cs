/*
 * Draws a node name label framed by two thin vertical group-box lines at the left and right edges.
 * NodeName reads and writes the label text directly. OnLoad simply runs OnResize, which stretches
 * the label between the two lines, moves the right line to the right edge and makes both lines as
 * tall as the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    internal class EndpointNodeText : UserControl
    {
        public EndpointNodeText()
        {
            LabelEndpointNodeName = new Label();
            GroupBoxSeparatorLeft = new GroupBox();
            GroupBoxSeparatorRight = new GroupBox();
            SuspendLayout();

            LabelEndpointNodeName.AutoEllipsis = true;
            LabelEndpointNodeName.Location = new Point(2, 0);
            LabelEndpointNodeName.Name = "LabelEndpointNodeName";
            LabelEndpointNodeName.Size = new Size(174, 18);
            LabelEndpointNodeName.TabIndex = 0;
            LabelEndpointNodeName.Text = "";
            LabelEndpointNodeName.TextAlign = ContentAlignment.BottomCenter;
            // With mnemonics off, an ampersand in a node name is shown literally instead of
            // marking an access key.
            LabelEndpointNodeName.UseMnemonic = false;

            // The two 2-pixel group boxes serve as vertical lines. Their 22-pixel height is
            // replaced by the full control height on the first resize or load.
            GroupBoxSeparatorLeft.Location = new Point(0, 0);
            GroupBoxSeparatorLeft.Margin = new Padding(0);
            GroupBoxSeparatorLeft.Name = "GroupBoxSeparatorLeft";
            GroupBoxSeparatorLeft.Size = new Size(2, 22);
            GroupBoxSeparatorLeft.TabIndex = 1;
            GroupBoxSeparatorLeft.TabStop = false;
            GroupBoxSeparatorLeft.Text = "";

            GroupBoxSeparatorRight.Location = new Point(176, 0);
            GroupBoxSeparatorRight.Margin = new Padding(0);
            GroupBoxSeparatorRight.Name = "GroupBoxSeparatorRight";
            GroupBoxSeparatorRight.Size = new Size(2, 22);
            GroupBoxSeparatorRight.TabIndex = 2;
            GroupBoxSeparatorRight.TabStop = false;
            GroupBoxSeparatorRight.Text = "";

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            Controls.Add(GroupBoxSeparatorRight);
            Controls.Add(GroupBoxSeparatorLeft);
            Controls.Add(LabelEndpointNodeName);
            Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            Name = "EndpointInformation";
            Size = new Size(178, 56);
            Load += OnLoad;
            Resize += OnResize;
            ResumeLayout(false);
        }

        // Public interface

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string NodeName { get { return LabelEndpointNodeName.Text; } set { LabelEndpointNodeName.Text = value; } }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;

        private Label LabelEndpointNodeName;
        private GroupBox GroupBoxSeparatorLeft;
        private GroupBox GroupBoxSeparatorRight;

        private void OnLoad(object sender, EventArgs e)
        {
            // Running the resize logic at load applies the layout to the control's final size,
            // even if no Resize event has fired yet.
            OnResize(sender, e);
        }

        private void OnResize(object sender, EventArgs e)
        {
            // At a width of 178 the label becomes 178-2-2=174 wide and the right line moves to x
            // 176, matching the constructor's values. The label's height and its x of 2 stay
            // unchanged.
            LabelEndpointNodeName.Size = new Size(
                Width - GroupBoxSeparatorLeft.Width - GroupBoxSeparatorRight.Width,
                LabelEndpointNodeName.Height);
            GroupBoxSeparatorLeft.Size = new Size(GroupBoxSeparatorLeft.Width, Height);
            GroupBoxSeparatorRight.Location = new Point(Width - GroupBoxSeparatorRight.Width,
                                                        GroupBoxSeparatorRight.Location.Y);
            GroupBoxSeparatorRight.Size = new Size(GroupBoxSeparatorRight.Width, Height);
        }
    }
}
