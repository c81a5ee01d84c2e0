/*
 * Lets a tool strip text box size itself to a fixed width or share the strip's free width, and
 * select all its text when it gets focus from the keyboard. The text box answers GetPreferredSize
 * through CalcPreferredSize, which walks the owner's visible items and subtracts the room the
 * other items take. Its width properties clamp one another and ask the owner to lay out again when
 * the value changes. Focus handling reads the live mouse button state: it selects on GotFocus when
 * no button is down, otherwise on the first mouse-up with an empty selection. LostFocus clears the
 * flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;


namespace AlbeTix.FormEx
{
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    class BxToolStripCustomItems
    {
    }

    #region Utility

    public class ToolStripSizableItemUtil
    {

        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern short GetAsyncKeyState(int vkey);

        /// <summary>
        /// Returns defaultSize unchanged when the item can't resize now or uses the Default style;
        /// otherwise only the width is changed.
        /// </summary>
        public static Size CalcPreferredSize(Size defaultSize, ToolStripItem thisItem, IToolStripSizableItem iSizable)
        {
            Size size = defaultSize;
            if (!iSizable.IsSizableNow() || iSizable.CustomStyle == ToolStripSizableItemStyles.Default)
            {
                return size;
            }
            // Starts from the owner's display width, minus the overflow button and its margin when
            // that button is visible.
            int iTotalWidth = thisItem.Owner.DisplayRectangle.Width;

            if (thisItem.Owner.OverflowButton.Visible)
            {
                iTotalWidth -= thisItem.Owner.OverflowButton.Width + thisItem.Owner.OverflowButton.Margin.Horizontal;
            }


            int iSpringCount = 0;   // Spring要素の数
            int iSizableCount = 0;  // Sizable要素の数
            int iAvailableWidth = iTotalWidth;
            int iMinimumSpringWidth = 0;
            int iBeforeWidth = 0;
            int iThisItemWidth = 0;
            bool hitThis = false;
            // Skips items on the overflow. Every counted item's margin is taken from the available
            // width. Non-sizable items and other sizable non-Spring items also take their current
            // width from it, so Spring items share what remains.
            foreach (ToolStripItem item in thisItem.Owner.Items)
            {
                if (item.IsOnOverflow)
                {
                    continue;
                }
                //現在のコントロールの場合
                if (thisItem == item)
                {
                    hitThis = true;
                    // Room for this item is the display width minus the widths and margins of the
                    // items before it, minus its own margin. For example, a 400 display width, 120
                    // used before and a margin of 2 give 278.
                    iThisItemWidth = thisItem.Owner.DisplayRectangle.Width - iBeforeWidth - item.Margin.Horizontal;
                }
                else
                {
                    iBeforeWidth += item.Width + item.Margin.Horizontal;
                }
                // From this item onward, a trackable separator tied to this item is taken off that
                // room as well.
                if (hitThis)
                {
                    if (item is ToolStripTrackableSeparator)
                    {
                        ToolStripTrackableSeparator trackSeparator = (ToolStripTrackableSeparator)item;
                        if (trackSeparator.TrackControl == thisItem)
                        {
                            iThisItemWidth -= trackSeparator.Width + trackSeparator.Margin.Horizontal;
                        }
                    }
                }

                iAvailableWidth -= item.Margin.Horizontal;
                iTotalWidth -= item.Margin.Horizontal;

                // 要素の数
                if (item is IToolStripSizableItem)
                {
                    iSizableCount++;
                    IToolStripSizableItem subIsizable = (IToolStripSizableItem)item;
                    if (subIsizable.CustomStyle == ToolStripSizableItemStyles.Spring)
                    {
                        iSpringCount++;
                        iMinimumSpringWidth += subIsizable.CustomMinimumWidth;
                    }
                    if (thisItem != item)
                    {
                        // 自分以外
                        if (subIsizable.CustomStyle != ToolStripSizableItemStyles.Spring)
                        {
                            iAvailableWidth -= item.Width;
                        }

                        if (subIsizable.CustomStyle != ToolStripSizableItemStyles.Default)
                        {
                            iTotalWidth -= subIsizable.CustomMinimumWidth;
                        }


                    }
                }
                else
                {
                    iAvailableWidth -= item.Width;
                    iTotalWidth -= item.Width;
                }
            }

            if (iSizable.CustomStyle == ToolStripSizableItemStyles.Fixed)
            {
                // For Fixed, the custom width is capped by the room left, then clamped to the
                // minimum and maximum. For example, CustomWidth 300, room 278, minimum 50 and
                // maximum 32767 give 278.
                int iWidth = Math.Min(iThisItemWidth,iSizable.CustomWidth);

                size.Width = Math.Min(iSizable.CustomMaximumWidth,Math.Max(iSizable.CustomMinimumWidth, iWidth));
                return size;
            }
            else if (iSizable.CustomStyle == ToolStripSizableItemStyles.Spring)
            {
                // For Spring, the available width is split evenly among the Spring items, this one
                // included, but never below this item's minimum. For example, 300 available across
                // 2 Spring items gives 150 each.
                size.Width = Math.Max(iSizable.CustomMinimumWidth,iAvailableWidth / iSpringCount);
                return size;
            }
            return size;
        }
        public static MouseButtons AsyncMouseButtons
        {
            get
            {
                MouseButtons buttons = MouseButtons.None;
                // GetAsyncKeyState returns a negative value while a key is down. The codes checked
                // here map to the left, right, middle and two extra buttons.
                if (ToolStripSizableItemUtil.GetAsyncKeyState(0x01) < 0)
                {
                    buttons |= MouseButtons.Left;
                }
                if (ToolStripSizableItemUtil.GetAsyncKeyState(0x02) < 0)
                {
                    buttons |= MouseButtons.Right;
                }
                if (ToolStripSizableItemUtil.GetAsyncKeyState(0x04) < 0)
                {
                    buttons |= MouseButtons.Middle;
                }
                if (ToolStripSizableItemUtil.GetAsyncKeyState(0x05) < 0)
                {
                    buttons |= MouseButtons.XButton1;
                }
                if (ToolStripSizableItemUtil.GetAsyncKeyState(0x06) < 0)
                {
                    buttons |= MouseButtons.XButton2;
                }
                return buttons;
            }
        }
    }

    #endregion

    #region ToolStripSizableTextBox
    [ToolboxBitmapAttribute(typeof(ToolStripTextBox))]
    public class ToolStripSizableTextBox : ToolStripTextBox, IToolStripSizableItem
    {
        public ToolStripSizableTextBox()
            : base()
        {
            // With the Default style, the text box keeps its usual size until CustomStyle is
            // changed.
            CustomStyle = ToolStripSizableItemStyles.Default;
            CustomWidth =  DEFAULT_WIDTH;
            CustomMinimumWidth = DEFAULT_MINIMUM_WIDTH;
        }
        public ToolStripSizableTextBox(string name)
            : this()
        {
            this.Name = name;
        }
        public override System.Drawing.Size GetPreferredSize(System.Drawing.Size constrainingSize)
        {
            return ToolStripSizableItemUtil.CalcPreferredSize(base.GetPreferredSize(constrainingSize), this, this);
        }
        #region Properties

        private const int MINIMUM_WIDTH = 10;
        private const int MAXIMUM_WIDTH = 32767;
        private const int DEFAULT_WIDTH = 100;

        private const int DEFAULT_MINIMUM_WIDTH = 50;
        private const int DEFAULT_MAXIMUM_WIDTH = 32767;

        protected ToolStripSizableItemStyles m_customStyle;

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(ToolStripSizableItemStyles.Default)]
        public ToolStripSizableItemStyles CustomStyle
        {
            get
            {
                return m_customStyle;
            }
            set
            {
                // Layout runs again only on a real change, and only when the item has an owner.
                if (m_customStyle != value)
                {
                    m_customStyle = value;
                    if (this.Owner != null)
                    {
                        this.Owner.PerformLayout();
                    }
                }
            }
        }
        protected int m_customWidth = DEFAULT_WIDTH;

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(DEFAULT_WIDTH)]
        public virtual int CustomWidth
        {
            get
            {
                return m_customWidth;
            }
            set
            {
                // Clamped to the current minimum and maximum; for example, 20 with a minimum of 50
                // becomes 50. Layout is redone only for Fixed, because the Spring calculation does
                // not read CustomWidth.
                int tmp = Math.Min(Math.Max(value, m_customMinimumWidth), m_customMaximumWidth);
                if (m_customWidth != tmp)
                {
                    m_customWidth = tmp;
                    if (m_customStyle == ToolStripSizableItemStyles.Fixed && this.Owner != null)
                    {
                        this.Owner.PerformLayout();
                    }
                }
            }
        }

        protected int m_customMinimumWidth = DEFAULT_MINIMUM_WIDTH;

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(DEFAULT_MINIMUM_WIDTH)]
        public virtual int CustomMinimumWidth
        {
            get
            {
                return m_customMinimumWidth;
            }
            set
            {
                // The minimum is kept within 10..32767, and the maximum is raised to match if it
                // would fall below. For non-Default styles, CustomWidth is then pulled back into
                // range.
                m_customMinimumWidth = Math.Min(Math.Max(value, MINIMUM_WIDTH), MAXIMUM_WIDTH);
                m_customMaximumWidth = Math.Max(m_customMaximumWidth,m_customMinimumWidth);

                if (m_customStyle != ToolStripSizableItemStyles.Default &&  m_customWidth < m_customMinimumWidth)
                {
                    CustomWidth = m_customMinimumWidth;
                }else if(m_customStyle == ToolStripSizableItemStyles.Fixed && m_customWidth > m_customMaximumWidth)
                {
                    CustomWidth = m_customMaximumWidth;
                }
            }
        }
        protected int m_customMaximumWidth = DEFAULT_MAXIMUM_WIDTH;

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(DEFAULT_MAXIMUM_WIDTH)]
        public virtual int CustomMaximumWidth
        {
            get
            {
                return m_customMaximumWidth;
            }
            set
            {
                // Mirrors the minimum setter: the maximum is kept within 10..32767, and the
                // minimum is lowered to it when needed.
                m_customMaximumWidth = Math.Min(Math.Max(value, MINIMUM_WIDTH), MAXIMUM_WIDTH);
                m_customMinimumWidth = Math.Min(m_customMinimumWidth, m_customMaximumWidth);
                if (m_customStyle != ToolStripSizableItemStyles.Default && m_customWidth < m_customMinimumWidth)
                {
                    CustomWidth = m_customMinimumWidth;
                }
                else if (m_customStyle == ToolStripSizableItemStyles.Fixed && m_customWidth > m_customMaximumWidth)
                {
                    CustomWidth = m_customMaximumWidth;
                }
            }
        }



        #endregion Properties

        #region IToolStripSizableItem メンバ


        /// <summary>
        /// Sizing is off in the designer, on the overflow menu and on vertical strips, so
        /// CalcPreferredSize keeps the default size in those cases.
        /// </summary>
        public bool IsSizableNow()
        {
            if (this.DesignMode)
            {
                return false;
            }
            if (this.IsOnOverflow)
            {
                return false;
            }
            if (this.Owner.Orientation == Orientation.Vertical)
            {
                return false;
            }
            return true;
        }

        #endregion
        #region Properties for SelectAllOnFocus
        private bool m_selectAllOnFocus = true;

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(true)]
        public bool SelectAllOnFocus
        {
            get
            {
                return m_selectAllOnFocus;
            }
            set
            {
                m_selectAllOnFocus = value;
            }
        }
        #endregion
        #region Code for SelectAllOnFocus

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // When focus came by mouse, all text is selected on the first mouse-up, but only if
            // the user did not drag out a selection.
            if (SelectAllOnFocus && !m_selectAllDone && SelectionLength == 0)
            {
                SelectAll();  // we missed the entry focus doing this on GotFocus, so dance around it here
                m_selectAllDone = true;
            }
        }
        private bool m_selectAllDone;
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Keyboard focus selects all at once; when a mouse button is down, selection is left
            // to OnMouseUp.
            if (SelectAllOnFocus && ToolStripSizableItemUtil.AsyncMouseButtons == MouseButtons.None)  // if you get the focus by mouse, don't SelectAll
            {
                SelectAll();
                m_selectAllDone = true;
            }
        }

        protected override void OnLostFocus( EventArgs e )
        {
            base.OnLostFocus(e);
            // Cleared so the next focus selects all again.
            m_selectAllDone = false;
        }


        #endregion
        #region IToolStripSizableItem メンバ


        /// <summary>
        /// Explicit interface member that exposes the item's Width for the sizing calculation.
        /// </summary>
        int IToolStripSizableItem.Width
        {
            get { return this.Width; }
        }

        #endregion
    }
    #endregion

}
