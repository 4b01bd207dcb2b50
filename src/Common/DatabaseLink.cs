/*
 * Runs SQL against SQL Server through one SqlConnection per instance, using the connection string
 * passed to the constructor. The command methods build a SqlCommand, open the connection just
 * before executing and close it again in finally, so the connection is closed between calls. The
 * DataSet methods only assign the connection string and leave opening and closing to
 * SqlDataAdapter.Fill, which does both when it finds the connection closed. Every caught failure
 * is rethrown as ArgumentException carrying only the original message, so callers see that type
 * whatever went wrong.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace DownLoadPrintDll.Common
{
    /// <summary>
    /// 資料庫連接類
    /// </summary>
    internal class DatabaseLink
    {
        public DatabaseLink(string connectionString)
        {
            this.m_ConnectionString = connectionString;
        }

        private string m_ConnectionString;
        private SqlConnection m_SqlConn = new SqlConnection();
        private OleDbConnection m_DbConn = new OleDbConnection();

        ~DatabaseLink()
        {
            this.m_SqlConn.Dispose();
        }

        /// <summary>
        /// 打開資料庫
        /// </summary>
        public void OpenDatabase()
        {
            try
            {
                // Setting ConnectionString and calling Open are only allowed on a closed
                // connection, so an open one is left as it is.
                if (this.m_SqlConn.State == ConnectionState.Closed)
                {
                    this.m_SqlConn.ConnectionString = this.m_ConnectionString;
                    this.m_SqlConn.Open();
                }
            }
            catch (Exception e)
            {
                throw new ArgumentException(e.Message);
            }
        }

        /// <summary>
        /// 關閉資料庫
        /// </summary>
        public void CloseDatabase()
        {
            try
            {
                if (this.m_SqlConn.State != ConnectionState.Closed)
                {
                    m_SqlConn.Close();
                }
            }
            catch (Exception e)
            {
                throw new ArgumentException(e.Message);
            }
        }

        /// <summary>
        /// 執行SQL語句或存儲過程(返回操做com説影響的行數)
        /// </summary>
        /// <param name="sql">sql語句或存儲過程</param>
        /// <param name="isStoredProcedure"></param>
        /// <param name="parameters"></param>
        public int ExecuteNonquery(string sql, bool isStoredProcedure, params object[] parameters)
        {
            int result = -1;
            try
            {
                SqlCommand com = new SqlCommand(sql, this.m_SqlConn);
                for (int i = 0; i < parameters.Length; i++)
                {
                    // Each argument must be a SqlParameter, or the cast throws and the failure
                    // comes back as ArgumentException. A SqlParameter[] passed by a caller
                    // converts to object[] directly, so its elements arrive here one by one rather
                    // than wrapped in a one-item array.
                    com.Parameters.Add((SqlParameter)parameters[i]);
                }
                if (isStoredProcedure)
                {
                    com.CommandType = CommandType.StoredProcedure;
                }
                // Opening comes after the command is fully built, so a bad parameter fails before
                // any connection is made.
                this.OpenDatabase();
                // ExecuteNonQuery returns the rows changed by INSERT, UPDATE or DELETE, and -1 for
                // other statements or when SET NOCOUNT is on.
                result = com.ExecuteNonQuery();
                com.Dispose();
            }
            catch (Exception e)
            {
                throw new ArgumentException(e.Message);
            }
            finally
            {
                // Closed even when the statement fails, so a later call can set ConnectionString.
                this.CloseDatabase();
            }
            return result;
        }

        /// <summary>
        /// Update Commit方式
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public bool ExecuteNonquery(string sql)
        {
            // Called outside the try because BeginTransaction needs an open connection; an open
            // failure surfaces as ArgumentException from OpenDatabase with no rollback or close
            // attempt.
            OpenDatabase();
            SqlTransaction sqlTran = this.m_SqlConn.BeginTransaction("trans1");
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = this.m_SqlConn;
            cmd.Transaction = sqlTran;
            try
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                sqlTran.Commit();
                // The result is true whenever the commit succeeds, even if no row matched; every
                // failure throws instead of returning false.
                return true;
            }
            catch (Exception e)
            {
                sqlTran.Rollback("trans1");
                throw new ArgumentException(e.Message);
            }
            finally
            {
                CloseDatabase();
            }
        }

        /// <summary>
        /// 得到DataSet
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataSet GetDataSet(string sql)
        {
            DataSet ds = new DataSet();
            try
            {
                // The connection stays closed here, so Fill opens it for the query and closes it
                // afterwards; assigning ConnectionString on an open connection would throw.
                this.m_SqlConn.ConnectionString = this.m_ConnectionString;
                SqlCommand cmd = new SqlCommand(sql, this.m_SqlConn);
                SqlDataAdapter myAdapter = new SqlDataAdapter(cmd);
                myAdapter.Fill(ds);
                myAdapter.Dispose();
                cmd.Dispose();
            }
            catch (Exception e)
            {
                throw new ArgumentException(e.Message);
            }
            return ds;
        }

        /// <summary>
        /// 執行sql语句获取单个值
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="isStoredProcedure"></param>
        /// <param name="parameters"></param>
        /// <returns>第一行第一列的值</returns>
        public object ExecuteScalar(string sql, bool isStoredProcedure, params object[] parameters)
        {
            object result = null;
            try
            {
                SqlCommand com = new SqlCommand(sql, this.m_SqlConn);
                for (int i = 0; i < parameters.Length; i++)
                {
                    com.Parameters.Add((SqlParameter)parameters[i]);
                }
                if (isStoredProcedure)
                {
                    com.CommandType = CommandType.StoredProcedure;
                }
                this.OpenDatabase();
                // The value of the first column of the first row; null when there are no rows, and
                // DBNull.Value when that value is SQL NULL.
                result = com.ExecuteScalar();
                com.Dispose();
            }
            catch (Exception e)
            {
                throw new ArgumentException(e.Message);
            }
            finally
            {
                this.CloseDatabase();
            }
            return result;
        }

        /// <summary>
        /// 运行一个带参数的存储过程并返回数据集
        /// </summary>
        /// <param name="procName"></param>
        /// <param name="prams"></param>
        /// <returns></returns>
        public DataSet RunProc_ds(string procName, SqlParameter[] prams)
        {
            DataSet ds = new DataSet();
            // Unlike in the other methods, building the command and adding parameters run outside
            // the try. A null prams array, or a parameter already held by another command,
            // therefore throws unwrapped.
            this.m_SqlConn.ConnectionString = this.m_ConnectionString;
            SqlCommand cmd = new SqlCommand(procName, this.m_SqlConn);
            cmd.CommandType = CommandType.StoredProcedure;
            for (int i = 0; i < prams.Length; i++)
            {
                cmd.Parameters.Add(prams[i]);
            }
            try
            {
                SqlDataAdapter myAda = new SqlDataAdapter(cmd);
                myAda.Fill(ds);
                myAda.Dispose();
                cmd.Dispose();
            }
            catch (Exception e)
            {
                throw new ArgumentException(e.Message);
            }
            return ds;
        }
    }
}
