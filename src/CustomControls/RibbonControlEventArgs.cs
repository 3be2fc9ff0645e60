/*
 * Small read-only carriers for ribbon data: the tag and action of a chosen button-menu entry, the
 * text from a ribbon text box, and the text, icon and action of a submenu entry. Each one takes
 * all its values in the constructor and exposes them only through getters.
 */
using System.Drawing;
using System.Windows.Forms;
using System;

namespace CustomControls
{
    /// <summary>
    /// Action chosen from a ribbon button's drop-down menu.
    /// </summary>
    /// <summary>
    /// Exactly one of Selected, Delete and Edit is true, matching the action passed in.
    /// </summary>
    public class RibbonControlButtonMenuEventArgs : EventArgs
    {
        MenuAction m_Action;
        object m_Tag;
        public RibbonControlButtonMenuEventArgs(object Tag, MenuAction Action)
            : base()
        {
            m_Tag = Tag;
            m_Action = Action;
        }
        public object Tag { get { return m_Tag; } }
        /// <summary>
        /// Each flag compares the stored action with one MenuAction value. An action other than
        /// Select, Delete or Edit leaves all three false.
        /// </summary>
        public bool Selected { get { return m_Action == MenuAction.Select; } }
        public bool Delete { get { return m_Action == MenuAction.Delete; } }
        public bool Edit { get { return m_Action == MenuAction.Edit; } }
    }
    public class RibbonControlTextBoxEventArgs : EventArgs
    {
        string m_Text;
        public RibbonControlTextBoxEventArgs(string Text)
            : base()
        {
            m_Text = Text;
        }
        public string Text { get { return m_Text; } }
    }
    public class RibbonSubMenuItem
    {
        string m_Text;
        Image m_Icon;
        MenuAction m_Action;
        /// <summary>
        /// The icon is stored as the given reference and may be null; nothing here checks it.
        /// </summary>
        public RibbonSubMenuItem(string Text, Image Icon, MenuAction Action)
        {
            m_Text = Text;
            m_Icon = Icon;
            m_Action = Action;
        }
        public string Text { get { return m_Text; } }
        public Image Icon { get { return m_Icon; } }
        public MenuAction Action { get { return m_Action; } }
    }
};
