namespace DraraTix
{
    partial class ListBoxEditorPanel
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

        private void InitializeComponent()
        {
            this.lbxItems = new DevExpress.XtraEditors.ListBoxControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.headerPanel1 = new DraraTix.HeaderPanel();
            this.lbRecordDesc = new DraraTix.CaptionLabel();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.pnlContent = new System.Windows.Forms.Panel();
            this.pnlContentHeader = new DevExpress.XtraEditors.PanelControl();
            this.lbRecordName = new DraraTix.CaptionLabel();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            ((System.ComponentModel.ISupportInitialize)(this.lbxItems)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.headerPanel1)).BeginInit();
            this.headerPanel1.SuspendLayout();
            this.pnlRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlContentHeader)).BeginInit();
            this.pnlContentHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbxItems
            // 
            this.lbxItems.Cursor = System.Windows.Forms.Cursors.Default;
            this.lbxItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbxItems.Location = new System.Drawing.Point(0, 32);
            this.lbxItems.Name = "lbxItems";
            this.lbxItems.Size = new System.Drawing.Size(200, 490);
            this.lbxItems.TabIndex = 28;
            this.lbxItems.SelectedIndexChanged += new System.EventHandler(this.lbxItems_SelectedIndexChanged);
            this.lbxItems.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.lbxItems_DrawItem);
            this.lbxItems.CustomItemDisplayText += new DevExpress.XtraEditors.CustomItemDisplayTextEventHandler(this.lbxItems_CustomItemDisplayText);
            this.lbxItems.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbxItems_MouseDown);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbxItems);
            this.panel1.Controls.Add(this.headerPanel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 522);
            this.panel1.TabIndex = 33;
            // 
            // headerPanel1
            // 
            this.headerPanel1.Controls.Add(this.lbRecordDesc);
            this.headerPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanel1.Location = new System.Drawing.Point(0, 0);
            this.headerPanel1.Name = "headerPanel1";
            this.headerPanel1.Size = new System.Drawing.Size(200, 32);
            this.headerPanel1.TabIndex = 29;
            // 
            // lbRecordDesc
            // 
            this.lbRecordDesc.Appearance.Font = new System.Drawing.Font("Tahoma", 14F);
            this.lbRecordDesc.Appearance.ForeColor = System.Drawing.Color.FromArgb(32, 31, 53);
            this.lbRecordDesc.Appearance.Options.UseFont = true;
            this.lbRecordDesc.Appearance.Options.UseForeColor = true;
            this.lbRecordDesc.AutoEllipsis = true;
            this.lbRecordDesc.Location = new System.Drawing.Point(8, 4);
            this.lbRecordDesc.Name = "lbRecordDesc";
            this.lbRecordDesc.Size = new System.Drawing.Size(114, 23);
            this.lbRecordDesc.TabIndex = 0;
            this.lbRecordDesc.Text = "lbRecordDesc";
            this.lbRecordDesc.UseMnemonic = false;
            // 
            // pnlRight
            // 
            this.pnlRight.Controls.Add(this.pnlContent);
            this.pnlRight.Controls.Add(this.pnlContentHeader);
            this.pnlRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRight.Location = new System.Drawing.Point(205, 0);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Size = new System.Drawing.Size(549, 522);
            this.pnlRight.TabIndex = 35;
            // 
            // pnlContent
            // 
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Location = new System.Drawing.Point(0, 32);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(549, 490);
            this.pnlContent.TabIndex = 2;
            // 
            // pnlContentHeader
            // 
            this.pnlContentHeader.Controls.Add(this.lbRecordName);
            this.pnlContentHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlContentHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlContentHeader.Name = "pnlContentHeader";
            this.pnlContentHeader.Size = new System.Drawing.Size(549, 32);
            this.pnlContentHeader.TabIndex = 1;
            // 
            // lbRecordName
            // 
            this.lbRecordName.Appearance.Font = new System.Drawing.Font("Tahoma", 14F);
            this.lbRecordName.Appearance.ForeColor = System.Drawing.Color.FromArgb(154, 154, 166);
            this.lbRecordName.Appearance.Options.UseFont = true;
            this.lbRecordName.Appearance.Options.UseForeColor = true;
            this.lbRecordName.AutoEllipsis = true;
            this.lbRecordName.GrayText = true;
            this.lbRecordName.Location = new System.Drawing.Point(8, 4);
            this.lbRecordName.Name = "lbRecordName";
            this.lbRecordName.Size = new System.Drawing.Size(157, 23);
            this.lbRecordName.TabIndex = 0;
            this.lbRecordName.Text = "[Nothing Selected]";
            this.lbRecordName.UseMnemonic = false;
            // 
            // splitterControl1
            // 
            this.splitterControl1.Location = new System.Drawing.Point(200, 0);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(5, 522);
            this.splitterControl1.TabIndex = 36;
            this.splitterControl1.TabStop = false;
            // 
            // ListBoxEditorPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlRight);
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.panel1);
            this.Name = "ListBoxEditorPanel";
            this.Size = new System.Drawing.Size(754, 522);
            ((System.ComponentModel.ISupportInitialize)(this.lbxItems)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.headerPanel1)).EndInit();
            this.headerPanel1.ResumeLayout(false);
            this.headerPanel1.PerformLayout();
            this.pnlRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlContentHeader)).EndInit();
            this.pnlContentHeader.ResumeLayout(false);
            this.pnlContentHeader.PerformLayout();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.ListBoxControl lbxItems;
        protected DraraTix.HeaderPanel headerPanel1;
        public DraraTix.CaptionLabel lbRecordDesc;
        protected DevExpress.XtraEditors.PanelControl pnlContentHeader;
        public DraraTix.CaptionLabel lbRecordName;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private System.Windows.Forms.Panel pnlRight;
        private System.Windows.Forms.Panel pnlContent;
    }
}
