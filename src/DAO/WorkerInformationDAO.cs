/*
 * Looks up worker rows in tb_workerInformation for a clsWorkerInformation used as a filter,
 * through a fresh DatabaseLink built from Configuration.ConnectionString on each call. Only five
 * string properties act as filters: WorkerNum, WorkerName, EmplType, IslandNum and WorkProcedure.
 * Each is added when non-null and non-empty, with quotes doubled by EscapeSqlValue, and the
 * object's dates, Sex and Comprate play no part. The result is a DataSet ordered by WorkerNum.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DownLoadPrintDll.Common;
using DownLoadPrintDll.DO;

namespace DownLoadPrintDll.DAO
{
    internal class WorkerInformationDAO
    {
        #region property

        DatabaseLink dbLink;
        private string strSql = string.Empty;
        Configuration objConfig = new Configuration();

        #endregion

        #region function

        /// <summary>
        /// 获取员工基本信息
        /// </summary>
        /// <param name="objWorkerInformation"></param>
        /// <returns></returns>
        public DataSet selectWorkerInformation(clsWorkerInformation objWorkerInformation)
        {
            try
            {
                dbLink = new DatabaseLink(objConfig.ConnectionString);
                DataSet ds = new DataSet();
                // RTRIM strips trailing blanks, so a stored 'A001  ' comes back as 'A001', and
                // ISNULL turns a NULL comprate into 0. The aliases fix the column names that
                // callers read from the DataSet.
                strSql = " SELECT RTRIM(workerNum) AS WorkerNum, RTRIM(workerName) AS WorkerName, RTRIM(emplType) AS EmplType, RTRIM(islandNum) AS IslandNum, ISNULL(comprate, 0) AS Comprate, RTRIM(workProcedure) AS WorkProcedure, RTRIM(sex) AS Sex, RTRIM(birthday) AS Birthday, inDate, validDate, invalidDate, outDate ";
                strSql += " FROM tb_workerInformation ";
                strSql += " WHERE 1 = 1 ";
                if (objWorkerInformation.WorkerNum != null && objWorkerInformation.WorkerNum != "")
                {
                    strSql = strSql + " AND WorkerNum = '" + EscapeSqlValue(objWorkerInformation.WorkerNum.ToString()) + "' ";
                }
                if (objWorkerInformation.WorkerName != null && objWorkerInformation.WorkerName != "")
                {
                    strSql = strSql + " AND WorkerName = '" + EscapeSqlValue(objWorkerInformation.WorkerName.ToString()) + "' ";
                }
                if (objWorkerInformation.EmplType != null && objWorkerInformation.EmplType != "")
                {
                    strSql = strSql + " AND EmplType = '" + EscapeSqlValue(objWorkerInformation.EmplType.ToString()) + "' ";
                }
                if (objWorkerInformation.IslandNum != null && objWorkerInformation.IslandNum != "")
                {
                    strSql = strSql + " AND IslandNum = '" + EscapeSqlValue(objWorkerInformation.IslandNum.ToString()) + "' ";
                }
                if (objWorkerInformation.WorkProcedure != null && objWorkerInformation.WorkProcedure != "")
                {
                    strSql = strSql + " AND WorkProcedure = '" + EscapeSqlValue(objWorkerInformation.WorkProcedure.ToString()) + "' ";
                }
                // Only workers whose validity window contains the server's current time are
                // returned, both ends included.
                strSql += " AND GETDATE() BETWEEN validDate AND invalidDate ";
                strSql += " ORDER BY WorkerNum ";
                ds = dbLink.GetDataSet(strSql);
                return ds;

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private static string EscapeSqlValue(string value)
        {
            // Doubles single quotes so a value such as ab'c stays within its quoted literal;
            // callers ensure it is not null.
            return value.Replace("'", "''");
        }

        #endregion
    }
}
