/*
 * Runs SQL text against the database named by the ConnectionString entry, using the ADO.NET
 * provider factory that entry names. Each public method opens its own connection through Open,
 * runs one command, and disposes the command and connection before returning, so no connection is
 * shared between calls. ExecuteSql returns the affected row count; Query fills a DataSet and
 * returns it.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace Aldelin.Data.SqlServer
{
    /// <summary>
    /// 数据库访问类
    /// <para>连接字符串取自应用程序配置文件 connectionStrings 中名为 ConnectionString 的项，
    /// 数据提供程序取其 providerName（未指定时为 System.Data.SqlClient）。</para>
    /// </summary>
    public abstract class DbHelperSQL
    {
        public const string ConnectionStringName = "ConnectionString";

        /// <summary>
        /// 打开数据库连接
        /// </summary>
        private static DbConnection Open(out DbProviderFactory factory)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[ConnectionStringName];
            // An entry without a provider name falls back to the SQL Server client provider.
            string provider = String.IsNullOrEmpty(settings.ProviderName) ? "System.Data.SqlClient" : settings.ProviderName;
            // The factory is passed back through the out parameter so Query can create a data
            // adapter from the same provider as the connection.
            factory = DbProviderFactories.GetFactory(provider);
            DbConnection connection = factory.CreateConnection();
            connection.ConnectionString = settings.ConnectionString;
            connection.Open();
            return connection;
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        public static int ExecuteSql(string SQLString)
        {
            DbProviderFactory factory;
            using (DbConnection connection = Open(out factory))
            using (DbCommand cmd = connection.CreateCommand())
            {
                cmd.CommandText = SQLString;
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        public static DataSet Query(string SQLString)
        {
            DbProviderFactory factory;
            using (DbConnection connection = Open(out factory))
            using (DbCommand cmd = connection.CreateCommand())
            {
                cmd.CommandText = SQLString;
                DbDataAdapter adapter = factory.CreateDataAdapter();
                adapter.SelectCommand = cmd;
                DataSet ds = new DataSet();
                // The filled table is named "ds" inside the returned set.
                adapter.Fill(ds, "ds");
                return ds;
            }
        }
    }
}
