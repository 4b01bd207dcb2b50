/*
 * Reads and writes tblBarcodeMasterTemplate, using a clsMasterTemplate both as the row to insert
 * and as the filter for the other queries. Each method creates a fresh DatabaseLink from
 * Configuration.ConnectionString and builds its statement in the strSql field; because strSql and
 * dbLink are fields, concurrent calls on one instance share them. A filter is added only for a set
 * value: MasterTemplateID above zero, non-null non-empty strings, and Isvalid other than -1, so an
 * object left at its defaults matches every row. The insert sends parameters, while the other
 * statements splice values into the text and quote strings through EscapeSqlValue. Deletion sets
 * Isvalid to 0 instead of removing the row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DownLoadPrintDll.Common;
using DownLoadPrintDll.DO;

namespace DownLoadPrintDll.DAO
{
    internal class MasterTemplateDAO
    {
        #region property

        /// <summary>
        /// Replaced by each method, so every call connects with the connection string read at that
        /// moment.
        /// </summary>
        DatabaseLink dbLink;
        private string strSql = string.Empty;
        Configuration objConfig = new Configuration();

        #endregion

        #region function

        /// <summary>
        /// 获取母条模板信息
        /// </summary>
        /// <param name="objMasterTemplate"></param>
        /// <returns></returns>
        public DataSet selectMasterTemplate(clsMasterTemplate objMasterTemplate)
        {
            try
            {
                dbLink = new DatabaseLink(objConfig.ConnectionString);
                DataSet ds = new DataSet();
                strSql = " SELECT MasterTemplateID, TemplateName, VersionID, ProductCode, UpcType, BartenderFile, CreateUser, CreateDate, ValidDate, InValidDate ";
                strSql += " FROM tblBarcodeMasterTemplate ";
                // 1 = 1 lets every optional filter below begin with AND, whichever of them are
                // present.
                strSql += " WHERE 1 = 1 ";
                if (objMasterTemplate.MasterTemplateID > 0)
                {
                    // The number is appended as text. For example, ID 5 with ProductCode A1 gives
                    // WHERE 1 = 1 AND MasterTemplateID = 5 AND ProductCode = 'A1' followed by the
                    // date window.
                    strSql = strSql + " AND MasterTemplateID = " + objMasterTemplate.MasterTemplateID;
                }
                if (objMasterTemplate.TemplateName != null && objMasterTemplate.TemplateName != "")
                {
                    strSql = strSql + " AND TemplateName = '" + EscapeSqlValue(objMasterTemplate.TemplateName.ToString()) + "' ";
                }
                if (objMasterTemplate.VersionID != null && objMasterTemplate.VersionID != "")
                {
                    strSql = strSql + " AND VersionID = '" + EscapeSqlValue(objMasterTemplate.VersionID.ToString()) + "' ";
                }
                if (objMasterTemplate.ProductCode != null && objMasterTemplate.ProductCode != "")
                {
                    strSql = strSql + " AND ProductCode = '" + EscapeSqlValue(objMasterTemplate.ProductCode.ToString()) + "' ";
                }
                if (objMasterTemplate.UpcType != null && objMasterTemplate.UpcType != "")
                {
                    strSql = strSql + " AND UpcType = '" + EscapeSqlValue(objMasterTemplate.UpcType.ToString()) + "' ";
                }
                // -1 is the clsMasterTemplate default and means no Isvalid filter; any other
                // value, such as 0 for deleted rows, is matched exactly.
                if (objMasterTemplate.Isvalid != -1)
                {
                    strSql = strSql + " AND Isvalid = " + objMasterTemplate.Isvalid;
                }
                // BETWEEN includes both ends, so a row counts from ValidDate through InValidDate
                // itself, judged by the server clock. Rows outside that window are left out even
                // when every other filter matches.
                strSql += " AND GETDATE() BETWEEN ValidDate AND InValidDate ";
                strSql += " ORDER BY ProductCode ";
                ds = dbLink.GetDataSet(strSql);
                return ds;

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 插入母条模板
        /// </summary>
        /// <param name="objMasterTemplate"></param>
        /// <returns></returns>
        public bool insertMasterTemplate(clsMasterTemplate objMasterTemplate)
        {
            try
            {
                dbLink = new DatabaseLink(objConfig.ConnectionString);
                // Ten slots, one per inserted column; MasterTemplateID is not among the inserted
                // columns.
                SqlParameter[] param = new SqlParameter[10];
                strSql = " INSERT INTO tblBarcodeMasterTemplate ";
                strSql += " (TemplateName, VersionID, ProductCode, UpcType, BartenderFile, CreateUser, CreateDate, ValidDate, InValidDate, IsValid) ";
                strSql += " VALUES(@TemplateName, @VersionID, @ProductCode, @UpcType, @BartenderFile, @CreateUser, @CreateDate, @ValidDate, @InValidDate, @IsValid) ";

                // These values come from ToString(), so TemplateName, VersionID, ProductCode,
                // UpcType and CreateUser must not be null; the empty-string defaults are inserted
                // as empty strings.
                param[0] = new SqlParameter();
                param[0].ParameterName = "TemplateName";
                param[0].SqlDbType = SqlDbType.VarChar;
                param[0].Value = objMasterTemplate.TemplateName.ToString();

                param[1] = new SqlParameter();
                param[1].ParameterName = "VersionID";
                param[1].SqlDbType = SqlDbType.VarChar;
                param[1].Value = objMasterTemplate.VersionID.ToString();

                param[2] = new SqlParameter();
                param[2].ParameterName = "ProductCode";
                param[2].SqlDbType = SqlDbType.VarChar;
                param[2].Value = objMasterTemplate.ProductCode.ToString();

                param[3] = new SqlParameter();
                param[3].ParameterName = "UpcType";
                param[3].SqlDbType = SqlDbType.VarChar;
                param[3].Value = objMasterTemplate.UpcType.ToString();

                param[4] = new SqlParameter();
                param[4].ParameterName = "BartenderFile";
                param[4].SqlDbType = SqlDbType.VarBinary;
                // A null Value would count as not supplied, so a missing file is sent as NULL.
                param[4].Value = (object)objMasterTemplate.BartenderFile ?? DBNull.Value;

                param[5] = new SqlParameter();
                param[5].ParameterName = "CreateUser";
                param[5].SqlDbType = SqlDbType.VarChar;
                param[5].Value = objMasterTemplate.CreateUser.ToString();

                param[6] = new SqlParameter();
                param[6].ParameterName = "CreateDate";
                param[6].SqlDbType = SqlDbType.DateTime;
                // CreateDate, ValidDate and InValidDate must be set first. The DateTime.MinValue
                // default lies before 1753, the earliest date SQL Server's datetime type accepts,
                // so sending it fails.
                param[6].Value = objMasterTemplate.CreateDate;

                param[7] = new SqlParameter();
                param[7].ParameterName = "ValidDate";
                param[7].SqlDbType = SqlDbType.DateTime;
                param[7].Value = objMasterTemplate.ValidDate;

                param[8] = new SqlParameter();
                param[8].ParameterName = "InValidDate";
                param[8].SqlDbType = SqlDbType.DateTime;
                param[8].Value = objMasterTemplate.InValidDate;

                param[9] = new SqlParameter();
                param[9].ParameterName = "IsValid";
                param[9].SqlDbType = SqlDbType.Int;
                // Isvalid is sent as stored, so the -1 default would be written as -1 unless the
                // caller sets it.
                param[9].Value = objMasterTemplate.Isvalid;

                // A single-row INSERT reports 1 affected row, giving true; any other count that
                // does not throw gives false.
                if (dbLink.ExecuteNonquery(strSql, false, param) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 更新母条模板
        /// </summary>
        /// <param name="objMasterTemplate"></param>
        /// <returns></returns>
        public bool updateMasterTemplate(clsMasterTemplate objMasterTemplate)
        {
            try
            {
                dbLink = new DatabaseLink(objConfig.ConnectionString);
                strSql = " UPDATE tblBarcodeMasterTemplate SET ";
                // DateTime.MaxValue means leave the column unchanged. The default
                // DateTime.MinValue has no such meaning and formats as 0001-01-01T00:00:00, which
                // SQL Server's datetime cannot hold. For example, 30 June 2030 18:00 is written as
                // '2030-06-30T18:00:00'.
                if (objMasterTemplate.InValidDate != DateTime.MaxValue)
                {
                    // ISO 8601 ("s": yyyy-MM-ddTHH:mm:ss) reads the same whatever the client's
                    // culture or the server's date format.
                    strSql = strSql + " InValidDate = '" + objMasterTemplate.InValidDate.ToString("s") + "', ";
                }
                else
                {
                    // Left unchanged: the column is set to itself, so the SET list is never empty.
                    strSql = strSql + " InValidDate = InValidDate, ";
                }
                // Strips the trailing ", " left by the last SET item.
                strSql = strSql.Remove(strSql.Length - 2);
                // The same filters as the select, without the validity window; with no filter set,
                // the UPDATE applies to every row.
                strSql += " WHERE 1 = 1 ";
                if (objMasterTemplate.MasterTemplateID > 0)
                {
                    strSql = strSql + " AND MasterTemplateID = " + objMasterTemplate.MasterTemplateID;
                }
                if (objMasterTemplate.TemplateName != null && objMasterTemplate.TemplateName != "")
                {
                    strSql = strSql + " AND TemplateName = '" + EscapeSqlValue(objMasterTemplate.TemplateName.ToString()) + "' ";
                }
                if (objMasterTemplate.VersionID != null && objMasterTemplate.VersionID != "")
                {
                    strSql = strSql + " AND VersionID = '" + EscapeSqlValue(objMasterTemplate.VersionID.ToString()) + "' ";
                }
                if (objMasterTemplate.ProductCode != null && objMasterTemplate.ProductCode != "")
                {
                    strSql = strSql + " AND ProductCode = '" + EscapeSqlValue(objMasterTemplate.ProductCode.ToString()) + "' ";
                }
                if (objMasterTemplate.UpcType != null && objMasterTemplate.UpcType != "")
                {
                    strSql = strSql + " AND UpcType = '" + EscapeSqlValue(objMasterTemplate.UpcType.ToString()) + "' ";
                }
                if (objMasterTemplate.Isvalid != -1)
                {
                    strSql = strSql + " AND Isvalid = " + objMasterTemplate.Isvalid;
                }
                // Runs inside a transaction and returns true once committed, even when zero rows
                // matched.
                return dbLink.ExecuteNonquery(strSql);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 删除母条模板
        /// </summary>
        /// <param name="objMasterTemplate"></param>
        /// <returns></returns>
        public bool deleteMasterTemplate(clsMasterTemplate objMasterTemplate)
        {
            try
            {
                dbLink = new DatabaseLink(objConfig.ConnectionString);
                // The row stays in the table with Isvalid set to 0. selectMasterTemplate still
                // returns such rows unless the caller sets Isvalid to 1.
                strSql = " UPDATE tblBarcodeMasterTemplate SET Isvalid = 0 ";
                strSql += " WHERE 1 = 1 ";
                if (objMasterTemplate.MasterTemplateID > 0)
                {
                    strSql = strSql + " AND MasterTemplateID = " + objMasterTemplate.MasterTemplateID;
                }
                if (objMasterTemplate.TemplateName != null && objMasterTemplate.TemplateName != "")
                {
                    strSql = strSql + " AND TemplateName = '" + EscapeSqlValue(objMasterTemplate.TemplateName.ToString()) + "' ";
                }
                if (objMasterTemplate.VersionID != null && objMasterTemplate.VersionID != "")
                {
                    strSql = strSql + " AND VersionID = '" + EscapeSqlValue(objMasterTemplate.VersionID.ToString()) + "' ";
                }
                if (objMasterTemplate.ProductCode != null && objMasterTemplate.ProductCode != "")
                {
                    strSql = strSql + " AND ProductCode = '" + EscapeSqlValue(objMasterTemplate.ProductCode.ToString()) + "' ";
                }
                if (objMasterTemplate.UpcType != null && objMasterTemplate.UpcType != "")
                {
                    strSql = strSql + " AND UpcType = '" + EscapeSqlValue(objMasterTemplate.UpcType.ToString()) + "' ";
                }
                // Fixed at 1, so only rows that are still valid are touched. The object's own
                // Isvalid is ignored here, and no validity window applies.
                strSql += " AND Isvalid = 1 ";
                return dbLink.ExecuteNonquery(strSql);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 获取Bartender文件
        /// </summary>
        /// <param name="objMasterTemplate"></param>
        /// <returns></returns>
        public byte[] selectBartenderFile(clsMasterTemplate objMasterTemplate)
        {
            byte[] buffer;
            DataSet ds = new DataSet();
            try
            {
                dbLink = new DatabaseLink(objConfig.ConnectionString);
                // Matches rows as the delete does: the same optional filters plus Isvalid = 1,
                // without the date window used by selectMasterTemplate.
                strSql = " SELECT BartenderFile FROM tblBarcodeMasterTemplate";
                strSql += " WHERE 1 = 1";
                if (objMasterTemplate.MasterTemplateID > 0)
                {
                    strSql = strSql + " AND MasterTemplateID = " + objMasterTemplate.MasterTemplateID;
                }
                if (objMasterTemplate.TemplateName != null && objMasterTemplate.TemplateName != "")
                {
                    strSql = strSql + " AND TemplateName = '" + EscapeSqlValue(objMasterTemplate.TemplateName.ToString()) + "' ";
                }
                if (objMasterTemplate.VersionID != null && objMasterTemplate.VersionID != "")
                {
                    strSql = strSql + " AND VersionID = '" + EscapeSqlValue(objMasterTemplate.VersionID.ToString()) + "' ";
                }
                if (objMasterTemplate.ProductCode != null && objMasterTemplate.ProductCode != "")
                {
                    strSql = strSql + " AND ProductCode = '" + EscapeSqlValue(objMasterTemplate.ProductCode.ToString()) + "' ";
                }
                if (objMasterTemplate.UpcType != null && objMasterTemplate.UpcType != "")
                {
                    strSql = strSql + " AND UpcType = '" + EscapeSqlValue(objMasterTemplate.UpcType.ToString()) + "' ";
                }
                strSql += " AND Isvalid = 1 ";
                ds = dbLink.GetDataSet(strSql);
                // Only the first row is used; with no ORDER BY, the query does not fix which of
                // several matches comes first. No match gives an empty array rather than null.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The cast needs a non-NULL value: a row whose BartenderFile is NULL holds
                    // DBNull.Value, which cannot be cast to byte[].
                    buffer = (byte[])ds.Tables[0].Rows[0]["BartenderFile"];
                }
                else
                {
                    buffer = new byte[0];
                }
                return buffer;

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote so the value stays inside its quoted literal, e.g. ab'c
            // becomes 'ab''c'. The argument must not be null; every caller checks that first.
            return value.Replace("'", "''");
        }

        #endregion
    }
}
