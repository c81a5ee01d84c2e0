/*
 * Designer event handlers for the Fallout 76 options page, each passing that page's controls to a
 * shared helper: checking the user archive name rules as they are typed, restoring the default
 * rules one per line, and swapping the two dialogue languages.
 */
using System;
using System.Windows.Forms;

namespace LazyVoiceFinder
{
    public partial class OptionForm : Form
    {
        #region デザイン用タスク

        private void richFallout76UserBsa_TextChanged(object sender, EventArgs e)
        {
            CheckUserBsaNameRulesInput(PageName.Fallout76, AppOptions.gameModeFO76.TesEnv, this.richFallout76UserBsa);
        }

        private void btnFallout76UserBsaDefault_Click(object sender, EventArgs e)
        {
            this.richFallout76UserBsa.Text = string.Join("\r\n", AppOptions.gameModeFO76.DetermineDefaultUserBsaNameRules());
        }

        private void btnFallout76SwapLang_Click(object sender, EventArgs e)
        {
            btnSwapLangCommon_Click(sender, e, this.cbFallout76DialogueLang1, this.cbFallout76DialogueLang2);
        }
        #endregion
    }
}
