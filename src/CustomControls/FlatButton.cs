/*
 * A Button subclass drawn flat, with no border, no layout for the background image, and no focus
 * rectangle.
 */
using System.Windows.Forms;

namespace CustomControls
{
    class FlatButton : System.Windows.Forms.Button
    {
        private System.ComponentModel.Container components = null;

        public FlatButton()
        {
            InitializeComponent();

            BackgroundImageLayout = ImageLayout.None;
            FlatAppearance.BorderSize = 0;
            FlatStyle = FlatStyle.Flat;
            UseVisualStyleBackColor = true;
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            FlatAppearance.BorderColor = this.BackColor;
        }

        /// <summary>
        /// Returning false keeps the dotted focus rectangle hidden even while the button has
        /// keyboard focus.
        /// </summary>
        protected override bool ShowFocusCues
        {
            get { return false; }
        }
    }
}
