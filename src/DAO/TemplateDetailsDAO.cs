/*
 * Reads, adds and soft-deletes rows of tblBarcodeTemplateDetails; one query also joins each detail
 * row to its tblBarcodeTemplAssocData row through TemplateAssocDataID. The lookups and the delete
 * add a string filter only when the value is non-null and non-empty, and an ID filter only when
 * the ID is above zero. In the two lookups, Isvalid filters only when it is not -1, which matches
 * the defaults of a new clsTemplateDetails. Strings pass through EscapeSql before being quoted.
 * The SQL goes to a DatabaseLink created from Configuration's connection string on each call.
 * Delete sets Isvalid to 0 and removes no rows.
 */
using System;
using System.Data;

using DownLoadPrintDll.Common;
using DownLoadPrintDll.DO;

namespace DownLoadPrintDll.DAO
{
    /// <summary>
    /// 条码模版详细信息数据操作类
    /// </summary>
    class TemplateDetailsDAO
    {
        private DatabaseLink dbLink;
        private string strSql = string.Empty;
        private Configuration objConfig = new Configuration();

        /// <summary>
        /// 转义 SQL 字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubling quotes keeps a value inside its literal: A'B becomes A''B; null stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 查询符合条件的条码模版详细信息
        /// </summary>
        /// <param name="objTemplateDetails">[in] 用于数据库查询的条码模版详细信息</param>
        /// <returns>符合条件的条码模版详细信息 DataSet</returns>
        public DataSet selectTemplateDetails(clsTemplateDetails objTemplateDetails)
        {
            // With every criterion at its default, this returns all rows, active and soft-deleted,
            // ordered by TemplateDetailsID.
            try
            {
                dbLink = new DatabaseLink(objConfig.ConnectionString);

                DataSet dsTemplateDetails = new DataSet();

                //设定检索用的 SQL 语句
                strSql = " SELECT TemplateDetailsID, TemplateName, VersionID, UpcType, Model, TemplateAssocDataID, ModelValue ";
                strSql += " FROM tblBarcodeTemplateDetails ";
                strSql += " WHERE 1 = 1 ";
                if (objTemplateDetails.TemplateDetailsID > 0)
                {
                    strSql += " AND TemplateDetailsID = " + objTemplateDetails.TemplateDetailsID;
                }
                if (objTemplateDetails.TemplateName != null && objTemplateDetails.TemplateName != "")
                {
                    strSql += " AND TemplateName = '" + EscapeSql(objTemplateDetails.TemplateName.ToString()) + "' ";
                }
                if (objTemplateDetails.VersionID != null && objTemplateDetails.VersionID != "")
                {
                    strSql += " AND VersionID = '" + EscapeSql(objTemplateDetails.VersionID.ToString()) + "' ";
                }
                if (objTemplateDetails.UpcType != null && objTemplateDetails.UpcType != "")
                {
                    strSql += " AND UpcType = '" + EscapeSql(objTemplateDetails.UpcType.ToString()) + "' ";
                }
                if (objTemplateDetails.Model != null && objTemplateDetails.Model != "")
                {
                    strSql += " AND Model = '" + EscapeSql(objTemplateDetails.Model.ToString()) + "' ";
                }
                // 0 or less adds no filter; a positive value selects the details tied to that
                // association row.
                if (objTemplateDetails.TemplateAssocDataID > 0)
                {
                    strSql += " AND TemplateAssocDataID = " + objTemplateDetails.TemplateAssocDataID + " ";
                }
                if (objTemplateDetails.ModelValue != null && objTemplateDetails.ModelValue != "")
                {
                    strSql += " AND ModelValue = '" + EscapeSql(objTemplateDetails.ModelValue.ToString()) + "' ";
                }
                // For example, Model X with Isvalid 1 gives WHERE 1 = 1 AND Model = 'X' AND
                // Isvalid = 1 ORDER BY TemplateDetailsID.
                if (objTemplateDetails.Isvalid != -1)
                {
                    strSql += " AND Isvalid = " + objTemplateDetails.Isvalid;
                }
                strSql += " ORDER BY TemplateDetailsID ";

                dsTemplateDetails = dbLink.GetDataSet(strSql);

                return dsTemplateDetails;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 查询符合条件的条码模版详细信息及模版关联数据
        /// </summary>
        /// <param name="objTemplateDetails">[in] 用于数据库查询的条码模版详细信息</param>
        /// <returns>符合条件的条码模版详细信息及模版关联数据 DataSet</returns>
        public DataSet selectTemplateDetailsAndAssocData(clsTemplateDetails objTemplateDetails)
        {
            try
            {
                // Each detail row gains RelationTable, RelationData and IsStoredProcedure from its
                // association row. INNER JOIN drops details whose TemplateAssocDataID matches no
                // association row.
                dbLink = new DatabaseLink(objConfig.ConnectionString);

                DataSet dsTemplateDetails = new DataSet();

                //设定检索用的 SQL 语句
                strSql = " SELECT BTD.TemplateDetailsID, BTD.TemplateName, BTD.VersionID, BTD.UpcType, BTD.Model, BTD.TemplateAssocDataID, BTD.ModelValue, BTA.RelationTable, BTA.RelationData, BTA.IsStoredProcedure ";
                strSql += " FROM tblBarcodeTemplateDetails BTD";
                strSql += " INNER JOIN tblBarcodeTemplAssocData BTA ON BTA.TemplateAssocDataID = BTD.TemplateAssocDataID ";
                strSql += " WHERE 1 = 1 ";
                if (objTemplateDetails.TemplateDetailsID > 0)
                {
                    strSql += " AND BTD.TemplateDetailsID = " + objTemplateDetails.TemplateDetailsID;
                }
                if (objTemplateDetails.TemplateName != null && objTemplateDetails.TemplateName != "")
                {
                    strSql += " AND BTD.TemplateName = '" + EscapeSql(objTemplateDetails.TemplateName.ToString()) + "' ";
                }
                if (objTemplateDetails.VersionID != null && objTemplateDetails.VersionID != "")
                {
                    strSql += " AND BTD.VersionID = '" + EscapeSql(objTemplateDetails.VersionID.ToString()) + "' ";
                }
                if (objTemplateDetails.UpcType != null && objTemplateDetails.UpcType != "")
                {
                    strSql += " AND BTD.UpcType = '" + EscapeSql(objTemplateDetails.UpcType.ToString()) + "' ";
                }
                if (objTemplateDetails.Model != null && objTemplateDetails.Model != "")
                {
                    strSql += " AND BTD.Model = '" + EscapeSql(objTemplateDetails.Model.ToString()) + "' ";
                }
                if (objTemplateDetails.TemplateAssocDataID > 0)
                {
                    strSql += " AND BTD.TemplateAssocDataID = " + objTemplateDetails.TemplateAssocDataID + " ";
                }
                if (objTemplateDetails.ModelValue != null && objTemplateDetails.ModelValue != "")
                {
                    strSql += " AND BTD.ModelValue = '" + EscapeSql(objTemplateDetails.ModelValue.ToString()) + "' ";
                }
                // Only the details' Isvalid is checked; the joined association comes back whether
                // active or soft-deleted.
                if (objTemplateDetails.Isvalid != -1)
                {
                    strSql += " AND BTD.Isvalid = " + objTemplateDetails.Isvalid;
                }
                strSql += " ORDER BY BTD.TemplateDetailsID ";

                dsTemplateDetails = dbLink.GetDataSet(strSql);

                return dsTemplateDetails;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 追加条码模版详细信息
        /// </summary>
        /// <param name="objTemplateDetails">[in] 需要追加的条码模版详细信息</param>
        /// <returns>成功：True ，失败：False</returns>
        public bool insertTemplateDetails(clsTemplateDetails objTemplateDetails)
        {
            try
            {
                // Every string field, ModelValue included, must be non-null because of ToString.
                // TemplateDetailsID is not in the column list, so its value is left to the table
                // definition.
                dbLink = new DatabaseLink(objConfig.ConnectionString);

                //设定添加条码模版详细信息用的 SQL 语句
                strSql = " INSERT INTO tblBarcodeTemplateDetails ";
                strSql += " (TemplateName, VersionID, UpcType, Model, TemplateAssocDataID, ModelValue, IsValid) ";
                strSql += " VALUES( ";
                strSql += " '" + EscapeSql(objTemplateDetails.TemplateName.ToString()) + "', ";
                strSql += " '" + EscapeSql(objTemplateDetails.VersionID.ToString()) + "', ";
                strSql += " '" + EscapeSql(objTemplateDetails.UpcType.ToString()) + "', ";
                strSql += " '" + EscapeSql(objTemplateDetails.Model.ToString()) + "', ";
                // TemplateAssocDataID and Isvalid are written as bare numbers as given, so an
                // unset Isvalid would store -1.
                strSql += " " + objTemplateDetails.TemplateAssocDataID + ", ";
                strSql += " '" + EscapeSql(objTemplateDetails.ModelValue.ToString()) + "', ";
                strSql += " " + objTemplateDetails.Isvalid;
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
        /// 删除条码模版详细信息
        /// </summary>
        /// <param name="objTemplateDetails">[in] 需要删除的条码模版详细信息的条件</param>
        /// <returns>成功：True ，失败：False</returns>
        public bool deleteTemplateDetails(clsTemplateDetails objTemplateDetails)
        {
            try
            {
                // This soft delete uses the same criteria as selectTemplateDetails except Isvalid,
                // which is not read from the object. A default object therefore marks every active
                // row.
                dbLink = new DatabaseLink(objConfig.ConnectionString);

                //设定删除条码模版详细信息用的 SQL 语句
                strSql = " UPDATE tblBarcodeTemplateDetails SET Isvalid = 0 ";
                strSql += " WHERE 1 = 1 ";
                if (objTemplateDetails.TemplateDetailsID > 0)
                {
                    strSql += " AND TemplateDetailsID = " + objTemplateDetails.TemplateDetailsID;
                }
                if (objTemplateDetails.TemplateName != null && objTemplateDetails.TemplateName != "")
                {
                    strSql += " AND TemplateName = '" + EscapeSql(objTemplateDetails.TemplateName.ToString()) + "' ";
                }
                if (objTemplateDetails.VersionID != null && objTemplateDetails.VersionID != "")
                {
                    strSql += " AND VersionID = '" + EscapeSql(objTemplateDetails.VersionID.ToString()) + "' ";
                }
                if (objTemplateDetails.UpcType != null && objTemplateDetails.UpcType != "")
                {
                    strSql += " AND UpcType = '" + EscapeSql(objTemplateDetails.UpcType.ToString()) + "' ";
                }
                if (objTemplateDetails.TemplateAssocDataID > 0)
                {
                    strSql += " AND TemplateAssocDataID = " + objTemplateDetails.TemplateAssocDataID + " ";
                }
                if (objTemplateDetails.ModelValue != null && objTemplateDetails.ModelValue != "")
                {
                    strSql += " AND ModelValue = '" + EscapeSql(objTemplateDetails.ModelValue.ToString()) + "' ";
                }
                if (objTemplateDetails.Model != null && objTemplateDetails.Model != "")
                {
                    strSql += " AND Model = '" + EscapeSql(objTemplateDetails.Model.ToString()) + "' ";
                }
                // Restricting to Isvalid = 1 keeps the update away from rows already soft-deleted.
                strSql += " AND Isvalid = 1 ";

                return dbLink.ExecuteNonquery(strSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
