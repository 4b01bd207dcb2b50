/*
 * Reads, adds and soft-deletes rows of tblBarcodeTemplAssocData, and joins them to
 * tblBarcodeTemplateDetails, by building SQL text from a clsTemplateAssocData and passing it to a
 * DatabaseLink made fresh on each call. The lookups and the delete add a string filter only when
 * the value is non-null and non-empty, and an ID filter only when the ID is above zero. They add
 * an int flag filter only when the flag is not -1, which matches the defaults of a new
 * clsTemplateAssocData. Strings go through EscapeSql before quoting, while numbers are
 * concatenated directly. Deleting sets Isvalid to 0 and removes nothing, so reads that care about
 * validity filter on Isvalid.
 */
using System;
using System.Data;

using DownLoadPrintDll.Common;
using DownLoadPrintDll.DO;

namespace DownLoadPrintDll.DAO
{
    /// <summary>
    /// 条码模版关联数据操作类
    /// </summary>
    class TemplateAssocDataDAO
    {
        private DatabaseLink dbLink;
        private string strSql = string.Empty;
        private Configuration objConfig = new Configuration();

        /// <summary>
        /// 转义 SQL 字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 查询符合条件的条码模版关联数据
        /// </summary>
        /// <param name="objTemplateAssocData">[in] 用于数据库查询的条码模版关联数据</param>
        /// <returns>符合条件的条码模版关联数据 DataSet</returns>
        public DataSet selectTemplateAssocData(clsTemplateAssocData objTemplateAssocData)
        {
            // Isvalid is filtered only when set, so the default -1 returns both active and
            // soft-deleted rows; set Isvalid = 1 for active rows only.
            try
            {
                dbLink = new DatabaseLink(objConfig.ConnectionString);

                DataSet dsTemplate = new DataSet();

                //设定检索用的 SQL 语句
                strSql = " SELECT TemplateAssocDataID, RelationTable, RelationData, RelationName, UpcType, IsStoredProcedure ";
                strSql += " FROM tblBarcodeTemplAssocData ";
                strSql += " WHERE 1 = 1 ";
                // For example, ID 42 with everything else at default gives WHERE 1 = 1 AND
                // TemplateAssocDataID = 42 ORDER BY TemplateAssocDataID.
                if (objTemplateAssocData.TemplateAssocDataID > 0)
                {
                    strSql += " AND TemplateAssocDataID = " + objTemplateAssocData.TemplateAssocDataID;
                }
                if (objTemplateAssocData.RelationTable != null && objTemplateAssocData.RelationTable != "")
                {
                    strSql += " AND RelationTable = '" + EscapeSql(objTemplateAssocData.RelationTable.ToString())+"' ";
                }
                if (objTemplateAssocData.RelationData != null && objTemplateAssocData.RelationData != "")
                {
                    strSql += " AND RelationData = '" + EscapeSql(objTemplateAssocData.RelationData.ToString()) + "' ";
                }
                if (objTemplateAssocData.RelationName != null && objTemplateAssocData.RelationName != "")
                {
                    strSql += " AND RelationName = '" + EscapeSql(objTemplateAssocData.RelationName.ToString()) + "' ";
                }
                if (objTemplateAssocData.UpcType != null && objTemplateAssocData.UpcType != "")
                {
                    strSql += " AND UpcType = '" + EscapeSql(objTemplateAssocData.UpcType.ToString()) + "' ";
                }
                // -1 is the unset marker for both int flags; 0 and 1 each add an equality filter.
                if (objTemplateAssocData.IsStoredProcedure != -1)
                {
                    strSql += " AND IsStoredProcedure = " + objTemplateAssocData.IsStoredProcedure;
                }
                if (objTemplateAssocData.Isvalid != -1)
                {
                    strSql += " AND Isvalid = " + objTemplateAssocData.Isvalid;
                }
                strSql += " ORDER BY TemplateAssocDataID ";

                dsTemplate = dbLink.GetDataSet(strSql);
                
                return dsTemplate;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 查询条码模版关联数据中的UPC类型
        /// </summary>
        /// <returns>条码模版关联数据中的UPC类型 DataSet</returns>
        public DataSet selectUpcType()
        {
            // Takes no criteria and returns one column listing each distinct UpcType among active
            // rows, sorted; soft-deleted rows add no values.
            try
            {
                dbLink = new DatabaseLink(objConfig.ConnectionString);

                DataSet dsUpcType = new DataSet();

                //设定检索用的 SQL 语句
                strSql = " SELECT DISTINCT UpcType ";
                strSql += " FROM tblBarcodeTemplAssocData ";
                strSql += " WHERE Isvalid = 1 ";
                strSql += " ORDER BY UpcType ";

                dsUpcType = dbLink.GetDataSet(strSql);

                return dsUpcType;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 追加条码模版关联数据
        /// </summary>
        /// <param name="objTemplateAssocData">[in] 需要追加的条码模版关联数据</param>
        /// <returns>成功：True ，失败：False</returns>
        public bool insertTemplateAssocData(clsTemplateAssocData objTemplateAssocData)
        {
            // Each string field is dereferenced with ToString, so each must be non-null, and an
            // empty string is stored as ''. TemplateAssocDataID is not in the column list, so its
            // value is left to the table definition.
            try
            {
                dbLink = new DatabaseLink(objConfig.ConnectionString);

                //设定添加模版关联数据用的 SQL 语句
                strSql = " INSERT INTO tblBarcodeTemplAssocData ";
                strSql += " (RelationTable, RelationData, RelationName, UpcType, IsStoredProcedure, IsValid) ";
                strSql += " VALUES( ";
                strSql += " '"+ EscapeSql(objTemplateAssocData.RelationTable.ToString()) +"', ";
                strSql += " '" + EscapeSql(objTemplateAssocData.RelationData.ToString()) + "', ";
                strSql += " '" + EscapeSql(objTemplateAssocData.RelationName.ToString()) + "', ";
                strSql += " '" + EscapeSql(objTemplateAssocData.UpcType.ToString()) + "', ";
                // Both flags are written as given, so their -1 defaults would be stored unless the
                // caller sets them first.
                strSql += " " + objTemplateAssocData.IsStoredProcedure+", ";
                strSql += " "+ objTemplateAssocData.Isvalid;
                strSql += " ) ";

                // The result is whatever DatabaseLink.ExecuteNonquery reports for this statement.
                return dbLink.ExecuteNonquery(strSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 删除条码模版关联数据
        /// </summary>
        /// <param name="objTemplateAssocData">[in] 需要删除的条码模版关联数据的条件</param>
        /// <returns>成功：True ，失败：False</returns>
        public bool deleteTemplateAssocData(clsTemplateAssocData objTemplateAssocData)
        {
            try
            {
                // This is a soft delete: matching rows get Isvalid = 0 and stay in the table. With
                // no criteria set, every active row is marked.
                dbLink = new DatabaseLink(objConfig.ConnectionString);

                //设定删除模版关联数据用的 SQL 语句
                strSql = " UPDATE tblBarcodeTemplAssocData SET Isvalid = 0";
                strSql += " WHERE 1 = 1 ";
                if (objTemplateAssocData.TemplateAssocDataID > 0)
                {
                    strSql += " AND TemplateAssocDataID = " + objTemplateAssocData.TemplateAssocDataID;
                }
                if (objTemplateAssocData.RelationTable != null && objTemplateAssocData.RelationTable != "")
                {
                    strSql += " AND RelationTable = '" + EscapeSql(objTemplateAssocData.RelationTable.ToString()) + "' ";
                }
                if (objTemplateAssocData.RelationData != null && objTemplateAssocData.RelationData != "")
                {
                    strSql += " AND RelationData = '" + EscapeSql(objTemplateAssocData.RelationData.ToString()) + "' ";
                }
                if (objTemplateAssocData.RelationName != null && objTemplateAssocData.RelationName != "")
                {
                    strSql += " AND RelationName = '" + EscapeSql(objTemplateAssocData.RelationName.ToString()) + "' ";
                }
                if (objTemplateAssocData.UpcType != null && objTemplateAssocData.UpcType != "")
                {
                    strSql += " AND UpcType = '" + EscapeSql(objTemplateAssocData.UpcType.ToString()) + "' ";
                }
                // Isvalid on the criteria object is not read here; the fixed condition below takes
                // its place.
                if (objTemplateAssocData.IsStoredProcedure != -1)
                {
                    strSql += " AND IsStoredProcedure = " + objTemplateAssocData.IsStoredProcedure;
                }
                // Limiting the update to rows still at Isvalid = 1 leaves already-deleted rows
                // untouched.
                strSql += " AND Isvalid = 1";

                return dbLink.ExecuteNonquery(strSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 查询符合条件的条码模版关联数据、条码模版详细信息
        /// </summary>
        /// <param name="objTemplateAssocData">[in] 用于数据库查询的条码模版关联数据、条码模版详细信息</param>
        /// <returns>符合条件的条码模版关联数据、条码模版详细信息 DataSet</returns>
        public DataSet selectTemplateAssocAndMaster(clsTemplateAssocData objTemplateAssocData)
        {
            try
            {
                // INNER JOIN drops associations that have no detail row. It also repeats an
                // association once per matching detail row, so a TemplateAssocDataID can appear
                // more than once. Only association columns are returned.
                dbLink = new DatabaseLink(objConfig.ConnectionString);

                DataSet dsTemplate = new DataSet();

                //设定检索用的 SQL 语句
                strSql = " SELECT BTA.TemplateAssocDataID, BTA.RelationTable, BTA.RelationData, BTA.RelationName, BTA.UpcType, BTA.IsStoredProcedure ";
                strSql += " FROM tblBarcodeTemplAssocData BTA ";
                strSql += " INNER JOIN tblBarcodeTemplateDetails BTD ON BTD.TemplateAssocDataID = BTA.TemplateAssocDataID ";
                strSql += " WHERE 1 = 1 ";
                if (objTemplateAssocData.TemplateAssocDataID > 0)
                {
                    strSql += " AND BTA.TemplateAssocDataID = " + objTemplateAssocData.TemplateAssocDataID;
                }
                if (objTemplateAssocData.RelationTable != null && objTemplateAssocData.RelationTable != "")
                {
                    strSql += " AND BTA.RelationTable = '" + EscapeSql(objTemplateAssocData.RelationTable.ToString()) + "' ";
                }
                if (objTemplateAssocData.RelationData != null && objTemplateAssocData.RelationData != "")
                {
                    strSql += " AND BTA.RelationData = '" + EscapeSql(objTemplateAssocData.RelationData.ToString()) + "' ";
                }
                if (objTemplateAssocData.RelationName != null && objTemplateAssocData.RelationName != "")
                {
                    strSql += " AND BTA.RelationName = '" + EscapeSql(objTemplateAssocData.RelationName.ToString()) + "' ";
                }
                if (objTemplateAssocData.UpcType != null && objTemplateAssocData.UpcType != "")
                {
                    strSql += " AND BTA.UpcType = '" + EscapeSql(objTemplateAssocData.UpcType.ToString()) + "' ";
                }
                if (objTemplateAssocData.IsStoredProcedure != -1)
                {
                    strSql += " AND BTA.IsStoredProcedure = " + objTemplateAssocData.IsStoredProcedure;
                }
                // TemplateName and Model are the only criteria taken from the details table.
                if (objTemplateAssocData.TemplateName != null && objTemplateAssocData.TemplateName != "")
                {
                    strSql += " AND BTD.TemplateName = '" + EscapeSql(objTemplateAssocData.TemplateName.ToString()) + "' ";
                }
                if (objTemplateAssocData.Model != null && objTemplateAssocData.Model != "")
                {
                    strSql += " AND BTD.Model = '" + EscapeSql(objTemplateAssocData.Model.ToString()) + "' ";
                }
                // Only active associations are returned, whatever the object's Isvalid holds.
                // Detail rows are joined regardless of their own Isvalid.
                strSql += " AND BTA.Isvalid = 1";
                strSql += " ORDER BY TemplateAssocDataID ";

                dsTemplate = dbLink.GetDataSet(strSql);

                return dsTemplate;
            }
            catch (Exception ex)
            {
                // A query failure is rethrown to the caller rather than returned as an empty
                // DataSet.
                throw ex;
            }
        }
    }
}
