namespace WeiDian
{
    partial class Edit_jiage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Edit_jiage));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cb_DaoYuan = new System.Windows.Forms.CheckBox();
            this.cb_DaoJIao = new System.Windows.Forms.CheckBox();
            this.txt_Gongshi = new System.Windows.Forms.TextBox();
            this.cb_Gongshi = new System.Windows.Forms.ComboBox();
            this.txt_newJiage = new System.Windows.Forms.TextBox();
            this.rb_newGongShi = new System.Windows.Forms.RadioButton();
            this.rb_newJiage = new System.Windows.Forms.RadioButton();
            this.btn_ShowMain = new System.Windows.Forms.Button();
            this.btn_clear = new System.Windows.Forms.Button();
            this.btn_Edit = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cb_DaoYuan);
            this.groupBox1.Controls.Add(this.cb_DaoJIao);
            this.groupBox1.Controls.Add(this.txt_Gongshi);
            this.groupBox1.Controls.Add(this.cb_Gongshi);
            this.groupBox1.Controls.Add(this.txt_newJiage);
            this.groupBox1.Controls.Add(this.rb_newGongShi);
            this.groupBox1.Controls.Add(this.rb_newJiage);
            this.groupBox1.Location = new System.Drawing.Point(2, 10);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(567, 94);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "团购价格";
            // 
            // cb_DaoYuan
            // 
            this.cb_DaoYuan.AutoSize = true;
            this.cb_DaoYuan.Location = new System.Drawing.Point(442, 63);
            this.cb_DaoYuan.Margin = new System.Windows.Forms.Padding(2);
            this.cb_DaoYuan.Name = "cb_DaoYuan";
            this.cb_DaoYuan.Size = new System.Drawing.Size(96, 16);
            this.cb_DaoYuan.TabIndex = 6;
            this.cb_DaoYuan.Text = "四舍五入到元";
            this.cb_DaoYuan.UseVisualStyleBackColor = true;
            this.cb_DaoYuan.CheckedChanged += new System.EventHandler(this.cb_DaoYuan_CheckedChanged);
            // 
            // cb_DaoJIao
            // 
            this.cb_DaoJIao.AutoSize = true;
            this.cb_DaoJIao.Location = new System.Drawing.Point(318, 63);
            this.cb_DaoJIao.Margin = new System.Windows.Forms.Padding(2);
            this.cb_DaoJIao.Name = "cb_DaoJIao";
            this.cb_DaoJIao.Size = new System.Drawing.Size(96, 16);
            this.cb_DaoJIao.TabIndex = 5;
            this.cb_DaoJIao.Text = "四舍五入到角";
            this.cb_DaoJIao.UseVisualStyleBackColor = true;
            this.cb_DaoJIao.CheckedChanged += new System.EventHandler(this.cb_DaoJIao_CheckedChanged);
            // 
            // txt_Gongshi
            // 
            this.txt_Gongshi.Location = new System.Drawing.Point(191, 60);
            this.txt_Gongshi.Margin = new System.Windows.Forms.Padding(2);
            this.txt_Gongshi.Name = "txt_Gongshi";
            this.txt_Gongshi.Size = new System.Drawing.Size(66, 21);
            this.txt_Gongshi.TabIndex = 4;
            this.txt_Gongshi.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_Gongshi_KeyPress);
            // 
            // cb_Gongshi
            // 
            this.cb_Gongshi.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Gongshi.FormattingEnabled = true;
            this.cb_Gongshi.Items.AddRange(new object[] {
            "加",
            "减",
            "乘",
            "除"});
            this.cb_Gongshi.Location = new System.Drawing.Point(111, 61);
            this.cb_Gongshi.Margin = new System.Windows.Forms.Padding(2);
            this.cb_Gongshi.Name = "cb_Gongshi";
            this.cb_Gongshi.Size = new System.Drawing.Size(64, 20);
            this.cb_Gongshi.TabIndex = 3;
            // 
            // txt_newJiage
            // 
            this.txt_newJiage.Location = new System.Drawing.Point(111, 26);
            this.txt_newJiage.Margin = new System.Windows.Forms.Padding(2);
            this.txt_newJiage.Name = "txt_newJiage";
            this.txt_newJiage.Size = new System.Drawing.Size(146, 21);
            this.txt_newJiage.TabIndex = 2;
            this.txt_newJiage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_newJiage_KeyPress);
            // 
            // rb_newGongShi
            // 
            this.rb_newGongShi.AutoSize = true;
            this.rb_newGongShi.Location = new System.Drawing.Point(9, 61);
            this.rb_newGongShi.Margin = new System.Windows.Forms.Padding(2);
            this.rb_newGongShi.Name = "rb_newGongShi";
            this.rb_newGongShi.Size = new System.Drawing.Size(71, 16);
            this.rb_newGongShi.TabIndex = 1;
            this.rb_newGongShi.Text = "新的公式";
            this.rb_newGongShi.UseVisualStyleBackColor = true;
            // 
            // rb_newJiage
            // 
            this.rb_newJiage.AutoSize = true;
            this.rb_newJiage.Checked = true;
            this.rb_newJiage.Location = new System.Drawing.Point(9, 31);
            this.rb_newJiage.Margin = new System.Windows.Forms.Padding(2);
            this.rb_newJiage.Name = "rb_newJiage";
            this.rb_newJiage.Size = new System.Drawing.Size(71, 16);
            this.rb_newJiage.TabIndex = 0;
            this.rb_newJiage.TabStop = true;
            this.rb_newJiage.Text = "新的价格";
            this.rb_newJiage.UseVisualStyleBackColor = true;
            // 
            // btn_ShowMain
            // 
            this.btn_ShowMain.Location = new System.Drawing.Point(404, 113);
            this.btn_ShowMain.Margin = new System.Windows.Forms.Padding(2);
            this.btn_ShowMain.Name = "btn_ShowMain";
            this.btn_ShowMain.Size = new System.Drawing.Size(107, 52);
            this.btn_ShowMain.TabIndex = 1;
            this.btn_ShowMain.Text = "显示主界面";
            this.btn_ShowMain.UseVisualStyleBackColor = true;
            this.btn_ShowMain.Click += new System.EventHandler(this.btn_ShowMain_Click);
            // 
            // btn_clear
            // 
            this.btn_clear.Location = new System.Drawing.Point(230, 113);
            this.btn_clear.Margin = new System.Windows.Forms.Padding(2);
            this.btn_clear.Name = "btn_clear";
            this.btn_clear.Size = new System.Drawing.Size(107, 52);
            this.btn_clear.TabIndex = 2;
            this.btn_clear.Text = "清空重选";
            this.btn_clear.UseVisualStyleBackColor = true;
            this.btn_clear.Click += new System.EventHandler(this.btn_clear_Click);
            // 
            // btn_Edit
            // 
            this.btn_Edit.Location = new System.Drawing.Point(70, 113);
            this.btn_Edit.Margin = new System.Windows.Forms.Padding(2);
            this.btn_Edit.Name = "btn_Edit";
            this.btn_Edit.Size = new System.Drawing.Size(107, 52);
            this.btn_Edit.TabIndex = 3;
            this.btn_Edit.Text = "批量编辑";
            this.btn_Edit.UseVisualStyleBackColor = true;
            this.btn_Edit.Click += new System.EventHandler(this.btn_Edit_Click);
            // 
            // Edit_jiage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ClientSize = new System.Drawing.Size(571, 174);
            this.Controls.Add(this.btn_Edit);
            this.Controls.Add(this.btn_clear);
            this.Controls.Add(this.btn_ShowMain);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.Name = "Edit_jiage";
            this.Text = "批量编辑商品-团购价格";
            this.Load += new System.EventHandler(this.Edit_jiage_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cb_DaoYuan;
        private System.Windows.Forms.CheckBox cb_DaoJIao;
        private System.Windows.Forms.TextBox txt_Gongshi;
        private System.Windows.Forms.ComboBox cb_Gongshi;
        private System.Windows.Forms.TextBox txt_newJiage;
        private System.Windows.Forms.RadioButton rb_newGongShi;
        private System.Windows.Forms.RadioButton rb_newJiage;
        private System.Windows.Forms.Button btn_ShowMain;
        private System.Windows.Forms.Button btn_clear;
        private System.Windows.Forms.Button btn_Edit;
    }
}
