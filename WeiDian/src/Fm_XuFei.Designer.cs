namespace WeiDian
{
    partial class Fm_XuFei
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned, so only base.Dispose does any work.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Fm_XuFei));
            this.lbl_DaoQi = new System.Windows.Forms.Label();
            this.btn_XuFei = new System.Windows.Forms.Button();
            this.lbl_kefu = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_DaoQi
            // 
            this.lbl_DaoQi.AutoSize = true;
            this.lbl_DaoQi.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lbl_DaoQi.Location = new System.Drawing.Point(201, 30);
            this.lbl_DaoQi.Name = "lbl_DaoQi";
            this.lbl_DaoQi.Size = new System.Drawing.Size(41, 12);
            this.lbl_DaoQi.TabIndex = 0;
            this.lbl_DaoQi.Text = "label1";
            this.lbl_DaoQi.Visible = false;
            // 
            // btn_XuFei
            // 
            this.btn_XuFei.BackColor = System.Drawing.Color.RoyalBlue;
            this.btn_XuFei.ForeColor = System.Drawing.Color.White;
            this.btn_XuFei.Location = new System.Drawing.Point(277, 77);
            this.btn_XuFei.Name = "btn_XuFei";
            this.btn_XuFei.Size = new System.Drawing.Size(94, 36);
            this.btn_XuFei.TabIndex = 1;
            this.btn_XuFei.Text = "在线续费";
            this.btn_XuFei.UseVisualStyleBackColor = false;
            this.btn_XuFei.Click += new System.EventHandler(this.btn_XuFei_Click);
            // 
            // lbl_kefu
            // 
            this.lbl_kefu.AutoSize = true;
            this.lbl_kefu.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lbl_kefu.Location = new System.Drawing.Point(83, 150);
            this.lbl_kefu.Name = "lbl_kefu";
            this.lbl_kefu.Size = new System.Drawing.Size(41, 12);
            this.lbl_kefu.TabIndex = 2;
            this.lbl_kefu.Text = "label2";
            this.lbl_kefu.Visible = false;
            // 
            // Fm_XuFei
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(653, 196);
            this.Controls.Add(this.lbl_kefu);
            this.Controls.Add(this.btn_XuFei);
            this.Controls.Add(this.lbl_DaoQi);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Fm_XuFei";
            this.Text = "提示：";
            this.Load += new System.EventHandler(this.Fm_XuFei_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Hidden until Load fills in the expiry time from daoqi_str.
        /// </summary>
        private System.Windows.Forms.Label lbl_DaoQi;
        private System.Windows.Forms.Button btn_XuFei;
        /// <summary>
        /// Shown on Load even when the support contact is empty.
        /// </summary>
        private System.Windows.Forms.Label lbl_kefu;
    }
}
