/*
 * Adds a designer-visible MouseHover event to a status-strip label: when the base item reports a
 * hover, OnMouseHover raises this event with the same arguments before running the base handling.
 */
namespace AlbeTix.FormEx
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    /// <summary>
    /// ToolStripStatusLabel that exposes the MouseHover event to the designer.
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.StatusStrip)]
    [ToolboxBitmap(typeof(ToolStripStatusLabel))]
    public class ToolStripStatusLabelEx : ToolStripStatusLabel
    {
        protected bool m_fixMouseHoverBehavior = false;

        /// <summary>
        /// The attributes make the event appear in the designer's event list and be written into
        /// designer code.
        /// </summary>
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler MouseHover;

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(false)]
        public virtual bool FixMouseHoverBehavior {
            get { return this.m_fixMouseHoverBehavior; }
            set { this.m_fixMouseHoverBehavior = value; }
        }

        #region Event Handling Methods

        protected override void OnMouseHover(EventArgs e)
        {
            // Subscribers run before the base handler, because the base call comes after this
            // line.
            MouseHover?.Invoke(this, e);
            base.OnMouseHover(e);
        }
        #endregion Event Handling Methods
    }
}
