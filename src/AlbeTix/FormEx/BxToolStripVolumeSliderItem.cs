/*
 * Hosts a BxVolumeSlider so it can be placed on any kind of tool strip, and shows its settings and
 * events as those of the strip item. The constructor creates the slider. Every range, volume and
 * mute property reads and writes the slider directly, so the item keeps no copy of those values.
 * When ToolStripControlHost subscribes the hosted control's events, the slider's VolumeChanged and
 * MuteChanged are re-raised as the item's own events; unsubscribing removes both handlers. Sizing
 * also comes from the slider: DefaultSize uses its preferred default size and GetPreferredSize
 * uses its current size.
 */
namespace AlbeTix.FormEx
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Linq;

    /// <summary>
    /// Represents a volume slider type contained inside the ToolStrip.
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All)]
    public class BxToolStripVolumeSliderItem : ToolStripControlHost
    {
        #region Constructors

        /// <summary>
        /// Casts the hosted control, which the constructor always creates as a BxVolumeSlider.
        /// </summary>
        public BxVolumeSlider Slider {
            get { return (BxVolumeSlider)Control; }
        }

        public BxToolStripVolumeSliderItem()
            : base(new BxVolumeSlider())
        {
            // Clears the item's margin and padding so the slider fills the space the strip gives
            // the item.
            Margin = Padding.Empty;
            Padding = Padding.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BxToolStripVolumeSliderItem" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public BxToolStripVolumeSliderItem(string name) : this()
        {
            this.Name = name;
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the volume changed.
        /// </summary>
        public event EventHandler VolumeChanged;
        /// <summary>
        /// Occurs when the mute state changed.
        /// </summary>
        public event EventHandler MuteChanged;
        #endregion

        #region Properties (All in Control)

        /// <summary>
        /// These DefaultValue attributes tell the designer which values to leave out of generated
        /// code; the values themselves live only in the slider.
        /// </summary>
        [DefaultValue(10)]
        public int LargeChange {
            get { return Slider.LargeChange; }
            set { Slider.LargeChange = value; }
        }

        [DefaultValue(100)]
        public int Maximum {
            get { return Slider.Maximum; }
            set { Slider.Maximum = value; }
        }
        [DefaultValue(0)]
        public int Minimum {
            get { return Slider.Minimum; }
            set { Slider.Minimum = value; }
        }
        [DefaultValue(Orientation.Horizontal)]
        public Orientation Orientation {
            get { return Slider.Orientation; }
            set { Slider.Orientation = value; }
        }
        [DefaultValue(1)]
        public int SmallChange {
            get { return Slider.SmallChange; }
            set { Slider.SmallChange = value; }
        }
        [DefaultValue(10)]
        public int TickFrequency {
            get { return Slider.TickFrequency; }
            set { Slider.TickFrequency = value; }
        }
        [DefaultValue(0)]
        public int Volume {
            get { return Slider.Volume; }
            set { Slider.Volume = value; }
        }
        [DefaultValue(true)]
        public bool AllowMute {
            get { return Slider.AllowMute; }
            set { Slider.AllowMute = value; }
        }
        [DefaultValue(true)]
        public bool Muted {
            get { return Slider.Muted; }
            set { Slider.Muted = value; }
        }
        #endregion

        #region Properties - Hide
        /// <summary>
        /// Gets the current volume icon.
        /// </summary>
        /// <value>The current volume icon.</value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Bitmap CurrentVolumeBitmap {
            // Read-only pass-through to the slider's current icon; hidden from the designer and
            // IntelliSense.
            get { return Slider.CurrentVolumeBitmap; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static Bitmap GetVolumeBitmap(int volume, bool muted)
        {
            // Static forwarder, so callers can get the icon for any volume and mute state without
            // creating an item.
            return BxVolumeSlider.GetVolumeBitmap(volume, muted);
        }

        // Need import as it is not the same as Control's GetPreferredSize()
        public override Size GetPreferredSize(Size constrainingSize)
        {
            // Ignores the constraining size and reports the slider's current size, so the strip
            // lays the item out at whatever size the slider already has.
            return Slider.Size;
        }
        #endregion

        #region override Methods
        public override bool Focused
        {
            get
            {
                // The item counts as focused when the slider itself, its track bar or its mute
                // check box has focus.
                return this.Slider.Focused || this.Slider.TrackBar.Focused || this.Slider.CheckMute.Focused;
            }
        }
        #endregion

        protected override Size DefaultSize
        {
            get
            {
                // Takes the initial size from the slider type rather than from
                // ToolStripControlHost.
                return BxVolumeSlider.PreferredDefaultSize;
            }
        }

        protected override void OnSubscribeControlEvents(Control control)
        {
            // Uses the Slider property rather than the control argument; both refer to the same
            // hosted control.
            if (Slider != null) {
                Slider.VolumeChanged += new System.EventHandler(VolumeTrackBar_VolumeChanged);
                Slider.MuteChanged += new System.EventHandler(VolumeTrackBar_MuteChanged);
            }
            // The base call is still needed so the standard control events keep reaching the item.
            base.OnSubscribeControlEvents(control);
        }

        protected override void OnUnsubscribeControlEvents(Control control)
        {
            if (Slider != null) {
                // Removing a newly created delegate works because delegates compare equal by
                // target and method, so this detaches the handlers added at subscribe time.
                Slider.VolumeChanged -= new System.EventHandler(VolumeTrackBar_VolumeChanged);
                Slider.MuteChanged -= new System.EventHandler(VolumeTrackBar_MuteChanged);
            }
            base.OnUnsubscribeControlEvents(control);
        }

        #region Event Handler
        private void VolumeTrackBar_VolumeChanged(object sender, System.EventArgs e)
        {
            // Re-raises the event with the item as sender and new empty arguments, so subscribers
            // see the strip item rather than the inner slider.
            VolumeChanged?.Invoke(this, new System.EventArgs());
        }

        private void VolumeTrackBar_MuteChanged(object sender, System.EventArgs e)
        {
            // Same forwarding as for volume: the item is the sender and fresh EventArgs are
            // passed.
            MuteChanged?.Invoke(this, new System.EventArgs());
        }
        #endregion
    }
}
