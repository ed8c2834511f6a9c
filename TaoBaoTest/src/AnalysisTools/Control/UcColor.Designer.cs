namespace AnalysisTools.Control
{
    partial class UcColor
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
            this.chkXuanZe = new System.Windows.Forms.CheckBox();
            this.lblSeKuai = new System.Windows.Forms.Label();
            this.btnYanSe = new System.Windows.Forms.Button();
            this.lblBeiZhu = new System.Windows.Forms.Label();
            this.txtBeiZhu = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // chkXuanZe
            // 
            this.chkXuanZe.Location = new System.Drawing.Point(6, 12);
            this.chkXuanZe.Name = "chkXuanZe";
            this.chkXuanZe.Size = new System.Drawing.Size(15, 15);
            this.chkXuanZe.TabIndex = 0;
            this.chkXuanZe.UseVisualStyleBackColor = true;
            this.chkXuanZe.CheckedChanged += new System.EventHandler(this.chkXuanZe_CheckedChanged);
            // 
            // lblSeKuai
            // 
            this.lblSeKuai.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSeKuai.Location = new System.Drawing.Point(28, 9);
            this.lblSeKuai.Name = "lblSeKuai";
            this.lblSeKuai.Size = new System.Drawing.Size(22, 22);
            this.lblSeKuai.TabIndex = 1;
            this.lblSeKuai.Click += new System.EventHandler(this.btnYanSe_Click);
            // 
            // btnYanSe
            // 
            this.btnYanSe.Location = new System.Drawing.Point(56, 7);
            this.btnYanSe.Name = "btnYanSe";
            this.btnYanSe.Size = new System.Drawing.Size(130, 26);
            this.btnYanSe.TabIndex = 2;
            this.btnYanSe.Text = "选择颜色";
            this.btnYanSe.UseVisualStyleBackColor = true;
            this.btnYanSe.Click += new System.EventHandler(this.btnYanSe_Click);
            // 
            // lblBeiZhu
            // 
            this.lblBeiZhu.AutoSize = true;
            this.lblBeiZhu.Location = new System.Drawing.Point(200, 14);
            this.lblBeiZhu.Name = "lblBeiZhu";
            this.lblBeiZhu.Size = new System.Drawing.Size(29, 12);
            this.lblBeiZhu.TabIndex = 3;
            this.lblBeiZhu.Text = "备注";
            // 
            // txtBeiZhu
            // 
            this.txtBeiZhu.Location = new System.Drawing.Point(236, 10);
            this.txtBeiZhu.Name = "txtBeiZhu";
            this.txtBeiZhu.Size = new System.Drawing.Size(260, 21);
            this.txtBeiZhu.TabIndex = 4;
            // 
            // UcColor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtBeiZhu);
            this.Controls.Add(this.lblBeiZhu);
            this.Controls.Add(this.btnYanSe);
            this.Controls.Add(this.lblSeKuai);
            this.Controls.Add(this.chkXuanZe);
            this.Name = "UcColor";
            this.Size = new System.Drawing.Size(515, 40);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox chkXuanZe;
        private System.Windows.Forms.Label lblSeKuai;
        private System.Windows.Forms.Button btnYanSe;
        private System.Windows.Forms.Label lblBeiZhu;
        private System.Windows.Forms.TextBox txtBeiZhu;
    }
}
