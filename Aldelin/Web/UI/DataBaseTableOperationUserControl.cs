/*
 * Builds and runs SQL for one table from the TextBox children of a web user control, matching each
 * TextBox ID to a column name. Setting DataBaseTable fills Columns from the direct child TextBoxes
 * when Columns is still empty. The controls must therefore exist before the table is set, and an
 * explicit Columns value must be set before the table to take effect. Update, Add, Delete and Read
 * join DataBaseTable and Columns into statements passed to DbHelperSQL, keying rows on an [ID]
 * column. Single quotes are swapped for ¤ on write and swapped back on Read, and both settings
 * live in ViewState so they survive postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Windows.Forms;

namespace Aldelin.Web.UI
{
    /// <summary>
    /// Web 数据库表的CRUD操作用户控件
    /// </summary>
    public class DataBaseTableOperationUserControl : System.Web.UI.UserControl
    {
        public DataBaseTableOperationUserControl()
        { }

        /// <summary>
        /// 数据库表名
        /// </summary>
        public String DataBaseTable
        {
            get
            {
                // No default: reading this before DataBaseTable is set throws, because the
                // ViewState entry is null.
                return ViewState["F_DataBaseTable"].ToString();
            }
            set
            {
                ViewState["F_DataBaseTable"] = value;
                // Runs on every set but only fills Columns while it is empty, so the first
                // non-empty column list is kept.
                FindAndInitColumns();
            }
        }

        /// <summary>
        /// 列名，以逗号分隔
        /// </summary>
        public String Columns
        {
            get
            {
                if (ViewState["F_Columns"] != null) return ViewState["F_Columns"].ToString(); else return "";
            }
            set
            {
                ViewState["F_Columns"] = value;
            }
        }

        /// <summary>
        /// 列类型，以逗号分隔，与“列”一一对应
        /// </summary>
        public string ColumnType
        {
            get
            {
                if (ViewState["F_ColumnType"] != null) return ViewState["F_ColumnType"].ToString(); else return "";
            }
            set
            {
                ViewState["F_ColumnType"] = value;
            }
        }

        /// <summary>
        /// 更新数据表中的数据
        /// </summary>
        /// <param name="id">记录的主键ID值</param>
        public void Update(int id)
        {
            String sql = "UPDATE [" + DataBaseTable + "] SET ";
            String[] cols = Columns.Split(',');
            int clen = cols.Length;
            for (int i = 0; i < clen; i++)
            {
                System.Web.UI.WebControls.TextBox txt = (System.Web.UI.WebControls.TextBox)this.FindControl(cols[i]);
                // Listed columns with no control of that ID are skipped, and a control of that ID
                // that is not a TextBox makes the cast throw. Example: Columns "Name,Age", Name
                // holding O'Neil, Age holding 30 and id 5 give UPDATE [T] SET
                // [Name]='O¤Neil',[Age]='30' WHERE [ID]=5 once the trailing comma is cut.
                if (txt != null) sql = sql + "[" + cols[i] + "]='" + SubmitFilter(txt.Text) + "',";
            }
            sql = sql.Substring(0, sql.Length - 1) + " WHERE [ID]=" + id;
            Aldelin.Data.SqlServer.DbHelperSQL.ExecuteSql(sql);
        }

        /// <summary>
        /// 批量删除数据表中的数据
        /// </summary>
        /// <param name="idlist">记录的主键ID值列表</param>
        public void Delete(string idlist)
        {
            string strsql = "DELETE FROM [" + DataBaseTable + "] WHERE [ID] IN (" + SafeIdList(idlist) + ")";
            Aldelin.Data.SqlServer.DbHelperSQL.ExecuteSql(strsql);
        }

        /// <summary>
        /// 添加到数据表
        /// </summary>
        public void Add()
        {
            String sql = "INSERT INTO [" + DataBaseTable + "] ( ";
            String[] cols = Columns.Split(',');
            int clen = cols.Length;
            for (int i = 0; i < clen; i++)
            {
                System.Web.UI.WebControls.TextBox txt = (System.Web.UI.WebControls.TextBox)this.FindControl(cols[i]);
                // Both passes apply the same TextBox test in the same order, so each column name
                // lines up with its value. Every value is written as a quoted string literal
                // whatever the column's type.
                if (txt != null) sql = sql + "[" + cols[i] + "],";
            }
            sql = sql.Substring(0, sql.Length - 1) + ") VALUES( ";
            for (int i = 0; i < clen; i++)
            {
                System.Web.UI.WebControls.TextBox txt = (System.Web.UI.WebControls.TextBox)this.FindControl(cols[i]);
                if (txt != null) sql = sql + "'" + SubmitFilter(txt.Text) + "',";
            }
            sql = sql.Substring(0, sql.Length - 1) + ") ";
            Data.SqlServer.DbHelperSQL.ExecuteSql(sql);
        }

        /// <summary>
        /// 读取数据到页面
        /// </summary>
        /// <param name="id">记录的主键ID值</param>
        public void Read(int id)
        {
            string strsql = "SELECT * FROM [" + DataBaseTable + "] WHERE [ID]=" + id;
            DataSet ds = Aldelin.Data.SqlServer.DbHelperSQL.Query(strsql);
            // With no matching row, the TextBoxes keep their current text.
            if (ds != null && ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                String[] cols = Columns.Split(',');
                int clen = cols.Length;
                for (int i = 0; i < clen; i++)
                {
                    System.Web.UI.WebControls.TextBox txt = (System.Web.UI.WebControls.TextBox)this.FindControl(cols[i]);
                    // Only the first row is used, and a listed column that has a TextBox but is
                    // missing from the SELECT * result makes the DataRow indexer throw.
                    if (txt != null) txt.Text = ResponseConvert(dt.Rows[0][cols[i]].ToString());
                }
            }
        }

        #region Private

        private void FindAndInitColumns()
        {
            if (Columns == "")
            {
                // Type names are compared, so only controls whose runtime type is named TextBox
                // count, and only direct children in Controls are scanned. Example: child
                // TextBoxes Name and Age give "Name,Age,", and the last step cuts the trailing
                // comma to "Name,Age".
                String strLocalType = (new System.Web.UI.WebControls.TextBox()).GetType().Name;
                foreach (System.Web.UI.Control one in this.Controls)
                {
                    if (one.GetType().Name == strLocalType)
                    {
                        System.Web.UI.WebControls.TextBox textLocal = (System.Web.UI.WebControls.TextBox)one;
                        Columns = Columns + textLocal.ID + ",";
                    }
                }
                if (Columns.Trim() != "") Columns = Columns.Trim().Substring(0, Columns.Trim().Length - 1);
            }
        }

        /// <summary>
        /// 只保留ID列表中的整数值
        /// </summary>
        /// <param name="idlist">ID值列表</param>
        /// <returns>以逗号分隔的整数ID列表;没有整数时为 NULL,不匹配任何记录</returns>
        private string SafeIdList(string idlist)
        {
            if (idlist == null) return "NULL";
            System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
            foreach (string one in idlist.Split(','))
            {
                int n;
                // Each kept value is written from the parsed int, so " 3, x ,07" becomes "3,7":
                // spaces trimmed, non-numbers dropped, leading zeros removed.
                if (int.TryParse(one.Trim(), out n)) ids.Add(n.ToString());
            }
            return ids.Count > 0 ? String.Join(",", ids.ToArray()) : "NULL";
        }

        /// <summary>
        /// 数据提交过滤，将单引号替换为特殊字符
        /// </summary>
        /// <param name="srcstr">过滤前的字符串</param>
        /// <returns>过滤后的字符串</returns>
        private string SubmitFilter(string srcstr)
        {
            // The swap stops typed quotes from ending the quoted SQL literals built by Update and
            // Add. ResponseConvert reverses it on Read, so a ¤ typed by the user also comes back
            // as a quote.
            return srcstr.Replace("'", "¤");
        }

        /// <summary>
        /// 数据读取还原，将提交过滤时替换的字符还原为单引号
        /// </summary>
        /// <param name="srcstr">还原前的字符串</param>
        /// <returns>还原后的字符串</returns>
        private string ResponseConvert(string srcstr)
        {
            return srcstr.Replace("¤", "'");
        }

        #endregion Private

    }
}
