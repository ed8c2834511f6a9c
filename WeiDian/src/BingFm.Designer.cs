namespace WeiDian
{
    partial class BingFm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BingFm));
            this.rb_Diannao = new System.Windows.Forms.RadioButton();
            this.rb_DianPu = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.lbl_DpId = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lbl_DpName = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btn_login = new System.Windows.Forms.Button();
            this.btn_Bing = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // rb_Diannao
            // 
            this.rb_Diannao.AutoSize = true;
            this.rb_Diannao.Checked = true;
            this.rb_Diannao.ForeColor = System.Drawing.Color.DodgerBlue;
            this.rb_Diannao.Location = new System.Drawing.Point(34, 26);
            this.rb_Diannao.Name = "rb_Diannao";
            this.rb_Diannao.Size = new System.Drawing.Size(431, 16);
            this.rb_Diannao.TabIndex = 0;
            this.rb_Diannao.TabStop = true;
            this.rb_Diannao.Text = "绑定电脑：不限店铺，可为任何店铺上新，适用于想为多个店铺上新的客户。";
            this.rb_Diannao.UseVisualStyleBackColor = true;
            this.rb_Diannao.CheckedChanged += new System.EventHandler(this.rb_Diannao_CheckedChanged);
            // 
            // rb_DianPu
            // 
            this.rb_DianPu.AutoSize = true;
            this.rb_DianPu.ForeColor = System.Drawing.Color.DodgerBlue;
            this.rb_DianPu.Location = new System.Drawing.Point(34, 57);
            this.rb_DianPu.Name = "rb_DianPu";
            this.rb_DianPu.Size = new System.Drawing.Size(359, 16);
            this.rb_DianPu.TabIndex = 1;
            this.rb_DianPu.Text = "绑定店铺：不限电脑，可在任何电脑上使用，可多人协同操作。";
            this.rb_DianPu.UseVisualStyleBackColor = true;
            this.rb_DianPu.CheckedChanged += new System.EventHandler(this.rb_DianPu_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.DodgerBlue;
            this.label1.Location = new System.Drawing.Point(32, 100);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "店铺ID：";
            // 
            // lbl_DpId
            // 
            this.lbl_DpId.AutoSize = true;
            this.lbl_DpId.ForeColor = System.Drawing.Color.Red;
            this.lbl_DpId.Location = new System.Drawing.Point(125, 100);
            this.lbl_DpId.Name = "lbl_DpId";
            this.lbl_DpId.Size = new System.Drawing.Size(0, 12);
            this.lbl_DpId.TabIndex = 3;
            this.lbl_DpId.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.DodgerBlue;
            this.label3.Location = new System.Drawing.Point(238, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "店铺名称：";
            // 
            // lbl_DpName
            // 
            this.lbl_DpName.AutoSize = true;
            this.lbl_DpName.ForeColor = System.Drawing.Color.Red;
            this.lbl_DpName.Location = new System.Drawing.Point(339, 100);
            this.lbl_DpName.Name = "lbl_DpName";
            this.lbl_DpName.Size = new System.Drawing.Size(0, 12);
            this.lbl_DpName.TabIndex = 5;
            this.lbl_DpName.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.DodgerBlue;
            this.label5.Location = new System.Drawing.Point(460, 100);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(113, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "不会绑定请联系客服";
            // 
            // btn_login
            // 
            this.btn_login.BackColor = System.Drawing.Color.DodgerBlue;
            this.btn_login.ForeColor = System.Drawing.Color.White;
            this.btn_login.Location = new System.Drawing.Point(170, 145);
            this.btn_login.Name = "btn_login";
            this.btn_login.Size = new System.Drawing.Size(92, 41);
            this.btn_login.TabIndex = 7;
            this.btn_login.Text = "登录店铺";
            this.btn_login.UseVisualStyleBackColor = false;
            this.btn_login.Click += new System.EventHandler(this.btn_login_Click);
            // 
            // btn_Bing
            // 
            this.btn_Bing.BackColor = System.Drawing.Color.DodgerBlue;
            this.btn_Bing.ForeColor = System.Drawing.Color.White;
            this.btn_Bing.Location = new System.Drawing.Point(321, 145);
            this.btn_Bing.Name = "btn_Bing";
            this.btn_Bing.Size = new System.Drawing.Size(92, 41);
            this.btn_Bing.TabIndex = 8;
            this.btn_Bing.Text = "提交绑定";
            this.btn_Bing.UseVisualStyleBackColor = false;
            this.btn_Bing.Click += new System.EventHandler(this.btn_Bing_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Location = new System.Drawing.Point(68, 226);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(479, 12);
            this.label6.TabIndex = 9;
            this.label6.Text = "客服QQ：10000001 或 10000002 或10000003 或10000004 或10000005 或10000003";
            // 
            // BingFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(603, 258);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btn_Bing);
            this.Controls.Add(this.btn_login);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lbl_DpName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lbl_DpId);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rb_DianPu);
            this.Controls.Add(this.rb_Diannao);
            this.ForeColor = System.Drawing.Color.Blue;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BingFm";
            this.Text = "绑定软件";
            this.Load += new System.EventHandler(this.BingFm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton rb_Diannao;
        private System.Windows.Forms.RadioButton rb_DianPu;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbl_DpId;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbl_DpName;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btn_login;
        private System.Windows.Forms.Button btn_Bing;
        private System.Windows.Forms.Label label6;
    }
}
