using System;
using System.Windows.Forms;

namespace ralroRel
{
    /// <summary>
    /// Message filter for the whole application that hands the mouse's back and forward buttons
    /// (XButton1 and XButton2) to one handler, whichever window is under the pointer. Such a
    /// message is taken out of the queue, so no control acts on it as well.
    /// </summary>
    public class FilterMouseXButtonHandler : IMessageFilter
    {
        private const int WM_XBUTTONDOWN = 0x020B;
        private const int XBUTTON1 = 0x0001;
        private const int XBUTTON2 = 0x0002;

        private MouseEventHandler m_Handler;

        public FilterMouseXButtonHandler(MouseEventHandler Handler)
        {
            m_Handler = Handler;
        }

        /// <summary>
        /// The button is the high word of WParam; LParam holds the pointer's position in the
        /// window, x in the low word and y in the high word.
        /// </summary>
        public bool PreFilterMessage(ref Message Msg)
        {
            if (Msg.Msg != WM_XBUTTONDOWN || m_Handler == null)
                return false;

            long WParam = Msg.WParam.ToInt64();
            long LParam = Msg.LParam.ToInt64();
            int XButton = (int)((WParam >> 16) & 0xFFFF);
            MouseButtons Button = XButton == XBUTTON1 ? MouseButtons.XButton1 : XButton == XBUTTON2 ? MouseButtons.XButton2 : MouseButtons.None;
            if (Button == MouseButtons.None)
                return false;

            m_Handler(Control.FromHandle(Msg.HWnd), new MouseEventArgs(Button, 1, (short)(LParam & 0xFFFF), (short)((LParam >> 16) & 0xFFFF), 0));
            return true;
        }
    }
}
