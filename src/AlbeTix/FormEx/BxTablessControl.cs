using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlbeTix.FormEx
{
    /// <summary>
    /// ホストしてるタブを切り替わるコントロールだが見た目だけ表示を切り替え、
    /// 実際に　SelectTab(index) を実行する形で、開発中画面デザインでもタブが切り替えられるコントロール
    /// ※透過色だと下地が変わり見た目もわかりにくくなるような領域はホストしないほうがいいかも
    /// </summary>
    public class BxTablessControl : TabControl
    {
        /// <summary>
        /// タブ選択を呼ぶ時はSelectPageを使って任意にタブを切り替え
        /// </summary>
        protected bool m_allowTabChange = false;

        public BxTablessControl()
        {
            // Designer keeps normal tabs so pages can be picked while editing.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                Multiline           = true;
                Appearance          = System.Windows.Forms.TabAppearance.FlatButtons;
                TabStop             = false;
            }
        }

        /// <summary>
        /// 実行時はタブ部分を表示しないようにする
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            const int TCM_ADJUSTRECT = 0x1328;
            // Answering the adjust-rect message without the base handler gives pages no header
            // area, so tabs are hidden.
            if (m.Msg == TCM_ADJUSTRECT && !DesignMode)
            {
                //タブ部分の領域を確保させないことでタブを表示しない
                m.Result = (IntPtr)1;
                return;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Mono draws the tabs itself and sends no TCM_ADJUSTRECT, so the pages are given the whole
        /// client area here, as the answer above gives them on Windows.
        /// </summary>
        public override Rectangle DisplayRectangle
        {
            get { return DesignMode ? base.DisplayRectangle : ClientRectangle; }
        }

        /// <summary>
        /// プログラム上でタブを変更しようとした場合はキャンセル
        /// デザイン上変更できないと不便なためデザイン上でのタブ変更は許可する
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            if (!DesignMode)
            {
                // User clicks and keyboard switching are cancelled unless SelectPage set the flag.
                e.Cancel = !m_allowTabChange;
            }
            base.OnSelecting(e);
        }

        /// <summary>
        /// 親コントロールからタブ変えるときはこのメソッドを使って切り替え
        /// </summary>
        /// <param name="index">切り替えたいタブのインデックス</param>
        public void SelectPage(int index)
        {
            m_allowTabChange = true;
            // finally clears the flag even if a Selecting handler throws, so later user switches
            // stay blocked.
            try
            {
                SelectedIndex = index;
            }
            finally
            {
                m_allowTabChange = false;
            }
        }

        /// <summary>
        /// 親コントロールからタブ変えるときはこのメソッドを使って切り替え
        /// </summary>
        /// <param name="tabPage">切り替えたいタブ</param>
        public void SelectPage(TabPage tabPage)
        {
            m_allowTabChange = true;
            try
            {
                this.SelectedTab = tabPage;
            }
            finally
            {
                m_allowTabChange = false;
            }
        }
    }
}
