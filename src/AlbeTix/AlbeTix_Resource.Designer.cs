using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;

namespace AlbeTix
{
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class AlbeTix_Resource : Control
    {
        public static ComponentResourceManager ResourceManager
        {
            get { return new ComponentResourceManager(typeof(AlbeTix_Resource)); }
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        private static Icon IconFromBitmap(Bitmap bmp)
        {
            IntPtr hIcon = bmp.GetHicon();
            try
            {
                using (Icon tmp = Icon.FromHandle(hIcon))
                    return (Icon)tmp.Clone();
            }
            finally
            {
                DestroyIcon(hIcon);
            }
        }

        public static Icon MakeIcon(Bitmap bmp)
        {
            return IconFromBitmap(bmp);
        }

        public static Icon MakeTransparentIcon(Bitmap bmp, Color? maskColor = null)
        {
            maskColor = maskColor ?? Color.Magenta;
            bmp.MakeTransparent((Color)maskColor);
            return IconFromBitmap(bmp);
        }

        public static Bitmap MakeTransparentBitmap(Bitmap bmp, Color? maskColor = null)
        {
            maskColor = maskColor ?? Color.Magenta;
            bmp.MakeTransparent((Color)maskColor);
            return bmp;
        }

        public static Bitmap imageInfo16 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageInfo16")); } }
        public static Bitmap imageWarn16 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageWarn16")); } }
        public static Bitmap imageError16 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageError16")); } }
        public static Icon iconInfo16 { get { using (Bitmap bmp = imageInfo16) return MakeIcon(bmp); } }
        public static Icon iconWarn16 { get { using (Bitmap bmp = imageWarn16) return MakeIcon(bmp); } }
        public static Icon iconError16 { get { using (Bitmap bmp = imageError16) return MakeIcon(bmp); } }

        public static Bitmap imageClose11 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageClose11")); } }
        public static Icon iconClose11 { get { using (Bitmap bmp = imageClose11) return MakeIcon(bmp); } }
        public static Bitmap imageClose16 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageClose16")); } }
        public static Icon iconClose16 { get { using (Bitmap bmp = imageClose16) return MakeIcon(bmp); } }

        public static Bitmap imageDropDown16 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageDropDown16")); } }
        public static Icon iconDropDown16 { get { using (Bitmap bmp = imageDropDown16) return MakeIcon(bmp); } }
        public static Bitmap imageDropDown11x16 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageDropDown11x16")); } }
        public static Icon iconDropDown11x16 { get { using (Bitmap bmp = imageDropDown11x16) return MakeIcon(bmp); } }

        public static Bitmap imageFind16 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageFind16")); } }
        public static Icon iconFind16 { get { using (Bitmap bmp = imageFind16) return MakeIcon(bmp); } }
        public static Bitmap imageFindPrev16 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageFindPrev16")); } }
        public static Icon iconFindPrev16 { get { using (Bitmap bmp = imageFindPrev16) return MakeIcon(bmp); } }
        public static Bitmap imageFindNext16 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageFindNext16")); } }
        public static Icon iconFindNext16 { get { using (Bitmap bmp = imageFindNext16) return MakeIcon(bmp); } }
        public static Bitmap imageFindMatchCase16 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageFindMatchCase16")); } }
        public static Icon iconFindMatchCase16 { get { using (Bitmap bmp = imageFindMatchCase16) return MakeIcon(bmp); } }
        public static Bitmap imageFindMatchWord16 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageFindMatchWord16")); } }
        public static Icon iconFindMatchWord16 { get { using (Bitmap bmp = imageFindMatchWord16) return MakeIcon(bmp); } }
        public static Bitmap imageFindMatchRegex16 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageFindMatchRegex16")); } }
        public static Icon iconFindMatchRegex16 { get { using (Bitmap bmp = imageFindMatchRegex16) return MakeIcon(bmp); } }
    }
}
