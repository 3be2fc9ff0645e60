namespace ralroRel
{
    partial class StreamsGraph
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StreamsGraph));
            this.TreeViewStreamsGraph = new CustomControls.TreeViewVirtual();
            this.ImageListStreamsState = new System.Windows.Forms.ImageList(this.components);
            this.LabelStreamsCountText = new System.Windows.Forms.Label();
            this.LabelStreamsCountValue = new System.Windows.Forms.Label();
            this.LabelOptionsText = new System.Windows.Forms.Label();
            this.ButtonOptionsShowHide = new CustomControls.FlatButton();
            this.CheckBoxSpecialStreamHandling = new System.Windows.Forms.CheckBox();
            this.CheckBoxSeparateSessionStack = new System.Windows.Forms.CheckBox();
            this.CheckBoxNoRedundantStreams = new System.Windows.Forms.CheckBox();
            this.NumericUpDownMaxStreams = new System.Windows.Forms.NumericUpDown();
            this.LabelMaximumStreams = new System.Windows.Forms.Label();
            this.LabelMaximumDepth = new System.Windows.Forms.Label();
            this.NumericUpDownMaxDepth = new System.Windows.Forms.NumericUpDown();
            this.LabelLoadingData = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownMaxStreams)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownMaxDepth)).BeginInit();
            this.SuspendLayout();
            // 
            // TreeViewStreamsGraph
            // 
            this.TreeViewStreamsGraph.CollapsedImage = global::ralroRel.Properties.Resources.TreeCollapsed;
            this.TreeViewStreamsGraph.ExpandedImage = global::ralroRel.Properties.Resources.TreeExpanded;
            this.TreeViewStreamsGraph.SmallImageList = this.ImageListStreamsState;
            this.TreeViewStreamsGraph.Location = new System.Drawing.Point(0, 30);
            this.TreeViewStreamsGraph.Name = "TreeViewStreamsGraph";
            this.TreeViewStreamsGraph.Size = new System.Drawing.Size(616, 527);
            this.TreeViewStreamsGraph.TabIndex = 0;
            this.TreeViewStreamsGraph.AfterSelect += new System.EventHandler<CustomControls.TreeViewVirtualEventArgs>(this.AfterSelect);
            // 
            // ImageListStreamsState
            // 
            this.ImageListStreamsState.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageListStreamsState.ImageStream")));
            this.ImageListStreamsState.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageListStreamsState.Images.SetKeyName(0, "ImageEmpty.ico");
            this.ImageListStreamsState.Images.SetKeyName(1, "SourceLink.ico");
            this.ImageListStreamsState.Images.SetKeyName(2, "SourceLinkNotable.ico");
            this.ImageListStreamsState.Images.SetKeyName(3, "SourceLinkNotableGray.ico");
            this.ImageListStreamsState.Images.SetKeyName(4, "SinkLink.ico");
            this.ImageListStreamsState.Images.SetKeyName(5, "SinkLinkNotable.ico");
            this.ImageListStreamsState.Images.SetKeyName(6, "SinkLinkNotableGray.ico");
            // 
            // LabelStreamsCountText
            // 
            this.LabelStreamsCountText.AutoSize = true;
            this.LabelStreamsCountText.Location = new System.Drawing.Point(10, 8);
            this.LabelStreamsCountText.Name = "LabelStreamsCountText";
            this.LabelStreamsCountText.Size = new System.Drawing.Size(55, 19);
            this.LabelStreamsCountText.TabIndex = 2;
            this.LabelStreamsCountText.Text = "Results:";
            // 
            // LabelStreamsCountValue
            // 
            this.LabelStreamsCountValue.Location = new System.Drawing.Point(77, 8);
            this.LabelStreamsCountValue.Name = "LabelStreamsCountValue";
            this.LabelStreamsCountValue.Size = new System.Drawing.Size(200, 17);
            this.LabelStreamsCountValue.TabIndex = 3;
            // 
            // LabelOptionsText
            // 
            this.LabelOptionsText.AutoSize = true;
            this.LabelOptionsText.Location = new System.Drawing.Point(521, 6);
            this.LabelOptionsText.Name = "LabelOptionsText";
            this.LabelOptionsText.Size = new System.Drawing.Size(58, 19);
            this.LabelOptionsText.TabIndex = 4;
            this.LabelOptionsText.Text = "Options";
            // 
            // ButtonOptionsShowHide
            // 
            this.ButtonOptionsShowHide.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ButtonOptionsShowHide.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.ButtonOptionsShowHide.FlatAppearance.BorderSize = 0;
            this.ButtonOptionsShowHide.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonOptionsShowHide.Image = global::ralroRel.Properties.Resources.OptionsShow;
            this.ButtonOptionsShowHide.Location = new System.Drawing.Point(584, 4);
            this.ButtonOptionsShowHide.Name = "ButtonOptionsShowHide";
            this.ButtonOptionsShowHide.Size = new System.Drawing.Size(16, 16);
            this.ButtonOptionsShowHide.TabIndex = 5;
            this.ButtonOptionsShowHide.UseVisualStyleBackColor = true;
            this.ButtonOptionsShowHide.Click += new System.EventHandler(this.OnButtonShowHideClicked);
            // 
            // CheckBoxSpecialStreamHandling
            // 
            this.CheckBoxSpecialStreamHandling.AutoSize = true;
            this.CheckBoxSpecialStreamHandling.Location = new System.Drawing.Point(14, 35);
            this.CheckBoxSpecialStreamHandling.Name = "CheckBoxSpecialStreamHandling";
            this.CheckBoxSpecialStreamHandling.Size = new System.Drawing.Size(331, 23);
            this.CheckBoxSpecialStreamHandling.TabIndex = 6;
            this.CheckBoxSpecialStreamHandling.Text = "Show hierarchy for call control streams optimized";
            this.CheckBoxSpecialStreamHandling.UseVisualStyleBackColor = true;
            this.CheckBoxSpecialStreamHandling.CheckedChanged += new System.EventHandler(this.OnCheckBoxSpecialStreamHandling);
            // 
            // CheckBoxSeparateSessionStack
            // 
            this.CheckBoxSeparateSessionStack.AutoSize = true;
            this.CheckBoxSeparateSessionStack.Location = new System.Drawing.Point(14, 60);
            this.CheckBoxSeparateSessionStack.Name = "CheckBoxSeparateSessionStack";
            this.CheckBoxSeparateSessionStack.Size = new System.Drawing.Size(349, 23);
            this.CheckBoxSeparateSessionStack.TabIndex = 7;
            this.CheckBoxSeparateSessionStack.Text = "Separate call control streams from common streams";
            this.CheckBoxSeparateSessionStack.UseVisualStyleBackColor = true;
            this.CheckBoxSeparateSessionStack.CheckedChanged += new System.EventHandler(this.OnCheckBoxSeparateSessionStack);
            // 
            // CheckBoxNoRedundantStreams
            // 
            this.CheckBoxNoRedundantStreams.AutoSize = true;
            this.CheckBoxNoRedundantStreams.Location = new System.Drawing.Point(14, 85);
            this.CheckBoxNoRedundantStreams.Name = "CheckBoxNoRedundantStreams";
            this.CheckBoxNoRedundantStreams.Size = new System.Drawing.Size(434, 23);
            this.CheckBoxNoRedundantStreams.TabIndex = 8;
            this.CheckBoxNoRedundantStreams.Text = "Show streams that occur multiple times only at the first occurance";
            this.CheckBoxNoRedundantStreams.UseVisualStyleBackColor = true;
            this.CheckBoxNoRedundantStreams.CheckedChanged += new System.EventHandler(this.OnCheckBoxNoRedundantStreams);
            // 
            // NumericUpDownMaxStreams
            // 
            this.NumericUpDownMaxStreams.Increment = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.NumericUpDownMaxStreams.Location = new System.Drawing.Point(115, 110);
            this.NumericUpDownMaxStreams.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.NumericUpDownMaxStreams.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.NumericUpDownMaxStreams.Name = "NumericUpDownMaxStreams";
            this.NumericUpDownMaxStreams.Size = new System.Drawing.Size(88, 22);
            this.NumericUpDownMaxStreams.TabIndex = 9;
            this.NumericUpDownMaxStreams.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.NumericUpDownMaxStreams.ValueChanged += new System.EventHandler(this.OnNumeriUpDownMaxSessionChanged);
            // 
            // LabelMaximumStreams
            // 
            this.LabelMaximumStreams.AutoSize = false;
            this.LabelMaximumStreams.Location = new System.Drawing.Point(12, 112);
            this.LabelMaximumStreams.Name = "LabelMaximumStreams";
            this.LabelMaximumStreams.Size = new System.Drawing.Size(100, 19);
            this.LabelMaximumStreams.TabIndex = 10;
            this.LabelMaximumStreams.Text = "Maximum Results";
            // 
            // LabelMaximumDepth
            // 
            this.LabelMaximumDepth.AutoSize = false;
            this.LabelMaximumDepth.Location = new System.Drawing.Point(215, 112);
            this.LabelMaximumDepth.Name = "LabelMaximumDepth";
            this.LabelMaximumDepth.Size = new System.Drawing.Size(100, 19);
            this.LabelMaximumDepth.TabIndex = 11;
            this.LabelMaximumDepth.Text = "Maximum Depth";
            // 
            // NumericUpDownMaxDepth
            // 
            this.NumericUpDownMaxDepth.Location = new System.Drawing.Point(315, 110);
            this.NumericUpDownMaxDepth.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.NumericUpDownMaxDepth.Name = "NumericUpDownMaxDepth";
            this.NumericUpDownMaxDepth.Size = new System.Drawing.Size(57, 22);
            this.NumericUpDownMaxDepth.TabIndex = 12;
            this.NumericUpDownMaxDepth.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.NumericUpDownMaxDepth.ValueChanged += new System.EventHandler(this.OnNumericUpDownMaxDepthChanged);
            // 
            // LabelLoadingData
            // 
            this.LabelLoadingData.AutoSize = false;
            this.LabelLoadingData.Location = new System.Drawing.Point(208, 254);
            this.LabelLoadingData.Name = "LabelLoadingData";
            this.LabelLoadingData.Size = new System.Drawing.Size(200, 19);
            this.LabelLoadingData.TabIndex = 13;
            this.LabelLoadingData.Text = "Loading data please wait...";
            this.LabelLoadingData.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LabelLoadingData.Visible = false;
            // 
            // StreamsGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(616, 527);
            this.Controls.Add(this.LabelLoadingData);
            this.Controls.Add(this.NumericUpDownMaxDepth);
            this.Controls.Add(this.LabelMaximumDepth);
            this.Controls.Add(this.LabelMaximumStreams);
            this.Controls.Add(this.NumericUpDownMaxStreams);
            this.Controls.Add(this.CheckBoxNoRedundantStreams);
            this.Controls.Add(this.CheckBoxSeparateSessionStack);
            this.Controls.Add(this.CheckBoxSpecialStreamHandling);
            this.Controls.Add(this.ButtonOptionsShowHide);
            this.Controls.Add(this.LabelOptionsText);
            this.Controls.Add(this.LabelStreamsCountValue);
            this.Controls.Add(this.LabelStreamsCountText);
            this.Controls.Add(this.TreeViewStreamsGraph);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 400);
            this.Name = "StreamsGraph";
            this.Text = "anynode ObraNix - Streams Hierarchy";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnClosed);
            this.Resize += new System.EventHandler(this.OnResize);
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownMaxStreams)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownMaxDepth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private CustomControls.TreeViewVirtual TreeViewStreamsGraph;
        private System.Windows.Forms.ImageList ImageListStreamsState;
        private System.Windows.Forms.Label LabelStreamsCountText;
        private System.Windows.Forms.Label LabelStreamsCountValue;
        private System.Windows.Forms.Label LabelOptionsText;
        private CustomControls.FlatButton ButtonOptionsShowHide;
        private System.Windows.Forms.CheckBox CheckBoxSpecialStreamHandling;
        private System.Windows.Forms.CheckBox CheckBoxSeparateSessionStack;
        private System.Windows.Forms.CheckBox CheckBoxNoRedundantStreams;
        private System.Windows.Forms.NumericUpDown NumericUpDownMaxStreams;
        private System.Windows.Forms.Label LabelMaximumStreams;
        private System.Windows.Forms.Label LabelMaximumDepth;
        private System.Windows.Forms.NumericUpDown NumericUpDownMaxDepth;
        private System.Windows.Forms.Label LabelLoadingData;
    }
}
