namespace WeiDian
{
    partial class UserControl2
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
            this.pb_Img = new System.Windows.Forms.PictureBox();
            this.cb_GouXuan = new System.Windows.Forms.CheckBox();
            this.lbl_Title = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Img)).BeginInit();
            this.SuspendLayout();
            // 
            // pb_Img
            // 
            this.pb_Img.Location = new System.Drawing.Point(5, 5);
            this.pb_Img.Name = "pb_Img";
            this.pb_Img.Size = new System.Drawing.Size(150, 150);
            this.pb_Img.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pb_Img.TabIndex = 0;
            this.pb_Img.TabStop = false;
            // 
            // cb_GouXuan
            // 
            this.cb_GouXuan.AutoSize = true;
            this.cb_GouXuan.Location = new System.Drawing.Point(5, 161);
            this.cb_GouXuan.Name = "cb_GouXuan";
            this.cb_GouXuan.Size = new System.Drawing.Size(15, 14);
            this.cb_GouXuan.TabIndex = 1;
            this.cb_GouXuan.UseVisualStyleBackColor = true;
            this.cb_GouXuan.Visible = false;
            this.cb_GouXuan.CheckedChanged += new System.EventHandler(this.cb_GouXuan_CheckedChanged);
            // 
            // lbl_Title
            // 
            this.lbl_Title.Location = new System.Drawing.Point(24, 160);
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_Title.Size = new System.Drawing.Size(131, 36);
            this.lbl_Title.TabIndex = 2;
            // 
            // UserControl2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.lbl_Title);
            this.Controls.Add(this.cb_GouXuan);
            this.Controls.Add(this.pb_Img);
            this.Name = "UserControl2";
            this.Size = new System.Drawing.Size(160, 200);
            ((System.ComponentModel.ISupportInitialize)(this.pb_Img)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox pb_Img;
        private System.Windows.Forms.CheckBox cb_GouXuan;
        private System.Windows.Forms.Label lbl_Title;
    }
}
