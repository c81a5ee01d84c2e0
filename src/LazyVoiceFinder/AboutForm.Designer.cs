using AlbeTix.Misc;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LazyVoiceFinder
{
	public partial class AboutForm : Form
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOk = new System.Windows.Forms.Button();
			this.linkLabelUrlLE = new System.Windows.Forms.LinkLabel();
			this.labelMainPage = new System.Windows.Forms.Label();
			this.pictureLogo = new System.Windows.Forms.PictureBox();
			this.labelAppVersion = new System.Windows.Forms.Label();
			this.textInfo = new AlbeTix.FormEx.RichTextBoxEx();
			this.labelAppSubVersion = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnOk.Location = new System.Drawing.Point(589, 9);
			this.btnOk.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(87, 29);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// linkLabelUrlLE
			// 
			this.linkLabelUrlLE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
									| System.Windows.Forms.AnchorStyles.Right)));
			this.linkLabelUrlLE.Location = new System.Drawing.Point(84, 70);
			this.linkLabelUrlLE.Name = "linkLabelUrlLE";
			this.linkLabelUrlLE.Size = new System.Drawing.Size(592, 20);
			this.linkLabelUrlLE.TabIndex = 3;
			this.linkLabelUrlLE.TabStop = true;
			this.linkLabelUrlLE.Text = "http://www.nexusmods.com/skyrim/XXXXXX/?";
			this.linkLabelUrlLE.UseMnemonic = false;
			this.linkLabelUrlLE.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelUrl_LinkClicked);
			// 
			// labelMainPage
			// 
			this.labelMainPage.AutoSize = true;
			this.labelMainPage.Location = new System.Drawing.Point(3, 70);
			this.labelMainPage.Name = "labelMainPage";
			this.labelMainPage.Size = new System.Drawing.Size(66, 15);
			this.labelMainPage.TabIndex = 2;
			this.labelMainPage.Text = "Main Page:";
			// 
			// pictureLogo
			// 
			this.pictureLogo.Image = global::LazyVoiceFinder.Properties.Resources.LogoMark;
			this.pictureLogo.Location = new System.Drawing.Point(6, 0);
			this.pictureLogo.Name = "pictureLogo";
			this.pictureLogo.Size = new System.Drawing.Size(369, 67);
			this.pictureLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureLogo.TabIndex = 5;
			this.pictureLogo.TabStop = false;
			// 
			// labelAppVersion
			// 
			this.labelAppVersion.AutoSize = true;
			this.labelAppVersion.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelAppVersion.Location = new System.Drawing.Point(381, 12);
			this.labelAppVersion.Name = "labelAppVersion";
			this.labelAppVersion.Size = new System.Drawing.Size(115, 25);
			this.labelAppVersion.TabIndex = 6;
			this.labelAppVersion.Text = "Version x.x.x";
			// 
			// textInfo
			// 
			this.textInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
									| System.Windows.Forms.AnchorStyles.Left)
									| System.Windows.Forms.AnchorStyles.Right)));
			this.textInfo.BackColor = System.Drawing.SystemColors.Window;
			this.textInfo.Location = new System.Drawing.Point(6, 92);
			this.textInfo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.textInfo.Name = "textInfo";
			this.textInfo.ReadOnly = true;
			this.textInfo.Size = new System.Drawing.Size(670, 289);
			this.textInfo.TabIndex = 4;
			this.textInfo.Text = "";
			this.textInfo.WordWrap = false;
			this.textInfo.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.textInfo_LinkClicked);
			// 
			// labelAppSubVersion
			// 
			this.labelAppSubVersion.AutoSize = true;
			this.labelAppSubVersion.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelAppSubVersion.ForeColor = System.Drawing.Color.Blue;
			this.labelAppSubVersion.Location = new System.Drawing.Point(381, 37);
			this.labelAppSubVersion.Name = "labelAppSubVersion";
			this.labelAppSubVersion.Size = new System.Drawing.Size(92, 21);
			this.labelAppSubVersion.TabIndex = 7;
			this.labelAppSubVersion.Text = "Sub version";
			// 
			// AboutForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnOk;
			this.ClientSize = new System.Drawing.Size(681, 387);
			this.Controls.Add(this.labelAppSubVersion);
			this.Controls.Add(this.labelAppVersion);
			this.Controls.Add(this.pictureLogo);
			this.Controls.Add(this.labelMainPage);
			this.Controls.Add(this.textInfo);
			this.Controls.Add(this.linkLabelUrlLE);
			this.Controls.Add(this.btnOk);
			this.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(300, 200);
			this.Name = "AboutForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.Load += new System.EventHandler(this.AboutForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
		private Button btnOk;
		private LinkLabel linkLabelUrlLE;
		private AlbeTix.FormEx.RichTextBoxEx textInfo;
		private Label labelMainPage;
		private PictureBox pictureLogo;
		private Label labelAppVersion;
		private Label labelAppSubVersion;
	}
}
