namespace TaobaoForm
{
    partial class FrmSizeSelect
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
            this.flpChiMaZu = new System.Windows.Forms.FlowLayoutPanel();
            this.clbChiMa = new System.Windows.Forms.CheckedListBox();
            this.lblZiDingYi = new System.Windows.Forms.Label();
            this.txtZiDingYi = new System.Windows.Forms.TextBox();
            this.btnQueDing = new System.Windows.Forms.Button();
            this.btnQuXiao = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // flpChiMaZu
            // 
            this.flpChiMaZu.Location = new System.Drawing.Point(12, 8);
            this.flpChiMaZu.Name = "flpChiMaZu";
            this.flpChiMaZu.Size = new System.Drawing.Size(436, 28);
            this.flpChiMaZu.TabIndex = 0;
            // 
            // clbChiMa
            // 
            this.clbChiMa.CheckOnClick = true;
            this.clbChiMa.ColumnWidth = 85;
            this.clbChiMa.Location = new System.Drawing.Point(12, 40);
            this.clbChiMa.MultiColumn = true;
            this.clbChiMa.Name = "clbChiMa";
            this.clbChiMa.Size = new System.Drawing.Size(436, 196);
            this.clbChiMa.TabIndex = 1;
            // 
            // lblZiDingYi
            // 
            this.lblZiDingYi.AutoSize = true;
            this.lblZiDingYi.Location = new System.Drawing.Point(12, 251);
            this.lblZiDingYi.Name = "lblZiDingYi";
            this.lblZiDingYi.Size = new System.Drawing.Size(161, 12);
            this.lblZiDingYi.TabIndex = 2;
            this.lblZiDingYi.Text = "自定义尺码（逗号分隔）";
            // 
            // txtZiDingYi
            // 
            this.txtZiDingYi.Location = new System.Drawing.Point(176, 247);
            this.txtZiDingYi.Name = "txtZiDingYi";
            this.txtZiDingYi.Size = new System.Drawing.Size(272, 21);
            this.txtZiDingYi.TabIndex = 3;
            // 
            // btnQueDing
            // 
            this.btnQueDing.Location = new System.Drawing.Point(140, 282);
            this.btnQueDing.Name = "btnQueDing";
            this.btnQueDing.Size = new System.Drawing.Size(75, 25);
            this.btnQueDing.TabIndex = 4;
            this.btnQueDing.Text = "确定";
            this.btnQueDing.UseVisualStyleBackColor = true;
            this.btnQueDing.Click += new System.EventHandler(this.btnQueDing_Click);
            // 
            // btnQuXiao
            // 
            this.btnQuXiao.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnQuXiao.Location = new System.Drawing.Point(245, 282);
            this.btnQuXiao.Name = "btnQuXiao";
            this.btnQuXiao.Size = new System.Drawing.Size(75, 25);
            this.btnQuXiao.TabIndex = 5;
            this.btnQuXiao.Text = "取消";
            this.btnQuXiao.UseVisualStyleBackColor = true;
            // 
            // FrmSizeSelect
            // 
            this.AcceptButton = this.btnQueDing;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnQuXiao;
            this.ClientSize = new System.Drawing.Size(460, 319);
            this.Controls.Add(this.btnQuXiao);
            this.Controls.Add(this.btnQueDing);
            this.Controls.Add(this.txtZiDingYi);
            this.Controls.Add(this.lblZiDingYi);
            this.Controls.Add(this.clbChiMa);
            this.Controls.Add(this.flpChiMaZu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSizeSelect";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择尺码";
            this.Load += new System.EventHandler(this.FrmSizeSelect_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.FlowLayoutPanel flpChiMaZu;
        private System.Windows.Forms.CheckedListBox clbChiMa;
        private System.Windows.Forms.Label lblZiDingYi;
        private System.Windows.Forms.TextBox txtZiDingYi;
        private System.Windows.Forms.Button btnQueDing;
        private System.Windows.Forms.Button btnQuXiao;
    }
}
