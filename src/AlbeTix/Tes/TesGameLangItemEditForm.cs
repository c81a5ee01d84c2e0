/*
 * Edits one TesGameLangItem in a modal dialog: its code page, its UTF-8 detection flag and, when
 * useLangCode is true, its language code. The constructor builds the controls and sets up the info
 * provider and tooltip. Load then runs DoLocalize and InitFormData, which fills the boxes and
 * validates them. Every TextChanged re-runs the matching validator, which records the result in
 * m_errMap and calls UpdateStatus, so OK is enabled only while no control is in error. OK builds a
 * fresh TesEncoding and writes it, with the language code, back into the same item.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Text;

using AlbeTix;
using AlbeTix.FormEx;
using AlbeTix.Misc;

namespace AlbeTix.Tes {
	public partial class TesGameLangItemEditForm : Form {
		/// <summary>
		/// Supplies the starting values and also receives the result, because OK writes into this
		/// same object through ChangeCustomItemValue.
		/// </summary>
		private TesGameLangItem m_langItem;
		/// <summary>
		/// When false, the language-code controls are hidden, VaridateLangCodeInput returns at
		/// once, and OK keeps the item's existing LangCode.
		/// </summary>
		private bool m_useLangCode;
		private Color m_errBkColor;
		private string m_codePageHelpUrl;

		protected ErrorProvider m_infoProvider;
		/// <summary>
		/// Controls that currently fail validation. Being a set, repeated failures of one control
		/// count once, and OK is enabled only while it is empty.
		/// </summary>
		protected HashSet<Control> m_errMap = new HashSet<Control>();

		//<< constructor >>
		public TesGameLangItemEditForm(TesGameLangItem langItem, bool useLangCode) {
			InitializeComponent();
			m_langItem = langItem;
			m_useLangCode = useLangCode;

			InitForm();
		}

		private void InitForm() {
			BxControlExtender.SetDoubleBuffering(this, true);
			BxControlExtender.SetDoubleBuffering(richCodePageInfo, true);

			richCodePageInfo.LanguageOption = RichTextBoxLanguageOptions.UIFonts; //フォント対策

			//Errorアイコンを表示するProviderを作成
			m_infoProvider = new System.Windows.Forms.ErrorProvider(this);
			m_infoProvider.Icon = AlbeTix_Resource.iconInfo16;
			// An info icon that never blinks, padded beside the language-code box, so it reads as
			// a standing hint rather than as an alarm.
			m_infoProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			m_infoProvider.SetIconPadding(textLangCode, 5);

			toolTip1.AutoPopDelay = 30000; //表示していられる時間
			toolTip1.IsBalloon = true;

			if (!m_useLangCode) {
				labelLangCode.Visible = false;
				textLangCode.Visible = false;
			}

		}

		private void DoLocalize() {
			//ローカライズ処理

			this.Font = AlbeTix.Misc.Trns.GetFont("$AlbeTix.TesGameLangItemEditForm.Font", "Segoe UI,9");
			if (m_useLangCode) {
				this.Text = AlbeTix.Misc.Trns.Get("$AlbeTix.TesGameLangItemEditForm.Title,Game Language and Code Page Settings", false);
			}
			else {
				this.Text = AlbeTix.Misc.Trns.Get("$AlbeTix.TesGameLangItemEditForm.Title2,Code Page Settings", false);
			}

			labelCodePage.Text = AlbeTix.Misc.Trns.Get("$AlbeTix.TesGameLangItemEditForm.CodePage,&Code Page:", false);
			chkDetectUtf8.Text = AlbeTix.Misc.Trns.Get("$AlbeTix.TesGameLangItemEditForm.DetectUTF8,&Detect UTF-8", false);
			labelLangCode.Text = AlbeTix.Misc.Trns.Get("$AlbeTix.TesGameLangItemEditForm.LangCode,&Language Code:", false);
			linkCodePageHelp.Text = AlbeTix.Misc.Trns.Get("$AlbeTix.TesGameLangItemEditForm.CodePageHelp,List of Code Pages", false);

			btnOk.Text = AlbeTix.Misc.Trns.Get("$AlbeTix.TesGameLangItemEditForm.OK,OK", false);
			btnCancel.Text = AlbeTix.Misc.Trns.Get("$AlbeTix.TesGameLangItemEditForm.Cancel,Cancel", false);

			string langCodeErrStr = AlbeTix.Misc.Trns.Get("$AlbeTix.TesGameLangItemEditForm.Msg.LangCodeErr,", false);
			// ErrorProvider shows no icon for an empty message, so the hint appears only when this
			// text resolves to something non-empty.
			m_infoProvider.SetError(textLangCode, langCodeErrStr);

			m_codePageHelpUrl = AlbeTix.Misc.Trns.Get("$AlbeTix.TesGameLangItemEditForm.CodePageHelpUrl,", false);
			// Set during Load, before InitFormData runs the validators that paint box backgrounds
			// with this color.
			m_errBkColor = Misc.Trns.GetColor("$AlbeTix.TesGameLangItemEditForm.ErrorTextBkColor", "#FFC0C0");

		}

		private void InitFormData() {
			//初期データを進える

			if(m_langItem.TesEnc != null) {
				textCodePage.Text = m_langItem.TesEnc.SimplifiedCodePage;
				chkDetectUtf8.Checked = m_langItem.TesEnc.Options.HasFlag(TesEncodingOptions.AutoDetectUtf8);
			}
			// Runs even when the item has no encoding, so an empty code page box starts marked in
			// error and OK starts disabled.
			VaridateCodePageInput();
			if (m_useLangCode) {
				textLangCode.Text = m_langItem.LangCode;
				VaridateLangCodeInput();
			}
		}

		protected void SetError(Control control, bool bErr) {
			if(!bErr) {
				m_errMap.Remove(control);
				return;
			}
			m_errMap.Add(control);
		}

		protected int GetErrorCount() {
			return m_errMap.Count;
		}

		private void UpdateStatus() {
			//Errorが存在しなければOKを押せるよう制御する。

			btnOk.Enabled = (GetErrorCount() == 0);
		}

		//復号化テキスト（３行目）を更新する
		private bool VaridateCodePageInput() {
			bool bErr = false;
			TesEncoding tesEnc = null;
			string codepageStr = "";

			try {
				if (textCodePage.Text.Trim().Length > 0) {
					// Always probes with AutoDetectUtf8, whatever the checkbox says. If the
					// resulting Options no longer carry the flag, this code page does not keep it,
					// and the checkbox is disabled below.
					tesEnc = new TesEncoding(textCodePage.Text.Trim(), TesEncodingOptions.AutoDetectUtf8);
					codepageStr = tesEnc.Encoding.WebName + " - " + tesEnc.Encoding.EncodingName;
				} else {
					bErr = true;
				}
			}
			catch(Exception) {
				// Any failure to build the encoding counts as invalid, and the info line is then
				// left empty.
				bErr = true;
			}
			SetError(textCodePage, bErr);
			textCodePage.BackColor = bErr ? m_errBkColor : SystemColors.Window;

			if (!bErr && !tesEnc.Options.HasFlag(TesEncodingOptions.AutoDetectUtf8)) {
				chkDetectUtf8.Enabled = false;
			} else {
				chkDetectUtf8.Enabled = true;
			}

			richCodePageInfo.Text = codepageStr;
			UpdateStatus();
			return bErr;
		}

		private bool VaridateLangCodeInput() {
			if (!m_useLangCode) {
				return true;
			}

			bool bErr = false;

			// After trimming, only letters, digits, '-', '_' and parentheses are allowed: "pt-BR"
			// and "en(US)" pass, "en us" fails on the space, and "   " trims to empty and fails.
			if (textLangCode.TextLength == 0 || !Regex.IsMatch(textLangCode.Text.Trim(), @"^[A-Za-z0-9\-_\(\)]+$")) {
				bErr = true;
			}

			SetError(textLangCode, bErr);
			textLangCode.BackColor = bErr ? m_errBkColor : SystemColors.Window;
			UpdateStatus();

			return bErr;
		}

		private void TesGameLangItemEditForm_Load(object sender, EventArgs e) {
			// DoLocalize must come first because it sets m_errBkColor, which the validators called
			// from InitFormData use.
			DoLocalize();
			InitFormData();
		}

		private void textCodePage_TextChanged(object sender, EventArgs e) {
			VaridateCodePageInput();
		}

		private void textLangCode_TextChanged(object sender, EventArgs e) {
			VaridateLangCodeInput();
		}

		private void linkCodePageHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			try
			{
				// Any exception from starting the help URL is swallowed, so the dialog stays open
				// and nothing is shown.
				System.Diagnostics.Process.Start(m_codePageHelpUrl);
			}
			catch(Exception) {
				//IGNORE
			}
		}


		/*------------------------------------------------------------------------------*/
		//<< button handler >>
		private void btnOK_Click(object sender, EventArgs e) {
			// Re-checks the error set, so no invalid input is saved even if this handler is
			// reached while errors remain.
			if(GetErrorCount() > 0) {
				return; //ボタンは押下不可になっているはずだが、リセットしておく
			}
			TesEncoding setTesEnc = null;
			try {
				// Unlike validation, the stored encoding takes its options from the checkbox
				// state.
				setTesEnc = new TesEncoding(textCodePage.Text.Trim(), chkDetectUtf8.Checked ? TesEncodingOptions.AutoDetectUtf8 : TesEncodingOptions.None);
			}
			catch (Exception) {
			}
			if(setTesEnc == null) { 
				return; //Complie対策
			}
			// With the language code hidden, the item's current LangCode is passed back unchanged.
			string setLangCode = m_useLangCode ? textLangCode.Text.Trim() : m_langItem.LangCode;

			m_langItem.ChangeCustomItemValue(setLangCode, setTesEnc);
			DialogResult = DialogResult.OK;

			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e) {
			DialogResult = DialogResult.Cancel;
			Close();

		}
	}
}
