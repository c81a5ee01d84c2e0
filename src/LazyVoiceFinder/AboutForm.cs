/*
 * Shows the About dialog. The constructor builds the designer controls, applies translated texts,
 * then fills the version labels and the main link. The Load handler builds the whole credits text
 * as RTF and assigns it in one step. Links in the label and in the rich text box are passed to the
 * shell to open, and any failure there is ignored.
 */
using AlbeTix.FormEx;
using AlbeTix.Misc;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace LazyVoiceFinder
{
	public partial class AboutForm : Form
	{
		public AboutForm()
		{
			InitializeComponent();

			// Runs after InitializeComponent so the translated font and texts replace the
			// designer's defaults.
			DoLocalize();
			InitForm();
		}

		#region -- Localize --
		void DoLocalize()
		{
			Font = Trns.GetFont("$AboutForm.Font", "MS UI Gothic,9");
			Text = Trns.GetFormat("$AboutForm.Title,About {0}",
				AppConst.AppFullName);

			labelMainPage.Text = Trns.Get("$AboutForm.MainPage,Main Page:", false);
			btnOk.Text = Trns.Get("$AboutForm.OK,OK", false);
		}
		#endregion

		void InitForm()
		{
			labelAppVersion.Text = AppConst.AppVersion;
			labelAppSubVersion.Text = AppConst.AppSubVersion;

			// Replaces the designer's placeholder link text; the click handler opens whatever text
			// the label holds.
			this.linkLabelUrlLE.Text = AppConst.ModMainUrl;
		}

		private void AboutForm_Load(object sender, EventArgs e)
		{
			// Set before the RTF is built, so the tab between a site name and its URL lines up.
			textInfo.SetTabStops(new int[] { 2, 2, 2 });

			RichTextRtfHelper rtf = new RichTextRtfHelper();
			rtf.SetHeader(textInfo.Rtf, AppFormat.Log_NormalColor, AppFormat.Log_InfoColor);

			// An empty sub-version adds nothing, so the line reads e.g. "Lazy Voice Finder Version
			// 1.3.7 (64-bit)" with no trailing space.
			rtf.Append($"{AppConst.AppFullName} {AppConst.AppVersion}{(AppConst.AppSubVersion.Length > 0 ? " " + AppConst.AppSubVersion : "")}\r\n");
			rtf.Append($"{AppConst.Copyright}\r\n");

			// Build Time
			try
			{
				// Any exception while reading the build time drops only this line; the rest of the
				// text still builds.
				DateTime time = Assembly.GetExecutingAssembly().GetLinkerTime();
				string buildtm = string.Format("Build: {0}(UTC), {1}(Local)\r\n",
					time.ToUniversalTime().ToString("yyyy/MM/dd HH:mm:ss"),
					time.ToString("yyyy/MM/dd HH:mm:ss"));
				rtf.Append(buildtm);
			}
			catch { }
			rtf.Append("\r\n");

			rtf.Bold = true;
			rtf.Underline = true;
			// Headings use color index 1 and body text index 0; ClearStyles drops bold and
			// underline, but the color has to be reset separately.
			rtf.ColorIndex = 1;
			rtf.Append(AppConst.Copyright_OffisialSitesHeader);
			rtf.ClearStyles();
			rtf.ColorIndex = 0;
			foreach (string[] urlDef in AppConst.ModUrls)
			{
				rtf.Append(urlDef[0] + "\t" + urlDef[1] + "\r\n");
			}
			rtf.Append("\r\n");

			rtf.Bold = true;
			rtf.Underline = true;
			rtf.ColorIndex = 1;
			rtf.Append(AppConst.Copyright_SupportersSiteHeader);
			rtf.ClearStyles();
			rtf.ColorIndex = 0;
			rtf.Append(AppConst.Copyright_SupportersSiteBody + "\r\n");

			rtf.Bold = true;
			rtf.Underline = true;
			rtf.ColorIndex = 1;
			rtf.Append(AppConst.Copyright_TranslatorsHeader);
			rtf.ClearStyles();
			rtf.ColorIndex = 0;
			rtf.Append(AppConst.Copyright_TranslatorsBody + "\r\n");

			rtf.Bold = true;
			rtf.Underline = true;
			rtf.ColorIndex = 1;
			rtf.Append(AppConst.Copyright_ThanksHeader);
			rtf.ClearStyles();
			rtf.ColorIndex = 0;
			rtf.Append(AppConst.Copyright_ThanksBody + "\r\n");

			rtf.Bold = true;
			rtf.Underline = true;
			rtf.ColorIndex = 1;
			rtf.Append(AppConst.Copyright_LibHeader);
			rtf.ClearStyles();
			rtf.ColorIndex = 0;
			rtf.Append(AppConst.Copyright_LibBody);
			if (File.Exists(AppOptions.xwmaEncodePath))
			{
				BxCmdLauncher cmdLaunch = new BxCmdLauncher();
				// Runs the encoder with no arguments and waits. Only its first two output lines
				// are kept, so an output of one line yields one line.
				cmdLaunch.LaunchWait(AppOptions.xwmaEncodePath, "", AppOptions.exeFolder, -1);

				string[] lines = (BxCmdLauncher.ReformOutputText(cmdLaunch.StdoutText + cmdLaunch.StderrText)
					.Replace("\r\n", "\n")).Split('\n');
				if (lines != null && lines.Length > 0)
				{
					var topLines = lines.Take(lines.Length >= 2 ? 2 : lines.Length).ToArray();
					rtf.Append("\r\n" + string.Join("\r\n", topLines));
				}
			}

			textInfo.Rtf = rtf.GetRtf();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void linkLabelUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Process.Start(((LinkLabel)sender).Text);
			}
			catch (Exception) { }
		}

		private void textInfo_LinkClicked(object sender, LinkClickedEventArgs e)
		{
			try
			{
				Process.Start(e.LinkText);
			}
			catch (Exception) { }
		}
	}
}
