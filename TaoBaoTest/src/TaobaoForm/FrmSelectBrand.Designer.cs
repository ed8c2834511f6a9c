namespace TaobaoForm
{
    partial class FrmSelectBrand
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
            this.lblPinPai = new System.Windows.Forms.Label();
            this.txtPinPai = new System.Windows.Forms.TextBox();
            this.btnSouSuo = new System.Windows.Forms.Button();
            this.lstPinPai = new System.Windows.Forms.ListBox();
            this.lblTiShi = new System.Windows.Forms.Label();
            this.btnQueDing = new System.Windows.Forms.Button();
            this.btnQuXiao = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPinPai
            // 
            this.lblPinPai.AutoSize = true;
            this.lblPinPai.Location = new System.Drawing.Point(12, 15);
            this.lblPinPai.Name = "lblPinPai";
            this.lblPinPai.Size = new System.Drawing.Size(29, 12);
            this.lblPinPai.TabIndex = 0;
            this.lblPinPai.Text = "品牌";
            // 
            // txtPinPai
            // 
            this.txtPinPai.Location = new System.Drawing.Point(47, 11);
            this.txtPinPai.Name = "txtPinPai";
            this.txtPinPai.Size = new System.Drawing.Size(210, 21);
            this.txtPinPai.TabIndex = 1;
            // 
            // btnSouSuo
            // 
            this.btnSouSuo.Location = new System.Drawing.Point(263, 9);
            this.btnSouSuo.Name = "btnSouSuo";
            this.btnSouSuo.Size = new System.Drawing.Size(65, 25);
            this.btnSouSuo.TabIndex = 2;
            this.btnSouSuo.Text = "搜索";
            this.btnSouSuo.UseVisualStyleBackColor = true;
            this.btnSouSuo.Click += new System.EventHandler(this.btnSouSuo_Click);
            // 
            // lstPinPai
            // 
            this.lstPinPai.ItemHeight = 12;
            this.lstPinPai.Location = new System.Drawing.Point(12, 42);
            this.lstPinPai.Name = "lstPinPai";
            this.lstPinPai.Size = new System.Drawing.Size(316, 208);
            this.lstPinPai.TabIndex = 3;
            this.lstPinPai.SelectedIndexChanged += new System.EventHandler(this.lstPinPai_SelectedIndexChanged);
            // 
            // lblTiShi
            // 
            this.lblTiShi.AutoSize = true;
            this.lblTiShi.ForeColor = System.Drawing.Color.Gray;
            this.lblTiShi.Location = new System.Drawing.Point(12, 258);
            this.lblTiShi.Name = "lblTiShi";
            this.lblTiShi.Size = new System.Drawing.Size(0, 12);
            this.lblTiShi.TabIndex = 4;
            // 
            // btnQueDing
            // 
            this.btnQueDing.Enabled = false;
            this.btnQueDing.Location = new System.Drawing.Point(90, 280);
            this.btnQueDing.Name = "btnQueDing";
            this.btnQueDing.Size = new System.Drawing.Size(75, 25);
            this.btnQueDing.TabIndex = 5;
            this.btnQueDing.Text = "确定";
            this.btnQueDing.UseVisualStyleBackColor = true;
            this.btnQueDing.Click += new System.EventHandler(this.btnQueDing_Click);
            // 
            // btnQuXiao
            // 
            this.btnQuXiao.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnQuXiao.Location = new System.Drawing.Point(175, 280);
            this.btnQuXiao.Name = "btnQuXiao";
            this.btnQuXiao.Size = new System.Drawing.Size(75, 25);
            this.btnQuXiao.TabIndex = 6;
            this.btnQuXiao.Text = "取消";
            this.btnQuXiao.UseVisualStyleBackColor = true;
            // 
            // FrmSelectBrand
            // 
            this.AcceptButton = this.btnSouSuo;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnQuXiao;
            this.ClientSize = new System.Drawing.Size(340, 317);
            this.Controls.Add(this.btnQuXiao);
            this.Controls.Add(this.btnQueDing);
            this.Controls.Add(this.lblTiShi);
            this.Controls.Add(this.lstPinPai);
            this.Controls.Add(this.btnSouSuo);
            this.Controls.Add(this.txtPinPai);
            this.Controls.Add(this.lblPinPai);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSelectBrand";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择品牌";
            this.Load += new System.EventHandler(this.FrmSelectBrand_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblPinPai;
        private System.Windows.Forms.TextBox txtPinPai;
        private System.Windows.Forms.Button btnSouSuo;
        private System.Windows.Forms.ListBox lstPinPai;
        private System.Windows.Forms.Label lblTiShi;
        private System.Windows.Forms.Button btnQueDing;
        private System.Windows.Forms.Button btnQuXiao;
    }
}
