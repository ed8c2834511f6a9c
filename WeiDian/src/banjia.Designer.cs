namespace WeiDian
{
    partial class banjia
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(banjia));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.button7 = new System.Windows.Forms.Button();
            this.txtgoodsUrl = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnDaoRuUrl = new System.Windows.Forms.Button();
            this.btnZhantie = new System.Windows.Forms.Button();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.txtGoodsURLS = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.txtCaiJiLog = new System.Windows.Forms.TextBox();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.cbtouming = new System.Windows.Forms.CheckBox();
            this.cbabove = new System.Windows.Forms.CheckBox();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.btnLoginTianmao = new System.Windows.Forms.Button();
            this.btnLoginAli = new System.Windows.Forms.Button();
            this.btnLoginTaobao = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.btnBanJia = new System.Windows.Forms.Button();
            this.btnCaiJi = new System.Windows.Forms.Button();
            this.btnDownLoadImg = new System.Windows.Forms.Button();
            this.btnClearUrl = new System.Windows.Forms.Button();
            this.btnShow = new System.Windows.Forms.Button();
            this.btnHide = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lbljindu = new System.Windows.Forms.Label();
            this.lblguolv = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Location = new System.Drawing.Point(1, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(520, 134);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.button7);
            this.tabPage1.Controls.Add(this.txtgoodsUrl);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPage1.Size = new System.Drawing.Size(512, 108);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "单个商品";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(460, 41);
            this.button7.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(44, 26);
            this.button7.TabIndex = 2;
            this.button7.Text = "粘贴";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // txtgoodsUrl
            // 
            this.txtgoodsUrl.Location = new System.Drawing.Point(67, 44);
            this.txtgoodsUrl.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txtgoodsUrl.Name = "txtgoodsUrl";
            this.txtgoodsUrl.Size = new System.Drawing.Size(387, 21);
            this.txtgoodsUrl.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 47);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "商品网址：";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.btnDaoRuUrl);
            this.tabPage2.Controls.Add(this.btnZhantie);
            this.tabPage2.Controls.Add(this.checkBox2);
            this.tabPage2.Controls.Add(this.checkBox1);
            this.tabPage2.Controls.Add(this.txtGoodsURLS);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPage2.Size = new System.Drawing.Size(512, 108);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "多个商品";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // btnDaoRuUrl
            // 
            this.btnDaoRuUrl.Location = new System.Drawing.Point(436, 41);
            this.btnDaoRuUrl.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnDaoRuUrl.Name = "btnDaoRuUrl";
            this.btnDaoRuUrl.Size = new System.Drawing.Size(67, 28);
            this.btnDaoRuUrl.TabIndex = 5;
            this.btnDaoRuUrl.Text = "导入网址";
            this.btnDaoRuUrl.UseVisualStyleBackColor = true;
            this.btnDaoRuUrl.Visible = false;
            this.btnDaoRuUrl.Click += new System.EventHandler(this.btnDaoRuUrl_Click);
            // 
            // btnZhantie
            // 
            this.btnZhantie.Location = new System.Drawing.Point(436, 41);
            this.btnZhantie.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnZhantie.Name = "btnZhantie";
            this.btnZhantie.Size = new System.Drawing.Size(67, 28);
            this.btnZhantie.TabIndex = 4;
            this.btnZhantie.Text = "粘贴";
            this.btnZhantie.UseVisualStyleBackColor = true;
            this.btnZhantie.Click += new System.EventHandler(this.btnZhantie_Click);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(436, 79);
            this.checkBox2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(72, 16);
            this.checkBox2.TabIndex = 3;
            this.checkBox2.Text = "导入模式";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(436, 15);
            this.checkBox1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(72, 16);
            this.checkBox1.TabIndex = 2;
            this.checkBox1.Text = "追加模式";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // txtGoodsURLS
            // 
            this.txtGoodsURLS.Location = new System.Drawing.Point(67, 5);
            this.txtGoodsURLS.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txtGoodsURLS.Multiline = true;
            this.txtGoodsURLS.Name = "txtGoodsURLS";
            this.txtGoodsURLS.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtGoodsURLS.Size = new System.Drawing.Size(360, 98);
            this.txtGoodsURLS.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 47);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "商品网址：";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.txtCaiJiLog);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(512, 108);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "采集日志";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // txtCaiJiLog
            // 
            this.txtCaiJiLog.Location = new System.Drawing.Point(0, 2);
            this.txtCaiJiLog.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txtCaiJiLog.Multiline = true;
            this.txtCaiJiLog.Name = "txtCaiJiLog";
            this.txtCaiJiLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtCaiJiLog.Size = new System.Drawing.Size(518, 110);
            this.txtCaiJiLog.TabIndex = 0;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.cbtouming);
            this.tabPage5.Controls.Add(this.cbabove);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(512, 108);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "界面设置";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // cbtouming
            // 
            this.cbtouming.AutoSize = true;
            this.cbtouming.Location = new System.Drawing.Point(152, 45);
            this.cbtouming.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cbtouming.Name = "cbtouming";
            this.cbtouming.Size = new System.Drawing.Size(84, 16);
            this.cbtouming.TabIndex = 1;
            this.cbtouming.Text = "窗口透明化";
            this.cbtouming.UseVisualStyleBackColor = true;
            this.cbtouming.CheckedChanged += new System.EventHandler(this.cbtouming_CheckedChanged);
            // 
            // cbabove
            // 
            this.cbabove.AutoSize = true;
            this.cbabove.Location = new System.Drawing.Point(9, 45);
            this.cbabove.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cbabove.Name = "cbabove";
            this.cbabove.Size = new System.Drawing.Size(120, 16);
            this.cbabove.TabIndex = 0;
            this.cbabove.Text = "窗口保持在最前面";
            this.cbabove.UseVisualStyleBackColor = true;
            this.cbabove.CheckedChanged += new System.EventHandler(this.cbabove_CheckedChanged);
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.btnLoginTianmao);
            this.tabPage6.Controls.Add(this.btnLoginAli);
            this.tabPage6.Controls.Add(this.btnLoginTaobao);
            this.tabPage6.Controls.Add(this.label7);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Size = new System.Drawing.Size(512, 108);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "其他设置";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // btnLoginTianmao
            // 
            this.btnLoginTianmao.Location = new System.Drawing.Point(316, 51);
            this.btnLoginTianmao.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnLoginTianmao.Name = "btnLoginTianmao";
            this.btnLoginTianmao.Size = new System.Drawing.Size(68, 28);
            this.btnLoginTianmao.TabIndex = 3;
            this.btnLoginTianmao.Text = "登录天猫";
            this.btnLoginTianmao.UseVisualStyleBackColor = true;
            this.btnLoginTianmao.Click += new System.EventHandler(this.btnLoginTianmao_Click);
            // 
            // btnLoginAli
            // 
            this.btnLoginAli.Location = new System.Drawing.Point(209, 51);
            this.btnLoginAli.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnLoginAli.Name = "btnLoginAli";
            this.btnLoginAli.Size = new System.Drawing.Size(68, 28);
            this.btnLoginAli.TabIndex = 2;
            this.btnLoginAli.Text = "登录阿里";
            this.btnLoginAli.UseVisualStyleBackColor = true;
            this.btnLoginAli.Click += new System.EventHandler(this.btnLoginAli_Click);
            // 
            // btnLoginTaobao
            // 
            this.btnLoginTaobao.Location = new System.Drawing.Point(102, 51);
            this.btnLoginTaobao.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnLoginTaobao.Name = "btnLoginTaobao";
            this.btnLoginTaobao.Size = new System.Drawing.Size(68, 28);
            this.btnLoginTaobao.TabIndex = 1;
            this.btnLoginTaobao.Text = "登录淘宝";
            this.btnLoginTaobao.UseVisualStyleBackColor = true;
            this.btnLoginTaobao.Click += new System.EventHandler(this.btnLoginTaobao_Click);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(30, 18);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(441, 15);
            this.label7.TabIndex = 0;
            this.label7.Text = "淘宝、阿里、天猫查看商品如需登录，请先在此登录相应的网页，否则会影响采集数据";
            // 
            // btnBanJia
            // 
            this.btnBanJia.Location = new System.Drawing.Point(29, 146);
            this.btnBanJia.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnBanJia.Name = "btnBanJia";
            this.btnBanJia.Size = new System.Drawing.Size(66, 28);
            this.btnBanJia.TabIndex = 1;
            this.btnBanJia.Text = "一键搬家";
            this.btnBanJia.UseVisualStyleBackColor = true;
            this.btnBanJia.Click += new System.EventHandler(this.btnBanJia_Click);
            // 
            // btnCaiJi
            // 
            this.btnCaiJi.Location = new System.Drawing.Point(116, 146);
            this.btnCaiJi.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnCaiJi.Name = "btnCaiJi";
            this.btnCaiJi.Size = new System.Drawing.Size(66, 28);
            this.btnCaiJi.TabIndex = 2;
            this.btnCaiJi.Text = "一键采集";
            this.btnCaiJi.UseVisualStyleBackColor = true;
            this.btnCaiJi.Click += new System.EventHandler(this.btnCaiJi_Click);
            // 
            // btnDownLoadImg
            // 
            this.btnDownLoadImg.Location = new System.Drawing.Point(202, 146);
            this.btnDownLoadImg.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnDownLoadImg.Name = "btnDownLoadImg";
            this.btnDownLoadImg.Size = new System.Drawing.Size(66, 28);
            this.btnDownLoadImg.TabIndex = 3;
            this.btnDownLoadImg.Text = "下载图片";
            this.btnDownLoadImg.UseVisualStyleBackColor = true;
            this.btnDownLoadImg.Click += new System.EventHandler(this.btnDownLoadImg_Click);
            // 
            // btnClearUrl
            // 
            this.btnClearUrl.Location = new System.Drawing.Point(287, 146);
            this.btnClearUrl.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnClearUrl.Name = "btnClearUrl";
            this.btnClearUrl.Size = new System.Drawing.Size(66, 28);
            this.btnClearUrl.TabIndex = 4;
            this.btnClearUrl.Text = "清空网址";
            this.btnClearUrl.UseVisualStyleBackColor = true;
            this.btnClearUrl.Click += new System.EventHandler(this.btnClearUrl_Click);
            // 
            // btnShow
            // 
            this.btnShow.Location = new System.Drawing.Point(372, 146);
            this.btnShow.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnShow.Name = "btnShow";
            this.btnShow.Size = new System.Drawing.Size(50, 28);
            this.btnShow.TabIndex = 5;
            this.btnShow.Text = "显示";
            this.btnShow.UseVisualStyleBackColor = true;
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            // 
            // btnHide
            // 
            this.btnHide.Location = new System.Drawing.Point(441, 146);
            this.btnHide.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnHide.Name = "btnHide";
            this.btnHide.Size = new System.Drawing.Size(50, 28);
            this.btnHide.TabIndex = 6;
            this.btnHide.Text = "隐藏";
            this.btnHide.UseVisualStyleBackColor = true;
            this.btnHide.Click += new System.EventHandler(this.btnHide_Click);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(0, 189);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(521, 52);
            this.label1.TabIndex = 7;
            this.label1.Text = "支持平台：拼多多、淘宝网、天猫、京东、蘑菇街、美丽说、1688、VVIC、17zwcd、ppkoo、k3、go2、zkjie、51zwd、51wangpi、wsy、59pi、571xz、2mm、2tong、xingfujie、sooxie、hznzcn、bao66、wbssfs、3e3e、拍拍、苏宁、折800、卷皮、mmgg(31大平台)";
            // 
            // lbljindu
            // 
            this.lbljindu.Location = new System.Drawing.Point(102, 214);
            this.lbljindu.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbljindu.Name = "lbljindu";
            this.lbljindu.Size = new System.Drawing.Size(125, 18);
            this.lbljindu.TabIndex = 8;
            this.lbljindu.Visible = false;
            // 
            // lblguolv
            // 
            this.lblguolv.Location = new System.Drawing.Point(234, 214);
            this.lblguolv.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblguolv.Name = "lblguolv";
            this.lblguolv.Size = new System.Drawing.Size(213, 18);
            this.lblguolv.TabIndex = 9;
            this.lblguolv.Visible = false;
            // 
            // banjia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(521, 241);
            this.Controls.Add(this.lblguolv);
            this.Controls.Add(this.lbljindu);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnHide);
            this.Controls.Add(this.btnShow);
            this.Controls.Add(this.btnClearUrl);
            this.Controls.Add(this.btnDownLoadImg);
            this.Controls.Add(this.btnCaiJi);
            this.Controls.Add(this.btnBanJia);
            this.Controls.Add(this.tabControl1);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MaximizeBox = false;
            this.Name = "banjia";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "采集商品、一键搬家";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.banjia_FormClosed);
            this.Load += new System.EventHandler(this.banjia_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.tabPage6.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.TextBox txtgoodsUrl;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TextBox txtCaiJiLog;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.CheckBox cbabove;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtGoodsURLS;
        private System.Windows.Forms.Button btnZhantie;
        private System.Windows.Forms.Button btnBanJia;
        private System.Windows.Forms.Button btnCaiJi;
        private System.Windows.Forms.Button btnDownLoadImg;
        private System.Windows.Forms.Button btnClearUrl;
        private System.Windows.Forms.Button btnShow;
        private System.Windows.Forms.Button btnHide;
        private System.Windows.Forms.CheckBox cbtouming;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnLoginTianmao;
        private System.Windows.Forms.Button btnLoginAli;
        private System.Windows.Forms.Button btnLoginTaobao;
        private System.Windows.Forms.Button btnDaoRuUrl;
        private System.Windows.Forms.Label lbljindu;
        private System.Windows.Forms.Label lblguolv;



    }
}
