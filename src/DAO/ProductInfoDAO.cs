/*
 * Reads product part rows from tb_productInformation, building one SELECT from whichever fields of
 * a clsProductInfo are non-empty and passing the text to DatabaseLink.GetDataSet. EscapeSql
 * doubles single quotes in each string before it is quoted. The query keeps only rows whose
 * validity window contains the database server's current time. Each call makes a new DatabaseLink
 * from Configuration's connection string and rebuilds strSql from scratch.
 */
using System;
using System.Data.SqlClient;
using System.Data;

using DownLoadPrintDll.Common;
using DownLoadPrintDll.DO;

namespace DownLoadPrintDll.DAO
{
    /// <summary>
    /// 产品型号信息数据操作类
    /// </summary>
    class ProductInfoDAO
    {
        private DatabaseLink dbLink;
        private string strSql = string.Empty;
        private Configuration objConfig = new Configuration();

        /// <summary>
        /// 转义 SQL 字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubling quotes keeps a value inside its literal: O'Neil becomes O''Neil, and null
            // passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 查询符合条件的产品型号信息
        /// </summary>
        /// <param name="objProductInfo">[in] 用于数据库查询的产品型号信息</param>
        /// <returns>符合条件的产品型号信息 DataSet</returns>

        public DataSet selectProductPartInfo(clsProductInfo objProductInfo)
        {
            try
            {
                dbLink = new DatabaseLink(objConfig.ConnectionString);

                DataSet dsProductPartInfo = new DataSet();

                //设定检索用的 SQL 语句
                strSql = " SELECT RTRIM(productNum) AS productNum, RTRIM(allPartNum) AS allPartNum, RTRIM(engName) AS engName, RTRIM(chnName) AS chnName, ";
                // RTRIM strips trailing padding from the text columns; columns listed without it
                // come back as stored.
                strSql += " RTRIM(roughNum) AS roughNum, RTRIM(finProductNum) AS finProductNum, RTRIM(taskDept) AS taskDept, RTRIM(taskIsland) AS taskIsland, ";
                strSql += " RTRIM(inCell) AS inCell, RTRIM(deliverCell) AS deliverCell, RTRIM(productClass) AS productClass, validDate, invalidDate, subbyunit, ";
                strSql += " RTRIM(roNum) AS roNum, RTRIM(ltrNum) AS ltrNum, PartType, RTRIM(PartChType) AS PartChType, RTRIM(ProdID) AS ProdID, RTRIM(PrtOrder) AS PrtOrder, ";
                strSql += " OutsidePartType ";
                strSql += " FROM tb_productInformation ";
                // WHERE 1 = 1 lets every optional filter below begin with AND, whether or not an
                // earlier one was added.
                strSql += " WHERE 1 = 1 ";
                // A null or empty criterion adds no filter, so a new clsProductInfo matches every
                // currently valid row; only these five fields act as criteria.
                if (objProductInfo.ProductNum != null && objProductInfo.ProductNum != "")
                {
                    strSql += " AND productNum = '" + EscapeSql(objProductInfo.ProductNum.ToString()) + "' ";
                }
                if (objProductInfo.AllPartNum != null && objProductInfo.AllPartNum != "")
                {
                    strSql += " AND allPartNum = '" + EscapeSql(objProductInfo.AllPartNum.ToString()) + "' ";
                }
                if (objProductInfo.EngName != null && objProductInfo.EngName != "")
                {
                    strSql += " AND engName = '" + EscapeSql(objProductInfo.EngName.ToString()) + "' ";
                }

                if (objProductInfo.PartType != null && objProductInfo.PartType != "")
                {
                    strSql += " AND PartType = '" + EscapeSql(objProductInfo.PartType.ToString()) + "' ";
                }
                if (objProductInfo.PartChType != null && objProductInfo.PartChType != "")
                {
                    strSql += " AND PartChType = '" + EscapeSql(objProductInfo.PartChType.ToString()) + "' ";
                }

                // BETWEEN includes both ends. For example, ProductNum A1 alone gives WHERE 1 = 1
                // AND productNum = 'A1' AND GETDATE() BETWEEN validDate AND invalidDate ORDER BY
                // allPartNum.
                strSql += " AND GETDATE() BETWEEN validDate AND invalidDate ";
                strSql += " ORDER BY allPartNum ";

                dsProductPartInfo = dbLink.GetDataSet(strSql);

                return dsProductPartInfo;
            }
            catch (Exception ex)
            {
                // A failure while connecting or querying reaches the caller as an exception, not
                // as an empty DataSet.
                throw ex;
            }
        }
    }
}
