namespace TaobaoForm
{
    partial class FrmMutiSelect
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
            this.clbXuanXiang = new System.Windows.Forms.CheckedListBox();
            this.btnQueDing = new System.Windows.Forms.Button();
            this.btnQuXiao = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // clbXuanXiang
            // 
            this.clbXuanXiang.CheckOnClick = true;
            this.clbXuanXiang.Location = new System.Drawing.Point(12, 12);
            this.clbXuanXiang.MultiColumn = true;
            this.clbXuanXiang.ColumnWidth = 140;
            this.clbXuanXiang.Name = "clbXuanXiang";
            this.clbXuanXiang.Size = new System.Drawing.Size(436, 260);
            this.clbXuanXiang.TabIndex = 0;
            // 
            // btnQueDing
            // 
            this.btnQueDing.Location = new System.Drawing.Point(140, 284);
            this.btnQueDing.Name = "btnQueDing";
            this.btnQueDing.Size = new System.Drawing.Size(75, 25);
            this.btnQueDing.TabIndex = 1;
            this.btnQueDing.Text = "确定";
            this.btnQueDing.UseVisualStyleBackColor = true;
            this.btnQueDing.Click += new System.EventHandler(this.btnQueDing_Click);
            // 
            // btnQuXiao
            // 
            this.btnQuXiao.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnQuXiao.Location = new System.Drawing.Point(245, 284);
            this.btnQuXiao.Name = "btnQuXiao";
            this.btnQuXiao.Size = new System.Drawing.Size(75, 25);
            this.btnQuXiao.TabIndex = 2;
            this.btnQuXiao.Text = "取消";
            this.btnQuXiao.UseVisualStyleBackColor = true;
            // 
            // FrmMutiSelect
            // 
            this.AcceptButton = this.btnQueDing;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnQuXiao;
            this.ClientSize = new System.Drawing.Size(460, 321);
            this.Controls.Add(this.btnQuXiao);
            this.Controls.Add(this.btnQueDing);
            this.Controls.Add(this.clbXuanXiang);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMutiSelect";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择设置";
            this.Load += new System.EventHandler(this.FrmMutiSelect_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.CheckedListBox clbXuanXiang;
        private System.Windows.Forms.Button btnQueDing;
        private System.Windows.Forms.Button btnQuXiao;
    }
}
