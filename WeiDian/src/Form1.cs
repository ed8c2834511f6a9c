/*
 * Keeps the collected goods in the dgv_goods grid and links the collecting, publishing and
 * batch-edit windows. Those windows get delegates to this form's methods and call back through
 * them to add rows, publish, write results and apply edits. BingDg and fabu move themselves onto
 * the UI thread when needed, and UpdateState always posts its grid change there. Every database
 * update finds its row through two grid cells: column 1 holds the goods id and column 11 the
 * database name. Checked rows in column 0 choose which goods publishing and editing act on, and
 * static fields pass settings and the category map to other windows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using WeiDian.common;
using WeiDian.method;

namespace WeiDian
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// The account and validity texts are copied into labels in Form1_Load, so they must be set
        /// before the form is shown.
        /// </summary>
        public string zhanghao = "";
        public double Expiration = 0;
        public double Servertime = 0;
        public string youxiaoqi = "";

        /// <summary>
        /// 正在编辑的商品价格/库存（编辑窗体读写）
        /// </summary>
        public static string sel_price = "";
        public static string sel_KuCun = "";
        /// <summary>
        /// 采集时加价，banjia 按数字读取
        /// </summary>
        public static string addPrice_str = "0";
        /// <summary>
        /// 采集时的默认库存
        /// </summary>
        public static string MoRenKucun = "";
        public static string Yunfei_value = "";
        public static string Yunfei_text = "";
        /// <summary>
        /// 关键字(分类名) -> 分类ID + Helper.split_str1 + 分类名，采集时按标题匹配分类
        /// </summary>
        public static Dictionary<string, string> dic_key_ku = new Dictionary<string, string>();
        public static List<string> Key_Ku = new List<string>();

        public static List<string> list_ZhuTu = new List<string>();
        public static List<string> list_XiangQingTu = new List<string>();
        public static List<string> list_SKUTu = new List<string>();
        public static List<string> list_zhengTiTu = new List<string>();
        public static List<string> list_xiJieTu = new List<string>();
        public static List<string> list_gongNengTu = new List<string>();

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Labels are filled from the public fields first, then the current shop is authorized.
        /// Only the exact reply "success" sets GlobalParams.state to "1". Any other non-empty reply
        /// is shown as a message, and an empty reply is ignored without a message. The shop name is
        /// read from stored settings last, so it is filled even when authorization throws.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            lbl_zhanghao.Text = zhanghao;
            lbl_youxiaoqi.Text = youxiaoqi;
            txt_addPrice.Text = addPrice_str;
            txt_MoRenKucun.Text = MoRenKucun;
            try
            {
                //授权当前店铺
                string res = authorize.authorize.shouquan();
                if (res == "success")
                {
                    GlobalParams.state = "1";
                }
                else if (!string.IsNullOrEmpty(res))
                {
                    MessageBox.Show(res);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            lbl_DpName.Text = Helper.GetValue("Dp_Name");
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            //退出程序（关闭隐藏的绑定窗体等）
            Application.Exit();
        }

        #region 设置
        /// <summary>
        /// Trim(' ') removes only plain spaces, so a tab or a full-width space typed into the box
        /// stays in the value other windows read.
        /// </summary>
        private void txt_addPrice_TextChanged(object sender, EventArgs e)
        {
            addPrice_str = txt_addPrice.Text.Trim(' ');
        }

        /// <summary>
        /// Uses the same spaces-only trim, and the text goes straight into the static MoRenKucun
        /// with no number check.
        /// </summary>
        private void txt_MoRenKucun_TextChanged(object sender, EventArgs e)
        {
            MoRenKucun = txt_MoRenKucun.Text.Trim(' ');
        }

        //更新分类
        private void btn_GengXinFenLei_Click(object sender, EventArgs e)
        {
            // A null binding source counts as a failed load. An exception part-way through may
            // leave dic_key_ku partly rebuilt, and cbgoodsLoadState is then not set.
            try
            {
                BindingSource b = LoadAbout.LoadCb();
                if (b == null)
                {
                    MessageBox.Show("分类加载失败，请重新授权店铺后再更新！");
                    return;
                }
                // 先设显示成员，绑定时选中的第一项即按分类文字交给采集和编辑
                cb_goodsType.DisplayMember = "Value";
                cb_goodsType.ValueMember = "Key";
                cb_goodsType.DataSource = b;
                // 分类名作关键字，条目格式为 父级|分类名|ID|序号
                dic_key_ku.Clear();
                foreach (string item in LoadAbout.listcb)
                {
                    string[] arr = item.Split('|');
                    if (arr.Length >= 4)
                    {
                        // For example, "Clothes|Shirts|123|4" has four parts, so the key is
                        // "Shirts" and the value is "123" + split_str1 + "Shirts". Counting from
                        // the end lets extra leading parent segments pass. When two entries share
                        // a category name, the later one overwrites the earlier.
                        dic_key_ku[arr[arr.Length - 3]] = arr[arr.Length - 2] + Helper.split_str1 + arr[arr.Length - 3];
                    }
                }
                // The same entries are written out as CRLF-joined lines, and the load flag is set
                // only after the combo, the map and the file all succeed.
                CreatDirectory.loadCreatTxt(string.Join("\r\n", LoadAbout.listcb.ToArray()));
                GlobalParams.cbgoodsLoadState = 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Runs on every selection change, including the one made when DataSource is assigned. It
        /// copies the display text into static fields that the collecting and category-edit windows
        /// read.
        /// </summary>
        private void cb_goodsType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cb_goodsType.SelectedItem != null)
            {
                string fenlei = cb_goodsType.GetItemText(cb_goodsType.SelectedItem);
                banjia.cbgoodsType_Text = fenlei;
                Edit_Other.cbgoodsType_Text = fenlei;
            }
        }
        #endregion

        #region 打开窗体
        /// <summary>
        /// The collecting window hides this form through change1, restores it through change2, adds
        /// rows through BingDg and publishes through fabu. The split and filter settings are read
        /// from storage each time a window opens, so a change applies only to windows opened
        /// afterwards.
        /// </summary>
        private void btn_CaiJi_Click(object sender, EventArgs e)
        {
            banjia fm = new banjia();
            fm.StartPosition = FormStartPosition.CenterScreen;
            fm.change1 = new banjia.ChangeState(HideMain);
            fm.change2 = new banjia.ChangeState(ShowMain);
            fm.BingDg = new banjia.BingData(BingDg);
            fm.fabu = new banjia.FaBu(fabu);
            // 长图分割：超过分割高度的图按设置尺寸切开，过滤时丢掉不足一段的尾图
            fm.cbGuolvState = Helper.GetValue("cbGuolv") == "1";
            fm.ImgSetPxValue = Helper.GetValue("txtImgSetPx");
            fm.ImgSplitPxValue = Helper.GetValue("txtImgSplitPx");
            fm.Show();
        }

        //发布勾选的商品
        private void btn_FaBu_Click(object sender, EventArgs e)
        {
            // Ids and database names are gathered in the same row order, so position n of fm.id
            // and fm.dataBaseName describe the same goods.
            List<int> rows = GetGouXuan();
            if (rows.Count == 0)
            {
                MessageBox.Show("请勾选要发布的商品！");
                return;
            }
            issue_Goods fm = new issue_Goods();
            List<string> ids = new List<string>();
            List<string> dbs = new List<string>();
            foreach (int i in rows)
            {
                string id = dgv_goods.Rows[i].Cells[1].Value.ToString();
                ids.Add(id);
                dbs.Add(dgv_goods.Rows[i].Cells[11].Value.ToString());
                // fm.ht maps each id to its grid row so UpdateState can later change that row's
                // status cell. If an id is repeated, its last row index wins.
                fm.ht[id] = i;
            }
            fm.id = string.Join(",", ids.ToArray());
            fm.dataBaseName = string.Join(",", dbs.ToArray());
            fm.UpdateState = new issue_Goods.UpdateFabuState(UpdateState);
            fm.StartPosition = FormStartPosition.CenterScreen;
            fm.Show();
        }

        private void btn_ShangPinGuanLi_Click(object sender, EventArgs e)
        {
            Guanli_Goods fm = new Guanli_Goods();
            fm.StartPosition = FormStartPosition.CenterScreen;
            fm.Show();
        }

        /// <summary>
        /// Opens modally, unlike the other windows. A renamed shop comes back through ch_lbl into
        /// the shop label.
        /// </summary>
        private void btn_DianPuGuanLi_Click(object sender, EventArgs e)
        {
            DianPuGuanLi fm = new DianPuGuanLi();
            fm.StartPosition = FormStartPosition.CenterScreen;
            fm.ch_lbl = new DianPuGuanLi.ChangeLbl(Change_DpName);
            fm.ShowDialog();
        }

        private void btn_GaiJia_Click(object sender, EventArgs e)
        {
            List<int> rows = GetGouXuan();
            if (rows.Count == 0)
            {
                MessageBox.Show("请勾选要编辑的商品！");
                return;
            }
            // Only the first checked row's price is shown to the edit window. The checked rows are
            // read again when changelv runs, so changing the checks while the window is open
            // changes which rows are edited.
            sel_price = Convert.ToString(dgv_goods.Rows[rows[0]].Cells[4].Value);
            Edit_jiage fm = new Edit_jiage();
            fm.StartPosition = FormStartPosition.CenterScreen;
            fm.showmian = new Edit_jiage.ShowMain(ShowMain);
            fm.changelv = new Edit_jiage.ChangeLv(changelv);
            fm.Show();
        }

        private void btn_GaiKucun_Click(object sender, EventArgs e)
        {
            List<int> rows = GetGouXuan();
            if (rows.Count == 0)
            {
                MessageBox.Show("请勾选要编辑的商品！");
                return;
            }
            // As with price, only the first checked row's stock is passed along. The edit applies
            // to whatever rows are checked when changelv runs.
            sel_KuCun = Convert.ToString(dgv_goods.Rows[rows[0]].Cells[5].Value);
            Edit_Kuncun fm = new Edit_Kuncun();
            fm.StartPosition = FormStartPosition.CenterScreen;
            fm.showmian = new Edit_Kuncun.ShowMain(ShowMain);
            fm.changelv = new Edit_Kuncun.ChangeLv(changelv);
            fm.Show();
        }

        private void btn_GaiFenLei_Click(object sender, EventArgs e)
        {
            List<int> rows = GetGouXuan();
            if (rows.Count == 0)
            {
                MessageBox.Show("请勾选要编辑的商品！");
                return;
            }
            Edit_Other fm = new Edit_Other();
            fm.StartPosition = FormStartPosition.CenterScreen;
            //行号 -> 当前分类
            foreach (int i in rows)
            {
                // Each checked row gets its own one-entry Hashtable holding its current grid index
                // and category text from column 9. These indexes refer to the grid as it stands
                // now.
                Hashtable ht = new Hashtable();
                ht.Add(i, Convert.ToString(dgv_goods.Rows[i].Cells[9].Value));
                fm.list_hs.Add(ht);
            }
            fm.showmian = new Edit_Other.ShowMain(ShowMain);
            fm.changelv = new Edit_Other.ChangeLv(changelv);
            fm.Show();
        }
        #endregion

        #region 委托
        /// <summary>
        /// Restores the form from minimized as well as showing it, then brings it to the front.
        /// </summary>
        public void ShowMain()
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
            this.Activate();
        }

        public void HideMain()
        {
            this.Hide();
        }

        public void Change_DpName(string dp_name)
        {
            lbl_DpName.Text = dp_name;
        }

        /// <summary>
        /// 采集的商品加入列表（banjia 在采集线程中调用）
        /// </summary>
        public void BingDg(DataTable dt, string savepath, int index_)
        {
            // Off the UI thread, the method queues itself and returns at once, so the caller does
            // not wait for the rows to appear.
            if (InvokeRequired)
            {
                BeginInvoke(new banjia.BingData(BingDg), new object[] { dt, savepath, index_ });
                return;
            }
            // 商品在 dataBaseName 库中
            string db = Helper.GetValue("dataBaseName");
            // Every row added in one call gets the same database name. Each row keeps it in column
            // 11, so a later change to the setting does not move rows already listed.
            foreach (DataRow dr in dt.Rows)
            {
                int index = dgv_goods.Rows.Add();
                DataGridViewRow row = dgv_goods.Rows[index];
                // Column 0 starts unchecked for GetGouXuan. Column 10 gets the status text from
                // FaBuState, not the raw issue_state code.
                row.Cells[0].Value = false;
                row.Cells[1].Value = dr["id"].ToString();
                row.Cells[2].Value = dr["goods_titile"].ToString();
                row.Cells[3].Value = dr["goods_h_no"].ToString();
                row.Cells[4].Value = dr["goods_price"].ToString();
                row.Cells[5].Value = dr["total_kucun"].ToString();
                row.Cells[6].Value = dr["goods_id"].ToString();
                row.Cells[7].Value = dr["old_goods_url"].ToString();
                row.Cells[8].Value = dr["save_time"].ToString();
                row.Cells[9].Value = dr["goods_fenlei_name"].ToString();
                row.Cells[10].Value = FaBuState(dr["issue_state"].ToString());
                row.Cells[11].Value = db;
            }
        }

        /// <summary>
        /// 一键搬家：发布最后采集的 rows 个商品（banjia 在采集线程中调用）
        /// </summary>
        public void fabu(int rows)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new banjia.FaBu(fabu), new object[] { rows });
                return;
            }
            // For example, with 10 grid rows and rows = 3, start is 7 and rows 7 to 9 are
            // published. A larger rows is clamped so that all rows are published. rows = 0 gives
            // start = 10, which returns without opening a window, and so does an empty grid.
            int start = dgv_goods.Rows.Count - rows;
            if (start < 0)
            {
                start = 0;
            }
            if (start >= dgv_goods.Rows.Count)
            {
                return;
            }
            issue_Goods fm = new issue_Goods();
            List<string> ids = new List<string>();
            for (int i = start; i < dgv_goods.Rows.Count; i++)
            {
                string id = dgv_goods.Rows[i].Cells[1].Value.ToString();
                ids.Add(id);
                fm.ht_banjia[id] = i;
            }
            fm.banjia_id = string.Join(",", ids.ToArray());
            // The database name comes from the first of these rows alone and is used for the whole
            // batch. isBanjiaFabu is set just before the window is shown.
            fm.dataBaseName = dgv_goods.Rows[start].Cells[11].Value.ToString();
            fm.UpdateState = new issue_Goods.UpdateFabuState(UpdateState);
            fm.StartPosition = FormStartPosition.CenterScreen;
            GlobalParams.isBanjiaFabu = 1;
            fm.Show();
        }

        /// <summary>
        /// 发布结果写回数据库和列表（issue_Goods 在发布线程中调用）
        /// </summary>
        public void UpdateState(string id, string state, string dataName, int weizhi, string goods_id)
        {
            // The database write runs on the caller's thread, and only the grid cell change is
            // posted to the UI thread. issue_result receives goods_id. weizhi must be a grid row
            // index, such as those placed in ht or ht_banjia.
            SQLiteHelper.CUDData("update goods set issue_state=@state,issue_result=@result where id=@id", dataName,
                new SQLiteParameter("@state", state),
                new SQLiteParameter("@result", goods_id),
                new SQLiteParameter("@id", id));
            BeginInvoke((MethodInvoker)delegate
            {
                dgv_goods.Rows[weizhi].Cells[10].Value = FaBuState(state);
            });
        }

        /// <summary>
        /// 批量改价格(index 4)/库存(index 5)：Suan_type 1-4 加减乘除 Change_str，5 改为 str；
        /// DaoJiaoDaoyuan 1 四舍五入到角，2 到元；价格区间 a-b 各部分分别计算
        /// </summary>
        public void changelv(string str, int index, double Change_str, int Suan_type, int type, int DaoJiaoDaoyuan)
        {
            // Index 4 picks the price column, and any other index picks stock. The column name
            // comes only from these two fixed names, while the value and the id are bound as
            // parameters. Checked rows are read now, and each row's grid cell changes before its
            // database update. The first exception stops the loop with a message, and rows already
            // done stay changed.
            string lie = index == 4 ? "goods_price" : "total_kucun";
            try
            {
                foreach (int i in GetGouXuan())
                {
                    DataGridViewRow row = dgv_goods.Rows[i];
                    string value = str;
                    // Type 5 writes str as given. Every other type goes through JiSuan, where an
                    // unknown type leaves the value unchanged.
                    if (Suan_type != 5)
                    {
                        value = JiSuan(Convert.ToString(row.Cells[index].Value), Change_str, Suan_type, type, DaoJiaoDaoyuan);
                    }
                    row.Cells[index].Value = value;
                    SQLiteHelper.CUDData("update goods set " + lie + "=@value where id=@id", row.Cells[11].Value.ToString(),
                        new SQLiteParameter("@value", value),
                        new SQLiteParameter("@id", row.Cells[1].Value.ToString()));
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        string JiSuan(string old, double Change_str, int Suan_type, int type, int DaoJiaoDaoyuan)
        {
            // With type 1 the old text is treated as a range and split on '-'. Each part is
            // computed and rounded on its own, then the parts are joined again. For example,
            // "10-20" plus 5 gives "15-25". A part that is not a number throws a FormatException,
            // which reaches changelv's catch.
            string[] arr = type == 1 ? old.Split('-') : new string[] { old };
            for (int i = 0; i < arr.Length; i++)
            {
                double d = Convert.ToDouble(arr[i]);
                if (Suan_type == 1)
                {
                    d = d + Change_str;
                }
                else if (Suan_type == 2)
                {
                    d = d - Change_str;
                }
                else if (Suan_type == 3)
                {
                    d = d * Change_str;
                }
                else if (Suan_type == 4)
                {
                    d = d / Change_str;
                }
                else
                {
                    // An unknown type keeps the part as it was and skips rounding.
                    continue;
                }
                // Rounding is AwayFromZero, so 12.25 to the jiao gives 12.3, and 12.5 to the yuan
                // gives 13 rather than the even 12. For example, "10.5" times 1.2 rounded to the
                // yuan becomes "13".
                if (DaoJiaoDaoyuan == 1)
                {
                    d = Math.Round(d, 1, MidpointRounding.AwayFromZero);
                }
                else if (DaoJiaoDaoyuan == 2)
                {
                    d = Math.Round(d, MidpointRounding.AwayFromZero);
                }
                arr[i] = d.ToString();
            }
            return string.Join("-", arr);
        }

        /// <summary>
        /// 批量改分类：第 suoyin 行的分类改为 str（"...|ID|..."）
        /// </summary>
        public void changelv(string str, int index, int suoyin)
        {
            // Updates one row: the grid cell at index gets str. The database always updates
            // goods_fenlei_name, whatever index was passed.
            DataGridViewRow row = dgv_goods.Rows[suoyin];
            row.Cells[index].Value = str;
            // 与采集相同，倒数第二段是分类ID；没有 | 时ID不变
            object fenlei_id = DBNull.Value;
            if (str.Contains("|"))
            {
                string[] arr = str.Split('|');
                // For example, "Clothes|Shirts|123|4" yields "123". The DBNull passed when there
                // is no '|' is what makes ifnull keep the stored goods_fenlei_id.
                fenlei_id = arr[arr.Length - 2];
            }
            SQLiteHelper.CUDData("update goods set goods_fenlei_name=@name,goods_fenlei_id=ifnull(@fenlei_id,goods_fenlei_id) where id=@id", row.Cells[11].Value.ToString(),
                new SQLiteParameter("@name", str),
                new SQLiteParameter("@fenlei_id", fenlei_id),
                new SQLiteParameter("@id", row.Cells[1].Value.ToString()));
        }
        #endregion

        /// <summary>
        /// 勾选的行号
        /// </summary>
        List<int> GetGouXuan()
        {
            // EndEdit commits a check box that is still being edited, so a box just clicked
            // counts. Rows come back in grid order, and Convert.ToBoolean treats a null cell as
            // unchecked.
            dgv_goods.EndEdit();
            List<int> rows = new List<int>();
            foreach (DataGridViewRow row in dgv_goods.Rows)
            {
                if (Convert.ToBoolean(row.Cells[0].Value))
                {
                    rows.Add(row.Index);
                }
            }
            return rows;
        }

        /// <summary>
        /// Maps "1" and "2" to success and failure text. Anything else, including an empty string,
        /// shows as not published.
        /// </summary>
        string FaBuState(string state)
        {
            if (state == "1")
            {
                return "发布成功";
            }
            else if (state == "2")
            {
                return "发布失败";
            }
            return "未发布";
        }
    }
}
