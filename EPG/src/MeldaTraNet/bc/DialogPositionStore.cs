using System.Drawing;
using System.Windows.Forms;

namespace MeldaTraNet.bc
{
    public static class DialogPositionStore
    {
        /// <summary>
        /// Scales the menu font and its images by the UI scale; at 100 % the menu is left as it is.
        /// </summary>
        public static void UpdateMenuScale(MenuStrip menu)
        {
            float scale = CMyOptions._m.UI.m_ScaleF;
            if (menu == null || scale == 1f)
                return;
            menu.Font = new Font(menu.Font.FontFamily, menu.Font.Size * scale, menu.Font.Style);
            menu.ImageScalingSize = new Size((int)(menu.ImageScalingSize.Width * scale), (int)(menu.ImageScalingSize.Height * scale));
        }
    }
}
