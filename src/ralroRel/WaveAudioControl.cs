/*
 * Shows one audio stream from a WAV file as a zoomable waveform. It overlays selection, play
 * position, event markers and DTMF digits, and maps mouse positions to sample indexes for
 * listeners. The nested WaveFile parses RIFF chunks into 16-bit samples, a marker list, a start
 * timestamp and codec text, and can write any sample range back out as a new in-memory WAV stream.
 * WaveMarker wraps one 16-byte marker record. The view is defined by three shared fields:
 * m_StartSample, m_SamplesPerPixel and m_VisibleBounds. A SamplesPerPixel of 0 means "fit the
 * whole file" and is resolved on the next paint. Filename must be set before LoadAudio, and
 * LoadAudio must succeed before the waveform is drawn.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;

using System.Windows.Forms;
using System.Drawing;

using ralroRel.Properties;

namespace ralroRel
{
    public partial class WaveAudioControl : UserControl
    {
        /// <summary>
        /// Backing delegate for ChildMouseEvent; the mouse handlers invoke it with the sample index
        /// under the cursor.
        /// </summary>
        private event ChildMouseEventHandler m_ChildMouseEventHandler;
        /// <summary>
        /// Backing delegate for ShowRtpHandler; it is invoked only from the context menu's Show RTP
        /// items.
        /// </summary>
        private event ShowRtpEventHandler m_ShowRtpEventHandler;

		/// <summary>
		/// The loaded file. LoadAudio replaces it with an empty WaveFile when the format is not
		/// 16-bit linear, so sample counts then read as zero.
		/// </summary>
		private WaveFile m_Audio;
		/// <summary>
		/// Gates the waveform drawing in OnPaint; it is set true only at the end of a successful
		/// LoadAudio.
		/// </summary>
		private bool m_bDrawSignal;
        /// <summary>
        /// How many samples are collapsed into one pixel column. 0 means fit to width on the next
        /// paint; zoom and paint code keep it at 1.0 or more. Mouse and paint code truncate it to
        /// int when mapping pixels to samples.
        /// </summary>
        private double m_SamplesPerPixel;
        /// <summary>
        /// ZoomIn multiplies by this and ZoomOut divides by it, so 400 samples per pixel becomes
        /// 300 and then 400 again.
        /// </summary>
        private double m_ZoomFactor = 0.75;
		/// <summary>
		/// Index of the sample drawn at x = 0; Position and the zoom methods move it.
		/// </summary>
		private int m_StartSample;
        /// <summary>
        /// Width in pixels that m_SamplesPerPixel was last computed for. It stays 0 until the first
        /// paint, and OnPaint rescales the zoom when the client width differs from it.
        /// </summary>
        private float m_VisibleBounds;

        /// <summary>
        /// All three positions are sample indexes, with -1 meaning unset; a selection is active
        /// only when both of its ends are set.
        /// </summary>
        private int m_CurrentPlayPosition = -1;
        private int m_SelectionStart = -1;
        private int m_SelectionEnd = -1;
        /// <summary>
        /// Used to ignore mouse moves that do not change the horizontal position.
        /// </summary>
        private Point m_LastMouseMoveLocation = new Point(0, 0);

        /// <summary>
        /// Text centred at the top of the control; the constructor picks it and LoadAudio appends
        /// the codec text in brackets.
        /// </summary>
        private string m_Description = "";
        private string m_Filename;
        private bool m_Selected;

        /// <summary>
        /// Size of the marker triangle drawn at the bottom edge. It is also the pixel radius around
        /// the cursor used to find markers for tooltips and for the Show RTP action.
        /// </summary>
        private const int m_TriangleLineLength = 5;

        private ToolTip m_ToolTip;
        /// <summary>
        /// Tracks whether a non-empty tooltip is set, so that leaving a marker clears the text once
        /// rather than on every move.
        /// </summary>
        private bool m_ToolTipActive;

        /// <summary>
        /// Identity of the stream, compared by Match, and passed on with Show RTP requests.
        /// </summary>
        private int m_MediaSessionId;
        private bool m_bSendDirection;
        private bool m_bIncoming;

        private ContextMenuStrip m_ContextMenu;
        /// <summary>
        /// Pixel position of the right click that opened the menu; the menu handler later maps it
        /// to a sample.
        /// </summary>
        private Point m_ContextMenuLocation;

        /// <summary>
        /// Picks one of four resource descriptions from the send and incoming flags. No audio is
        /// loaded here; set Filename and call LoadAudio afterwards.
        /// </summary>
        public WaveAudioControl(int MediaSessionId, bool bIncoming, bool bSend)
        {
            InitializeComponent();

            m_MediaSessionId = MediaSessionId;
            m_bSendDirection = bSend;
            m_bIncoming = bIncoming;

            if (m_bSendDirection)
            {
                m_Description = bIncoming ? Resources.AudioControlIncomingSend : Resources.AudioControlOutgoingSend;
            }
            else
            {
                m_Description = bIncoming ? Resources.AudioControlIncomingReceive : Resources.AudioControlOutgoingReceive;
            }

            // With user painting, all painting in WM_PAINT and double buffering, the whole control
            // is drawn by OnPaint into an off-screen buffer, so frequent Refresh calls during
            // playback do not flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            // Marker tooltips appear after a one-second hover.
            m_ToolTip = new ToolTip();
            m_ToolTip.InitialDelay = 1000;
        }

        /// <summary>
        /// Reads m_Filename into a fresh WaveFile and returns false if parsing fails or the data is
        /// not 16-bit linear. On a read failure the partly read WaveFile stays in m_Audio, and
        /// m_bDrawSignal stays false either way.
        /// </summary>
        public bool LoadAudio()
        {
            m_bDrawSignal = false;
			m_Audio = new WaveFile();

			if (m_Audio == null)
			{
				return false;
			}

			if (!m_Audio.Read(m_Filename))
			{
				return false;
			}

            // Only format 1 with 16 bits per sample passes; anything else is swapped for an empty
            // WaveFile whose SampleCount is 0, which the mouse handlers check.
            if (!m_Audio.IsLinear || !m_Audio.IsLinear16Bit)
            {
                m_Audio = new WaveFile();
                return false;
            }

            // Adds the codec list gathered from the marker chunk, such as " (G.722 16000 Hz)";
            // each successful call appends again.
            m_Description += " (" + m_Audio.CodecFrameRateText + ")";

            m_bDrawSignal = true;

            Refresh();

            return true;
        }

        /// <summary>
        /// True when both the session id and the send direction equal the stored ones; the incoming
        /// flag is not compared.
        /// </summary>
        public bool Match(int MediaSessionId, bool bSend)
        {
            if (m_MediaSessionId == MediaSessionId
                && m_bSendDirection == bSend)
            {
                return true;
            }

            return false;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Filename
        {
        	get
        	{
        		return m_Filename;
        	}
        	set
        	{
        		m_Filename = value;
        	}
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean Selected
        {
            get
            {
                return m_Selected;
            }
            // Any assignment clears the range selection, even when the value is unchanged; only a
            // real change of the selected state triggers a repaint.
            set
            {
                m_SelectionStart = -1;
                m_SelectionEnd = -1;

                if (m_Selected != value)
                {
                    m_Selected = value;
                    Refresh();
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double SamplesPerPixel
        {
           	get
        	{
        		return m_SamplesPerPixel;
        	}
        	set
        	{
        		m_SamplesPerPixel = value;
        	}
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public short[] Samples
        {
            get
            {
                if (m_Audio == null)
                {
                    return new short[0];
                }

                return m_Audio.Samples;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal AudioLength
        {
            get
            {
                if (m_Audio == null || m_Audio.SamplesPerSecond == 0)
                {
                    return 0;
                }

                return ((decimal)m_Audio.Samples.Length / (decimal)m_Audio.SamplesPerSecond);
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PlayPosition
        {
        	get
        	{
        		return m_CurrentPlayPosition;
        	}
        	// Repaints only when the position moves to another pixel column. At 100 samples per
        	// pixel, 250 and 299 both fall in column 2 and do not redraw, while 300 is column 3
        	// and does. Before the zoom is fitted (value 0) every assignment repaints.
        	set
        	{
                if (m_SamplesPerPixel != 0)
                {
                    int OldPixelPosition = (int)((double)m_CurrentPlayPosition / m_SamplesPerPixel);
                    int NewPixelPosition = (int)((double)value / m_SamplesPerPixel);

                    m_CurrentPlayPosition = value;

                    if (OldPixelPosition != NewPixelPosition)
                    {
                        // Only redraw if the new position is different visually
                        Refresh();
                    }
                }
                else
                {
                    m_CurrentPlayPosition = value;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Adds Milliseconds times the integer quotient of the sample rate over 8000: at 16000 Hz,
        /// 20 ms adds 40 samples, while at 11025 Hz the factor is 1. A zero rate also uses factor
        /// 1.
        /// </summary>
        public void IncrementPlayPosition(int Milliseconds)
        {           
            this.PlayPosition += Milliseconds * (m_Audio.SamplesPerSecond != 0 ? m_Audio.SamplesPerSecond / 8000 : 1);
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal AudioPlayPosition
        {
            get
            {
                if (m_Audio == null || m_Audio.SamplesPerSecond == 0)
                {
                    return 0;
                }

                return ((decimal)m_CurrentPlayPosition / (decimal)m_Audio.SamplesPerSecond);
            }
        }

        public bool SelectionActive
        {
            get
            {
                return (m_SelectionStart != -1 && m_SelectionEnd != -1);
            }
        }

        public int SelectionStart
        {
           	get
        	{
        		return m_SelectionStart;
        	}
        }

        public int SelectionEnd
        {
            get
            {
                return m_SelectionEnd;
            }
        }

        #region Events
        /// <summary>
        /// The accessors only add to and remove from the private delegate that the mouse handlers
        /// raise.
        /// </summary>
        [Category("Mouse"),
        Description("Called when the child receives a mouse event"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event ChildMouseEventHandler ChildMouseEvent
        {
            add
            {
                m_ChildMouseEventHandler += value;
            }
            remove
            {
                m_ChildMouseEventHandler -= value;
            }
        }

        /// <summary>
        /// The accessors only add to and remove from the private delegate raised by
        /// OnWaveAudioMenuItemClicked.
        /// </summary>
        [Category("Action"),
        Description("Called when RTP should be shown for the audio position"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event ShowRtpEventHandler ShowRtpHandler
        {
            add
            {
                m_ShowRtpEventHandler += value;
            }
            remove
            {
                m_ShowRtpEventHandler -= value;
            }
        }
        #endregion Events

        #region Zoom Status
        /// <summary>
        /// ZoomIn clamps at one sample per pixel, so zooming in is possible only while the value is
        /// above 1.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanZoomIn
        {
            get
            {
                return (m_SamplesPerPixel > 1.0);
            }
        }

        /// <summary>
        /// Zooming out is possible while the whole file does not yet fit the visible width, that is
        /// while samples per pixel is below SampleCount divided by width.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanZoomOut
        {
            get
            {
                return (m_SamplesPerPixel < (m_Audio.SampleCount / m_VisibleBounds));
            }
        }

        /// <summary>
        /// The last start that still fills the width is (SampleCount / spp − width) × spp, which
        /// equals SampleCount − width × spp. With 80000 samples, 100 samples per pixel and 500
        /// pixels, that limit is 30000. "Left" matches Position(true), which moves the waveform
        /// left by advancing the start.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanPositionLeft
        {
            get
            {
                if (m_Audio == null)
                {
                    return false;
                }

                return (m_StartSample < (int)((m_Audio.SampleCount/m_SamplesPerPixel - m_VisibleBounds) * m_SamplesPerPixel));
            }
        }

        /// <summary>
        /// True whenever the view does not begin at sample 0.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanPositionRight
        {
            get
            {
                return (m_StartSample != 0);
            }
        }

        /// <summary>
        /// Converts a sample index to seconds; it is used for the time labels painted when the
        /// control is selected.
        /// </summary>
        public decimal SampleIndexToPosition(int SampleIndex)
        {
            if (m_Audio == null || m_Audio.SamplesPerSecond == 0)
            {
                return 0;
            }

            return ((decimal)SampleIndex/(decimal)m_Audio.SamplesPerSecond);
        }

        #endregion Zoom Status

        #region User Commands

        /// <summary>
        /// Stores the range as given, without ordering or bounds checks. A set play position jumps
        /// to the selection start, while an unset one (-1) stays unset.
        /// </summary>
        public void SetSelection(int Start, int End)
        {
            m_SelectionStart = Start;
            m_SelectionEnd = End;

            if (m_CurrentPlayPosition != -1 && m_CurrentPlayPosition != m_SelectionStart)
            {
                m_CurrentPlayPosition = m_SelectionStart;
            }

            Refresh();
        }

        /// <summary>
        /// Each step shrinks samples per pixel by a quarter, not below 1. The start sample is kept,
        /// so the view zooms around the left edge.
        /// </summary>
        public void ZoomIn()
        {
            m_SamplesPerPixel *= m_ZoomFactor;
            if (m_SamplesPerPixel < 1.0)
            {
                m_SamplesPerPixel = 1.0;
            }

            Refresh();
        }

        /// <summary>
        /// Grows samples per pixel by 1/0.75. When that passes the full-file value it is capped
        /// there and the start reset to 0, because the whole file is then visible. Before the first
        /// paint (width 0) no cap applies.
        /// </summary>
        public void ZoomOut()
        {
            m_SamplesPerPixel /= m_ZoomFactor;
            if (m_VisibleBounds != 0 && m_SamplesPerPixel > (m_Audio.SampleCount / m_VisibleBounds))
            {
                m_SamplesPerPixel = (m_Audio.SampleCount / m_VisibleBounds);
                m_StartSample = 0;
            }

            Refresh();
        }

        /// <summary>
        /// Setting 0 makes OnPaint recompute samples per pixel so the whole file fits the current
        /// width.
        /// </summary>
        public void ZoomFull()
        {
            m_StartSample = 0;
            m_SamplesPerPixel = 0;
            Refresh();
        }

        /// <summary>
        /// Shows exactly the given range: samples 8000 to 16000 over 500 pixels give 16 samples per
        /// pixel. It clamps to 1 and clears the selection that was zoomed to.
        /// </summary>
        public void ZoomSelection(int Start, int End)
        {
            m_StartSample = Start;
            m_SamplesPerPixel = (End - Start) / m_VisibleBounds;
            if (m_SamplesPerPixel < 1.0)
            {
                m_SamplesPerPixel = 1.0;
            }

            m_SelectionStart = -1;
            m_SelectionEnd = -1;

            Refresh();
        }

        /// <summary>
        /// Scrolls by 100 pixels' worth of samples, 5000 at 50 samples per pixel. Left advances the
        /// start, clamped to the last start that still fills the width; right moves it back,
        /// clamped at 0.
        /// </summary>
        public void Position(Boolean bLeft)
        {
            if (bLeft)
            {
                m_StartSample += (int)(m_SamplesPerPixel * 100.0);

                if (m_StartSample > ((m_Audio.SampleCount / m_SamplesPerPixel - m_VisibleBounds) * m_SamplesPerPixel))
                {
                    m_StartSample = (int)((m_Audio.SampleCount / m_SamplesPerPixel - m_VisibleBounds) * m_SamplesPerPixel);
                }
            }
            else
            {
                m_StartSample -= (int)(m_SamplesPerPixel * 100.0);

                if (m_StartSample < 0)
                {
                    m_StartSample = 0;
                }
            }

            Refresh();
        }
           
        /// <summary>
        /// True when the play position advanced by SamplesToForward would land right of the visible
        /// width. With start 0, 100 samples per pixel and width 500, position 49000 plus 2000 gives
        /// column 510, so true. It is always false when the view is already at the end.
        /// </summary>
        public bool PlayAutoScrollRequired(int SamplesToForward)
        {
            if (CanPositionLeft == false)
            {
                return false;
            }

            if ((((double)m_CurrentPlayPosition + SamplesToForward) - m_StartSample) / (double)m_SamplesPerPixel > m_VisibleBounds)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A selection wins and also moves the play position to its start; otherwise the stream
        /// runs from the play position, or from 0, to the end. SampleCount is computed here from
        /// the chosen range, and a selection of 1000 to 5000 reports 4000.
        /// </summary>
        public Stream GetWave(out int SampleCount, out int SampleRate)
        {            
            int WaveStart = 0;
            int WaveEnd = -1;

            if (m_SelectionStart != -1 && m_SelectionEnd != -1)
            {
                WaveStart = m_SelectionStart;
                WaveEnd = m_SelectionEnd;
                m_CurrentPlayPosition = m_SelectionStart;
            }
            else if (m_CurrentPlayPosition != -1)
            {
                WaveStart = m_CurrentPlayPosition;
            }

            SampleCount = (WaveEnd != -1 ? WaveEnd - WaveStart : Samples.Length - WaveStart);
            SampleRate = m_Audio.SamplesPerSecond;

            if (m_Audio == null)
            {
                return new MemoryStream();
            }

            return m_Audio.Get(WaveStart, WaveEnd);
        }

        /// <summary>
        /// Unlike the overload above, the play position is preferred over the selection here, and
        /// the play position is never changed. With neither flag matching, the whole file is
        /// returned.
        /// </summary>
        public Stream GetWave(Boolean FromPlayPosition, Boolean bSelection)
        {
            int WaveStart = 0;
            int WaveEnd = -1;

            if (FromPlayPosition && m_CurrentPlayPosition != -1)
            {
                WaveStart = m_CurrentPlayPosition;
            }
            else if (bSelection && m_SelectionStart != -1 && m_SelectionEnd != -1)
            {
                WaveStart = m_SelectionStart;
                WaveEnd = m_SelectionEnd;
            }

            if (m_Audio == null)
            {
                return new MemoryStream();
            }

            return m_Audio.Get(WaveStart, WaveEnd);
        }
        #endregion user Commands

        #region Event Handlers

        /// <summary>
        /// Maps the pixel to a sample as x × (int)spp + start. At x = 10, 100 samples per pixel and
        /// start 5000 this is 6000; a value of 2.7 samples per pixel truncates to 2.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (m_ChildMouseEventHandler != null)
            {
                m_ChildMouseEventHandler(sender, new ChildMouseEventArgs(this, e.Button, (e.X * (int)m_SamplesPerPixel + m_StartSample)));
            }
        }

        /// <summary>
        /// Double clicks on a control without samples raise nothing.
        /// </summary>
        private void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (m_Audio.SampleCount == 0)
            {
                return;
            }

            if (m_ChildMouseEventHandler != null)
            {
                m_ChildMouseEventHandler(sender, new ChildMouseEventArgs(this, e.Button, (e.X * (int)m_SamplesPerPixel + m_StartSample),
                    ChildMouseEventArgs.MouseAction.DoubleClick));
            }
        }

        /// <summary>
        /// Raises a Move event with the sample under the cursor and, near the bottom edge, shows a
        /// tooltip for nearby markers. Moves with an unchanged x return early, so vertical moves
        /// alone do nothing.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (m_LastMouseMoveLocation.X == e.Location.X)
            {
                return;
            }

            // Positions at or left of x = 0 map to the view start, and the result is capped at the
            // sample count.
            int MovePos = (e.X > 0) ? ((e.X * (int)m_SamplesPerPixel) + m_StartSample) : m_StartSample;
            if (MovePos > m_Audio.Samples.Length)
            {
                MovePos = m_Audio.Samples.Length;
            }

            if (m_ChildMouseEventHandler != null)
            {
                m_ChildMouseEventHandler(sender, new ChildMouseEventArgs(this, e.Button, MovePos,
                    ChildMouseEventArgs.MouseAction.Move));
            }

            // Only the bottom strip, as tall as the triangles, triggers the marker lookup.
            if (e.Location.Y > (Height - m_TriangleLineLength))
            {
                // Builds a pixel window of the triangle size on each side of the cursor, kept
                // within 0 and the visible width, then converts both ends to samples the same way
                // as the mouse events.
                int StartX = (e.Location.X > m_TriangleLineLength) ? (e.Location.X - m_TriangleLineLength) : 0;
                int EndX = (e.Location.X + m_TriangleLineLength) < (int)m_VisibleBounds
                                ? (e.Location.X + m_TriangleLineLength) : (int)m_VisibleBounds;

                int StartSampleIndex = StartX * (int)m_SamplesPerPixel + m_StartSample;
                int EndSampleIndex = EndX * (int)m_SamplesPerPixel + m_StartSample;

                string ToolTip = "";
                // FirstMarker resets the shared cursor, so this walk always sees every marker;
                // markers inside the half-open sample window add one line each.
                for (WaveMarker Marker = m_Audio.FirstMarker; Marker != null; Marker = m_Audio.NextMarker)
                {
                    if (Marker.SampleIndex >= StartSampleIndex && (Marker.SampleIndex < EndSampleIndex))
                    {
                        if (!ToolTip.Equals(""))
                        {
                            ToolTip += "\n";
                        }

                        // Marker types are exclusive, so a comfort-noise start adds only its own
                        // text and falls through the else-if chain below without a match.
                        if (Marker.IsComfortNoiseStart)
                        {
                            ToolTip += Resources.AudioToolTipComfortNoiseStart;
                        }

                        if (Marker.IsComfortNoiseEnd)
                        {
                            ToolTip += String.Format(Resources.AudioToolTipComfortNoiseEnd, Marker.Value1);
                        }
                        else if (Marker.IsConnected)
                        {
                            ToolTip += Resources.AudioToolTipCallConnected;
                        }
                        else if (Marker.IsPacketLoss)
                        {
                            ToolTip += String.Format(Resources.AudioToolTipLostPackets, Marker.Value1);
                        }
                        else if (Marker.IsRtpDelay)
                        {
                            ToolTip += String.Format(Resources.AudioToolTipRtpDelay, Marker.Value1);
                        }
                        else if (Marker.IsStreamEnd)
                        {
                            ToolTip += Resources.AudioToolTipStreamEnd;
                        }
                        else if (Marker.IsDtmfEvent)
                        {
                            // Value1 0–9 gives the digit, 10 gives '*', 11 gives '#', and 12–16
                            // give letters from 'A' (15 is 'D', 16 is 'E'). Value2 is passed as
                            // the second format argument. Values 32 and 36 have their own
                            // resources, and any other value uses the generic tone text with both
                            // values.
                            if (Marker.Value1 >= 0 && Marker.Value1 <= 9)
                            {
                                ToolTip += String.Format(Resources.AudioToolTipDtmfEvent, (char)('0' + Marker.Value1), Marker.Value2);
                            }
                            else if (Marker.Value1 == 10)
                            {
                                ToolTip += String.Format(Resources.AudioToolTipDtmfEvent, '*', Marker.Value2);
                            }
                            else if (Marker.Value1 == 11)
                            {
                                ToolTip += String.Format(Resources.AudioToolTipDtmfEvent, '#', Marker.Value2);
                            }
                            else if (Marker.Value1 >= 12 && Marker.Value1 <= 16)
                            {
                                ToolTip += String.Format(Resources.AudioToolTipDtmfEvent, (char)('A' + Marker.Value1 - 12), Marker.Value2);
                            }
                            else if (Marker.Value1 == 32) // Answer tone
                            {
                                ToolTip += String.Format(Resources.AudioToolTipAnswerTone, Marker.Value2);
                            }
                            else if (Marker.Value1 == 36) // Calling tone
                            {
                                ToolTip += String.Format(Resources.AudioToolTipCallingTone, Marker.Value2);
                            }
                            else
                            {
                                ToolTip += String.Format(Resources.AudioToolTipToneEvent, Marker.Value1, Marker.Value2);
                            }
                        }
                        else if (Marker.IsNewMediaStream)
                        {
                            ToolTip += Resources.AudioToolNewMediaStream;
                        }
                    }
                }

                // Sets the text when markers were found; otherwise it clears a previous tooltip
                // once, tracked by m_ToolTipActive.
                if (!ToolTip.Equals(""))
                {
                    m_ToolTip.SetToolTip(this, ToolTip);
                    m_ToolTipActive = true;
                }
                else if (m_ToolTipActive)
                {
                    m_ToolTip.SetToolTip(this, "");
                    m_ToolTipActive = false;
                }
            }

            // Stored after processing, so the next move compares against this x.
            m_LastMouseMoveLocation = e.Location;
        }
        /// <summary>
        /// Sends arguments carrying only this control, with no button or sample.
        /// </summary>
        private void OnMouseLeave(object sender, EventArgs e)
        {
            if (m_ChildMouseEventHandler != null)
            {
                m_ChildMouseEventHandler(sender, new ChildMouseEventArgs(this));
            }
        }

        /// <summary>
        /// A right click on a control with samples builds a new shared context menu containing the
        /// Show RTP items. It remembers the click point for the item handler.
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && m_Audio.SampleCount != 0)
            {
                m_ContextMenuLocation = e.Location;
                m_ContextMenu = MainForm.CreateCommonContextMenu(CustomControls.ContextMenuItems.ShowRtp);
                m_ContextMenu.ItemClicked += new ToolStripItemClickedEventHandler(OnWaveAudioMenuItemClicked);
                m_ContextMenu.Show(this, e.Location);
            }
        }

        /// <summary>
        /// Handles only the two Show RTP tags. The click pixel becomes a sample, which snaps to the
        /// first comfort-noise start or DTMF marker found within the triangle radius. That sample
        /// is turned into a timestamp offset from the file's start timestamp and sent with the
        /// direction flags.
        /// </summary>
        private void OnWaveAudioMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem != null
                && e.ClickedItem.Tag != null
                && e.ClickedItem.Tag is CustomControls.ContextMenuTags)
            {
                if (e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.ShowRtp)
                    || e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.ShowRtpNewTab))
                {
                    // Same pixel-to-sample mapping as the mouse events, used when no marker is
                    // near.
                    int AudioPosition = m_ContextMenuLocation.X * (int)m_SamplesPerPixel + m_StartSample;
                    ulong Timestamp = m_Audio.StartTimestamp;

                    // Same half-open window around the click as the tooltip lookup; the walk stops
                    // at the first matching marker in list order.
                    int StartX = (m_ContextMenuLocation.X > m_TriangleLineLength) ? (m_ContextMenuLocation.X - m_TriangleLineLength) : 0;
                    int EndX = (m_ContextMenuLocation.X + m_TriangleLineLength) < (int)m_VisibleBounds
                                    ? (m_ContextMenuLocation.X + m_TriangleLineLength) : (int)m_VisibleBounds;

                    int StartSample = StartX * (int)m_SamplesPerPixel + m_StartSample;
                    int EndSample = EndX * (int)m_SamplesPerPixel + m_StartSample;

                    bool bComfortNoise = false;
                    bool bFoundDtmf = false;
                    for (WaveMarker Marker = m_Audio.FirstMarker; Marker != null; Marker = m_Audio.NextMarker)
                    {
                        if (Marker.SampleIndex >= StartSample && (Marker.SampleIndex < EndSample))
                        {
                            if (Marker.IsComfortNoiseStart)
                            {
                                bComfortNoise = true;
                                AudioPosition = (int)Marker.SampleIndex;
                                break;
                            }
                            else if (Marker.IsDtmfEvent)
                            {
                                bFoundDtmf = true;
                                AudioPosition = (int)Marker.SampleIndex;
                                break;
                            }
                        }
                    }

                    // Adds the offset in milliseconds, computed in 64-bit arithmetic: sample 16000
                    // at 8000 Hz adds 2000. A zero rate adds nothing.
                    Timestamp += (ulong)(m_Audio.SamplesPerSecond != 0 ? ((ulong)(AudioPosition * 1000L) / (ulong)m_Audio.SamplesPerSecond) : 0);

                    if (m_ShowRtpEventHandler != null)
                    {
                        // The receive flag passed is the inverse of the send direction. The last
                        // argument is true for the new-tab item.
                        m_ShowRtpEventHandler(this, new ShowRtpEventArgs(Timestamp,
                            m_bIncoming, !m_bSendDirection, bComfortNoise, bFoundDtmf,
                            e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.ShowRtpNewTab)));
                    }
                }
            }
        }

        private void OnResize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Paints the view: it fixes up the zoom, then draws the background, labels and centre
        /// line, then the selection, waveform columns, markers and play line.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            #region Setup
            Pen pen = new Pen(this.ForeColor);
            Pen audiopen = new Pen(Color.FromArgb(29, 150, 190));

            // Width and height of the client area drive every scale computation below.
            RectangleF bounds = this.ClientRectangle;

            // Initialize / apply new zoom level
            if (m_SamplesPerPixel == 0)
            {
                // Fits the whole file: 80000 samples over 500 pixels gives 160. The value goes
                // through the property setter and is clamped to at least 1 for short files.
                SamplesPerPixel = m_Audio.SampleCount / bounds.Width;
                if (m_SamplesPerPixel < 1.0)
                {
                    m_SamplesPerPixel = 1.0;
                }
                m_VisibleBounds = bounds.Width;
            }

            // Keeps the same sample range visible after a resize: going from 500 to 1000 pixels at
            // 160 samples per pixel gives 80.
            if (m_VisibleBounds != 0 && m_VisibleBounds != bounds.Width)
            {
                m_SamplesPerPixel *= ((double)m_VisibleBounds / bounds.Width);
                if (m_SamplesPerPixel < 1.0)
                {
                    m_SamplesPerPixel = 1.0;
                }

                m_VisibleBounds = bounds.Width;
            }

            // A selected control gets an azure background, with the view's start and end times in
            // seconds in the top corners. The end is capped at the sample count.
            if (m_Selected)
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.Azure), e.Graphics.VisibleClipBounds);

                int EndSampleIndex = (int)(bounds.Width * m_SamplesPerPixel) + m_StartSample;
                if (EndSampleIndex > m_Audio.Samples.Length)
                {
                    EndSampleIndex = m_Audio.Samples.Length;
                }
                string TextRight = SampleIndexToPosition(EndSampleIndex).ToString("n2");
                SizeF sizeRight = e.Graphics.MeasureString(TextRight, this.Font, 50);

                e.Graphics.DrawString(SampleIndexToPosition(m_StartSample).ToString("n2"), this.Font, new SolidBrush(Color.Black),
                    new Point(0, 0));
                e.Graphics.DrawString(TextRight, this.Font, new SolidBrush(Color.Black),
                    new Point((int)(bounds.Width - sizeRight.Width), 0));
            }

            // The description is drawn centred only when it fits with 80 pixels to spare.
            SizeF textSize = e.Graphics.MeasureString(m_Description, this.Font, 200);
            if (textSize.Width < (m_VisibleBounds - 80))
            {
                e.Graphics.DrawString(m_Description, this.Font, new SolidBrush(Color.Black),
                        new Point((int)bounds.Width / 2 - (int)(textSize.Width / 2), 0));
            }

            // Draw Center line
            e.Graphics.DrawLine(pen, 0, bounds.Height / 2, bounds.Width, bounds.Height / 2);

            #endregion Setup

            #region Draw AudioSignal
            // Each pixel column draws a vertical line between the minimum and maximum of its
            // samples, or connects flat columns to the previous point.
            if (m_bDrawSignal)
            {
                int prevPosX = 0;
                int prevNegY = 0;

                short nPosValue;
                short nNegValue;

                int nPosY;
                int nNegY;

                int posX = 0;

                int curSample = m_StartSample;
                // First sample past the right edge, capped at the file length below.
                int lastSample = (int)(m_SamplesPerPixel * bounds.Width + m_StartSample);

                // Skips markers before the view. The column loop then consumes markers in list
                // order, so it relies on them being in ascending sample order.
                WaveMarker Marker = m_Audio.FirstMarker;
                while (Marker != null && m_StartSample > Marker.SampleIndex)
                {
                    Marker = m_Audio.NextMarker;
                }
                
                lastSample = Math.Min(lastSample, m_Audio.SampleCount);
                
                try
                {
                        // The selection is filled before the waveform so the signal is drawn over
                        // it; pixels use the same truncated samples per pixel as the columns.
                        if (m_SelectionStart != -1 && m_SelectionEnd != -1)
                        {
                            int nSelectionStart = (m_SelectionStart - m_StartSample) / (int)m_SamplesPerPixel;
                            int nSelectionEnd = (m_SelectionEnd - m_StartSample) / (int)m_SamplesPerPixel;
                            
                            e.Graphics.FillRectangle(new SolidBrush(Color.LightBlue), nSelectionStart, 0, 
                                (nSelectionEnd - nSelectionStart), bounds.Height);
                        }
                        // Each pass handles one pixel column covering (int)spp samples starting at
                        // curSample.
                        while (curSample < lastSample)
                        {
                            // The extremes start inverted so that the first sample read replaces
                            // both.
                            nPosValue = -32767;
                            nNegValue = 32767;

                            // The double comparison reads ceil(spp) samples, 2 at 1.5, while the
                            // column advances by the truncated value; reads also stop at the end
                            // of the file.
                            for (int i = 0; i < m_SamplesPerPixel && (i + curSample) < m_Audio.SampleCount; i++)
                            {
                                nPosValue = Math.Max(nPosValue, m_Audio.Samples[i + curSample]);
                                nNegValue = Math.Min(nNegValue, m_Audio.Samples[i + curSample]);
                            }

                            // Maps −32768..32767 onto 0..Height, then flips so positive values are
                            // up. At height 150, value 0 maps to 75 and value 32767 maps to 149,
                            // which becomes row 1.
                            nPosY = (int)((nPosValue + 32768) * bounds.Height / 65536.0f);
                            nNegY = (int)((nNegValue + 32768) * bounds.Height / 65536.0f);

                            nPosY = (int)bounds.Height - nPosY;
                            nNegY = (int)bounds.Height - nNegY;

                            // With samples per pixel effectively zero, painting stops here and no
                            // play line is drawn.
                            if (m_SamplesPerPixel > 0.0000000001)
                            {
                                // A column with a single value is drawn as a segment from the
                                // previous column. It is skipped while prevNegY is still 0, as in
                                // the first column.
                                if (nPosY == nNegY)
                                {
                                    if (prevNegY != 0)
                                    {
                                        e.Graphics.DrawLine(audiopen, prevPosX, prevNegY, posX, nNegY);
                                    }
                                }
                                else
                                {
                                    e.Graphics.DrawLine(audiopen, posX, nPosY, posX, nNegY);
                                }
                            }
                            else
                            {
                                return;
                            }

                            // Markers whose sample falls in this column's range, end included, are
                            // handled here; a marker exactly on a boundary is taken by the earlier
                            // column.
                            if (Marker != null && Marker.SampleIndex >= curSample
                                && Marker.SampleIndex <= (curSample + (int)m_SamplesPerPixel))
                            {
                                bool bMarkersFound = false;
                                String DtmfText = "";
                                Color MarkerColor = Color.Blue;

                                // Consumes every marker in the column. Packet loss and delay turn
                                // the triangle dark red, any other non-DTMF marker gives a blue
                                // triangle, and DTMF markers only add digit text.
                                while (Marker != null &&
                                    (Marker.SampleIndex >= curSample && Marker.SampleIndex <= (curSample + (int)m_SamplesPerPixel)))
                                {
                                    if (Marker.IsPacketLoss || Marker.IsRtpDelay)
                                    {
                                        MarkerColor = Color.DarkRed;
                                        bMarkersFound = true;                                       
                                    }

                                    if (Marker.IsDtmfEvent)
                                    {
                                        if (GetDtmfDigit(Marker.Value1) != '\0')
                                        {
                                            DtmfText += GetDtmfDigit(Marker.Value1);
                                        }
                                    }
                                    else
                                    {
                                        bMarkersFound = true;
                                    }

                                    Marker = m_Audio.NextMarker;
                                }

                                if (bMarkersFound)
                                {
                                    // Draw small triangle
                                    Point[] apt = new Point[3];
                                    // Triangle apex sits the triangle size above the bottom row,
                                    // centred on this column.
                                    apt[0] = new Point(posX, (int)bounds.Height - 1 - m_TriangleLineLength);
                                    apt[1] = new Point(posX + m_TriangleLineLength, (int)bounds.Height - 1);
                                    apt[2] = new Point(posX - m_TriangleLineLength, (int)bounds.Height - 1);

                                    e.Graphics.FillPolygon(new SolidBrush(MarkerColor), apt);
                                }

                                // Collected DTMF digits are drawn at the column's x, resting on
                                // the bottom edge.
                                if (!DtmfText.Equals(""))
                                {
                                    SizeF dtmfSize = e.Graphics.MeasureString(DtmfText, this.Font, 100);
                                    e.Graphics.DrawString(DtmfText, this.Font, new SolidBrush(Color.Black),
                                            new Point(posX, (int)bounds.Height - (int)dtmfSize.Height));
                                }
                            }

                            // Remembers this column's point for flat-segment drawing, then steps
                            // one pixel and (int)spp samples.
                            prevNegY = nNegY;
                            prevPosX = posX;
                            posX ++;
                            curSample += (int)m_SamplesPerPixel;

                        } // finished drawing signal
                }
                catch
                {
                }

                // The play line uses the same sample-to-pixel mapping as the selection and is
                // drawn even when the loop above threw.
                if (m_CurrentPlayPosition != -1)
                {
                    Pen PlayMarkerPen = new Pen(Color.Blue);

                    int MarkerPos = (m_CurrentPlayPosition - m_StartSample) / (int)m_SamplesPerPixel;
                    e.Graphics.DrawLine(PlayMarkerPen, MarkerPos, 0, MarkerPos, bounds.Height);                   
                }
			}
			#endregion Draw Audio
        }

        /// <summary>
        /// Same digit mapping as the tooltip code; it returns '\0' for any other value, including
        /// tones 32 and 36, and the caller then adds no text.
        /// </summary>
        private char GetDtmfDigit(uint Value)
        {
            if (Value >= 0 && Value <= 9)
            {
                return (char)('0' + Value);
            }
            else if (Value == 10)
            {
                return '*';
            }
            else if (Value == 11)
            {
                return '#';
            }
            else if (Value >= 12 && Value <= 16)
            {
                return (char)('A' + Value - 12);
            }

            return '\0';
        }
        #endregion Event Handlers

        #region IDisposable Support
        /// <summary>
        /// Disposes the designer's component container, if any, before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // WaveAudioControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ForeColor = Color.Blue;
            Name = "WaveAudioControl";
            Size = new Size(550, 150);
            Paint += new PaintEventHandler(OnPaint);
            MouseDoubleClick += new MouseEventHandler(this.OnMouseDoubleClick);
            MouseDown += new MouseEventHandler(this.OnMouseDown);
            MouseUp += new MouseEventHandler(this.OnMouseUp);
            MouseLeave += new EventHandler(this.OnMouseLeave);
            MouseMove += new MouseEventHandler(this.OnMouseMove);
            Resize += new EventHandler(OnResize);
            ResumeLayout(false);
        }

        #endregion

        #region WaveMarker sub-class

        /// <summary>
        /// One 16-byte record from the marker chunk: a type code, the sample index it applies to
        /// and two type-specific values. The Is properties compare the private type with the
        /// constants below, so at most one of them is true.
        /// </summary>
        private class WaveMarker
        {
            /// <summary>
            /// Type codes matched by the Is properties; timestamp and codec markers are consumed
            /// while reading and never reach the marker list.
            /// </summary>
            private const uint WaveMarkerTimestampStart = 0x20555554;
            private const uint WaveMarkerConnected = 0x4E4E4F43;
            private const uint WaveMarkerCNStart = 0x42204E43;
            private const uint WaveMarkerCNEnd = 0x45204E43;
            private const uint WaveMarkerPacketLoss = 0x53534F4C;
            private const uint WaveMarkerRtpDelay = 0x594C4544;
            private const uint WaveMarkerStreamEnd = 0x20444E45;
            private const uint WaveMarkerDtmfEvent = 0x464D5444;
            private const uint WaveMarkerAudioCodec = 0x20444F44;
            private const uint WaveMarkerNewMediaStream = 0x44454D4E;

            /// <summary>
            /// Codec numbers carried in Value1 of a codec marker and turned into names by
            /// CodecText.
            /// </summary>
            private const uint WaveMarkerCodecPcm = 1;
            private const uint WaveMarkerCodecG711Alaw = 2;
            private const uint WaveMarkerCodecG711Ulaw = 3;
            private const uint WaveMarkerCodecLinear8 = 4;
            private const uint WaveMarkerCodecLinear16 = 5;
            private const uint WaveMarkerCodecG722 = 6;
            private const uint WaveMarkerCodecG726 = 7;
            private const uint WaveMarkerCodecG726_40 = 8;
            private const uint WaveMarkerCodecG726_32 = 9;
            private const uint WaveMarkerCodecG726_24 = 10;
            private const uint WaveMarkerCodecG726_16 = 11;
            private const uint WaveMarkerCodecAAL2_G726_40 = 12;
            private const uint WaveMarkerCodecAAL2_G726_32 = 13;
            private const uint WaveMarkerCodecAAL2_G726_24 = 14;
            private const uint WaveMarkerCodecAAL2_G726_16 = 15;
            private const uint WaveMarkerCodecG729 = 16;
            private const uint WaveMarkerCodecOpus = 17;
            private const uint WaveMarkerCodecSilk = 18;

            /// <summary>
            /// Stores the four fields of a record exactly as read from the file.
            /// </summary>
            public WaveMarker(uint Type, uint SampleIndex, uint Value1, uint Value2)
            {
                this.Type = Type;
                this.SampleIndex = SampleIndex;
                this.Value1 = Value1;
                this.Value2 = Value2;
            }
            
            public bool IsTimestampStart
            {
                get
                {
                    return (Type == WaveMarkerTimestampStart);
                }
            }

            public bool IsConnected
            {
                get
                {
                    return (Type == WaveMarkerConnected);
                }
            }

            public bool IsComfortNoiseStart
            {
                get
                {
                    return (Type == WaveMarkerCNStart);
                }
            }

            public bool IsComfortNoiseEnd
            {
                get
                {
                    return (Type == WaveMarkerCNEnd);
                }
            }

            public bool IsPacketLoss
            {
                get
                {
                    return (Type == WaveMarkerPacketLoss);
                }
            }

            public bool IsRtpDelay
            {
                get
                {
                    return (Type == WaveMarkerRtpDelay);
                }
            }

            public bool IsStreamEnd
            {
                get
                {
                    return (Type == WaveMarkerStreamEnd);
                }
            }

            public bool IsDtmfEvent
            {
                get
                {
                    return (Type == WaveMarkerDtmfEvent);
                }
            }

            public bool IsAudioCodec
            {
                get
                {
                    return (Type == WaveMarkerAudioCodec);
                }
            }

            public bool IsNewMediaStream
            {
                get
                {
                    return (Type == WaveMarkerNewMediaStream);
                }
            }
            
            public uint SampleIndex 
            { 
                get; 
                private set; 
            }

            public uint Value1 
            { 
                get; 
                private set; 
            }

            public uint Value2 
            { 
                get; 
                private set; 
            }

            /// <summary>
            /// Empty for non-codec markers and for unlisted codec numbers; WaveFile joins this with
            /// Value2 and "Hz".
            /// </summary>
            public string CodecText
            {
                get
                {
                    if (!IsAudioCodec)
                    {
                        return "";
                    }

                    if (Value1 == WaveMarkerCodecPcm)
                    {
                        return "PCM";
                    }
                    else if (Value1 == WaveMarkerCodecG711Alaw)
                    {
                        return "G.711 A-law";
                    }
                    else if (Value1 == WaveMarkerCodecG711Ulaw)
                    {
                        return "G.711 µ-law";
                    }
                    else if (Value1 == WaveMarkerCodecLinear8)
                    {
                        return "Linear 8 bit";
                    }
                    else if (Value1 == WaveMarkerCodecLinear16)
                    {
                        return "Linear 16 bit";
                    }
                    else if (Value1 == WaveMarkerCodecG722)
                    {
                        return "G.722";
                    }
                    else if (Value1 == WaveMarkerCodecG726)
                    {
                        return "G.726";
                    }
                    else if (Value1 == WaveMarkerCodecG726_40)
                    {
                        return "G.726-40";
                    }
                    else if (Value1 == WaveMarkerCodecG726_32)
                    {
                        return "G.726-32";
                    }
                    else if (Value1 == WaveMarkerCodecG726_24)
                    {
                        return "G.726-24";
                    }
                    else if (Value1 == WaveMarkerCodecG726_16)
                    {
                        return "G.726-16";
                    }
                    else if (Value1 == WaveMarkerCodecAAL2_G726_40)
                    {
                        return "AAL2-G.726-40";
                    }
                    else if (Value1 == WaveMarkerCodecAAL2_G726_32)
                    {
                        return "AAL2-G.726-32";
                    }
                    else if (Value1 == WaveMarkerCodecAAL2_G726_24)
                    {
                        return "AAL2-G.726-24";
                    }
                    else if (Value1 == WaveMarkerCodecAAL2_G726_16)
                    {
                        return "AAL2-G.726-16";
                    }
                    else if (Value1 == WaveMarkerCodecG729)
                    {
                        return "G.729";
                    }
                    else if (Value1 == WaveMarkerCodecOpus)
                    {
                        return "Opus";
                    }
                    else if (Value1 == WaveMarkerCodecSilk)
                    {
                        return "Silk";
                    }

                    return "";
                }
            }

            /// <summary>
            /// Kept private; callers classify a marker only through the Is properties.
            /// </summary>
            private uint Type { get; set; }
        }
        #endregion WaveMarker sub-class

        #region WaveFile sub-class
        /// <summary>
        /// Reads a RIFF WAV file with an extra marker chunk into samples, markers, a start
        /// timestamp and codec text, and writes sample ranges back out as WAV streams.
        /// </summary>
        private class WaveFile
        {
            /// <summary>
            /// Starts empty, so SampleCount and Samples are usable even when Read fails.
            /// </summary>
            private short[] m_Samples;
            /// <summary>
            /// Markers other than timestamp and codec ones, in file order; FirstMarker and
            /// NextMarker walk it.
            /// </summary>
            private List<WaveMarker> m_MarkerList;
            /// <summary>
            /// Single cursor shared by every caller, so one marker walk cannot be nested inside
            /// another.
            /// </summary>
            private int m_MarkerIndex;
            private ulong m_TimestampStart;
            private string m_CodecFrameRateText = ""; 

            /// <summary>
            /// Chunk identifiers compared with the first four bytes of each chunk read as a
            /// little-endian uint.
            /// </summary>
            private const uint m_RiffChunkMarker = 0x46464952;
            private const uint m_RiffFormatWave = 0x45564157;
            private const uint m_FormatChunkMarker = 0x20746d66;
            private const uint m_DataChunkMarker = 0x61746164;
            private const uint m_FileChunkMarker = 0x656c6946;
            /// <summary>
            /// Copied from the fmt chunk and written back unchanged by Get; IsLinear checks
            /// m_Format against 1.
            /// </summary>
            private uint m_Format;
            private ushort m_Channels;
            private uint m_SamplesPerSec;
            private uint m_AverageBytesPerSec;
            private ushort m_BlockAlign;
            private ushort m_BitsPerSample;

            public WaveFile()
            {
                m_Samples = new short[0];
            }
            /// <summary>
            /// Reads 8-byte chunk headers until EndOfStreamException. For RIFF only the form type
            /// is read, so the chunks inside it are parsed in sequence. The result is true only
            /// when RIFF, fmt and data were all seen and data yielded samples; any other exception
            /// gives false. The fmt chunk must come before data, since data sizing uses its bits
            /// per sample.
            /// </summary>
            public bool Read(string Filename)
            {
                bool bDataChunkFound = false;
                bool bRiffChunkFound = false;
                bool bFormatChunkFound = false;
                
                int nNumberSamples = 0;

                // Created before any reading, so NextMarker finds a list even after a failed
                // parse.
                m_MarkerList = new List<WaveMarker>();
                
                try
                {
                    FileInfo fi = new FileInfo(Filename);

                    using (FileStream fs = fi.OpenRead())
                    {
                        BinaryReader r = new BinaryReader(fs);

                        bool bEOF = false;
                        while (!bEOF)
                        {
                            try
                            {
                                uint ChunkMarker = r.ReadUInt32();
                                uint ChunkLength = r.ReadUInt32();

                                if (ChunkMarker == m_RiffChunkMarker) // RIFF
                                {
                                    bRiffChunkFound = true;

                                    // A RIFF form type other than WAVE makes the whole read fail.
                                    if (r.ReadUInt32() != m_RiffFormatWave)
                                    {
                                        return false;
                                    }
                                }
                                else if (ChunkMarker == m_FormatChunkMarker) // fmt
                                {
                                    bFormatChunkFound = true;

                                    if (ChunkLength < 16) // We don't handle shorter parameters
                                    {
                                        return false;
                                    }

                                    // These six fields fill exactly the 16 bytes checked above;
                                    // any extra bytes are skipped below.
                                    m_Format = r.ReadUInt16();
                                    m_Channels = r.ReadUInt16();
                                    m_SamplesPerSec = r.ReadUInt32();
                                    m_AverageBytesPerSec = r.ReadUInt32();
                                    m_BlockAlign = r.ReadUInt16();
                                    m_BitsPerSample = r.ReadUInt16();

                                    if (ChunkLength > 16)
                                    {
                                        // Skip rest of WAV format chunk
                                        fs.Seek(ChunkLength - 16, SeekOrigin.Current);
                                    }
                                }
                                else if (ChunkMarker == m_DataChunkMarker) // data
                                {
                                    bDataChunkFound = true;

                                    // Bit depths under 8 divide to zero bytes per sample and
                                    // produce no samples.
                                    if (m_BitsPerSample != 0 && (m_BitsPerSample/8) != 0)
                                    {
                                        // Sample count is bytes over bytes per sample: 16000 bytes
                                        // at 16 bits gives 8000. Each sample is then read as a
                                        // 16-bit value.
                                        nNumberSamples = (int)(ChunkLength / ((long)m_BitsPerSample / 8));
                                        m_Samples = new short[nNumberSamples];
                                        for (int i = 0; i < nNumberSamples; i++)
                                        {
                                            m_Samples[i] = r.ReadInt16();
                                        }
                                    }
                                    else
                                    {
                                        nNumberSamples = 0;
                                    }
                                }
                                else if (ChunkMarker == m_FileChunkMarker) // fileplayout
                                {
                                    // Reads one 16-byte record per pass while at least 16 bytes
                                    // remain: a 40-byte chunk gives two records, and the last 8
                                    // bytes are not read.
                                    for (int i = 0; ((long)ChunkLength - i) >= sizeof(uint) * 4; i += sizeof(uint) * 4)
                                    {
                                        uint Type = r.ReadUInt32();
                                        uint SampleIndex = r.ReadUInt32();
                                        uint Value1 = r.ReadUInt32();
                                        uint Value2 = r.ReadUInt32();

                                        WaveMarker Marker = new WaveMarker(Type, SampleIndex, Value1, Value2);

                                        // The start timestamp is built from Value1 as the high 32
                                        // bits and Value2 as the low 32. Codec markers add "name
                                        // rate Hz" entries joined by " / ". All other markers are
                                        // kept.
                                        if (Marker.IsTimestampStart)
                                        {
                                            m_TimestampStart = ((ulong)Value1 << 32) | Value2;
                                        }
                                        else if (Marker.IsAudioCodec)
                                        {
                                            if (m_CodecFrameRateText.Length > 0)
                                            {
                                                m_CodecFrameRateText += " / ";
                                            }
                                            m_CodecFrameRateText += "" + Marker.CodecText + " " + Marker.Value2 + " Hz";
                                        }
                                        else
                                        {
                                            m_MarkerList.Add(Marker);
                                        }
                                    }
                                }
                                else
                                {
                                    // Skip unknown chunks
									fs.Seek(ChunkLength, SeekOrigin.Current);
                                    continue;
                                }
                            }
                            catch (EndOfStreamException)
                            {
                                // The end of the stream, including a truncated chunk, ends the
                                // loop normally rather than failing the read.
                                bEOF = true;
                            }
                        }
                    }
                }
                catch
                {
                    return false;
                }

                // Missing chunks or an empty data chunk make the read fail even if parts were
                // parsed.
                if (bDataChunkFound && bRiffChunkFound && bFormatChunkFound)
                {
                    return (nNumberSamples != 0);
                }

                return false;
            }

            /// <summary>
            /// Builds a complete WAV in memory: a RIFF header, an 18-byte fmt chunk and a data
            /// chunk with the samples from StartSample. It returns null if any step throws, for
            /// example on an out-of-range start.
            /// </summary>
            public Stream Get(int StartSample, int EndSample)
            {
                Stream sreturn = new MemoryStream();
                
                try
                {
                    // An EndSample of -1, or one at or past the end, means "to the end of the
                    // file".
                    int SamplesToWrite = m_Samples.Length - StartSample;
                    if (EndSample != -1 && EndSample < m_Samples.Length)
                    {
                        SamplesToWrite = EndSample - StartSample;
                    }
                    // The RIFF size is 4 for WAVE, plus 26 for the fmt chunk, plus 8 for the data
                    // header, plus the data bytes. For 4000 16-bit samples that is 38 + 8000 =
                    // 8038.
                    int WaveFileLength = 34 + 4 + SamplesToWrite * m_BitsPerSample/8;
                    
                    // The writer is left undisposed, because disposing a BinaryWriter would close
                    // the stream being returned.
                    BinaryWriter out_wave = new BinaryWriter(sreturn);

                    out_wave.Write(m_RiffChunkMarker);
                    out_wave.Write((uint)WaveFileLength);
                    out_wave.Write(m_RiffFormatWave);

                    out_wave.Write(m_FormatChunkMarker);
                    // The fmt length of 18 covers the 16 standard bytes plus the zero extension
                    // size written below.
                    out_wave.Write((uint)(18));
                    out_wave.Write((ushort)m_Format);
                    out_wave.Write(m_Channels);
                    out_wave.Write(m_SamplesPerSec);
                    out_wave.Write(m_AverageBytesPerSec);
                    out_wave.Write(m_BlockAlign);
                    out_wave.Write(m_BitsPerSample);
                    out_wave.Write((ushort)0);
                
                    out_wave.Write(m_DataChunkMarker);
                    out_wave.Write((uint)(SamplesToWrite * m_BitsPerSample / 8));
                    
                    for (int i = 0; i < SamplesToWrite; i++)
                    {
                        out_wave.Write(m_Samples[i + StartSample]);
                    }

                    // Rewound so the caller reads from the RIFF header.
                    sreturn.Seek(0, SeekOrigin.Begin);
                }
                catch
                {
                    return null;
                }

                return sreturn;
            }

            /// <summary>
            /// Resets the shared cursor and returns the first marker, or null when there are none.
            /// </summary>
            public WaveMarker FirstMarker
            {
                get
                {
                    m_MarkerIndex = 0;
                    
                    return NextMarker;
                }
            }

            /// <summary>
            /// Returns the marker at the cursor and advances it; null once the list is exhausted or
            /// before any Read.
            /// </summary>
            public WaveMarker NextMarker
            {
                get
                {
                    if (m_MarkerList == null || m_MarkerIndex >= m_MarkerList.Count)
                    {
                        return null;
                    }

                    return m_MarkerList[m_MarkerIndex++];
                }
            }

            /// <summary>
            /// True for format 1, integer PCM, with any sample width.
            /// </summary>
            public bool IsLinear
            {
                get
                {
                    return (m_Format == 1);
                }
            }

            /// <summary>
            /// The only format LoadAudio accepts: PCM with 16 bits per sample.
            /// </summary>
            public bool IsLinear16Bit
            {
                get
                {
                    return ((m_Format == 1) && (m_BitsPerSample == 16));
                }
            }

            public int SampleCount
            {
                get
                {
                    return m_Samples.Length;
                }
            }

            public int SamplesPerSecond
            {
                get
                {
                    return (int)m_SamplesPerSec;
                }
            }

            #region Obtaining Wave Data
            public short[] Samples
            {
                get
                {
                    return m_Samples;
                }
            }
            #endregion Obtaining Wave Data

            /// <summary>
            /// Zero when the file had no timestamp marker; the context menu handler adds
            /// millisecond offsets to it.
            /// </summary>
            public ulong StartTimestamp
            {
                get
                {
                    return m_TimestampStart;
                }
            }

            /// <summary>
            /// Codec entries collected from the marker chunk, empty when there were none.
            /// </summary>
            public string CodecFrameRateText
            {
                get
                {
                    return m_CodecFrameRateText;
                }
            }
        }
        #endregion WaveFile sub-class
    }
}
