/*
 * Hosts a fixed-size label that draws itself as an etched separator and lets the user drag it
 * sideways to resize another strip item. A mouse-down with the left button on a horizontally
 * laid-out strip records the start point in screen coordinates, captures the mouse and raises
 * TrackStart. Each later move computes the horizontal offset from that start, clamped so the
 * separator cannot pass the strip's right edge, raises Tracking, and, unless a handler marks the
 * event handled, sets the width of TrackControl when its style is Fixed. Mouse-up ends the drag
 * and applies the final offset the same way through TrackEnd. TrackControl cannot be swapped while
 * a drag is in progress.
 */
namespace AlbeTix.FormEx
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Drawing.Design;
    using System.ComponentModel;
    using System.Windows.Forms.Design;

    /// <summary>
    /// Inherits from ToolStripControlHost and behaves similar to a ToolStripSeparator but can be dragged.
    /// </summary>
    [DesignerCategory("code")]
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
    [ToolboxBitmap(typeof(ToolStripControlHost))]
    public class ToolStripTrackableSeparator : ToolStripControlHost
    {
        /// <summary>
        /// Width and height of the separator in pixels; both the hosted label and DefaultSize use
        /// them.
        /// </summary>
        private const int WINBAR_SEPARATORTHICKNESS = 8;
        private const int WINBAR_SEPARATORHEIGHT = 25;

        /// <summary>
        /// Item whose CustomWidth is changed by dragging; null means drags only raise events.
        /// </summary>
        private IToolStripSizableItem m_trackControl = null;

        /// <summary>
        /// True from a left-button mouse-down until the matching mouse-up; Label_MouseMove only
        /// resizes while it is set.
        /// </summary>
        private bool m_isDragging = false;

        /// <summary>
        /// Screen position of the mouse-down; each drag offset is measured from its X coordinate.
        /// </summary>
        Point m_beginTrackPos;
        /// <summary>
        /// Rightmost screen X used in offsets, so the label cannot be dragged past the owner's
        /// display area.
        /// </summary>
        private int m_maxX;
        /// <summary>
        /// Width of TrackControl at mouse-down, recorded only when its style is Fixed; offsets are
        /// added to this value.
        /// </summary>
        int m_beginTrackWidth;

        public IToolStripSizableItem TrackControl {
            get { return m_trackControl; }
            set {
                // Assignments made during a drag are ignored, so the item that was being resized
                // at mouse-down keeps receiving width updates until mouse-up.
                m_trackControl = m_isDragging ? m_trackControl : value;
            }
        }

        #region Properties - Hidden

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ImageLayout BackgroundImageLayout
        {
            get { return base.BackgroundImageLayout; }
            set { base.BackgroundImageLayout = value; }
        }

        public override bool CanSelect
        {
            // The separator can be selected only in design mode, so at run time clicks go to
            // dragging rather than item selection.
            get { return this.DesignMode; }
        }

        protected override Size DefaultSize
        {
            // Always the 8 by 25 separator size, whatever the base default would be.
            get { return new Size(WINBAR_SEPARATORTHICKNESS, WINBAR_SEPARATORHEIGHT); }
        }

        protected override Padding DefaultMargin
        {
            get { return Padding.Empty; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get { return base.Text; }
            // Any assigned text is replaced by an empty string, so the label never shows text over
            // the drawn lines.
            set { base.Text = "";}
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Size Size
        {
            get { return base.Size; }
            // Any requested size is replaced by DefaultSize, which keeps the separator at 8 by 25.
            set { base.Size = DefaultSize; }
        }

        /// <summary>
        /// Shorthand access to the Label control.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Label Label
        {
            // Casts the hosted control, which CreateControlInstance always creates as a Label.
            get { return (Label)this.Control; }
        }

        #endregion

        #region Constructors [public] (2)

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolStripTrackableSeparator"/> class.
        /// </summary>
        public ToolStripTrackableSeparator() : base(CreateControlInstance())
        {
            // I prefer to set these properties in code to make it clear what appearance should
            //  be
            this.BackColor = Color.Transparent;
            // This goes through the Size override, which stores DefaultSize whatever value is
            // passed.
            this.Size = new Size(WINBAR_SEPARATORTHICKNESS, WINBAR_SEPARATORHEIGHT);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolStripTrackableSeparator"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public ToolStripTrackableSeparator(string name) : this()
        {
            // Sets the item name after the parameterless constructor has built the label.
            this.Name = name;
        }

        #endregion Constructors

        /// <summary>
        /// Creates the label instance.
        /// </summary>
        /// <returns></returns>
        private static Control CreateControlInstance()
        {
            // AutoSize is turned off so the label keeps the separator size instead of sizing
            // itself to its text.
            Label l = new Label();
            l.AutoSize = false;
            l.Size = new Size(WINBAR_SEPARATORTHICKNESS, WINBAR_SEPARATORHEIGHT);
            l.TextAlign = ContentAlignment.MiddleCenter;

            return l;
        }

        #region Events [public] (3)

        /// <summary>
        /// All three events receive the horizontal drag offset; a handler can set Handled to stop
        /// the separator from resizing TrackControl itself.
        /// </summary>
        public event ToolStripTrackableSeparatorEventHandler TrackStart;
        public event ToolStripTrackableSeparatorEventHandler Tracking;
        public event ToolStripTrackableSeparatorEventHandler TrackEnd;

        #endregion Events

        #region Methods [protected] (6)

        /// <summary>
        /// Subscribes control to the events.
        /// </summary>
        /// <param name="control">The control.</param>
        protected override void OnSubscribeControlEvents(Control control)
        {
            // Hooks the label's mouse events that drive dragging; OnUnsubscribeControlEvents
            // removes the same three handlers.
            if (Label != null)
            {
                Label.MouseDown += Label_MouseDown;
                Label.MouseMove += Label_MouseMove;
                Label.MouseUp += Label_MouseUp;
            }
            base.OnSubscribeControlEvents(control);
        }

        protected override void OnUnsubscribeControlEvents(Control control)
        {
            if (Label != null)
            {
                Label.MouseDown -= Label_MouseDown;
                Label.MouseMove -= Label_MouseMove;
                Label.MouseUp -= Label_MouseUp;
            }
            base.OnUnsubscribeControlEvents(control);
        }

        /// <summary>
        /// Returns the base preferred size with the width fixed to the separator thickness.
        /// </summary>
        public override Size GetPreferredSize(Size constrainingSize)
        {
            Size preferredSize = base.GetPreferredSize(constrainingSize);
            // The height comes from the base layout, but the width always stays at the separator
            // thickness.
            preferredSize.Width = WINBAR_SEPARATORTHICKNESS;
            return preferredSize;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // draw two vertical lines in dark and two lines next to the dark lines in light to make
            // the 3D impact

            int top = e.ClipRectangle.Top + 4;
            int bottom = e.ClipRectangle.Bottom - 5;
            // The X positions of the two dark lines, 2 pixels apart around the centre; with width 8
            // they land at 2 and 4.
            int leftLineX = e.ClipRectangle.Left + e.ClipRectangle.Width / 2 - 2;
            int rightLineX = e.ClipRectangle.Left + e.ClipRectangle.Width / 2;
            e.Graphics.DrawLine(SystemPens.ControlDark, leftLineX, top, leftLineX, bottom);
            e.Graphics.DrawLine(SystemPens.ControlDark, rightLineX, top, rightLineX, bottom);
            // Each light line sits one pixel right of and one pixel below its dark line, which
            // gives the etched look; for a full paint, x 3 and 5 from y 5 to 21.
            e.Graphics.DrawLine(SystemPens.ControlLightLight, leftLineX + 1, top + 1, leftLineX + 1, bottom + 1);
            e.Graphics.DrawLine(SystemPens.ControlLightLight, rightLineX + 1, top + 1, rightLineX + 1, bottom + 1);
        }

        private void Label_MouseDown(object sender, MouseEventArgs e)
        {
            // Dragging works only on an enabled item in the main strip area of a horizontally
            // laid-out strip, not in the overflow or a drop-down.
            if (!Enabled || IsOnOverflow || IsOnDropDown || !IsVertical)
            {
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                Label l = (Label)sender;
                m_beginTrackPos = l.PointToScreen(e.Location);
                // Top-left point where the label would touch the owner's right and bottom display
                // edges, after subtracting the item's margins and the label size.
                var maxLabelPos = new Point(Owner.DisplayRectangle.Right - Margin.Horizontal - l.Width, Owner.DisplayRectangle.Bottom - Margin.Vertical - l.Height);
                // Only the X coordinate is kept, in screen terms; for example, if the mouse-down
                // is at screen X 500 and this is 700, offsets can never be more than 200.
                m_maxX = Owner.PointToScreen(maxLabelPos).X;

                // Event start processing
                ToolStripTrackableSeparatorEventArgs tseArgs = new ToolStripTrackableSeparatorEventArgs(0);
                TrackStart?.Invoke(this, tseArgs);
                // The start width is recorded only when no TrackStart handler has handled the
                // event and the tracked item has a Fixed style.
                if (!tseArgs.Handled && m_trackControl != null)
                {
                    if (m_trackControl.CustomStyle == ToolStripSizableItemStyles.Fixed)
                    {
                        m_beginTrackWidth = m_trackControl.Width;
                    }
                }
                // Event end processing

                l.Capture = true;
                // Mouse capture keeps move and up events coming to the label even after the
                // pointer leaves its small area.
                m_isDragging = true;
            }
        }

        /// <summary>
        /// Detects whether the separator stands upright, i.e. the containing ToolStrip is laid out horizontally.
        /// </summary>
        private bool IsVertical
        {
            get
            {
                // Menus and vertical stack layouts return false; every other layout style,
                // including Flow and Table, counts as upright.
                ToolStrip ownerStrip = Owner;
                if (ownerStrip is ToolStripDropDownMenu)
                    return false;
                else
                    switch (ownerStrip.LayoutStyle)
                    {
                        case ToolStripLayoutStyle.VerticalStackWithOverflow:
                            {
                                return false;
                            }
                        default:
                            return true;
                    }
            }
        }

        private void Label_MouseMove(object sender, MouseEventArgs e)
        {
            if (!Enabled || IsOnOverflow || IsOnDropDown || !IsVertical)
            {
                return;
            }

            // The split cursor shows on every qualifying move, whether or not a drag is in
            // progress.
            Cursor.Current = Cursors.VSplit;

            if (m_isDragging)
            {
                var pos = ((Label)sender).PointToScreen(e.Location);
                // Clamped only on the right; moving left can give any negative offset.
                int deltaX = Math.Min(pos.X, m_maxX) - m_beginTrackPos.X;
                // Event start processing
                ToolStripTrackableSeparatorEventArgs tseArgs = new ToolStripTrackableSeparatorEventArgs(deltaX);
                Tracking?.Invoke(this, tseArgs);
                if (!tseArgs.Handled && m_trackControl != null)
                {
                    if (m_trackControl.CustomStyle == ToolStripSizableItemStyles.Fixed)
                    {
                        // Negative results are clamped to zero; for example, a start width of 120
                        // and an offset of -150 give a width of 0 rather than -30.
                        m_trackControl.CustomWidth = Math.Max(0, m_beginTrackWidth + deltaX);
                    }
                } // Event end processing
            }
        }

        private void Label_MouseUp(object sender, MouseEventArgs e)
        {
            // Unlike the other handlers, IsVertical is not checked here, so a drag that has
            // already started ends whenever the item is enabled and sits in the main strip area.
            if (!Enabled || IsOnOverflow || IsOnDropDown)
            {
                return;
            }
            if (m_isDragging && e.Button == MouseButtons.Left)
            {
                // The flag and capture are cleared before TrackEnd is raised, so TrackControl can
                // be reassigned from a TrackEnd handler.
                m_isDragging = false;
                Label l = (Label)sender;
                l.Capture = false;

                var pos = l.PointToScreen(e.Location);
                int deltaX = Math.Min(pos.X, m_maxX) - m_beginTrackPos.X;
                // Event start processing
                ToolStripTrackableSeparatorEventArgs tseArgs = new ToolStripTrackableSeparatorEventArgs(deltaX);
                TrackEnd?.Invoke(this, tseArgs);
                if (!tseArgs.Handled && m_trackControl != null)
                {
                    if (m_trackControl.CustomStyle == ToolStripSizableItemStyles.Fixed)
                    {
                        // Applies the final offset with the same clamping as during the move, so
                        // the end width matches the last tracked width when the pointer has not
                        // moved since.
                        m_trackControl.CustomWidth = Math.Max(0, m_beginTrackWidth + deltaX);
                    }
                } // Event end processing
            }
        }

        #endregion Methods
    }
}
