namespace WeiDian
{
    partial class ShouQuan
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShouQuan));
            this.lbl_tishi = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txt_url = new System.Windows.Forms.TextBox();
            this.btn_Open = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_code = new System.Windows.Forms.TextBox();
            this.btn_ShouQuan = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_tishi
            // 
            this.lbl_tishi.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lbl_tishi.Location = new System.Drawing.Point(20, 15);
            this.lbl_tishi.Name = "lbl_tishi";
            this.lbl_tishi.Size = new System.Drawing.Size(520, 40);
            this.lbl_tishi.TabIndex = 0;
            this.lbl_tishi.Text = "第一步：点击“打开授权页面”，在浏览器中登录微店并同意授权；\r\n第二步：把授权页面上显示的授权码复制到下面的框中，点击“确定授权”。";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "授权地址：";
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
            this.btn_Open.Text = "打开授权页面";
            this.btn_Open.UseVisualStyleBackColor = true;
            this.btn_Open.Click += new System.EventHandler(this.btn_Open_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 110);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "授权码：";
            // 
            // txt_code
            // 
            this.txt_code.Location = new System.Drawing.Point(90, 106);
            this.txt_code.Name = "txt_code";
            this.txt_code.Size = new System.Drawing.Size(330, 21);
            this.txt_code.TabIndex = 5;
            // 
            // btn_ShouQuan
            // 
            this.btn_ShouQuan.BackColor = System.Drawing.Color.DodgerBlue;
            this.btn_ShouQuan.ForeColor = System.Drawing.Color.White;
            this.btn_ShouQuan.Location = new System.Drawing.Point(430, 104);
            this.btn_ShouQuan.Name = "btn_ShouQuan";
            this.btn_ShouQuan.Size = new System.Drawing.Size(110, 25);
            this.btn_ShouQuan.TabIndex = 6;
            this.btn_ShouQuan.Text = "确定授权";
            this.btn_ShouQuan.UseVisualStyleBackColor = false;
            this.btn_ShouQuan.Click += new System.EventHandler(this.btn_ShouQuan_Click);
            // 
            // ShouQuan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(560, 150);
            this.Controls.Add(this.btn_ShouQuan);
            this.Controls.Add(this.txt_code);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btn_Open);
            this.Controls.Add(this.txt_url);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbl_tishi);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ShouQuan";
            this.Text = "店铺授权";
            this.Load += new System.EventHandler(this.ShouQuan_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbl_tishi;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txt_url;
        private System.Windows.Forms.Button btn_Open;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txt_code;
        private System.Windows.Forms.Button btn_ShouQuan;
    }
}
