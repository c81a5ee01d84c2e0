namespace AlbeTix.DataGridViewAF
{
    partial class BxFilterListForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnOk = new System.Windows.Forms.Button();
            this.checkSelectAll = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tbMenuWidth = new System.Windows.Forms.TrackBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.labelCount = new System.Windows.Forms.Label();
            this.labelSearch = new System.Windows.Forms.Label();
            this.checkPartialFilter = new System.Windows.Forms.CheckBox();
            this.comboPartialCond = new System.Windows.Forms.ComboBox();
            this.labelMenuWidth = new System.Windows.Forms.Label();
            this.checkedListBox1 = new AlbeTix.FormEx.BxCheckedListBoxEx();
            this.textSearch = new AlbeTix.FormEx.BxSearchTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.tbMenuWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(190, 481);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(71, 29);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // checkSelectAll
            // 
            this.checkSelectAll.AutoSize = true;
            this.checkSelectAll.Location = new System.Drawing.Point(2, 8);
            this.checkSelectAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.checkSelectAll.Name = "checkSelectAll";
            this.checkSelectAll.Size = new System.Drawing.Size(74, 19);
            this.checkSelectAll.TabIndex = 0;
            this.checkSelectAll.Text = "Select All";
            this.checkSelectAll.UseVisualStyleBackColor = true;
            this.checkSelectAll.CheckStateChanged += new System.EventHandler(this.checkSelectAll_CheckStateChanged);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 30000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            this.toolTip1.UseFading = false;
            // 
            // tbMenuWidth
            // 
            this.tbMenuWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbMenuWidth.AutoSize = false;
            this.tbMenuWidth.LargeChange = 3;
            this.tbMenuWidth.Location = new System.Drawing.Point(92, 481);
            this.tbMenuWidth.Maximum = 0;
            this.tbMenuWidth.Name = "tbMenuWidth";
            this.tbMenuWidth.Size = new System.Drawing.Size(77, 38);
            this.tbMenuWidth.TabIndex = 8;
            this.tbMenuWidth.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.toolTip1.SetToolTip(this.tbMenuWidth, "350");
            this.tbMenuWidth.ValueChanged += new System.EventHandler(this.tbMenuWidth_ValueChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(267, 481);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(71, 29);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // labelCount
            // 
            this.labelCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCount.Location = new System.Drawing.Point(269, 5);
            this.labelCount.Name = "labelCount";
            this.labelCount.Size = new System.Drawing.Size(79, 22);
            this.labelCount.TabIndex = 3;
            this.labelCount.Text = "0/0";
            this.labelCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelSearch
            // 
            this.labelSearch.AutoSize = true;
            this.labelSearch.Location = new System.Drawing.Point(0, 38);
            this.labelSearch.Name = "labelSearch";
            this.labelSearch.Size = new System.Drawing.Size(77, 15);
            this.labelSearch.TabIndex = 4;
            this.labelSearch.Text = "Search Items:";
            // 
            // checkPartialFilter
            // 
            this.checkPartialFilter.AutoSize = true;
            this.checkPartialFilter.Location = new System.Drawing.Point(95, 8);
            this.checkPartialFilter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.checkPartialFilter.Name = "checkPartialFilter";
            this.checkPartialFilter.Size = new System.Drawing.Size(88, 19);
            this.checkPartialFilter.TabIndex = 1;
            this.checkPartialFilter.Text = "Partial Filter";
            this.checkPartialFilter.UseVisualStyleBackColor = true;
            this.checkPartialFilter.CheckStateChanged += new System.EventHandler(this.checkPartialSelect_CheckStateChanged);
            // 
            // comboPartialCond
            // 
            this.comboPartialCond.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPartialCond.FormattingEnabled = true;
            this.comboPartialCond.Items.AddRange(new object[] {
            "OR",
            "AND"});
            this.comboPartialCond.Location = new System.Drawing.Point(229, 5);
            this.comboPartialCond.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboPartialCond.Name = "comboPartialCond";
            this.comboPartialCond.Size = new System.Drawing.Size(54, 23);
            this.comboPartialCond.TabIndex = 2;
            // 
            // labelMenuWidth
            // 
            this.labelMenuWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelMenuWidth.AutoSize = true;
            this.labelMenuWidth.Location = new System.Drawing.Point(0, 488);
            this.labelMenuWidth.Name = "labelMenuWidth";
            this.labelMenuWidth.Size = new System.Drawing.Size(76, 15);
            this.labelMenuWidth.TabIndex = 7;
            this.labelMenuWidth.Text = "Menu Width:";
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.IntegralHeight = false;
            this.checkedListBox1.Location = new System.Drawing.Point(0, 64);
            this.checkedListBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(348, 409);
            this.checkedListBox1.TabIndex = 6;
            this.checkedListBox1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox1_ItemCheck);
            this.checkedListBox1.SelectedIndexChanged += new System.EventHandler(this.checkedListBox1_SelectedIndexChanged);
            this.checkedListBox1.DoubleClick += new System.EventHandler(this.checkedListBox1_DoubleClick);
            this.checkedListBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkedListBox1_MouseMove);
            // 
            // textSearch
            // 
            this.textSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textSearch.ButtonStyle = AlbeTix.FormEx.BxSearchTextBoxStyles.ToggleSearchCancel;
            this.textSearch.CueBannerText = null;
            this.textSearch.ImageCancel = null;
            this.textSearch.ImageDropDown = null;
            this.textSearch.ImageSearch = null;
            this.textSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.textSearch.Location = new System.Drawing.Point(92, 34);
            this.textSearch.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textSearch.Name = "textSearch";
            this.textSearch.Size = new System.Drawing.Size(256, 23);
            this.textSearch.TabIndex = 5;
            this.textSearch.StartSearch += new System.EventHandler(this.textSearch_StartSearch);
            this.textSearch.TextChanged += new System.EventHandler(this.textSearch_TextChanged);
            // 
            // BxFilterListForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(350, 525);
            this.Controls.Add(this.tbMenuWidth);
            this.Controls.Add(this.labelMenuWidth);
            this.Controls.Add(this.comboPartialCond);
            this.Controls.Add(this.checkPartialFilter);
            this.Controls.Add(this.checkedListBox1);
            this.Controls.Add(this.textSearch);
            this.Controls.Add(this.labelSearch);
            this.Controls.Add(this.labelCount);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.checkSelectAll);
            this.Controls.Add(this.btnOk);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "BxFilterListForm";
            this.Text = "FilterListForm";
            this.Load += new System.EventHandler(this.FilterListForm_Load);
            this.Shown += new System.EventHandler(this.FilterListForm_Shown);
            this.VisibleChanged += new System.EventHandler(this.FilterListForm_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.tbMenuWidth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.CheckBox checkSelectAll;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label labelCount;
        private System.Windows.Forms.Label labelSearch;
        private AlbeTix.FormEx.BxSearchTextBox textSearch;
        private AlbeTix.FormEx.BxCheckedListBoxEx checkedListBox1;
        private System.Windows.Forms.CheckBox checkPartialFilter;
        private System.Windows.Forms.ComboBox comboPartialCond;
        private System.Windows.Forms.Label labelMenuWidth;
        private System.Windows.Forms.TrackBar tbMenuWidth;
    }
}
