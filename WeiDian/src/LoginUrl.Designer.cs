namespace WeiDian
{
    partial class LoginUrl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginUrl));
            this.lbl_tishi = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txt_url = new System.Windows.Forms.TextBox();
            this.btn_Open = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_cookie = new System.Windows.Forms.TextBox();
            this.btn_Save = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_tishi
            // 
            this.lbl_tishi.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lbl_tishi.Location = new System.Drawing.Point(20, 15);
            this.lbl_tishi.Name = "lbl_tishi";
            this.lbl_tishi.Size = new System.Drawing.Size(520, 40);
            this.lbl_tishi.TabIndex = 0;
            this.lbl_tishi.Text = "第一步：点击“打开登录页面”，在浏览器中登录；\r\n第二步：把浏览器中该网站的 Cookie 复制到下面的框中，点击“保存登录信息”。";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "登录地址：";
            // 
            // txt_url
            // 
            this.txt_url.Location = new System.Drawing.Point(90, 66);
            this.txt_url.Name = "txt_url";
            this.txt_url.ReadOnly = true;
            this.txt_url.Size = new System.Drawing.Size(330, 21);
            this.txt_url.TabIndex = 2;
            // 
            // btn_Open
            // 
            this.btn_Open.Location = new System.Drawing.Point(430, 64);
            this.btn_Open.Name = "btn_Open";
            this.btn_Open.Size = new System.Drawing.Size(110, 25);
            this.btn_Open.TabIndex = 3;
            this.btn_Open.Text = "打开登录页面";
            this.btn_Open.UseVisualStyleBackColor = true;
            this.btn_Open.Click += new System.EventHandler(this.btn_Open_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 105);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "Cookie：";
            // 
            // txt_cookie
            // 
            this.txt_cookie.Location = new System.Drawing.Point(90, 102);
            this.txt_cookie.Multiline = true;
            this.txt_cookie.Name = "txt_cookie";
            this.txt_cookie.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_cookie.Size = new System.Drawing.Size(450, 100);
            this.txt_cookie.TabIndex = 5;
            // 
            // btn_Save
            // 
            this.btn_Save.BackColor = System.Drawing.Color.DodgerBlue;
            this.btn_Save.ForeColor = System.Drawing.Color.White;
            this.btn_Save.Location = new System.Drawing.Point(430, 212);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(110, 25);
            this.btn_Save.TabIndex = 6;
            this.btn_Save.Text = "保存登录信息";
            this.btn_Save.UseVisualStyleBackColor = false;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // LoginUrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(560, 250);
            this.Controls.Add(this.btn_Save);
            this.Controls.Add(this.txt_cookie);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btn_Open);
            this.Controls.Add(this.txt_url);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbl_tishi);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "LoginUrl";
            this.Text = "登录";
            this.Load += new System.EventHandler(this.LoginUrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbl_tishi;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txt_url;
        private System.Windows.Forms.Button btn_Open;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txt_cookie;
        private System.Windows.Forms.Button btn_Save;
    }
}
