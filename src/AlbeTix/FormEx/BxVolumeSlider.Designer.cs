namespace AlbeTix.FormEx
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	public partial class BxVolumeSlider
	{
		[DllImport ("user32.dll")]
		public static extern int GetSystemMetrics(int nIndex);
		private const int SM_CYHSCROLL = 3;


		public System.Windows.Forms.TrackBar TrackBar
		{
			get
			{
				return m_trackBar;
			}
		}
		private System.Windows.Forms.TrackBar m_trackBar;


		public System.Windows.Forms.Label ValueLabel
		{
			get
			{
				return m_labelValue;
			}
		}
		private System.Windows.Forms.Label m_labelValue;


		public System.Windows.Forms.CheckBox CheckMute
		{
			get
			{
				return m_checkMute;
			}
		}
		private System.Windows.Forms.CheckBox m_checkMute;

		private System.Windows.Forms.ToolTip m_toolTip;

		private const int m_innerMargin = 1;
		private int m_requestedDim;
		private Size m_labelMinSize;
		private System.Windows.Forms.Orientation m_orientation;

		private static System.Drawing.Bitmap m_bmpPlayVolume0;
		private static System.Drawing.Bitmap m_bmpPlayVolume1;
		private static System.Drawing.Bitmap m_bmpPlayVolume2;
		private static System.Drawing.Bitmap m_bmpPlayVolume3;

		static BxVolumeSlider()
		{
			ComponentResourceManager resourceManager = new System.ComponentModel.ComponentResourceManager (typeof (BxVolumeSlider));
			m_bmpPlayVolume0 = LoadButtonBitmap (resourceManager, "PlayVolume_Level0");
			m_bmpPlayVolume1 = LoadButtonBitmap (resourceManager, "PlayVolume_Level1");
			m_bmpPlayVolume2 = LoadButtonBitmap (resourceManager, "PlayVolume_Level2");
			m_bmpPlayVolume3 = LoadButtonBitmap (resourceManager, "PlayVolume_Level3");
		}


		private bool m_autoSize = true;
		private bool m_allowMute = true;

		public BxVolumeSlider()
		{
			DoubleBuffered = true;
			m_requestedDim = PreferredDimension;
			m_toolTip = new ToolTip ();

			m_trackBar = new TrackBar ();
			m_labelValue = new Label ();
			m_checkMute = new CheckBox ();
			((System.ComponentModel.ISupportInitialize)(m_trackBar)).BeginInit();
			SuspendLayout();

			//
			// m_trackBar
			//
			m_trackBar.AutoSize = true;
			m_trackBar.Location = new System.Drawing.Point(0, 0);
			m_trackBar.Minimum = 0;
			m_trackBar.Maximum = 100;
			m_trackBar.Value = 0;
			m_trackBar.SmallChange = 1;
			m_trackBar.LargeChange = 10;
			m_trackBar.Name = "trackBar1";
			m_trackBar.Orientation = this.m_orientation;
			m_trackBar.TickFrequency = 10;
			m_trackBar.TabIndex = 0;
			m_trackBar.TabStop = true;
			m_trackBar.TickStyle = System.Windows.Forms.TickStyle.Both;
			m_trackBar.Scroll += new System.EventHandler(this.TrackBar_Scroll);
			m_trackBar.ValueChanged += new System.EventHandler(this.TrackBar_ValueChanged);
			m_trackBar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TrackBar_KeyDown);

			//
			// m_labelValue
			//
			m_labelValue.AutoSize = true;
			m_labelValue.Name = "labelValue";
			m_labelValue.Text = Volume.ToString ();
			m_labelValue.TabIndex = 2;
			m_labelValue.TabStop = false;

			//
			// m_checkMute
			//
			m_checkMute.AutoSize = false;
			m_checkMute.Name = "checkMute";
			m_checkMute.AutoCheck = false;
			m_checkMute.Appearance = Appearance.Button;
			m_checkMute.TextImageRelation = TextImageRelation.Overlay;
			m_checkMute.Image = m_bmpPlayVolume0;
			m_checkMute.ImageAlign = ContentAlignment.MiddleCenter;
			m_checkMute.Size = new Size (m_bmpPlayVolume0.Width + 8, m_bmpPlayVolume0.Height + 8);
			m_checkMute.UseVisualStyleBackColor = true;
			m_checkMute.Text = "";
			m_checkMute.Checked = true;
			m_checkMute.CheckAlign = ContentAlignment.MiddleCenter;
			m_checkMute.TabIndex = 1;
			m_checkMute.TabStop = true;
			m_checkMute.Click += new System.EventHandler(this.CheckMute_Click);
			m_checkMute.CheckedChanged += new EventHandler (this.CheckMute_CheckedChanged);

			//
			// BxVolumeSlider
			//
			this.Controls.Add(this.m_trackBar);
			this.Controls.Add(this.m_labelValue);
			this.Controls.Add(this.m_checkMute);

			((System.ComponentModel.ISupportInitialize)(m_trackBar)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

			AdjustLabelSize ();
			AdjustSize ();
		}

		[DefaultValue(true)]
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override bool AutoSize
		{
			get
			{
				return m_autoSize;
			}
			set
			{
				if (m_autoSize != value)
				{
					m_autoSize = value;
					if (m_orientation == Orientation.Horizontal)
					{
						SetStyle (ControlStyles.FixedHeight, m_autoSize);
						SetStyle (ControlStyles.FixedWidth, false);
					}
					else
					{
						SetStyle (ControlStyles.FixedWidth, m_autoSize);
						SetStyle (ControlStyles.FixedHeight, false);
					}
					AdjustSize ();
				}
			}
		}

		[DefaultValue (Orientation.Horizontal)]
		public Orientation Orientation
		{
			get
			{
				return m_orientation;
			}
			set
			{
				if (m_orientation != value)
				{
					m_orientation = value;
					TrackBar.Orientation = value;
					if (m_orientation == Orientation.Horizontal)
					{
						SetStyle (ControlStyles.FixedHeight, m_autoSize);
						SetStyle (ControlStyles.FixedWidth, false);
						Width = m_requestedDim;
					}
					else
					{
						SetStyle (ControlStyles.FixedHeight, false);
						SetStyle (ControlStyles.FixedWidth, m_autoSize);
						Height = m_requestedDim;
					}
					if (IsHandleCreated)
					{
						Rectangle oldBounds = Bounds;
						RecreateHandle ();
						SetBounds (oldBounds.X, oldBounds.Y, oldBounds.Height, oldBounds.Width, BoundsSpecified.All);
						AdjustSize ();
						AdjustSize ();
					}
				}
			}
		}

		[DefaultValue (0)]
		[Bindable (true)]
		public int Volume
		{
			get
			{
				return TrackBar.Value;
			}
			set
			{
				TrackBar.Value = value;
			}
		}

		[DefaultValue (1)]
		public int SmallChange
		{
			get
			{
				return TrackBar.SmallChange;
			}
			set
			{
				TrackBar.SmallChange = value;
			}
		}

		[DefaultValue (10)]
		public int LargeChange
		{
			get
			{
				return TrackBar.LargeChange;
			}
			set
			{
				TrackBar.LargeChange = value;
			}
		}

		[DefaultValue (10)]
		public int TickFrequency
		{
			get
			{
				return TrackBar.TickFrequency;
			}
			set
			{
				TrackBar.TickFrequency = value;
			}
		}

		[DefaultValue (0)]
		[RefreshProperties (RefreshProperties.All)]
		public int Minimum
		{
			get
			{
				return TrackBar.Minimum;
			}
			set
			{
				if (TrackBar.Minimum != value)
				{
					TrackBar.Minimum = value;
					AdjustLabelSize ();
					AdjustSize ();
				}
			}
		}

		[DefaultValue (100)]
		[RefreshProperties (RefreshProperties.All)]
		public int Maximum
		{
			get
			{
				return TrackBar.Maximum;
			}
			set
			{
				if (TrackBar.Maximum != value)
				{
					TrackBar.Maximum = value;
					AdjustLabelSize ();
					AdjustSize ();
				}
			}
		}

		[DefaultValue(true)]
		[RefreshProperties (RefreshProperties.All)]
		public bool AllowMute
		{
			get
			{
				return m_allowMute;
			}
			set
			{
				if (m_allowMute != value)
				{
					m_allowMute = value;
					CheckMute.Checked = false;
					CheckMute.Visible = value;
					AdjustSize ();
				}
			}
		}

		[DefaultValue(true)]
		public bool Muted
		{
			get
			{
				return m_allowMute && CheckMute.Checked;
			}
			set
			{
				if (m_allowMute)
				{
					value = value || Volume == Minimum;
					if (CheckMute.Checked != value)
					{
						CheckMute.Checked = value;
					}
				}
			}
		}


		[Browsable (false)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public Bitmap CurrentVolumeBitmap
		{
			get
			{
				return GetVolumeBitmap (Volume, Muted);
			}
		}

		[Browsable (false)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public static Bitmap GetVolumeBitmap (int volume, bool muted)
		{
			return
				muted ? m_bmpPlayVolume0 :
				(volume <= 33) ? m_bmpPlayVolume1 :
				(volume <= 66) ? m_bmpPlayVolume2 :
				m_bmpPlayVolume3;
		}

		[Browsable (false)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public static Size PreferredDefaultSize
		{
			get
			{
				return new Size (124, PreferredDimension);
			}
		}

		protected override Size DefaultSize
		{
			get
			{
				return PreferredDefaultSize;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool DoubleBuffered
		{
			get
			{
				return base.DoubleBuffered;
			}
			set
			{
				base.DoubleBuffered = value;
			}
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			m_requestedDim = (m_orientation == Orientation.Horizontal ? height : width);
			if (m_autoSize)
			{
				if (m_orientation == Orientation.Horizontal)
				{
					if ((specified & BoundsSpecified.Height) != 0)
					{
						height = PreferredDimension;
					}
				}
				else
				{
					if ((specified & BoundsSpecified.Width) != 0)
					{
						width = PreferredDimension;
					}
				}
			}
			base.SetBoundsCore (x, y, width, height, specified);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			AdjustSize();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			AdjustLabelSize();
			AdjustSize();
		}

		private void RedrawControl()
		{
			if (IsHandleCreated)
			{
				Invalidate ();
			}
		}

		private static int PreferredDimension
		{
			get
			{
				return ((GetSystemMetrics (SM_CYHSCROLL) * 8) / 3) + 2;
			}
		}

		private void AdjustSize()
		{
			int requestedDim = m_requestedDim;
			try
			{
				if (m_orientation == Orientation.Horizontal)
				{
					Height = (m_autoSize ? PreferredDimension : requestedDim);
					if (m_allowMute)
					{
						CheckMute.Location = new Point (m_innerMargin, (Height - CheckMute.Height) / 2);
					}
					ValueLabel.Location = new Point (Width - ValueLabel.Width - m_innerMargin, (Height - ValueLabel.Height) / 2);
					ValueLabel.TextAlign = ContentAlignment.TopRight;
					TrackBar.Location = new Point (m_allowMute ? CheckMute.Right : m_innerMargin, m_innerMargin);
					TrackBar.Width = Math.Max (5, ValueLabel.Left - (m_allowMute ? CheckMute.Right : m_innerMargin));
				}
				else
				{
					Width = (m_autoSize ? PreferredDimension : requestedDim);
					ValueLabel.Location = new Point ((Width - ValueLabel.Width) / 2, m_innerMargin);
					ValueLabel.TextAlign = ContentAlignment.TopCenter;
					if (m_allowMute)
					{
						CheckMute.Location = new Point ((Width - CheckMute.Width) / 2, Height - CheckMute.Height - m_innerMargin);
					}
					TrackBar.Location = new Point (m_innerMargin, ValueLabel.Bottom);
					TrackBar.Height = Math.Max (5, (m_allowMute ? CheckMute.Top : Height - m_innerMargin) - ValueLabel.Bottom);
				}
			}
			finally
			{
				m_requestedDim = requestedDim;
			}
		}

		private void AdjustLabelSize()
		{
			string goodText = m_labelValue.Text;
			m_labelValue.AutoSize = true;
			m_labelValue.Text = m_trackBar.Maximum.ToString ();
			m_labelValue.PerformLayout ();
			m_labelMinSize = new Size (m_labelValue.Width + 2, m_labelValue.Height + 2);
			m_labelValue.AutoSize = false;
			m_labelValue.Size = m_labelMinSize;
			m_labelValue.Text = goodText;
		}

		private void UpdateBitmap()
		{
			m_checkMute.Image = this.CurrentVolumeBitmap;
		}

		private static Bitmap LoadButtonBitmap(ComponentResourceManager resourceManager, string resourceName)
		{
			Bitmap bmp = (Bitmap)resourceManager.GetObject(resourceName);
			bmp.MakeTransparent (Color.Magenta);
			return bmp;
		}
	}
}
