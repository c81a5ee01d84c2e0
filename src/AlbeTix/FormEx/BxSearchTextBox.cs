/*
 * A TextBox that hosts child controls inside its own client area: a search image, a cancel button
 * that clears the text and an optional drop-down button. OnLayoutSubControls places them and also
 * sets the native edit margins so that typed text does not run under them. Changes to size, font,
 * enabled state, text and the style properties all route back to that layout method. StartSearch
 * is raised at once by Enter, or by a restartable timer after text changes when
 * AllowAutoSearchStart is on. DropDown is raised by Alt+Down or by a left press on the drop-down
 * button. The constructor must create the children before laying them out and subscribing events,
 * because those methods dereference them.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace AlbeTix.FormEx
{
    public class BxSearchTextBox : TextBox
    {
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

        /// <summary>
        /// Win32 EM_SETMARGINS message and its flags, sent by SetTextBoxMergins.
        /// </summary>
        private const int EM_SETMARGINS = 0x00D3;
        private const int EC_LEFTMARGIN = 0x0001;
        private const int EC_RIGHTMARGIN = 0x0002;

        /// <summary>
        /// Starting size of each child control; a custom image later resizes its control to the
        /// image size plus one pixel.
        /// </summary>
        private const int DEFAULT_BUTTON_WIDTH = 13;
        private const int DEFAULT_BUTTON_HEIGHT = 17;

        /// <summary>
        /// Images loaded from resources. The m_*Bmp fields below point either at these or at copies
        /// built from the Image properties.
        /// </summary>
        protected Bitmap m_defaultSearchBmp = null;
        protected Bitmap m_defaultCancelBmp = null;
        protected Bitmap m_defaultDropDownBmp = null;

        protected Bitmap m_searchBmp = null;
        protected Bitmap m_cancelBmp = null;
        protected Bitmap m_dropDownBmp = null;

        /// <summary>
        /// Debounce timer for automatic search. ReservationAutoSearch restarts it on each text
        /// change, and OnStartSearch stops it whenever StartSearch fires.
        /// </summary>
        protected Timer m_startSearchTimer = null;

        protected CheckBox m_cancelButton = null;
        protected CheckBox m_dropdownButton = null;
        protected PictureBox m_searchPictureBox = null;

        protected bool m_allowDropDown = false;
        protected bool m_allowAutoSearchStart = false;

        /// <summary>
        /// Milliseconds, used as Timer.Interval.
        /// </summary>
        public const int DefaultAutoSearchStartDelay = 800;
        protected int m_autoSearchStartDelay = DefaultAutoSearchStartDelay;

        protected BxSearchTextBoxStyles m_buttonStyle = BxSearchTextBoxStyles.CancelOnly;

        protected Color m_imageTransparentColor = Color.Magenta;
        protected string m_cueBannerText = null;

        protected Bitmap m_bitmapSearch = null;
        protected Image m_imageSearch = null;

        protected Bitmap m_bitmapCancel = null;
        protected Image m_imageCancel = null;

        protected Image m_imageDropDown = null;

        /// <summary>
        /// Margins last sent to the native edit control, in pixels.
        /// </summary>
        protected int m_curLeftMargin = 0;
        protected int m_curRightMargin = 0;

        public event EventHandler DropDown;
        public event EventHandler StartSearch;

        public BxSearchTextBox()
        {
            // Resources are looked up through the BxToolStripCustomItems type, so the bitmaps must
            // be stored under that type's resource names.
            var resources = new ComponentResourceManager(typeof(BxToolStripCustomItems));

            m_defaultSearchBmp = (Bitmap)resources.GetObject("SearchTextBox.SearchBmp");
            // The default images always treat Magenta as transparent; ImageTransparentColor
            // applies only to images set through the Image properties.
            m_defaultSearchBmp.MakeTransparent(Color.Magenta);

            m_defaultCancelBmp = (Bitmap)resources.GetObject("SearchTextBox.CancelBmp");
            m_defaultCancelBmp.MakeTransparent(Color.Magenta);

            m_defaultDropDownBmp = (Bitmap)resources.GetObject("SearchTextBox.DropDownBmp");
            m_defaultDropDownBmp.MakeTransparent(Color.Magenta);

            m_searchBmp = m_defaultSearchBmp;
            m_cancelBmp = m_defaultCancelBmp;
            m_dropDownBmp = m_defaultDropDownBmp;

            // ChildLabel and ChildButton report the text box's back colour as their own, so the
            // children blend into it.
            m_searchPictureBox = new ChildLabel();
            m_searchPictureBox.BackColor = Color.Transparent;
            if(!String.IsNullOrEmpty(Name)){
                m_searchPictureBox.Name = Name + "_searchButton";
            }
            m_searchPictureBox.Size = new Size(DEFAULT_BUTTON_WIDTH, DEFAULT_BUTTON_HEIGHT);
            m_searchPictureBox.Padding = new Padding(1, 1, 0, 0);
            m_searchPictureBox.Cursor = Cursors.Default;
            m_searchPictureBox.TabStop = false;

            m_cancelButton = new ChildButton();
            // Appearance.Button with AutoCheck false makes the CheckBox draw as a flat push button
            // whose Checked state changes only when code sets it, for example through
            // DropDownChecked. CheckedBackColor then highlights it.
            m_cancelButton.Appearance = Appearance.Button;
            m_cancelButton.AutoCheck = false;
            m_cancelButton.BackColor = Color.Transparent;
            m_cancelButton.ImageAlign = ContentAlignment.MiddleCenter;
            m_cancelButton.FlatAppearance.BorderSize = 0;
            m_cancelButton.FlatAppearance.CheckedBackColor = SystemColors.MenuHighlight;
            m_cancelButton.FlatAppearance.MouseDownBackColor = SystemColors.MenuHighlight;
            m_cancelButton.FlatAppearance.MouseOverBackColor = SystemColors.ActiveCaption;
            m_cancelButton.FlatStyle = FlatStyle.Flat;
            if (!String.IsNullOrEmpty(Name)) {
                m_cancelButton.Name = Name + "_cancelButton";
            }
            m_cancelButton.Size = new Size(DEFAULT_BUTTON_WIDTH, DEFAULT_BUTTON_HEIGHT);
            m_cancelButton.UseMnemonic = false;
            m_cancelButton.UseVisualStyleBackColor = false;
            m_cancelButton.Cursor = Cursors.Default;
            m_cancelButton.TabStop = false;

            m_dropdownButton = new ChildButton();
            m_dropdownButton.Appearance = Appearance.Button;
            m_dropdownButton.AutoCheck = false;
            m_dropdownButton.BackColor = Color.Transparent;
            m_dropdownButton.ImageAlign = ContentAlignment.MiddleCenter;
            m_dropdownButton.FlatAppearance.BorderSize = 0;
            m_dropdownButton.FlatAppearance.CheckedBackColor = SystemColors.MenuHighlight;
            m_dropdownButton.FlatAppearance.MouseDownBackColor = SystemColors.MenuHighlight;
            m_dropdownButton.FlatAppearance.MouseOverBackColor = SystemColors.ActiveCaption;
            m_dropdownButton.FlatStyle = FlatStyle.Flat;
            if (!String.IsNullOrEmpty(Name))
            {
                m_dropdownButton.Name = Name + "_dropdownButton";
            }
            m_dropdownButton.Size = new Size(DEFAULT_BUTTON_WIDTH, DEFAULT_BUTTON_HEIGHT);
            m_dropdownButton.UseMnemonic = false;
            m_dropdownButton.UseVisualStyleBackColor = false;
            m_dropdownButton.Cursor = Cursors.Default;
            m_dropdownButton.TabStop = false;

            // With this control as Parent, the Locations computed in OnLayoutSubControls are
            // relative to the text box's client area.
            m_searchPictureBox.Parent = this;
            m_dropdownButton.Parent = this;
            m_cancelButton.Parent = this;

            // ダブルバッファ
            this.SetDoubleBuffering(true);
            m_searchPictureBox.SetDoubleBuffering(true);
            m_dropdownButton.SetDoubleBuffering(true);
            m_cancelButton.SetDoubleBuffering(true);

            // SetTextBoxMergins reads Handle, which creates the native window here if it does not
            // exist yet. The images below are applied without resizing, so the 13x17 sizes set
            // above stay in effect.
            OnLayoutSubControls();

            OnUpdateSearchImage(false);
            OnUpdateCancelImage(false);
            OnUpdateDropDownImage(false);

            OnUpdateVisual();

            m_startSearchTimer = new Timer();
            m_startSearchTimer.Stop();
            m_startSearchTimer.Interval = m_autoSearchStartDelay;

            // OnSubscribeControlEvents already calls OnSubscribeSubControlEvents. That method
            // removes each handler before adding it, so the second call still leaves each handler
            // attached once.
            OnSubscribeControlEvents();
            OnSubscribeSubControlEvents();
        }

        public BxSearchTextBox(string name)
            : this()
        {
            Name = name;
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CheckBox CancelButton
        {
            get { return m_cancelButton; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CheckBox DropDownButton
        {
            get { return m_dropdownButton; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PictureBox SearchPictureBox
        {
            get { return m_searchPictureBox; }
        }

        [DefaultValue(false)]
        public virtual bool AllowDropDown
        {
            get { return m_allowDropDown; }
            set
            {
                m_allowDropDown = value;
                // Relayout shows or hides the drop-down button and recomputes the right margin.
                OnLayoutSubControls();
            }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        public virtual bool AllowAutoSearchStart
        {
            get { return m_allowAutoSearchStart; }
            set
            {
                m_allowAutoSearchStart = value;
            }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(DefaultAutoSearchStartDelay)]
        public virtual int AutoSearchStartDelay
        {
            get { return m_autoSearchStartDelay; }
            set
            {
                // Negative values clamp to 0. A value of 0 leaves the timer interval unchanged,
                // because Timer.Interval rejects 0; ReservationAutoSearch then raises StartSearch
                // at once instead of starting the timer.
                m_autoSearchStartDelay = Math.Max(0, value);
                if (m_autoSearchStartDelay > 0)
                {
                    m_startSearchTimer.Interval = m_autoSearchStartDelay;
                }
            }
        }


        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(BxSearchTextBoxStyles.CancelOnly)]
        public BxSearchTextBoxStyles ButtonStyle
        {
            get { return m_buttonStyle; }
            set
            {
                // Relayout runs only on an actual change of style.
                if (ButtonStyle != value)
                {
                    m_buttonStyle = value;
                    OnLayoutSubControls();
                    OnUpdateVisual();
                }
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(false)]
        public virtual bool DropDownChecked
        {
            get
            {
                if(m_dropdownButton == null){
                    return false;
                }
                return m_dropdownButton.Checked;
            }
            set
            {
                if(m_dropdownButton != null){
                    m_dropdownButton.Checked = value;
                }
                // Focus returns to the text box after the drop-down state is set.
                Focus();
            }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ImageTransparentColor
        {
            get { return m_imageTransparentColor; }
            set
            {
                m_imageTransparentColor = value;

                // All three bitmaps are rebuilt from the stored source Images with the new colour.
                // Without a source Image, the default bitmap is reused as is. Sizes are kept
                // because allowResize is false.
                m_searchBmp = CreateButtonBitmap(m_imageSearch, m_defaultSearchBmp);
                m_cancelBmp = CreateButtonBitmap(m_imageCancel, m_defaultCancelBmp);
                m_dropDownBmp = CreateButtonBitmap(m_imageDropDown, m_defaultDropDownBmp);

                OnUpdateSearchImage(false);
                OnUpdateCancelImage(false);
                OnUpdateDropDownImage(false);
            }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string CueBannerText
        {
            get { return m_cueBannerText; }
            set
            {
                m_cueBannerText = value;
                BxTextBoxExtender.SetCueBannerText(this, value);
            }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Image ImageSearch
        {
            get { return m_imageSearch; }
            set {
                // Setting null falls back to the default bitmap. Passing true resizes the child to
                // the bitmap and relays out, because child widths feed the margins.
                m_imageSearch = value;
                m_searchBmp = CreateButtonBitmap(value, m_defaultSearchBmp);
                OnUpdateSearchImage(true);
            }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Image ImageCancel
        {
            get { return m_imageCancel; }
            set
            {
                m_imageCancel = value;
                m_cancelBmp = CreateButtonBitmap(value, m_defaultCancelBmp);
                OnUpdateCancelImage(true);
            }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Image ImageDropDown
        {
            get { return m_imageDropDown; }
            set
            {
                m_imageDropDown = value;
                m_dropDownBmp = CreateButtonBitmap(value, m_defaultDropDownBmp);
                OnUpdateDropDownImage(true);
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // When the text changes, base.Text raises TextChanged, which starts the timer;
                // OnStartSearch(true) then stops it and raises StartSearch immediately. The net
                // result, with AllowAutoSearchStart on, is one immediate search and no timed one.
                base.Text = value;
                OnStartSearch(true);
            }
        }

        /// <summary>
        /// The default -1 means the AutoSearchStartDelay value. Each call restarts the timer, so
        /// with 800 ms, typing "a" then "b" quickly gives one search 800 ms after "b". Nothing
        /// happens while AllowAutoSearchStart is off.
        /// </summary>
        public void ReservationAutoSearch(int delay = -1) {
            if(delay < 0){
                delay = m_autoSearchStartDelay;
            }
            if (m_allowAutoSearchStart)
            {
                if (delay > 0)
                {
                    m_startSearchTimer.Stop();
                    m_startSearchTimer.Interval = delay;
                    m_startSearchTimer.Start();
                }
                else
                {
                    OnStartSearch(true);
                }
            }
        }

        protected Bitmap CreateButtonBitmap(Image image, Bitmap defaultBmp){
            if (image == null) {
                return defaultBmp;
            }
            // Drawing into a new Bitmap leaves the caller's Image untouched when MakeTransparent
            // changes pixels.
            Bitmap bmp = new Bitmap(image);
            bmp.MakeTransparent(ImageTransparentColor);
            return bmp;
        }

        /// <summary>
        /// With allowResize, the child becomes one pixel larger than its bitmap in each direction.
        /// Relayout follows because positions and margins depend on child widths. The cancel and
        /// drop-down variants below work the same way.
        /// </summary>
        protected virtual void OnUpdateSearchImage(bool allowResize){
            if (m_searchPictureBox != null) {
                m_searchPictureBox.Image = m_searchBmp;
                if (allowResize)
                {
                    m_searchPictureBox.Size = new Size(m_searchBmp.Width + 1, m_searchBmp.Height + 1);
                    OnLayoutSubControls();
                }
            }
        }

        protected virtual void OnUpdateCancelImage(bool allowResize) {
            if (m_cancelButton != null) {
                m_cancelButton.Image = m_cancelBmp;
                if (allowResize)
                {
                    m_cancelButton.Size = new Size(m_cancelBmp.Width + 1, m_cancelBmp.Height + 1);
                    OnLayoutSubControls();
                }
            }
        }

        protected virtual void OnUpdateDropDownImage(bool allowResize)
        {
            if (m_dropdownButton != null) {
                m_dropdownButton.Image = m_dropDownBmp;
                if (allowResize)
                {
                    m_dropdownButton.Size = new Size(m_dropDownBmp.Width + 1, m_dropDownBmp.Height + 1);
                    OnLayoutSubControls();
                }
            }
        }

        /// <summary>
        /// EM_SETMARGINS takes the left margin in the low word of lParam and the right margin in
        /// the high word. Left 14 and right 20 give 20&lt;&lt;16 + 14 = 0x0014000E. Both flags are
        /// always set, so both margins are always replaced; negative inputs clamp to 0.
        /// </summary>
        protected void SetTextBoxMergins(int leftMargin, int rightMargin){
            leftMargin = Math.Max(0, leftMargin);
            rightMargin = Math.Max(0, rightMargin);
            int flag = 0x0;
            int param = 0x0;

            flag |= EC_LEFTMARGIN;
            param += leftMargin;
            m_curLeftMargin = leftMargin;

            flag |= EC_RIGHTMARGIN;
            param += (rightMargin << 16);
            m_curRightMargin = rightMargin;


            if(flag != 0x0){
                SendMessage(Handle, EM_SETMARGINS, (IntPtr)flag, (IntPtr)param);
            }

        }

        /// <summary>
        /// Children are placed from the right edge leftward, and curRightMargin tracks the leftmost
        /// x taken so far. Example: Width 100 gives maxRightMargin 96. A 13-wide drop-down goes at
        /// x 83. A visible 13-wide cancel button in CancelOnly style goes at x 70. The right margin
        /// is then 96 - 70 + 3 = 29.
        /// </summary>
        protected virtual void OnLayoutSubControls()
        {
            int leftMargin = 0;
            int rightMargin = 0;
            int y;

            int maxRightMargin = Width - 4;
            int curRightMargin = maxRightMargin;

            m_dropdownButton.Visible = m_allowDropDown;
            if (m_allowDropDown) {
                // Centres the child vertically in the client area.
                y = (ClientRectangle.Height - m_dropdownButton.Height) / 2;
                curRightMargin -= m_dropdownButton.Width;
                m_dropdownButton.Location = new Point(curRightMargin, y);
            }

            if (ButtonStyle != BxSearchTextBoxStyles.None)
            {
                // The cancel button shows only when the box is enabled and has text. It is still
                // positioned while hidden, so it is in place when text appears.
                bool visibleInCancelButton = Enabled && TextLength > 0;
                m_cancelButton.Visible = visibleInCancelButton;

                y = (ClientRectangle.Height - m_cancelButton.Height) / 2;
                m_cancelButton.Location = new Point(curRightMargin - m_cancelButton.Width, y);
                
                y = (ClientRectangle.Height - m_searchPictureBox.Height) / 2;
                if (ButtonStyle == BxSearchTextBoxStyles.CancelOnly)
                {
                    // CancelOnly hides the search image, and only a visible cancel button reserves
                    // space.
                    m_searchPictureBox.Visible = false;
                    m_searchPictureBox.Location = new Point(curRightMargin - m_searchPictureBox.Width, y);
                    if (visibleInCancelButton) {
                        curRightMargin -= m_cancelButton.Width;
                    }
                }
                else if (ButtonStyle == BxSearchTextBoxStyles.ToggleSearchCancel)
                {
                    // The search image and the cancel button share one slot at the same x: the
                    // image shows while the text is empty, the cancel button while there is text.
                    // The slot reserves the wider of the two when the cancel button is visible.
                    bool visibleInSearchButton = TextLength == 0;
                    m_searchPictureBox.Visible = visibleInSearchButton;
                    m_searchPictureBox.Location = new Point(curRightMargin - m_searchPictureBox.Width, y);
                    if (visibleInCancelButton)
                    {
                        curRightMargin -= Math.Max(m_searchPictureBox.Width, m_cancelButton.Width);
                    }
                    else
                    {
                        curRightMargin -= m_searchPictureBox.Width;
                    }
                }
                else if(ButtonStyle == BxSearchTextBoxStyles.SeparateSeachCancel){
                    // The search image sits at the left edge, and a left margin of its width keeps
                    // text from starting under it.
                    m_searchPictureBox.Visible = true;
                    m_searchPictureBox.Location = new Point(0, y);
                    if (visibleInCancelButton) {
                        curRightMargin -= m_cancelButton.Width;
                    }
                    leftMargin = m_searchPictureBox.Width;
                }
            }

            if (curRightMargin < maxRightMargin) {
                // The extra 3 pixels leave a gap between the text and the first child. No right
                // margin is set when no child took space.
                rightMargin = Math.Max(0, maxRightMargin - curRightMargin + 3);
            }


            SetTextBoxMergins(leftMargin, rightMargin);
        }

        /// <summary>
        /// Empty hook for subclasses; it runs after layout on text and style changes.
        /// </summary>
        protected virtual void OnUpdateVisual() {
        }

        /// <summary>
        /// Each handler is removed before it is added, so repeated calls never attach it twice.
        /// </summary>
        protected virtual void OnSubscribeSubControlEvents()
        {
            if (m_cancelButton != null) {
                m_cancelButton.Click -= CancelButton_Click;
                m_cancelButton.Click += CancelButton_Click;
                m_cancelButton.GotFocus -= SubButtons_GotFocus;
                m_cancelButton.GotFocus += SubButtons_GotFocus;
            }
            if (m_dropdownButton != null) {
                m_dropdownButton.MouseDown -= DropDownButton_MouseDown;
                m_dropdownButton.MouseDown += DropDownButton_MouseDown;
            }
            if(m_startSearchTimer != null){
                m_startSearchTimer.Tick -= StartSearchTimer_Event;
                m_startSearchTimer.Tick += StartSearchTimer_Event;
            }
        }

        protected virtual void OnUnsubscribeSubControlEvents(){
            if (m_cancelButton != null) {
                m_cancelButton.Click -= CancelButton_Click;
                m_cancelButton.GotFocus -= SubButtons_GotFocus;
            }
            if (m_dropdownButton != null) {
                m_dropdownButton.MouseDown -= DropDownButton_MouseDown;
            }
            if(m_startSearchTimer != null){
                m_startSearchTimer.Tick -= StartSearchTimer_Event;
            }
        }

        protected virtual void OnSubscribeControlEvents(){
            // These += have no preceding -=, so each call adds another handler.
            // OnUnsubscribeControlEvents detaches them.
            KeyDown += TextBox_KeyDown;
            Resize += TextBox_Resize;
            TextChanged += TextBox_TextChanged;
            FontChanged += TextBox_FontChanged;
            EnabledChanged += TextBox_EnabledChanged;
            BackColorChanged += TextBox_BackColorChanged;
            OnSubscribeSubControlEvents();
        }

        protected virtual void OnUnsubscribeControlEvents()
        {
            KeyDown -= TextBox_KeyDown;
            Resize -= TextBox_Resize;
            TextChanged -= TextBox_TextChanged;
            FontChanged -= TextBox_FontChanged;
            EnabledChanged -= TextBox_EnabledChanged;
            BackColorChanged -= TextBox_BackColorChanged;
            OnUnsubscribeSubControlEvents();
        }

        private void StartSearchTimer_Event(object sender, EventArgs e)
        {
            OnStartSearch(true);
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter is swallowed so the edit control does not process the key.
            // OnStartSearch(false) raises StartSearch even when AllowAutoSearchStart is off.
            // HasFlag also matches Alt combined with other modifiers.
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                OnStartSearch(false);
            }
            else if (m_allowDropDown && e.Modifiers.HasFlag(Keys.Alt) && e.KeyCode == Keys.Down) {
                e.Handled = true;
                OnDropDown();
            }
        }

        private void TextBox_Resize(object sender, EventArgs e)
        {
            OnLayoutSubControls();
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Relayout is needed because the visibility of the cancel button and the search image
            // depends on TextLength.
            OnLayoutSubControls();
            OnUpdateVisual();
            ReservationAutoSearch();
        }

        private void TextBox_FontChanged(object sender, EventArgs e)
        {
            OnLayoutSubControls();
        }

        private void TextBox_EnabledChanged(object sender, EventArgs e)
        {
            OnLayoutSubControls();
        }

        private void TextBox_BackColorChanged(object sender, EventArgs e)
        {
            // The children take their BackColor from this control, so they must repaint to show
            // the new colour.
            m_searchPictureBox.Refresh();
            m_cancelButton.Refresh();
            m_dropdownButton.Refresh();
        }

        private void SubButtons_GotFocus(object sender, EventArgs e)
        {
            // Keeps keyboard focus on the text box when the cancel button is clicked.
            Focus();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Assigning Text goes through the overridden setter, which already calls
            // OnStartSearch(true). With AllowAutoSearchStart off, neither call raises StartSearch.
            if (Text.Length > 0) {
                Text = "";
                OnStartSearch(true);
            }
        }

        private void DropDownButton_MouseDown(object sender, MouseEventArgs e) {
            // Only the left button acts, and it acts on press rather than on Click. Focus moves to
            // the drop-down button before DropDown is raised.
            if (e.Button == MouseButtons.Left) {
                DropDownButton.Focus();
                OnDropDown();
            }
        }

        protected virtual void OnDropDown()
        {
            DropDown?.Invoke(this, new EventArgs());
        }

        protected virtual void OnStartSearch(bool autoSearch) {
            // Calls with autoSearch true, from the timer, the Text setter and the cancel button,
            // pass only when AllowAutoSearchStart is on; Enter passes false and always passes.
            // Stopping the timer makes each reservation fire at most once.
            if (m_allowAutoSearchStart || !autoSearch)
            {
                m_startSearchTimer.Stop();
                StartSearch?.Invoke(this, new EventArgs());
            }
        }

        // 各サブコントロール
        protected class ChildButton : CheckBox
        {
            /// <summary>
            /// Follows the parent's back colour. When the parent uses the window colour and this
            /// child is disabled, the Control colour is returned instead.
            /// </summary>
            public override Color BackColor
            {
                get
                {
                    if(Parent != null){
                        if(Parent.BackColor == SystemColors.Window && !Enabled){
                            return SystemColors.Control;
                        }
                        return Parent.BackColor;
                    }
                    return base.BackColor;
                }
                set
                {
                    base.BackColor = value;
                }
            }
        }

        // 各サブコントロール
        protected class ChildLabel : PictureBox
        {
            /// <summary>
            /// Uses the same colour rule as ChildButton for the search image.
            /// </summary>
            public override Color BackColor
            {
                get
                {
                    if (Parent != null)
                    {
                        if (Parent.BackColor == SystemColors.Window && !Enabled)
                        {
                            return SystemColors.Control;
                        }
                        return Parent.BackColor;
                    }
                    return base.BackColor;
                }
                set
                {
                    base.BackColor = value;
                }
            }
        }
    }
}
