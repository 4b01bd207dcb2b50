/*
 * Reads rows of tblUpcCodeRole, narrowing the query by each criterion set on a clsUpcCodeRole and
 * ordering the result by ProductCode; a new DatabaseLink is built for every call.
 */
using System;
using DownLoadPrintDll.Common;
using System.Data;
using DownLoadPrintDll.DO;

namespace DownLoadPrintDll.DAO
{
   internal class UpcCodeRoleDAO
    {
        //数据库链接
        private string strSql = String.Empty;
        private DatabaseLink dbLink;

        //初始化类
        private Configuration objConfig = new Configuration();

        /// <summary>
        /// 功能:　　    查询自动打印规则
        /// 创建日期:    2008-11-12
        /// </summary>
        /// <returns></returns>
        public DataSet selectUpcCodeRole(clsUpcCodeRole objUpcCodeRole)
        {
            try
            {
                dbLink = new DatabaseLink(objConfig.ConnectionString);

                DataSet objds = new DataSet();
                strSql = " SELECT UpcCodeRoleID, MasterTemplateID, ProductCode, UpcType, UPCLogic, CreateUser, CreateDate ";
                strSql += " FROM tblUpcCodeRole ";
                // WHERE 1 = 1 lets every optional filter below begin with AND, whether or not an
                // earlier one was added; with no criteria set, all rows come back.
                strSql += " WHERE 1 = 1 ";
                // IDs count as set only when above 0, so 0 or any negative value skips the filter.
                if (objUpcCodeRole.UpcCodeRoleID > 0)
                {
                    strSql = strSql + " AND UpcCodeRoleID = " + objUpcCodeRole.UpcCodeRoleID;
                }

                if (objUpcCodeRole.MasterTemplateID > 0)
                {
                    strSql = strSql + " AND MasterTemplateID = " + objUpcCodeRole.MasterTemplateID;
                }

                if ((objUpcCodeRole.ProductCode != null) && (objUpcCodeRole.ProductCode != ""))
                {
                    // Text criteria apply only when non-null and non-empty; single quotes are
                    // doubled inside the literal, so a ProductCode of A'1 becomes 'A''1'.
                    strSql = strSql + " AND ProductCode = '" + objUpcCodeRole.ProductCode.ToString().Replace("'", "''") + "' ";
                }

                if ((objUpcCodeRole.UpcType != null) && (objUpcCodeRole.UpcType != ""))
                {
                    strSql = strSql + " AND UpcType = '" + objUpcCodeRole.UpcType.ToString().Replace("'", "''") + "' ";
                }

                if ((objUpcCodeRole.UpcLogic != null) && (objUpcCodeRole.UpcLogic != ""))
                {
                    strSql = strSql + " AND UpcLogic = '" + objUpcCodeRole.UpcLogic.ToString().Replace("'", "''") + "' ";
                }

                strSql = strSql + " ORDER BY ProductCode ";

                objds = dbLink.GetDataSet(strSql);
                return objds;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
