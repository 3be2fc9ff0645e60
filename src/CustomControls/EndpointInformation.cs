/*
 * Shows a set of network endpoints as two centred text lines, with addresses above and
 * port/transport pairs below, and can split them into an incoming half and an outgoing half.
 * Callers fill the private endpoint list through Add, then compare controls or candidate endpoints
 * with the Match overloads, which check Description first and then the per-endpoint fields. Label
 * text is rebuilt only by OnLoad, which runs on the Load event and whenever AutoLayout or
 * DualAddressMode is set. Endpoints added after that stay hidden until one of these fires again.
 * OnResize sizes and places the labels from the current Width and Height on every resize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    public class EndpointInformation : UserControl
    {
        // Constructors

        public EndpointInformation()
        {
            // The four labels and the separator are built and positioned here. SuspendLayout holds
            // back layout passes until ResumeLayout(false) at the end, after all children have
            // been added.
            LabelEndpointIpAddress = new Label();
            LabelEndpointPort = new Label();
            LabelEndpointSecondIpAddress = new Label();
            LabelEndpointSecondPort = new Label();
            GroupBoxEndpointSeparator = new GroupBox();
            SuspendLayout();

            LabelEndpointIpAddress.AutoEllipsis = true;
            LabelEndpointIpAddress.Location = new Point(5, 0);
            LabelEndpointIpAddress.Name = "LabelEndpointIpAddres";
            LabelEndpointIpAddress.Size = new Size(164, 18);
            LabelEndpointIpAddress.TabIndex = 1;
            LabelEndpointIpAddress.Text = "";
            LabelEndpointIpAddress.TextAlign = ContentAlignment.TopCenter;

            LabelEndpointPort.AutoEllipsis = true;
            LabelEndpointPort.Location = new Point(5, 18);
            LabelEndpointPort.Name = "LabelEndpointPort";
            LabelEndpointPort.Size = new Size(164, 18);
            LabelEndpointPort.TabIndex = 2;
            LabelEndpointPort.Text = "";
            LabelEndpointPort.TextAlign = ContentAlignment.TopCenter;

            LabelEndpointSecondIpAddress.AutoEllipsis = true;
            // The second pair starts at the same coordinates as the first pair and stays hidden.
            // OnResize moves it into the right half only while dual mode is on.
            LabelEndpointSecondIpAddress.Location = new Point(5, 0);
            LabelEndpointSecondIpAddress.Name = "LabelEndpointSecondIpAddress";
            LabelEndpointSecondIpAddress.Size = new Size(164, 18);
            LabelEndpointSecondIpAddress.TabIndex = 1;
            LabelEndpointSecondIpAddress.Text = "";
            LabelEndpointSecondIpAddress.TextAlign = ContentAlignment.TopCenter;
            LabelEndpointSecondIpAddress.Visible = false;

            LabelEndpointSecondPort.AutoEllipsis = true;
            LabelEndpointSecondPort.Location = new Point(5, 18);
            LabelEndpointSecondPort.Name = "LabelEndpointSecondPort";
            LabelEndpointSecondPort.Size = new Size(164, 18);
            LabelEndpointSecondPort.TabIndex = 2;
            LabelEndpointSecondPort.Text = "";
            LabelEndpointSecondPort.TextAlign = ContentAlignment.TopCenter;
            LabelEndpointSecondPort.Visible = false;

            // The separator is a 2-pixel-wide group box used as a vertical line. Its starting X of
            // 560 lies outside the 178-pixel control until OnResize in dual mode moves it to half
            // the width.
            GroupBoxEndpointSeparator.Location = new Point(560, 0);
            GroupBoxEndpointSeparator.Margin = new Padding(0);
            GroupBoxEndpointSeparator.Name = "GroupBoxEndpointSeparator";
            GroupBoxEndpointSeparator.Size = new Size(2, 38);
            GroupBoxEndpointSeparator.TabIndex = 4;
            GroupBoxEndpointSeparator.TabStop = false;
            GroupBoxEndpointSeparator.Text = "";
            GroupBoxEndpointSeparator.Visible = false;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.ControlLight;
            Controls.Add(GroupBoxEndpointSeparator);
            Controls.Add(LabelEndpointSecondPort);
            Controls.Add(LabelEndpointSecondIpAddress);
            Controls.Add(LabelEndpointPort);
            Controls.Add(LabelEndpointIpAddress);
            Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            Name = "EndpointInformation";
            Size = new Size(178, 38);
            MinimumSize = new Size(100, 38);
            Load += OnLoad;
            Resize += OnResize;
            ResumeLayout(false);

            // Description is the node name that both Match overloads compare first. Starting it as
            // an empty string means a fresh control matches only an empty NodeName.
            Description = "";
        }

        // Public interface

        public void Add(string Address, string Port, string Transport, bool bIncoming)
        {
            // Endpoints added without an identifier get -1, which Endpoint.Match treats as
            // matching any Id. Nothing here refreshes the labels.
            Endpoint epThisEndpoint = new Endpoint(Address, Port, Transport, bIncoming);
            m_Endpoints.Add(epThisEndpoint);
        }

        public void Add(string Address, string Port, string Transport, bool bIncoming, int Id)
        {
            // Duplicates are not rejected, so adding the same endpoint twice raises the count that
            // Match(EndpointInformation) compares.
            Endpoint epThisEndpoint = new Endpoint(Address, Port, Transport, bIncoming, Id);
            m_Endpoints.Add(epThisEndpoint);
        }

        /// <summary>
        /// True when Description equals NodeName (case-sensitive culture comparison) and at least
        /// one stored endpoint matches the given fields. With no endpoints the result is false.
        /// </summary>
        public bool Match(string NodeName, string Address, string Port, string Transport, bool bIncoming, int Id)
        {
            if (string.Compare(Description, NodeName) != 0)
            {
                return false;
            }
            foreach (Endpoint epEndPoint in m_Endpoints)
            {
                if (epEndPoint.Match(Address, Port, Transport, bIncoming, Id))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Two controls match when their descriptions are equal, their endpoint counts are equal
        /// and every endpoint here finds some match in Other. The search is not one-to-one: with
        /// A,A here and A,B in Other the result is true. An identifier of -1 on this side matches
        /// any identifier in Other, but not the reverse, so a.Match(b) and b.Match(a) can differ.
        /// </summary>
        public bool Match(EndpointInformation Other)
        {
            if (string.Compare(Description, Other.Description) != 0)
            {
                return false;
            }
            if (m_Endpoints.Count != Other.m_Endpoints.Count)
            {
                return false;
            }
            foreach (Endpoint epEndPoint in m_Endpoints)
            {
                bool bMatch = false;
                foreach (Endpoint epEndPointOther in Other.m_Endpoints)
                {
                    if (epEndPoint.Match(epEndPointOther.Address, epEndPointOther.Port, epEndPointOther.Transport, epEndPointOther.Incoming, epEndPointOther.Identifier))
                    {
                        bMatch = true;
                        break;
                    }
                }
                if (!bMatch)
                {
                    return false;
                }
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;

        private Label LabelEndpointIpAddress;
        private Label LabelEndpointPort;
        private Label LabelEndpointSecondIpAddress;
        private Label LabelEndpointSecondPort;
        private GroupBox GroupBoxEndpointSeparator;

        /// <summary>
        /// AutoLayoutLabels decides whether OnResize also stretches label heights to half the
        /// control height. DualMode selects the split incoming/outgoing view. OnLoad and OnResize
        /// both read these fields.
        /// </summary>
        private bool AutoLayoutLabels = true;
        private bool DualMode;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Address
        {
            get
            {
                // With zero or several endpoints there is no single address to report, so an empty
                // string is returned. Port, Transport and Incoming follow the same rule, with
                // Incoming falling back to false.
                if (m_Endpoints.Count != 1)
                {
                    return "";
                }
                return m_Endpoints[0].Address;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
           ]public string Port { get
        {
            if (m_Endpoints.Count != 1)
            {
                return "";
            }
            return m_Endpoints[0].Port;
        }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]public string Transport { get
        {
            if (m_Endpoints.Count != 1)
            {
                return "";
            }
            return m_Endpoints[0].Transport;
        }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]public bool Incoming { get
        {
            if (m_Endpoints.Count != 1)
            {
                return false;
            }
            return m_Endpoints[0].Incoming;
        }
        }

        [Category("Appearance"), Description("Descriptive text of the endpoint"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
        ]public string Description { get; set; }

        [Category("Appearance"), Description("If true layout the controls according to the window heigth"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
        ]public bool AutoLayout { get { return AutoLayoutLabels; }
            // Setting rebuilds the label text through OnLoad but does not call OnResize, so label
            // sizes change only at the next resize.
            set
            {
                AutoLayoutLabels = value;
                OnLoad(this, EventArgs.Empty);
            }
        }

        [Category("Appearance"), Description("If true layout the controls according to the window heigth"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
        ]public bool DualAddressMode { get { return DualMode; }
            set
            {
                // Switching mode shows or hides the second pair and the separator and rebuilds the
                // text at once. Their positions come only from the next Resize event.
                DualMode = value;
                OnLoad(this, EventArgs.Empty);
            }
        }

        // The set of endpoints, if we only have one information is available via pair of properties, with multiple ones the public properties are invalid
        private List<Endpoint> m_Endpoints = new List<Endpoint>();

        /// <summary>
        /// Holds one endpoint, with every property set only in a constructor. The display string is
        /// computed once, when the endpoint is created.
        /// </summary>
        private class Endpoint
        {
            /// <summary>
            /// PortTransportDisplayText becomes Port(Transport) when both are non-empty, so 443 and
            /// tcp give 443(tcp). Otherwise it is just Port: a missing transport shows 443 alone,
            /// and a missing port shows no transport either.
            /// </summary>
            public Endpoint(string Address, string Port, string Transport, bool bIncoming, int Id)
            {
                // Copy information
                this.Address = Address;
                this.Port = Port;
                this.Transport = Transport;
                Incoming = bIncoming;
                Identifier = Id;
                // Generate the displayed part
                if (!string.IsNullOrEmpty(this.Transport) && !string.IsNullOrEmpty(this.Port))
                {
                    PortTransportDisplayText = this.Port + "(" + this.Transport + ")";
                }
                else
                {
                    PortTransportDisplayText = this.Port;
                }
            }

            /// <summary>
            /// Same as the other constructor but stores -1, which Match reads as having no
            /// identifier to check.
            /// </summary>
            public Endpoint(string Address, string Port, string Transport, bool bIncoming)
            {
                // Copy information
                this.Address = Address;
                this.Port = Port;
                this.Transport = Transport;
                Incoming = bIncoming;
                Identifier = -1;
                // Generate the displayed part
                if (!string.IsNullOrEmpty(this.Transport) && !string.IsNullOrEmpty(this.Port))
                {
                    PortTransportDisplayText = this.Port + "(" + this.Transport + ")";
                }
                else
                {
                    PortTransportDisplayText = this.Port;
                }
            }

            /// <summary>
            /// Compares address, port and transport with a case-sensitive culture comparison, where
            /// two nulls count as equal, and then compares the direction flag. The Id is checked
            /// only when this endpoint holds an identifier other than -1, so a stored -1 accepts
            /// any Id.
            /// </summary>
            public bool Match(string Address, string Port, string Transport, bool bIncoming, int Id)
            {
                if (string.Compare(this.Address, Address) != 0)
                {
                    return false;
                }
                if (string.Compare(this.Port, Port) != 0)
                {
                    return false;
                }
                if (string.Compare(this.Transport, Transport) != 0)
                {
                    return false;
                }
                if (Incoming != bIncoming)
                {
                    return false;
                }
                if (Identifier != -1)
                {
                    if (Identifier != Id)
                    {
                        return false;
                    }
                }
                return true;
            }

            public string Address { get; private set; }

            public string Port { get; private set; }

            public string Transport { get; private set; }

            public string PortTransportDisplayText { get; private set; }

            public bool Incoming { get; private set; }

            public int Identifier { get; private set; }
        }

        /// <summary>
        /// Clears the labels and rebuilds them from m_Endpoints. Single mode puts every endpoint,
        /// incoming and outgoing, on the first pair. Dual mode puts incoming endpoints on the left
        /// pair and outgoing ones on the right pair, and makes the separator and the second pair
        /// visible.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            if (!DualMode)
            {
                LabelEndpointSecondIpAddress.Visible = false;
                LabelEndpointSecondPort.Visible = false;
                GroupBoxEndpointSeparator.Visible = false;
                LabelEndpointIpAddress.Text = "";
                LabelEndpointIpAddress.TextAlign = ContentAlignment.TopCenter;
                LabelEndpointPort.Text = "";
                LabelEndpointPort.TextAlign = ContentAlignment.TopCenter;
                CreateDisplayText(LabelEndpointIpAddress, LabelEndpointPort, true, true);
            }
            else
            {
                LabelEndpointSecondIpAddress.Visible = true;
                LabelEndpointSecondPort.Visible = true;
                GroupBoxEndpointSeparator.Visible = true;
                LabelEndpointIpAddress.Text = "";
                LabelEndpointIpAddress.TextAlign = ContentAlignment.TopCenter;
                LabelEndpointPort.Text = "";
                LabelEndpointPort.TextAlign = ContentAlignment.TopCenter;
                LabelEndpointSecondIpAddress.Text = "";
                LabelEndpointSecondPort.Text = "";
                CreateDisplayText(LabelEndpointIpAddress, LabelEndpointPort, true, false);
                CreateDisplayText(LabelEndpointSecondIpAddress, LabelEndpointSecondPort, false, true);
            }
        }

        /// <summary>
        /// Each label keeps its Location.X as an inset on both sides, which is why that value is
        /// counted twice. For example, with single auto layout at 178x38 the labels become 168 wide
        /// and 19 high, and the port label moves to y 19.
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            if (!DualMode)
            {
                // Change the layout to fully utilize the vertical space
                if (AutoLayoutLabels)
                {
                    LabelEndpointIpAddress.Size = new Size(Width - (LabelEndpointIpAddress.Location.X*2), Height/2);
                    LabelEndpointPort.Size = new Size(Width - (LabelEndpointPort.Location.X*2), Height/2);
                    LabelEndpointPort.Location = new Point(
                        LabelEndpointPort.Location.X,
                        LabelEndpointIpAddress.Location.Y + LabelEndpointIpAddress.Height);
                }
                else
                {
                    LabelEndpointIpAddress.Size = new Size(
                        Width - (LabelEndpointIpAddress.Location.X*2),
                        LabelEndpointIpAddress.Height);
                    LabelEndpointPort.Size = new Size(Width - (LabelEndpointPort.Location.X*2), LabelEndpointPort.Height);
                }
            }
            else
            {
                // Layout the controls depending on auto-layout on or off
                if (AutoLayoutLabels)
                {
                    // The separator sits at half the width and spans the full height. At 178x38 it
                    // goes to x 89, and the left labels become 89-10=79 wide and 19 high. The
                    // right labels start at 5*3+79+2=96: the left inset, the label, its right
                    // inset, the separator width and one more inset.
                    GroupBoxEndpointSeparator.Location = new Point(Width/2, GroupBoxEndpointSeparator.Location.Y);
                    GroupBoxEndpointSeparator.Size = new Size(GroupBoxEndpointSeparator.Width, Height);

                    LabelEndpointIpAddress.Size = new Size(Width/2 - (LabelEndpointIpAddress.Location.X*2), Height/2);
                    LabelEndpointPort.Location = new Point(
                        LabelEndpointPort.Location.X,
                        LabelEndpointIpAddress.Location.Y + LabelEndpointIpAddress.Height);
                    LabelEndpointPort.Size = new Size(Width/2 - (LabelEndpointPort.Location.X*2), Height/2);

                    LabelEndpointSecondIpAddress.Location = new Point(
                        LabelEndpointIpAddress.Location.X*3 + LabelEndpointIpAddress.Width + GroupBoxEndpointSeparator.Width,
                        LabelEndpointSecondIpAddress.Location.Y);
                    LabelEndpointSecondIpAddress.Size = new Size(LabelEndpointIpAddress.Width, Height/2);
                    LabelEndpointSecondPort.Location = new Point(
                        LabelEndpointPort.Location.X*3 + LabelEndpointPort.Width + GroupBoxEndpointSeparator.Width,
                        LabelEndpointIpAddress.Location.Y + LabelEndpointIpAddress.Height);
                    LabelEndpointSecondPort.Size = new Size(LabelEndpointPort.Width, Height/2);
                }
                else
                {
                    // Widths follow the same half-width split as in auto layout, but the first
                    // pair keeps its current heights. The right pair is placed with the same x
                    // formula as above.
                    GroupBoxEndpointSeparator.Location = new Point(Width/2, GroupBoxEndpointSeparator.Location.Y);
                    GroupBoxEndpointSeparator.Size = new Size(GroupBoxEndpointSeparator.Width, Height);
                    LabelEndpointIpAddress.Size = new Size(
                        Width/2 - (LabelEndpointIpAddress.Location.X*2),
                        LabelEndpointIpAddress.Height);
                    LabelEndpointPort.Size = new Size(Width/2 - (LabelEndpointPort.Location.X*2), LabelEndpointPort.Height);

                    LabelEndpointSecondIpAddress.Location = new Point(
                        LabelEndpointIpAddress.Location.X*3 + LabelEndpointIpAddress.Width + GroupBoxEndpointSeparator.Width,
                        LabelEndpointSecondIpAddress.Location.Y);
                    LabelEndpointSecondIpAddress.Size = new Size(LabelEndpointIpAddress.Width, Height/3);
                    LabelEndpointSecondPort.Location = new Point(
                        LabelEndpointPort.Location.X*3 + LabelEndpointPort.Width + GroupBoxEndpointSeparator.Width,
                        LabelEndpointIpAddress.Location.Y + LabelEndpointIpAddress.Height);
                    LabelEndpointSecondPort.Size = new Size(LabelEndpointPort.Width, LabelEndpointPort.Height);
                }
            }
        }

        // Helper to build address information for a specific direction, one or all of the addresses might be added
        // which is selected by the IncludeIncoming and IncludeOutgoing parameters
        private void CreateDisplayText(Label AddressLabel, Label PortLabel, bool IncludeIncoming, bool IncludeOutgoing)
        {
            List<string> lstAddresses = new List<string>();
            List<string> lstPorts = new List<string>();
            foreach (Endpoint epCurrent in m_Endpoints)
            {
                if ((epCurrent.Incoming && IncludeIncoming) || (!epCurrent.Incoming && IncludeOutgoing))
                {
                    // Add IP addresses (unique)
                    if (!lstAddresses.Contains(epCurrent.Address))
                    {
                        lstAddresses.Add(epCurrent.Address);
                    }
                    // Add ports (usually unique)
                    if (!lstPorts.Contains(epCurrent.PortTransportDisplayText))
                    {
                        lstPorts.Add(epCurrent.PortTransportDisplayText);
                    }
                }
            }

            // Build display line for addresses
            AddressLabel.Text = "";
            // Entries are joined with a comma and a space. The separator goes in only when the
            // label already has text, so an empty list leaves the label empty, and an empty string
            // as the first entry adds nothing.
            foreach (string strAddress in lstAddresses)
            {
                if (AddressLabel.Text.Length != 0)
                {
                    AddressLabel.Text = AddressLabel.Text + ", ";
                }
                AddressLabel.Text = AddressLabel.Text + strAddress;
            }

            // Build display line for ports and protocols
            PortLabel.Text = "";
            // Joins the port texts the same way, using the PortTransportDisplayText values
            // collected above.
            foreach (string strPort in lstPorts)
            {
                if (PortLabel.Text.Length != 0)
                {
                    PortLabel.Text = PortLabel.Text + ", ";
                }
                PortLabel.Text = PortLabel.Text + strPort;
            }
        }
    }
}
