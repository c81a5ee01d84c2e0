using System.Drawing;

using AlbeTix.FormEx;

namespace AlbeTix.Tes {
	partial class TesGameLangItemEditForm {
		/// <summary>
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナーで生成されたコード

		/// <summary>
		/// デザイナー サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディターで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.labelCodePage = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.chkDetectUtf8 = new System.Windows.Forms.CheckBox();
			this.labelLangCode = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.linkCodePageHelp = new System.Windows.Forms.LinkLabel();
			this.textLangCode = new BxSearchTextBox();
			this.textCodePage = new BxSearchTextBox();
			this.richCodePageInfo = new RichTextBoxEx();
			this.SuspendLayout();
			// 
			// labelCodePage
			// 
			this.labelCodePage.AutoSize = true;
			this.labelCodePage.Location = new System.Drawing.Point(9, 9);
			this.labelCodePage.Name = "labelCodePage";
			this.labelCodePage.Size = new System.Drawing.Size(67, 15);
			this.labelCodePage.TabIndex = 0;
			this.labelCodePage.Text = "&Code Page:";
			// 
			// chkDetectUtf8
			// 
			this.chkDetectUtf8.AutoSize = true;
			this.chkDetectUtf8.Location = new System.Drawing.Point(238, 8);
			this.chkDetectUtf8.Name = "chkDetectUtf8";
			this.chkDetectUtf8.Size = new System.Drawing.Size(92, 19);
			this.chkDetectUtf8.TabIndex = 2;
			this.chkDetectUtf8.Text = "&Ditect UTF-8";
			this.chkDetectUtf8.UseVisualStyleBackColor = true;
			// 
			// labelLangCode
			// 
			this.labelLangCode.AutoSize = true;
			this.labelLangCode.Location = new System.Drawing.Point(9, 64);
			this.labelLangCode.Name = "labelLangCode";
			this.labelLangCode.Size = new System.Drawing.Size(93, 15);
			this.labelLangCode.TabIndex = 3;
			this.labelLangCode.Text = "&Language Code:";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(412, 6);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(87, 29);
			this.btnOk.TabIndex = 6;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(412, 41);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(87, 29);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// linkCodePageHelp
			// 
			this.linkCodePageHelp.Location = new System.Drawing.Point(9, 87);
			this.linkCodePageHelp.Name = "linkCodePageHelp";
			this.linkCodePageHelp.Size = new System.Drawing.Size(490, 16);
			this.linkCodePageHelp.TabIndex = 5;
			this.linkCodePageHelp.TabStop = true;
			this.linkCodePageHelp.Text = "linkLabel1";
			this.linkCodePageHelp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.linkCodePageHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkCodePageHelp_LinkClicked);
			// 
			// textLangCode
			// 
			this.textLangCode.CueBannerText = null;
			this.textLangCode.ImageCancel = null;
			this.textLangCode.ImageDropDown = null;
			this.textLangCode.ImageSearch = null;
			this.textLangCode.ImageTransparentColor = Color.Magenta;
			this.textLangCode.Location = new System.Drawing.Point(127, 61);
			this.textLangCode.MaxLength = 64;
			this.textLangCode.Name = "textLangCode";
			this.textLangCode.Size = new System.Drawing.Size(105, 23);
			this.textLangCode.TabIndex = 4;
			this.textLangCode.TextChanged += new System.EventHandler(this.textLangCode_TextChanged);
			// 
			// textCodePage
			// 
			this.textCodePage.CueBannerText = null;
			this.textCodePage.ImageCancel = null;
			this.textCodePage.ImageDropDown = null;
			this.textCodePage.ImageSearch = null;
			this.textCodePage.ImageTransparentColor = Color.Magenta;
			this.textCodePage.Location = new System.Drawing.Point(127, 6);
			this.textCodePage.MaxLength = 64;
			this.textCodePage.Name = "textCodePage";
			this.textCodePage.Size = new System.Drawing.Size(105, 23);
			this.textCodePage.TabIndex = 1;
			this.textCodePage.TextChanged += new System.EventHandler(this.textCodePage_TextChanged);
			// 
			// richCodePageInfo
			// 
			this.richCodePageInfo.BackColor = System.Drawing.SystemColors.Control;
			this.richCodePageInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richCodePageInfo.Location = new System.Drawing.Point(12, 34);
			this.richCodePageInfo.Name = "richCodePageInfo";
			this.richCodePageInfo.ReadOnly = true;
			this.richCodePageInfo.Size = new System.Drawing.Size(394, 20);
			this.richCodePageInfo.TabIndex = 8;
			this.richCodePageInfo.TabStop = false;
			this.richCodePageInfo.Text = "";
			// 
			// TesGameLangItemEditForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(508, 109);
			this.Controls.Add(this.textLangCode);
			this.Controls.Add(this.textCodePage);
			this.Controls.Add(this.richCodePageInfo);
			this.Controls.Add(this.linkCodePageHelp);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.labelLangCode);
			this.Controls.Add(this.chkDetectUtf8);
			this.Controls.Add(this.labelCodePage);
			this.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TesGameLangItemEditForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Game Language and Code Page Settings";
			this.Load += new System.EventHandler(this.TesGameLangItemEditForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label labelCodePage;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.CheckBox chkDetectUtf8;
		private System.Windows.Forms.Label labelLangCode;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.LinkLabel linkCodePageHelp;
		private RichTextBoxEx richCodePageInfo;
		private BxSearchTextBox textCodePage;
		private BxSearchTextBox textLangCode;
	}
}
