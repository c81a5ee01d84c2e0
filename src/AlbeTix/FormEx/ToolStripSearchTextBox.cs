/*
 * A tool strip text box that overlays three child controls on the hosted text box's own client
 * area: a search picture, a cancel button and a drop-down button. It keeps typed text clear of
 * them by setting the text box's margins with EM_SETMARGINS. The layout is recomputed whenever the
 * text, size, font, enabled state, button style or images change. Enter always raises StartSearch.
 * Typing, clearing with the cancel button, or setting Text raise it only when AllowAutoSearchStart
 * is on, either after a timer delay or at once. A small EventArgs class at the end carries a
 * separator drag delta and a Handled flag.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;

namespace AlbeTix.FormEx
{
	/// <summary>
	/// 検索エリア付きテキストボックスクラス
	/// 
	/// ・検索開始（Enter押下、一定時間入力がない場合の自動検索）
	/// ・キャンセル
	/// ・ドロップダウンボタン
	/// ・背景に説明表示機能
	/// </summary>
	[ToolboxBitmap(typeof(ToolStripTextBox))]
	public class ToolStripSearchTextBox : ToolStripSizableTextBox
	{
		#region Win32API
		/// <summary>
		/// Raw SendMessage import, used only to send EM_SETMARGINS to the hosted text box's window
		/// handle.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

		/// <summary>
		/// EM_SETMARGINS reads the EC_ flags from wParam to choose which sides change. lParam holds
		/// the left margin in its low word and the right margin in its high word.
		/// </summary>
		private const int EM_SETMARGINS = 0x00D3;
		private const int EC_LEFTMARGIN = 0x0001;
		private const int EC_RIGHTMARGIN = 0x0002;
		#endregion

		/// <summary>
		/// Pixel width handed to CustomMinimumWidth at the end of the constructor.
		/// </summary>
		private const int DEFAULT_MINIMUM_WIDTH = 75;
		/// <summary>
		/// Starting size of each child control; an image setter later resizes a child to its bitmap
		/// plus one pixel.
		/// </summary>
		private const int DEFAULT_BUTTON_WIDTH = 13;
		private const int DEFAULT_BUTTON_HEIGHT = 17;

		/// <summary>
		/// Resource bitmaps are kept so that setting a custom image back to null restores them.
		/// </summary>
		protected Bitmap m_defaultSearchBmp;
		protected Bitmap m_defaultCancelBmp;
		protected Bitmap m_defaultDropDownBmp;

		/// <summary>
		/// Bitmaps currently shown: either the defaults or copies made by CreateButtonBitmap.
		/// </summary>
		protected Bitmap m_searchBmp;
		protected Bitmap m_cancelBmp;
		protected Bitmap m_dropDownBmp;

		/// <summary>
		/// Used as a single-shot delay. ReservationAutoSearch restarts it, and OnStartSearch stops
		/// it before raising StartSearch, so a burst of typing yields one search.
		/// </summary>
		protected System.Windows.Forms.Timer m_startSearchTimer;
		protected CheckBox m_cancelButton;
		protected CheckBox m_dropdownButton;
		protected PictureBox m_searchPictureBox;

		protected bool m_allowDropDown = true;
		/// <summary>
		/// Gates every automatic path to StartSearch: typing, the cancel button, the Text setter
		/// and the timer. Enter ignores it.
		/// </summary>
		protected bool m_allowAutoSearchStart = false;
		protected int m_autoSearchStartDelay = DefaultAutoSearchStartDelay;

		/// <summary>
		/// (EN)Raised when the drop down is requested (drop down button or Alt+Down)
		/// (JP)ドロップダウン要求時（ドロップダウンボタン押下、Alt+↓）のイベント
		/// </summary>
		public event System.EventHandler DropDown;

		/// <summary>
		/// (EN)Event to start searching
		/// (JP)検索開始イベント
		/// </summary>
		public event System.EventHandler StartSearch;

		/// <summary>
		/// The order matters. Bitmaps are loaded first, then the children are built and parented,
		/// then laid out. The timer is created before event subscription so its Tick handler can be
		/// hooked.
		/// </summary>
		public ToolStripSearchTextBox()
		{
			// Bitmaps are looked up in the resources tied to BxToolStripCustomItems, and magenta
			// becomes transparent in each.
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BxToolStripCustomItems));

			m_defaultSearchBmp = (Bitmap)resources.GetObject("SearchTextBox.SearchBmp");
			m_defaultSearchBmp.MakeTransparent(Color.Magenta);

			m_defaultCancelBmp = (Bitmap)resources.GetObject("SearchTextBox.CancelBmp");
			m_defaultCancelBmp.MakeTransparent(Color.Magenta);

			m_defaultDropDownBmp = (Bitmap)resources.GetObject("SearchTextBox.DropDownBmp");
			m_defaultDropDownBmp.MakeTransparent(Color.Magenta);

			m_searchBmp = m_defaultSearchBmp;
			m_cancelBmp = m_defaultCancelBmp;
			m_dropDownBmp = m_defaultDropDownBmp;

			// TabStop false keeps the picture out of keyboard navigation; its background follows
			// the text box (see ChildLabel).
			m_searchPictureBox = new ChildLabel();
			m_searchPictureBox.BackColor = Color.Transparent;
			if (!string.IsNullOrEmpty(Name))
			{
				m_searchPictureBox.Name = Name + "_searchButton";
			}
			m_searchPictureBox.Size = new Size(DEFAULT_BUTTON_WIDTH, DEFAULT_BUTTON_HEIGHT);
			m_searchPictureBox.Padding = new Padding(1, 1, 0, 0);
			m_searchPictureBox.Cursor = Cursors.Default;
			m_searchPictureBox.TabStop = false;

			// A CheckBox drawn as a flat button with AutoCheck off, so clicking never toggles it;
			// only the hover and press colors show.
			m_cancelButton = new ChildButton();
			m_cancelButton.Appearance = Appearance.Button;
			m_cancelButton.AutoCheck = false;
			m_cancelButton.BackColor = Color.Transparent;
			m_cancelButton.ImageAlign = ContentAlignment.MiddleCenter;
			m_cancelButton.FlatAppearance.BorderSize = 0;
			m_cancelButton.FlatAppearance.CheckedBackColor = SystemColors.MenuHighlight;
			m_cancelButton.FlatAppearance.MouseDownBackColor = SystemColors.MenuHighlight;
			m_cancelButton.FlatAppearance.MouseOverBackColor = SystemColors.ActiveCaption;
			m_cancelButton.FlatStyle = FlatStyle.Flat;
			if (!string.IsNullOrEmpty(Name))
			{
				m_cancelButton.Name = Name + "_cancelButton";
			}
			m_cancelButton.Size = new Size(DEFAULT_BUTTON_WIDTH, DEFAULT_BUTTON_HEIGHT);
			m_cancelButton.UseMnemonic = false;
			m_cancelButton.UseVisualStyleBackColor = false;
			m_cancelButton.Cursor = Cursors.Default;
			m_cancelButton.TabStop = false;

			// Styled like the cancel button; its Checked state changes only through
			// DropDownChecked.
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
			if (!string.IsNullOrEmpty(Name))
			{
				m_dropdownButton.Name = Name + "_dropdownButton";
			}
			m_dropdownButton.Size = new Size(DEFAULT_BUTTON_WIDTH, DEFAULT_BUTTON_HEIGHT);
			m_dropdownButton.UseMnemonic = false;
			m_dropdownButton.UseVisualStyleBackColor = false;
			m_dropdownButton.Cursor = Cursors.Default;
			m_dropdownButton.TabStop = false;

			// Parenting to the hosted control places the children inside the text box, so their
			// Locations are in its client coordinates.
			m_searchPictureBox.Parent = Control;
			m_dropdownButton.Parent = Control;
			m_cancelButton.Parent = Control;

			BxControlExtender.SetDoubleBuffering(Control, true);
			BxControlExtender.SetDoubleBuffering(m_searchPictureBox, true);
			BxControlExtender.SetDoubleBuffering(m_dropdownButton, true);
			BxControlExtender.SetDoubleBuffering(m_cancelButton, true);

			// The first layout also sends the initial margins to the text box.
			OnLayoutSubControls();
			OnUpdateVisual();

			m_startSearchTimer = new System.Windows.Forms.Timer();
			// Kept idle until ReservationAutoSearch starts it.
			m_startSearchTimer.Stop();
			m_startSearchTimer.Interval = m_autoSearchStartDelay;

			OnSubscribeSubControlEvents();

			CustomMinimumWidth = DEFAULT_MINIMUM_WIDTH;
		}
		public ToolStripSearchTextBox(string name)
			: this()
		{
			Name = name;
		}

		#region Properties
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Windows.Forms.CheckBox CancelButton
		{
			get { return m_cancelButton; }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Windows.Forms.CheckBox DropDownButton
		{
			get { return m_dropdownButton; }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Windows.Forms.PictureBox SearchPictureBox
		{
			get { return m_searchPictureBox; }
		}

		/// <summary>
		/// (EN)Set whether to display the button in the right edge
		/// (JP)右端にボタンを表示するかを設定する
		/// </summary>
		[DefaultValue(true)]
		public virtual bool AllowDropDown
		{
			get { return m_allowDropDown; }
			set
			{
				// Relayout both shows or hides the button and recomputes the right margin it
				// needs.
				m_allowDropDown = value;
				OnLayoutSubControls();
			}
		}
		/// <summary>
		/// (EN)Sets whether to start search when there is no input for a certain period of time
		/// (JP)一定時間入力がない場合に検索を開始するか設定する
		/// </summary>
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(false)]
		public virtual bool AllowAutoSearchStart
		{
			get { return m_allowAutoSearchStart; }
			set { m_allowAutoSearchStart = value; }
		}

		public const int DefaultAutoSearchStartDelay = 800;// 0.8s
		/// <summary>
		/// (EN)Time from key input to start searching
		/// (JP)キー入力から検索開始までの時間
		/// </summary>
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(DefaultAutoSearchStartDelay)]
		public virtual int AutoSearchStartDelay
		{
			get { return m_autoSearchStartDelay; }
			set
			{
				// Negative delays clamp to 0. A 0 is stored but not given to the timer, because
				// Timer.Interval rejects values below 1; ReservationAutoSearch treats 0 as search
				// at once.
				m_autoSearchStartDelay = Math.Max(0, value);

				if (m_autoSearchStartDelay > 0)
				{
					m_startSearchTimer.Interval = m_autoSearchStartDelay;
				}
			}
		}

		protected ToolStripSearchTextBoxStyles m_buttonStyle;
		/// <summary>
		/// (EN)Style of buttons
		/// (JP)ボタンのスタイル
		/// </summary>
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(ToolStripSearchTextBoxStyles.ToggleSearchCancel)]
		public ToolStripSearchTextBoxStyles ButtonStyle
		{
			get { return m_buttonStyle; }
			set
			{
				// Relayout and redraw happen only on an actual change.
				if (m_buttonStyle != value)
				{
					m_buttonStyle = value;
					OnLayoutSubControls();
					OnUpdateVisual();
				}
			}
		}

		/// <summary>
		/// (EN)Drop down button (built-in)
		/// (JP)ドロップダウンボタン(内蔵)
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(false)]
		public virtual bool DropDownChecked
		{
			get
			{
				return m_dropdownButton != null ? m_dropdownButton.Checked : false;
			}
			set
			{
				if (m_dropdownButton != null) m_dropdownButton.Checked = value;

				// Focus returns to the text box so typing can continue after the check state
				// changes.
				TextBox.Focus();
			}
		}

		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Color ImageTransparentColor
		{
			get { return base.ImageTransparentColor; }
			set
			{
				// All three bitmaps are rebuilt with the new color. false keeps the children at
				// their current sizes.
				base.ImageTransparentColor = value;

				m_searchBmp = CreateButtonBitmap(m_imageSearch, m_defaultSearchBmp);
				m_cancelBmp = CreateButtonBitmap(m_imageCancel, m_defaultCancelBmp);
				m_dropDownBmp = CreateButtonBitmap(m_imageDropDown, m_defaultDropDownBmp);

				OnUpdateSearchImage(false);
				OnUpdateCancelImage(false);
				OnUpdateDropDownImage(false);
			}
		}

		protected string m_cueBannerText;
		/// <summary>
		/// (EN)In "searching box" only Text set to be displayed when there are no characters
		/// (JP)検索ボックス内のみ、文字が入っていない時に表示するテキストに設定
		/// </summary>
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string CueBannerText
		{
			get { return m_cueBannerText; }
			set
			{
				m_cueBannerText = value;

				// The stored text is still returned by the getter when there is no text box to
				// forward it to.
				if (TextBox != null)
				{
					BxTextBoxExtender.SetCueBannerText(TextBox, value);
				}
			}
		}

		protected Bitmap m_bitmapSearch;
		protected System.Drawing.Image m_imageSearch;
		/// <summary>
		/// (EN)Search image
		/// (JP)検索イメージ
		/// </summary>
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public System.Drawing.Image ImageSearch
		{
			get { return m_imageSearch; }
			set
			{
				m_imageSearch = value;

				// null restores the default bitmap; passing true resizes the picture box to the
				// image and relays out.
				m_searchBmp = CreateButtonBitmap(value, m_defaultSearchBmp);
				OnUpdateSearchImage(true);
			}
		}

		protected Bitmap m_bitmapCancel;
		protected System.Drawing.Image m_imageCancel;
		/// <summary>
		/// (EN)Cancel image
		/// (JP)キャンセルイメージ
		/// </summary>
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public System.Drawing.Image ImageCancel
		{
			get { return m_imageCancel; }
			set
			{
				m_imageCancel = value;

				m_cancelBmp = CreateButtonBitmap(value, m_defaultCancelBmp);
				OnUpdateCancelImage(true);
			}
		}

		protected System.Drawing.Image m_imageDropDown;
		/// <summary>
		/// (EN)Dropdown image
		/// (JP)ドロップダウンイメージ
		/// </summary>
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public System.Drawing.Image ImageDropDown
		{
			get { return m_imageDropDown; }
			set
			{
				m_imageDropDown = value;

				m_dropDownBmp = CreateButtonBitmap(value, m_defaultDropDownBmp);
				OnUpdateDropDownImage(true);
			}
		}

		/// <summary>
		/// (EN)Text of the "searching box"; setting it requests a search
		/// (JP)検索ボックスのテキスト（設定時に検索を要求する）
		/// </summary>
		public override string Text
		{
			get { return base.Text; }
			set
			{
				// Setting base.Text raises TextChanged, which may start the timer. The following
				// OnStartSearch(true) then stops it and raises StartSearch at once, but only when
				// auto search is allowed.
				base.Text = value;
				OnStartSearch(true);
			}
		}
		#endregion

		/// <summary>
		/// (EN)Set timer for startup key input to start search (only when automatic search start is allowed)
		/// (JP)キー入力から検索開始までのタイマーを設定する（自動検索開始が有効な場合のみ）
		/// </summary>
		/// <param name="delay">-1: use m_autoSearchStartDelay, 0: start immediately, positive: start search after n milliseconds</param>
		public void ReservationAutoSearch(int delay = -1)
		{
			// With the default 800, ReservationAutoSearch() searches after 0.8 s and
			// ReservationAutoSearch(0) searches at once. Both do nothing while auto search is off.
			if (delay < 0) delay = m_autoSearchStartDelay;

			if (m_allowAutoSearchStart)
			{
				//自動検索開始が有効なら

				if (delay > 0)
				{
					//検索開始まで若干遅れて開始
					m_startSearchTimer.Stop();
					m_startSearchTimer.Interval = delay;
					m_startSearchTimer.Start();
				}
				else
				{
					//即時検索開始
					OnStartSearch(true);
				}
			}
		}
		#region OnUpdate
		/// <summary>
		/// The image is copied into a new Bitmap so MakeTransparent leaves the caller's image
		/// untouched. A null image returns the shared default without copying.
		/// </summary>
		protected Bitmap CreateButtonBitmap(System.Drawing.Image image, Bitmap defaultBmp)
		{
			if (image == null) return defaultBmp;

			Bitmap bmp = new Bitmap(image);
			Color transparent = this.ImageTransparentColor;

			bmp.MakeTransparent(transparent);

			return bmp;
		}
		protected virtual void OnUpdateSearchImage(bool allowResize)
		{
			if (TextBox != null && m_searchPictureBox != null)
			{
				m_searchPictureBox.Image = m_searchBmp;
				if (allowResize)
				{
					// The box is one pixel larger than the bitmap in each direction; a 16x16 image
					// gives a 17x17 box.
					m_searchPictureBox.Size = new Size(m_searchBmp.Width + 1, m_searchBmp.Height + 1);
					OnLayoutSubControls();
				}
			}
		}
		protected virtual void OnUpdateCancelImage(bool allowResize)
		{
			if (TextBox != null && m_cancelButton != null)
			{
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
			if (TextBox != null && m_dropdownButton != null)
			{
				m_dropdownButton.Image = m_dropDownBmp;
				if (allowResize)
				{
					m_dropdownButton.Size = new Size(m_dropDownBmp.Width + 1, m_dropDownBmp.Height + 1);
					OnLayoutSubControls();
				}
			}
		}

		/// <summary>
		/// Last margins sent, so SetTextBoxMergins can skip sides that did not change.
		/// </summary>
		protected int m_curLeftMargin = 0;
		protected int m_curRightMargin = 0;
		/// <summary>
		/// Negative inputs become 0, and only changed sides are flagged. Example: left 13 and right
		/// 29, both new, give flags 3 and lParam 13 + (29 &lt;&lt; 16); if only the right changed,
		/// the flag is 2 and the low word stays 0.
		/// </summary>
		protected void SetTextBoxMergins(int leftMargin, int rightMargin)
		{
			leftMargin = Math.Max(0, leftMargin);
			rightMargin = Math.Max(0, rightMargin);

			int flag = 0;
			int value = 0;

			if (m_curLeftMargin != leftMargin)
			{
				flag |= EC_LEFTMARGIN;
				value += leftMargin;
				m_curLeftMargin = leftMargin;
			}
			if (m_curRightMargin != rightMargin)
			{
				flag |= EC_RIGHTMARGIN;
				value += rightMargin << 16;
				m_curRightMargin = rightMargin;
			}

			if (flag != 0)
			{
				SendMessage(TextBox.Handle, EM_SETMARGINS, (IntPtr)flag, (IntPtr)value);
			}
		}
		/// <summary>
		/// Children are placed right to left from the text box width less 4. Example: width 100
		/// with 13-pixel buttons puts drop-down at x 83 and cancel at 70. In toggle style, search
		/// goes at 57 and the usable width drops to 70, giving a right margin of 96 - 70 + 3 = 29.
		/// </summary>
		protected virtual void OnLayoutSubControls()
		{
			int leftMargin = 0;
			int rightMargin = 0;

			int largestWidth, pos_y;
			int cancelbutton_pos_x, dropdownbutton_pos_x, searchbutton_pos_x;

			largestWidth = TextBox.Width - 4;
			int calcWidth = largestWidth;

			//ドロップダウンボタン
			m_dropdownButton.Visible = m_allowDropDown;
			if (m_allowDropDown)
			{
				// pos_y centers each child vertically in the client height.
				pos_y = (TextBox.ClientRectangle.Height - m_dropdownButton.Height) / 2;

				largestWidth -= m_dropdownButton.Width;
				// With the drop-down hidden, this branch is skipped and cancel sits at width - 4 -
				// its own width.
				searchbutton_pos_x = dropdownbutton_pos_x = cancelbutton_pos_x = largestWidth;

				m_dropdownButton.Location = new Point(dropdownbutton_pos_x, pos_y);
			}

			//キャンセルボタン
			m_cancelButton.Visible = (Enabled && TextBox.TextLength != 0);

			pos_y = (TextBox.ClientRectangle.Height - m_cancelButton.Height) / 2;
			cancelbutton_pos_x = largestWidth - m_cancelButton.Width;

			m_cancelButton.Location = new Point(cancelbutton_pos_x, pos_y);

			//検索ボタン
			pos_y = (TextBox.ClientRectangle.Height - m_searchPictureBox.Height) / 2;

			// Toggle style: the search picture shows only while the text is empty, so search and
			// cancel swap as text appears. It is placed left of the cancel position, and the wider
			// of the two is reserved on the right.
			if (ButtonStyle == ToolStripSearchTextBoxStyles.ToggleSearchCancel)
			{
				m_searchPictureBox.Visible = TextBox.TextLength == 0;
				searchbutton_pos_x = cancelbutton_pos_x - m_searchPictureBox.Width;

				m_searchPictureBox.Location = new Point(searchbutton_pos_x, pos_y);

				largestWidth -= Math.Max(m_searchPictureBox.Width, m_cancelButton.Width);
			}
			else if (ButtonStyle == ToolStripSearchTextBoxStyles.SeparateSeachCancel)
			{
				m_searchPictureBox.Visible = true;
				searchbutton_pos_x = 0;

				m_searchPictureBox.Location = new Point(searchbutton_pos_x, pos_y);

				if (m_cancelButton.Visible) largestWidth -= m_cancelButton.Width;

				leftMargin = m_searchPictureBox.Width;
			}

			//テキストボックスのマージン再設定
			if (largestWidth < calcWidth) rightMargin = Math.Max(0, calcWidth - largestWidth + 3);
			SetTextBoxMergins(leftMargin, rightMargin);
		}
		/// <summary>
		/// Hook for subclasses, empty here. It runs after layout in the constructor, the
		/// ButtonStyle setter and text changes.
		/// </summary>
		protected virtual void OnUpdateVisual()
		{
		}
		#endregion

		#region Subscribed Event
		/// <summary>
		/// Removing before adding leaves exactly one handler, even though this runs both from the
		/// constructor and from OnSubscribeControlEvents. The null checks cover calls made before
		/// the constructor body creates the children.
		/// </summary>
		protected virtual void OnSubscribeSubControlEvents()
		{
			if (m_cancelButton != null)
			{
				m_cancelButton.Click -= CancelButton_Click;
				m_cancelButton.Click += CancelButton_Click;
				m_cancelButton.GotFocus -= SubButtons_GotFocus;
				m_cancelButton.GotFocus += SubButtons_GotFocus;
			}
			if (m_dropdownButton != null)
			{
				m_dropdownButton.MouseDown -= DropDownButton_MouseDown;
				m_dropdownButton.MouseDown += DropDownButton_MouseDown;
			}
			if (m_startSearchTimer != null)
			{
				m_startSearchTimer.Tick -= StartSearchTimer_Event;
				m_startSearchTimer.Tick += StartSearchTimer_Event;
			}
		}
		protected virtual void OnUnsubscribeSubControlEvents()
		{
			if (m_cancelButton != null)
			{
				m_cancelButton.Click -= CancelButton_Click;
				m_cancelButton.GotFocus -= SubButtons_GotFocus;
			}
			if (m_dropdownButton != null)
			{
				m_dropdownButton.MouseDown -= DropDownButton_MouseDown;
			}
			if (m_startSearchTimer != null)
			{
				m_startSearchTimer.Tick -= StartSearchTimer_Event;
			}
		}

		/// <summary>
		/// Tick goes through OnStartSearch(true), which stops the timer before raising the event.
		/// </summary>
		public void StartSearchTimer_Event(object sender, EventArgs e)
		{
			OnStartSearch(true);
		}

		/// <summary>
		/// Hooks the layout and search triggers on the hosted text box, then the children's
		/// handlers, then the base subscriptions.
		/// </summary>
		protected override void OnSubscribeControlEvents(Control control)
		{
			TextBox tb = control as TextBox;
			if (tb != null)
			{
				tb.KeyDown += TextBox_KeyDown;
				tb.Resize += TextBox_Resize;
				tb.TextChanged += TextBox_TextChanged;
				tb.FontChanged += TextBox_FontChanged;
				tb.EnabledChanged += TextBox_EnabledChanged;
				tb.BackColorChanged += TextBox_BackColorChanged;
			}

			OnSubscribeSubControlEvents();

			base.OnSubscribeControlEvents(control);
		}
		protected override void OnUnsubscribeControlEvents(Control control)
		{
			TextBox tb = control as TextBox;
			if (tb != null)
			{
				tb.KeyDown -= TextBox_KeyDown;
				tb.Resize -= TextBox_Resize;
				tb.TextChanged -= TextBox_TextChanged;
				tb.FontChanged -= TextBox_FontChanged;
				tb.EnabledChanged -= TextBox_EnabledChanged;
				tb.BackColorChanged -= TextBox_BackColorChanged;
			}

			OnUnsubscribeSubControlEvents();

			base.OnUnsubscribeControlEvents(control);
		}

		private void TextBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter is suppressed so it does not reach the text box. OnStartSearch(false) raises
			// StartSearch whatever AllowAutoSearchStart says.
			if (e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				OnStartSearch(false);
			}
			else if (m_allowDropDown && e.Modifiers.HasFlag(Keys.Alt) && e.KeyCode == Keys.Down)
			{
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
			// Layout runs first so cancel and search visibility follow the new length; then a
			// search is reserved.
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
			// The children compute BackColor from the parent when painted, so refreshing them
			// picks up the new color.
			m_searchPictureBox.Refresh();
			m_cancelButton.Refresh();
			m_dropdownButton.Refresh();
		}

		private void SubButtons_GotFocus(object sender, EventArgs e)
		{
			// If the cancel button takes focus, focus goes straight back to the text box.
			TextBox.Focus();
		}
		private void CancelButton_Click(object sender, EventArgs e)
		{
			// An empty box makes the click do nothing. Clearing raises TextChanged, which may
			// start the timer; OnStartSearch(true) then stops it and searches at once, but only
			// when auto search is on.
			if (TextBox.Text.Length > 0)
			{
				TextBox.Text = "";
				OnStartSearch(true);
			}
		}
		private void DropDownButton_MouseDown(object sender, MouseEventArgs e)
		{
			// Only the left button acts. The drop-down button takes focus before DropDown is
			// raised.
			if (e.Button == MouseButtons.Left)
			{
				DropDownButton.Focus();
				OnDropDown();
			}
		}
		#endregion

		#region ChildControl
		protected virtual void OnDropDown()
		{
			// Raised synchronously with empty EventArgs; with no subscriber nothing happens.
			if (DropDown != null) DropDown(this, new EventArgs());
		}
		protected virtual void OnStartSearch(bool autoSearch)
		{
			// true means an automatic request, honored only when auto search is allowed; false
			// always raises. The timer is stopped first so a pending tick cannot raise a second
			// search.
			if (m_allowAutoSearchStart || !autoSearch)
			{
				m_startSearchTimer.Stop();
				if (StartSearch != null) StartSearch(this, new EventArgs());
			}
		}
		#endregion

		/// <summary>
		/// Reports the parent's BackColor so it blends into the text box. A disabled child over a
		/// Window-colored parent reports Control color instead. The stored value is returned only
		/// when there is no parent.
		/// </summary>
		protected class ChildLabel : PictureBox
		{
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
						else
						{
							return Parent.BackColor;
						}
					}
					else
					{
						return base.BackColor;
					}
				}
				set
				{
					base.BackColor = value;
				}
			}
		}
		/// <summary>
		/// CheckBox counterpart of ChildLabel with the same BackColor rule.
		/// </summary>
		protected class ChildButton : CheckBox
		{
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
						else
						{
							return Parent.BackColor;
						}
					}
					else
					{
						return base.BackColor;
					}
				}
				set
				{
					base.BackColor = value;
				}
			}
		}
	}

	/// <summary>
	/// (EN)Data to be used when the separator goes through the drag process.
	/// (JP)セパレータがドラッグ処理を通る際に使用するデータ。
	/// </summary>
	public class ToolStripTrackableSeparatorEventArgs : EventArgs
	{
		private readonly int delta;
		private bool handled = false;

		/// <summary>
		/// Delta is fixed at construction; only Handled can change afterwards.
		/// </summary>
		public ToolStripTrackableSeparatorEventArgs(int delta)
		{
			this.delta = delta;
		}
		/// <summary>
		/// (EN)Amount to be moved left and right by drag process
		/// (JP)ドラッグ処理により左右に移動させる量
		/// </summary>
		public int Delta { get { return delta; } }

		/// <summary>
		/// 逐次値を変更した場合は True にしてください
		/// </summary>
		public bool Handled { get { return handled; } set { handled = value; } }
	}
}
