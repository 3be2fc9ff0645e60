/*
 * Animates a row of gradient-filled circles across a PictureBox as a sequence of frames. A timer
 * invalidates the control at the update interval. Each paint draws the circles of the current
 * frame from a static table of horizontal positions, then moves to the next frame, wrapping back
 * to the first. Run starts or stops the timer and restarts the sequence, and the gradient colors
 * are read at paint time.
 */
namespace XTest
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

	internal class BallsLine : PictureBox
	{
		/// <summary>
		/// Drives the animation. It only invalidates the control; the frame advances in OnPaint.
		/// </summary>
		private Timer m_DisplayTimer = null;
		/// <summary>
		/// Index of the next frame to draw in m_Positions. The wrap in OnPaint keeps it between 0
		/// and the frame count minus 1.
		/// </summary>
		private int m_ActiveTick = 0;
		private int m_TimerInterval = 100; // in ms

		private Color m_GradientColor1 = Color.LightBlue;
		private Color m_GradientColor2 = Color.Blue;

		/// <summary>
		/// Each frame lists the left edges of its circles as a percentage of the control width. An
		/// empty frame draws nothing.
		/// </summary>
		private static float[] m_PositionsTick00 = new float[] {};
		private static float[] m_PositionsTick01 = new float[] {17.272728f};
		private static float[] m_PositionsTick02 = new float[] {35.454544f};
		private static float[] m_PositionsTick03 = new float[] {49.090908f};
		private static float[] m_PositionsTick04 = new float[] {58.18182f};
		private static float[] m_PositionsTick05 = new float[] {62.727272f};
		private static float[] m_PositionsTick06 = new float[] {10.454545f, 63.18182f};
		private static float[] m_PositionsTick07 = new float[] {28.636364f, 63.636364f};
		private static float[] m_PositionsTick08 = new float[] {42.272728f, 64.09091f};
		private static float[] m_PositionsTick09 = new float[] {51.363636f, 64.545456f};
		private static float[] m_PositionsTick10 = new float[] {55.909092f, 65f};
		private static float[] m_PositionsTick11 = new float[] {3.1818182f, 56.363636f, 65.454544f};
		private static float[] m_PositionsTick12 = new float[] {21.363636f, 56.81818f, 65.90909f};
		private static float[] m_PositionsTick13 = new float[] {35.454544f, 57.272728f, 66.36364f};
		private static float[] m_PositionsTick14 = new float[] {44.090908f, 57.727272f, 66.818184f};
		private static float[] m_PositionsTick15 = new float[] {48.636364f, 58.18182f, 67.27273f};
		private static float[] m_PositionsTick16 = new float[] {0f, 49.090908f, 58.636364f, 67.72727f};
		private static float[] m_PositionsTick17 = new float[] {14.090909f, 49.545456f, 59.090908f, 68.181816f};
		private static float[] m_PositionsTick18 = new float[] {27.727272f, 50f, 59.545456f, 68.63636f};
		private static float[] m_PositionsTick19 = new float[] {36.81818f, 50.454544f, 60f, 69.09091f};
		private static float[] m_PositionsTick20 = new float[] {41.363636f, 50.909092f, 60.454544f, 69.545456f};
		private static float[] m_PositionsTick21 = new float[] {41.81818f, 51.363636f, 60.909092f, 74.09091f};
		private static float[] m_PositionsTick22 = new float[] {42.272728f, 51.81818f, 61.363636f, 83.181816f};
		private static float[] m_PositionsTick23 = new float[] {42.727272f, 52.272728f, 61.81818f, 96.818184f};
		private static float[] m_PositionsTick24 = new float[] {43.18182f, 52.727272f, 62.272728f};
		private static float[] m_PositionsTick25 = new float[] {43.636364f, 53.18182f, 66.818184f};
		private static float[] m_PositionsTick26 = new float[] {44.090908f, 53.636364f, 75.90909f};
		private static float[] m_PositionsTick27 = new float[] {44.545456f, 54.090908f, 89.545456f};
		private static float[] m_PositionsTick28 = new float[] {45f, 54.545456f};
		private static float[] m_PositionsTick29 = new float[] {45.454544f, 59.090908f};
		private static float[] m_PositionsTick30 = new float[] {45.909092f, 68.181816f};
		private static float[] m_PositionsTick31 = new float[] {46.363636f, 81.818184f};
		private static float[] m_PositionsTick32 = new float[] {46.81818f};
		private static float[] m_PositionsTick33 = new float[] {51.363636f};
		private static float[] m_PositionsTick34 = new float[] {60.909092f};
		private static float[] m_PositionsTick35 = new float[] {74.09091f};
		private static float[] m_PositionsTick36 = new float[] {92.27273f};

		/// <summary>
		/// Frames play in table order. There are 37 frames, so with one paint per tick at the
		/// default 100 ms, one cycle takes 3.7 seconds.
		/// </summary>
		private static float[][] m_Positions = new float[][]{
				m_PositionsTick00,
				m_PositionsTick01,
				m_PositionsTick02,
				m_PositionsTick03,
				m_PositionsTick04,
				m_PositionsTick05,
				m_PositionsTick06,
				m_PositionsTick07,
				m_PositionsTick08,
				m_PositionsTick09,
				m_PositionsTick10,
				m_PositionsTick11,
				m_PositionsTick12,
				m_PositionsTick13,
				m_PositionsTick14,
				m_PositionsTick15,
				m_PositionsTick16,
				m_PositionsTick17,
				m_PositionsTick18,
				m_PositionsTick19,
				m_PositionsTick20,
				m_PositionsTick21,
				m_PositionsTick22,
				m_PositionsTick23,
				m_PositionsTick24,
				m_PositionsTick25,
				m_PositionsTick26,
				m_PositionsTick27,
				m_PositionsTick28,
				m_PositionsTick29,
				m_PositionsTick30,
				m_PositionsTick31,
				m_PositionsTick32,
				m_PositionsTick33,
				m_PositionsTick34,
				m_PositionsTick35,
				m_PositionsTick36,
			};

		#region Public Members

		public BallsLine()
		{
			// Until Run is set true, only ordinary repaints happen, but each one still draws a
			// frame and advances to the next.
			this.Paint += new PaintEventHandler(OnPaint);

			this.m_DisplayTimer = new Timer();
			this.m_DisplayTimer.Interval = this.m_TimerInterval;
			this.m_DisplayTimer.Tick += new EventHandler(this.OnTimer);
			this.m_DisplayTimer.Enabled = false;
		}

		[System.ComponentModel.Category("Behavior")]
		[System.ComponentModel.Description("Update interval in milliseconds. Range 50 .. 1000")]
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
		public int UpdateInterval
		{
			get
			{
				return m_TimerInterval;
			}
			// The value is clamped to the range 50 to 1000 ms and applied to the timer's
			// Interval.
			set
			{
				// For example, setting 20 stores and applies 50, and setting 5000 applies 1000.
				m_TimerInterval = value;
				if (m_TimerInterval < 50)
					m_TimerInterval = 50;
				if (m_TimerInterval > 1000)
					m_TimerInterval = 1000;
				this.m_DisplayTimer.Interval = m_TimerInterval;
			}
		}

		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("First color of the gradient brush to draw the balls")]
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
		public Color GradientColor1
		{
			get
			{
				return this.m_GradientColor1;
			}
			set
			{
				this.m_GradientColor1 = value;
			}
		}

		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("Second color of the gradient brush to draw the balls")]
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
		public Color GradientColor2
		{
			get
			{
				return this.m_GradientColor2;
			}
			set
			{
				this.m_GradientColor2 = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool Run
		{
			get
			{
				return this.m_DisplayTimer.Enabled;
			}
			set
			{
				// Both starting and stopping rewind to the first frame.
				this.m_ActiveTick = 0;
				this.m_DisplayTimer.Enabled = value;
			}
		}

		#endregion

		#region Private Members

		private void OnPaint(object sender, PaintEventArgs e)
		{
			// The frame is picked by paint count, not by time, so any repaint, such as one caused
			// by resizing, also advances the animation.
			float[] ActiveItem = m_Positions[this.m_ActiveTick];
			int CurrentX;
			int CurrentY = 1;
			// Circles are sized from the height, leaving 1 pixel above and below. For example, a
			// control 20 pixels high draws 18-pixel circles at y 1.
			int CircleSize = this.Height - 2;

			foreach (float Pos in ActiveItem)
			{
				// Converts percent to pixels: a position of 50 in a 200-pixel-wide control puts
				// the circle's left edge at x 100.
				CurrentX = (int) (this.Width * Pos / 100);
				// The gradient runs diagonally across the circle's bounding square, from the first
				// color at its top-left corner to the second at its bottom-right.
				using (LinearGradientBrush BallBrush = new LinearGradientBrush(
										new Point(CurrentX, CurrentY),
										new Point(CurrentX + CircleSize, Height - 2),
										this.m_GradientColor1,
										this.m_GradientColor2))
				{
					e.Graphics.FillEllipse(BallBrush,
								CurrentX,
								CurrentY,
								CircleSize,
								CircleSize);
				}
			}

			// Advances after drawing so the next paint shows the next frame; past the last frame
			// it wraps to 0.
			this.m_ActiveTick++;
			if (this.m_ActiveTick >= m_Positions.Length)
				this.m_ActiveTick = 0;
		}

		private void OnTimer(object sender, EventArgs e)
		{
			// Only requests a repaint; the drawing and the frame advance happen in OnPaint.
			this.Invalidate();
		}

		#endregion
	}
}
