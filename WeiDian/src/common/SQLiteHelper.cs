/*
 * Runs SQL on SQLite database files through System.Data.SQLite, opening a new connection for each
 * call and disposing it when the call ends. Every method goes through Open, which creates a
 * missing folder and, when the file did not exist yet, runs schema.sql from the program directory,
 * so the first call on a new path builds the tables. Queries return a fully loaded DataTable, and
 * writes return the affected row count or the new row id.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace WeiDian.common
{
    /// <summary>
    /// SQLite 数据库操作；新建的数据库文件先执行程序目录下的 schema.sql 建表
    /// </summary>
    public class SQLiteHelper
    {
        /// <summary>
        /// 查询商品库（dataBaseName 设置）
        /// </summary>
        public static DataTable QueryData(string sql)
        {
            return QueryData(sql, Helper.GetValue("dataBaseName"));
        }

        public static DataTable QueryData(string sql, string db, params SQLiteParameter[] parameters)
        {
            DataTable dt = new DataTable();
            using (SQLiteConnection conn = Open(db))
            using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
            {
                cmd.Parameters.AddRange(parameters);
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    // Load reads every row now, so the table stays usable after the connection is
                    // disposed.
                    dt.Load(reader);
                }
            }
            return dt;
        }

        /// <summary>
        /// 增删改，返回受影响的行数
        /// </summary>
        public static int CUDData(string sql, string db, params SQLiteParameter[] parameters)
        {
            using (SQLiteConnection conn = Open(db))
            using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
            {
                cmd.Parameters.AddRange(parameters);
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 插入一行，返回新行的 id
        /// </summary>
        public static int InsertData(string sql, string db, params SQLiteParameter[] parameters)
        {
            using (SQLiteConnection conn = Open(db))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    cmd.Parameters.AddRange(parameters);
                    cmd.ExecuteNonQuery();
                }
                // last_insert_rowid is kept per connection, so it must run on the connection that
                // did the insert; a fresh connection would give 0.
                using (SQLiteCommand cmd = new SQLiteCommand("select last_insert_rowid()", conn))
                {
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
        }

        static SQLiteConnection Open(string db)
        {
            // Checked before opening, because opening creates an empty file and the schema step
            // would then be skipped.
            bool isNew = !File.Exists(db);
            if (isNew)
            {
                // GetFullPath gives a bare name such as data.db a real folder; GetDirectoryName
                // alone would return an empty string, which CreateDirectory rejects.
                string dir = Path.GetDirectoryName(Path.GetFullPath(db));
                Directory.CreateDirectory(dir);
            }
            SQLiteConnection conn = new SQLiteConnection("Data Source=" + db);
            conn.Open();
            if (isNew)
            {
                string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql"));
                using (SQLiteCommand cmd = new SQLiteCommand(schema, conn))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            return conn;
        }
    }
}
