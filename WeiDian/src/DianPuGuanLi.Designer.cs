namespace WeiDian
{
    partial class DianPuGuanLi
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DianPuGuanLi));
            this.btn_addDp = new System.Windows.Forms.Button();
            this.btn_QieHuan = new System.Windows.Forms.Button();
            this.dgv_DianPu = new System.Windows.Forms.DataGridView();
            this.Column_XuanZe = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Col_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_ZhangHao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_DianPuID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_GuoQiShijian = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_States = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_CaoZuo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_DianPu)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_addDp
            // 
            this.btn_addDp.Location = new System.Drawing.Point(500, 292);
            this.btn_addDp.Name = "btn_addDp";
            this.btn_addDp.Size = new System.Drawing.Size(90, 31);
            this.btn_addDp.TabIndex = 1;
            this.btn_addDp.Text = "添加店铺";
            this.btn_addDp.UseVisualStyleBackColor = true;
            this.btn_addDp.Click += new System.EventHandler(this.btn_addDp_Click);
            // 
            // btn_QieHuan
            // 
            this.btn_QieHuan.Location = new System.Drawing.Point(378, 292);
            this.btn_QieHuan.Name = "btn_QieHuan";
            this.btn_QieHuan.Size = new System.Drawing.Size(90, 31);
            this.btn_QieHuan.TabIndex = 3;
            this.btn_QieHuan.Text = "切换店铺";
            this.btn_QieHuan.UseVisualStyleBackColor = true;
            this.btn_QieHuan.Click += new System.EventHandler(this.btn_QieHuan_Click);
            // 
            // dgv_DianPu
            // 
            this.dgv_DianPu.AllowUserToAddRows = false;
            this.dgv_DianPu.AllowUserToDeleteRows = false;
            this.dgv_DianPu.BackgroundColor = System.Drawing.Color.White;
            this.dgv_DianPu.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_DianPu.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_XuanZe,
            this.Col_ID,
            this.Col_ZhangHao,
            this.Col_DianPuID,
            this.Col_GuoQiShijian,
            this.Col_States,
            this.Col_CaoZuo});
            this.dgv_DianPu.Location = new System.Drawing.Point(1, 2);
            this.dgv_DianPu.Name = "dgv_DianPu";
            this.dgv_DianPu.ReadOnly = true;
            this.dgv_DianPu.RowHeadersVisible = false;
            this.dgv_DianPu.RowTemplate.Height = 23;
            this.dgv_DianPu.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.dgv_DianPu.Size = new System.Drawing.Size(614, 284);
            this.dgv_DianPu.TabIndex = 4;
            // 
            // Column_XuanZe
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.NullValue = false;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.Column_XuanZe.DefaultCellStyle = dataGridViewCellStyle1;
            this.Column_XuanZe.HeaderText = "选择";
            this.Column_XuanZe.Name = "Column_XuanZe";
            this.Column_XuanZe.ReadOnly = true;
            this.Column_XuanZe.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column_XuanZe.Width = 40;
            // 
            // Col_ID
            // 
            this.Col_ID.HeaderText = "ID";
            this.Col_ID.Name = "Col_ID";
            this.Col_ID.ReadOnly = true;
            this.Col_ID.Width = 40;
            // 
            // Col_ZhangHao
            // 
            this.Col_ZhangHao.HeaderText = "店铺账号";
            this.Col_ZhangHao.Name = "Col_ZhangHao";
            this.Col_ZhangHao.ReadOnly = true;
            this.Col_ZhangHao.Width = 80;
            // 
            // Col_DianPuID
            // 
            this.Col_DianPuID.HeaderText = "店铺ID";
            this.Col_DianPuID.Name = "Col_DianPuID";
            this.Col_DianPuID.ReadOnly = true;
            this.Col_DianPuID.Width = 80;
            // 
            // Col_GuoQiShijian
            // 
            this.Col_GuoQiShijian.DataPropertyName = " ";
            this.Col_GuoQiShijian.HeaderText = "授权过期时间";
            this.Col_GuoQiShijian.Name = "Col_GuoQiShijian";
            this.Col_GuoQiShijian.ReadOnly = true;
            this.Col_GuoQiShijian.Width = 130;
            // 
            // Col_States
            // 
            this.Col_States.HeaderText = "授权状态";
            this.Col_States.Name = "Col_States";
            this.Col_States.ReadOnly = true;
            this.Col_States.Width = 80;
            // 
            // Col_CaoZuo
            // 
            this.Col_CaoZuo.HeaderText = "操作";
            this.Col_CaoZuo.Name = "Col_CaoZuo";
            this.Col_CaoZuo.ReadOnly = true;
            this.Col_CaoZuo.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Col_CaoZuo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Col_CaoZuo.Width = 160;
            // 
            // DianPuGuanLi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(616, 331);
            this.Controls.Add(this.dgv_DianPu);
            this.Controls.Add(this.btn_QieHuan);
            this.Controls.Add(this.btn_addDp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DianPuGuanLi";
            this.Text = "店铺管理";
            this.Load += new System.EventHandler(this.DianPuGuanLi_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_DianPu)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btn_addDp;
        private System.Windows.Forms.Button btn_QieHuan;
        private System.Windows.Forms.DataGridView dgv_DianPu;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column_XuanZe;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_ZhangHao;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_DianPuID;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_GuoQiShijian;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_States;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_CaoZuo;
    }
}
