/*
 * A shop management form that lists the shops stored in the Dp_Info table, in the SQLite database
 * named by the "Dp_DbName" setting. Each row gets a checkbox, a delete button and a
 * refresh-authorization button, laid over the grid as real controls. ChongXin_BingDgv rebuilds
 * both the rows and these controls on load, after a shop is added and after a delete. The checkbox
 * handler keeps the ticked row's "rowIndex|id" in GouXuan_str. Switching reads that row's tokens
 * from the database, saves them as the current settings and reports the shop through ch_lbl.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WeiDian.common;

namespace WeiDian
{
    public partial class DianPuGuanLi : Form
    {
        /// <summary>
        /// btn_QieHuan_Click calls ch_lbl directly with the new shop's Dp_no, so the owner must
        /// assign it before the user can switch.
        /// </summary>
        public delegate void ChangeLbl(string dp_name);//用于更新主窗体
        public ChangeLbl ch_lbl;
        public delegate void Change_Cb(string txtfilepath);//用于更新主窗体
        public Change_Cb ch_cb;
        /// <summary>
        /// Holds the Tag of the ticked checkbox, as "rowIndex|id", or "" when none is ticked; each
        /// rebuild resets it.
        /// </summary>
        string GouXuan_str = "";
        public DianPuGuanLi()
        {
            InitializeComponent();
        }

        private void DianPuGuanLi_Load(object sender, EventArgs e)
        {
            ChongXin_BingDgv();
        }
        /// <summary>
        /// Unticking the other boxes re-enters this handler for each of them. For example, ticking
        /// "1|7" while "0|3" is ticked first sets GouXuan_str to "1|7". The untick of "0|3" then
        /// takes the else branch, and because "1|7" differs from "0|3", the new selection is kept.
        /// </summary>
        private void cb_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox mind = (CheckBox)sender;
            // Ticking one box unticks all others, so at most one shop is selected; unticking
            // the selected box clears GouXuan_str.
            if (mind.Checked == true)
            {
                GouXuan_str = mind.Tag.ToString();
                foreach (Control cb in this.dgv_DianPu.Controls)
                {
                    if (cb is CheckBox && cb != mind)
                    {
                        CheckBox ccb = cb as CheckBox;
                        ccb.Checked = false;

                    }
                }
            }
            else if (GouXuan_str == mind.Tag.ToString())
            {
                GouXuan_str = "";
            }

        }

        /// <summary>
        /// The same handler serves every row's refresh button, and it does not read which row was
        /// clicked. Cookies are cleared, then ShouQuan opens with Bing_str "dp_info" and with
        /// ChongXin_BingDgv as its binglv callback.
        /// </summary>
        private void btn_ShouQuan_Click(object sender, EventArgs e)
        {

            Helper.DelCookie();

            ShouQuan fm = new ShouQuan();
            fm.StartPosition = FormStartPosition.CenterScreen;
            fm.Bing_str = "dp_info";
            fm.binglv = new ShouQuan.BingList(ChongXin_BingDgv);
            fm.ShowDialog();

        }

        private void btnDel_Click(object sender, EventArgs e)
        {

            Button mybt = (Button)sender;

            Control con = mybt.Parent;
            // The Tag is "rowIndex|id"; despite its name, dpid is the Dp_Info id column, not
            // Dp_id.
            string str = mybt.Tag.ToString();
            //分割字符串
            string[] mystr = str.Split('|');

            int index = Convert.ToInt32(mystr[0]);//行号

            string dpid = mystr[1];
            if (MessageBox.Show("请确定是否删除，如果确认删除请点-是", "是否确定删除？", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                // The index in the Tag matches the grid row, because the list is rebuilt after
                // every delete.
                this.dgv_DianPu.Rows.RemoveAt(index);
                // Clearing the parent removes every checkbox and button overlaid on the grid, not
                // only this row's; the list is rebuilt below so the remaining rows get theirs again.
                con.Controls.Clear();//清理父容器控件集合               
                con.Controls.Remove(mybt);
                long dpidValue;
                // A non-numeric id skips the database delete, but the list is still reloaded.
                if (long.TryParse(dpid, out dpidValue))
                {
                    string sqlstr = "delete from Dp_Info where id=" + dpidValue + " ";
                    common.SQLiteHelper.CUDData(sqlstr, common.Helper.GetValue("Dp_DbName"));
                }
                // If no shops remain, ChongXin_BingDgv changes nothing, and the grid stays as this
                // handler left it, with the row removed and the overlaid controls cleared.
                ChongXin_BingDgv();//重新加载剩余的店铺
            }
        }

        /// <summary>
        /// ShowDialog blocks until the login dialog closes, so the reload afterwards picks up any
        /// shop it stored.
        /// </summary>
        private void btn_addDp_Click(object sender, EventArgs e)
        {

            Helper.DelCookie();
            ShouQuan fm = new ShouQuan();
            fm.StartPosition = FormStartPosition.CenterScreen;
            fm.ShowDialog();
            ChongXin_BingDgv();

        }

        /// <summary>
        /// Example: GouXuan_str "2|15" gives id 15. Its Dp_Info row supplies six values that become
        /// the current settings. A non-numeric id returns silently, and a missing row does nothing.
        /// </summary>
        private void btn_QieHuan_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(GouXuan_str))
            {
                if (GouXuan_str.Contains("|"))
                {
                    string id = GouXuan_str.Split('|')[1];
                    long idValue;
                    if (!long.TryParse(id, out idValue))
                    {
                        return;
                    }
                    DataTable _DataTable = new DataTable();
                    _DataTable = common.SQLiteHelper.QueryData("select * from Dp_Info where id=" + idValue, common.Helper.GetValue("Dp_DbName"));
                    if (_DataTable.Rows.Count > 0)
                    {
                        string access_token = _DataTable.Rows[0]["access_token"].ToString();
                        string code = _DataTable.Rows[0]["code"].ToString();
                        string expire = _DataTable.Rows[0]["expire"].ToString();
                        string refresh_token = _DataTable.Rows[0]["refresh_token"].ToString();
                        string Dp_no = _DataTable.Rows[0]["Dp_no"].ToString();
                        string Dp_id = _DataTable.Rows[0]["Dp_id"].ToString();

                        common.Helper.SaveValue("access_token", access_token);
                        common.Helper.SaveValue("code", code);
                        common.Helper.SaveValue("expire", expire);
                        common.Helper.SaveValue("refresh_token", refresh_token);
                        // Dp_no, the shop account shown in grid column 2, is saved under the key
                        // "Dp_Name" and is what ch_lbl receives.
                        common.Helper.SaveValue("Dp_Name", Dp_no);
                        common.Helper.SaveValue("Dp_id", Dp_id);
                        ch_lbl(Dp_no);
                        MessageBox.Show("店铺已经成功切换为：" + Dp_no + "");
                    }
                }
            }
            else
            {
                MessageBox.Show("请勾选要切换的店铺！");
            }
        }
        #region 重新加载店铺列表记录
        private void ChongXin_BingDgv()
        {
            // When the table is empty, the grid and its overlaid controls are left as they were.
            DataTable _DataTable = common.SQLiteHelper.QueryData("select id,Dp_id,Dp_no,ShouQuanGuoqi_time,ShouQuan_state from  Dp_Info", common.Helper.GetValue("Dp_DbName"));
            if (_DataTable.Rows.Count > 0)
            {
                // Grid rows and the controls overlaid by earlier loads are cleared (the scroll bars
                // stay), and so is the tick, before new ones are added.
                dgv_DianPu.Rows.Clear();
                foreach (Control c in dgv_DianPu.Controls.OfType<Control>().Where(k => k is CheckBox || k is Button).ToList())
                {
                    dgv_DianPu.Controls.Remove(c);
                }
                GouXuan_str = "";
                // Cells 1 to 5 are filled; cell 0 stays null and shows unticked through the
                // column's NullValue. A ShouQuan_state of "1" shows as authorized, and any other
                // value as not authorized.
                for (int i = 0; i < _DataTable.Rows.Count; i++)
                {
                    int index = this.dgv_DianPu.Rows.Add();//添加行
                    dgv_DianPu.Rows[index].Cells[1].Value = _DataTable.Rows[i]["id"].ToString();
                    dgv_DianPu.Rows[index].Cells[2].Value = _DataTable.Rows[i]["Dp_no"].ToString();
                    dgv_DianPu.Rows[index].Cells[3].Value = _DataTable.Rows[i]["Dp_id"].ToString();
                    dgv_DianPu.Rows[index].Cells[4].Value = _DataTable.Rows[i]["ShouQuanGuoqi_time"].ToString();
                    dgv_DianPu.Rows[index].Cells[5].Value = _DataTable.Rows[i]["ShouQuan_state"].ToString() == "1" ? "已授权" : "未授权";

                    CheckBox cb = new CheckBox();
                    cb.Checked = false;
                    // Row controls are real controls laid over the grid at the cell rectangles, so
                    // they do not move with the rows. Rows outside the visible area have no display
                    // rectangle, so sizes come from the first row and each row is one row height lower.
                    cb.Width = dgv_DianPu.GetCellDisplayRectangle(0, 0, true).Width - 10;
                    cb.Height = dgv_DianPu.GetCellDisplayRectangle(0, 0, true).Height - 2;
                    cb.BackColor = Color.White;
                    // The checkbox and the delete button share the Tag "index|id". The index
                    // equals the grid row because the rows were cleared above.
                    cb.Tag = index + "|" + _DataTable.Rows[i]["id"].ToString();
                    cb.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
                    this.dgv_DianPu.Controls.Add(cb);
                    // Each row's Y is the first row's Y plus index times the 23-pixel row height;
                    // for example, row 3 sits 69 pixels below row 0.
                    cb.Location = new Point(10, dgv_DianPu.GetCellDisplayRectangle(0, 0, true).Y + index * dgv_DianPu.RowTemplate.Height);

                    Button btnDel = new Button();
                    btnDel.Text = "删除";
                    btnDel.Font = new Font("Arial", 7, FontStyle.Regular);
                    btnDel.FlatStyle = FlatStyle.Popup;
                    btnDel.Visible = true;
                    btnDel.Width = 38;
                    btnDel.Height = dgv_DianPu.GetCellDisplayRectangle(6, 0, true).Height;
                    btnDel.Tag = index + "|" + _DataTable.Rows[i]["id"].ToString();
                    btnDel.Click += new EventHandler(btnDel_Click);
                    dgv_DianPu.Controls.Add(btnDel);
                    // Columns 0 to 5 are 450 pixels wide, so column 6 spans about x 450 to 610.
                    // The delete button covers 452 to 490 and the refresh button 492 to 547, both
                    // inside it.
                    btnDel.Location = new Point(452, dgv_DianPu.GetCellDisplayRectangle(6, 0, true).Y + index * dgv_DianPu.RowTemplate.Height);

                    Button btnshouquan = new Button();
                    btnshouquan.Text = "刷新授权";
                    btnshouquan.Font = new Font("Arial", 7, FontStyle.Regular);
                    btnshouquan.FlatStyle = FlatStyle.System;
                    btnshouquan.Visible = true;
                    btnshouquan.Width = 55;
                    btnshouquan.Height = dgv_DianPu.GetCellDisplayRectangle(6, 0, true).Height;
                    // No Tag is set, so btn_ShouQuan_Click cannot tell which shop's row was
                    // clicked.
                    btnshouquan.Click += new EventHandler(btn_ShouQuan_Click);
                    dgv_DianPu.Controls.Add(btnshouquan);
                    btnshouquan.Location = new Point(492, dgv_DianPu.GetCellDisplayRectangle(6, 0, true).Y + index * dgv_DianPu.RowTemplate.Height);
                }
            }
        }

        #endregion
    }
}
