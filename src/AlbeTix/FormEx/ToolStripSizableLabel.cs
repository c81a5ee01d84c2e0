/*
 * Gives a tool strip label its own width settings (a style, a target width, and a minimum and
 * maximum) that a shared helper reads when the strip asks for the preferred size. The three width
 * properties keep each other in range: changing either bound can move the other bound and,
 * depending on the style, the target width. Changes that can affect layout call PerformLayout on
 * the owning strip so the new width takes effect at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Layout;

namespace AlbeTix.FormEx {
    [ToolboxBitmap(typeof(ToolStripLabel))]
    public class ToolStripSizableLabel : ToolStripLabel, IToolStripSizableItem {

        /// <summary>
        /// Hard limits for the two bound properties: any value assigned to them is clamped into 10
        /// through 32767.
        /// </summary>
        private const int MINIMUM_WIDTH = 10;
        private const int MAXIMUM_WIDTH = 32767;

        private const int DEFAULT_WIDTH = 100;
        private const int DEFAULT_MINIMUM_WIDTH = 30;
        private const int DEFAULT_MAXIMUM_WIDTH = 32767;

        /// <summary>
        /// These fields start at the defaults because the constructor's CustomWidth assignment
        /// clamps against the bounds already stored here.
        /// </summary>
        protected int m_customWidth = DEFAULT_WIDTH;
        protected int m_customMinimumWidth = DEFAULT_MINIMUM_WIDTH;
        protected int m_customMaximumWidth = DEFAULT_MAXIMUM_WIDTH;
        protected ToolStripSizableItemStyles m_customStyle = default(ToolStripSizableItemStyles);

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(ToolStripSizableItemStyles.Default)]
        public ToolStripSizableItemStyles CustomStyle {
            get {
                return m_customStyle;
            }
            set {
                // Layout is redone only when the value really changes and the item sits on a tool
                // strip.
                if (m_customStyle != value) {
                    m_customStyle = value;
                    if (Owner != null) {
                        Owner.PerformLayout();
                    }
                }
            }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(DEFAULT_WIDTH)]
        public virtual int CustomWidth {
            get {
                return m_customWidth;
            }
            set {
                // The target is clamped into the current bounds, so 5 with bounds 30 and 32767 is
                // stored as 30; layout is redone only in the Fixed style.
                int nWidth = Math.Min(Math.Max(value, m_customMinimumWidth), m_customMaximumWidth);
                if (m_customWidth != nWidth) {
                    m_customWidth = nWidth;
                    if (m_customStyle == ToolStripSizableItemStyles.Fixed && Owner != null) {
                        Owner.PerformLayout();
                    }
                }
            }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(DEFAULT_MINIMUM_WIDTH)]
        public virtual int CustomMinimumWidth {
            get {
                return m_customMinimumWidth;
            }
            set {
                m_customMinimumWidth = Math.Min(Math.Max(value, MINIMUM_WIDTH), MAXIMUM_WIDTH);
                // Raising the minimum pulls the maximum up so the range never inverts. The width
                // is then reset through CustomWidth: it is raised to the minimum for any style but
                // the enum's zero value, and lowered to the maximum only in the Fixed style.
                m_customMaximumWidth = Math.Max(m_customMaximumWidth, m_customMinimumWidth);
                if (m_customStyle != default(ToolStripSizableItemStyles) && m_customWidth < m_customMinimumWidth) {
                    CustomWidth = m_customMinimumWidth;
                } else {
                    if (m_customStyle == ToolStripSizableItemStyles.Fixed && m_customWidth > m_customMaximumWidth) {
                        CustomWidth = m_customMaximumWidth;
                    }
                }
            }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(DEFAULT_MAXIMUM_WIDTH)]
        public virtual int CustomMaximumWidth {
            get {
                return m_customMaximumWidth;
            }
            set {
                // Setting 5 stores 10, the hard floor. The next line lowers a minimum of 30 to 10,
                // and in the Fixed style a width of 100 is then cut to 10.
                m_customMaximumWidth = Math.Min(Math.Max(value, MINIMUM_WIDTH), MAXIMUM_WIDTH);
                m_customMinimumWidth = Math.Min(m_customMinimumWidth, m_customMaximumWidth);
                if (m_customStyle != default(ToolStripSizableItemStyles) && m_customWidth < m_customMinimumWidth) {
                    CustomWidth = m_customMinimumWidth;
                } else {
                    if (m_customStyle == ToolStripSizableItemStyles.Fixed && m_customWidth > m_customMaximumWidth) {
                        CustomWidth = m_customMaximumWidth;
                    }
                }
            }
        }

        public bool IsSizableNow() {
            // Owner is dereferenced here, so call this only while the item belongs to a tool
            // strip.
            if (DesignMode || IsOnOverflow || (Owner.Orientation == Orientation.Vertical)) {
                return false;
            }
            return true;
        }

        public ToolStripSizableLabel()
            : base() {
            // A new item has no owner yet, so these setters trigger no layout; the width stays 100
            // and the minimum 30 against a maximum of 32767.
            CustomStyle = ToolStripSizableItemStyles.Default;
            CustomWidth = DEFAULT_WIDTH;
            CustomMinimumWidth = DEFAULT_MINIMUM_WIDTH;
        }

        public ToolStripSizableLabel(string name)
            : this() {
            Name = name;
        }

        public override Size GetPreferredSize(Size constrainingSize) {
            // The label's own preferred size and this item go to the shared helper, so both
            // sizable item types size themselves through the same code.
            return ToolStripSizableItemUtil.CalcPreferredSize(base.GetPreferredSize(constrainingSize), this, this);
        }

        /// <summary>
        /// The width the strip actually laid out, as distinct from CustomWidth, which is only the
        /// requested target.
        /// </summary>
        int IToolStripSizableItem.Width {
            get {
                return base.Width;
            }
        }
    }

}
