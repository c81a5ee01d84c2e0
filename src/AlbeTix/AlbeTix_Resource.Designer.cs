using System.ComponentModel;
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

        public static Icon MakeIcon(Bitmap bmp)
        {
            return Icon.FromHandle(bmp.GetHicon());
        }

        public static Icon MakeTransparentIcon(Bitmap bmp, Color? maskColor = null)
        {
            maskColor = maskColor ?? Color.Magenta;
            bmp.MakeTransparent((Color)maskColor);
            return Icon.FromHandle(bmp.GetHicon());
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
        public static Icon iconInfo16 { get { return MakeIcon(imageInfo16); } }
        public static Icon iconWarn16 { get { return MakeIcon(imageWarn16); } }
        public static Icon iconError16 { get { return MakeIcon(imageError16); } }

        public static Bitmap imageClose11 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageClose11")); } }
        public static Icon iconClose11 { get { return MakeIcon(imageClose11); } }
        public static Bitmap imageClose16 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageClose16")); } }
        public static Icon iconClose16 { get { return MakeIcon(imageClose16); } }

        public static Bitmap imageDropDown16 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageDropDown16")); } }
        public static Icon iconDropDown16 { get { return MakeIcon(imageDropDown16); } }
        public static Bitmap imageDropDown11x16 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageDropDown11x16")); } }
        public static Icon iconDropDown11x16 { get { return MakeIcon(imageDropDown11x16); } }

        public static Bitmap imageFind16 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageFind16")); } }
        public static Icon iconFind16 { get { return MakeIcon(imageFind16); } }
        public static Bitmap imageFindPrev16 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageFindPrev16")); } }
        public static Icon iconFindPrev16 { get { return MakeIcon(imageFindPrev16); } }
        public static Bitmap imageFindNext16 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageFindNext16")); } }
        public static Icon iconFindNext16 { get { return MakeIcon(imageFindNext16); } }
        public static Bitmap imageFindMatchCase16 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageFindMatchCase16")); } }
        public static Icon iconFindMatchCase16 { get { return MakeIcon(imageFindMatchCase16); } }
        public static Bitmap imageFindMatchWord16 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageFindMatchWord16")); } }
        public static Icon iconFindMatchWord16 { get { return MakeIcon(imageFindMatchWord16); } }
        public static Bitmap imageFindMatchRegex16 { get { return MakeTransparentBitmap((Bitmap)ResourceManager.GetObject("imageFindMatchRegex16")); } }
        public static Icon iconFindMatchRegex16 { get { return MakeIcon(imageFindMatchRegex16); } }
    }
}
