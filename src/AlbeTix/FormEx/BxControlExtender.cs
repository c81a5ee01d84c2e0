using System.Reflection;
using System.Windows.Forms;

namespace AlbeTix.FormEx
{
    public static class BxControlExtender
    {
        /// <summary>
        /// Sets the protected DoubleBuffered property, which callers outside the control cannot
        /// reach.
        /// </summary>
        public static void SetDoubleBuffering(this Control control, bool enabled)
        {
            typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(control, enabled, null);
        }
    }
}
