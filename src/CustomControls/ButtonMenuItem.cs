/*
 * Represents one entry of a drop-down button menu. It is either a selectable entry with text, an
 * image, a caller-supplied tag and an optional sub-menu, or a separator that carries no data. Each
 * value is set once by a constructor and is only read afterwards.
 */
using System.Drawing;

namespace CustomControls
{
    public class ButtonMenuItem
    {
        private string m_Text;
        private Image m_Image;
        private object m_Tag;
        private RibbonSubMenuItem[] m_SubMenu;
        private bool m_Separator;
        /// <summary>
        /// Builds a selectable entry. IsSeparator is false whatever the arguments are. A null or
        /// empty SubMenu array leaves HasSubMenu false.
        /// </summary>
        public ButtonMenuItem(string ItemText, Image ItemImage, object Tag, RibbonSubMenuItem[] SubMenu)
        {
            m_Text = ItemText;
            m_Image = ItemImage;
            m_Tag = Tag;
            m_Separator = false;
            m_SubMenu = SubMenu;
        }
        /// <summary>
        /// Builds a separator. Text, ItemImage, Tag and SubMenu all read as null afterwards.
        /// </summary>
        public ButtonMenuItem()
        {
            m_Text = null;
            m_Image = null;
            m_Tag = null;
            m_Separator = true;
            m_SubMenu = null;
        }
        public string Text
        {
            get
            {
                return m_Text;
            }
        }
        public Image ItemImage
        {
            get
            {
                return m_Image;
            }

        }
        public object Tag
        {
            get
            {
                return m_Tag;
            }
        }
        public bool IsSeparator
        {
            get
            {
                return m_Separator;
            }
        }
        /// <summary>
        /// True only for a non-null array with at least one element. An empty array counts as
        /// having no sub-menu.
        /// </summary>
        public bool HasSubMenu
        {
            get
            {
                return (m_SubMenu != null && m_SubMenu.Length > 0);
            }
        }
        public RibbonSubMenuItem[] SubMenu
        {
            get
            {
                return m_SubMenu;
            }
        }
    }
}
