/*
 * Applies the Windows Explorer visual theme to a standard tree view by calling SetWindowTheme on
 * the native handle once it is created.
 */
using System.Runtime.InteropServices;

namespace CustomControls
{
    class ExplorerTreeView : System.Windows.Forms.TreeView
    {
        [DllImport("uxtheme.dll", CharSet=CharSet.Unicode)]
        private static extern int SetWindowTheme(System.IntPtr hWnd, string pszSubAppName, string pszSubIdList);

        protected override void CreateHandle()
        {
            base.CreateHandle();
            SetWindowTheme(this.Handle, "explorer", null);
        }
    }
}
