/*
 * Reads label data from the database in two ways. select builds and runs a one-column DISTINCT
 * query from names carried on a clsSelectData. selectUpc runs the stored procedure named on that
 * object with 27 positional parameters, then copies the procedure's output values back onto the
 * same object. Both methods build a new DatabaseLink from the configured connection string on each
 * call and keep it, with the last query text, in instance fields. Exceptions are caught and thrown
 * on to the caller, so a failure shows up as an exception rather than as a return value.
 */
using System;
using DownLoadPrintDll.Common;
using DownLoadPrintDll.DO;
using System.Data;
using System.Data.SqlClient;

namespace DownLoadPrintDll.DAO
{
   /// <summary>
   /// Between calls it keeps only the DatabaseLink and query text of the last call; both are
   /// overwritten by the next method call on the same instance.
   /// </summary>
   internal class SelectDataDAO
    {
        //数据库链接
        private string strSql = String.Empty;
        /// <summary>
        /// Replaced by a new DatabaseLink at the start of each call, built from
        /// objConfig.ConnectionString.
        /// </summary>
        private DatabaseLink dbLink;

        //初始化类
        private Configuration objConfig = new Configuration();

        /// <summary>
        /// 功能:　　    查询
        /// 创建日期:    2008-11-12
        /// </summary>
        /// <returns></returns>
        public DataSet select(clsSelectData objSelectData)
        {
           // Returns the distinct values of the DataName column (or columns) in TableName; no
           // WHERE or ORDER BY is added, so row order is whatever the database returns.
           try
            {
                dbLink = new DatabaseLink(objConfig.ConnectionString);

                DataSet objds = new DataSet();
                // The query is built by plain concatenation, so DataName may be one column or a
                // comma-separated list; for DataName UpcType and TableName tblUpcCodeRole the text
                // becomes " SELECT DISTINCT UpcType FROM tblUpcCodeRole". Both names must be
                // non-null, because ToString is called on them.
                strSql = " SELECT DISTINCT " + objSelectData.DataName.ToString();
                strSql = strSql + " FROM " + objSelectData.TableName.ToString();

                // The DataSet from GetDataSet replaces the empty one created above and is handed
                // back unchanged; because of DISTINCT each value, or each combination when several
                // columns are named, appears in one row.
                objds = dbLink.GetDataSet(strSql);
                return objds;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 功能:　　    查询Upc内容
        /// 创建日期:    2008-11-12
        /// </summary>
        /// <returns></returns>
        public DataSet selectUpc(clsSelectData objSelectData)
        {
            // Runs the procedure named by StoredProcedure with six trimmed inputs and twenty-one
            // outputs, copies every output back onto objSelectData and returns the DataSet the
            // procedure produced. The object passed in is therefore both argument and result:
            // callers read its properties after the call, not only the returned DataSet.
            try
            {
                // A fresh DatabaseLink for each call, as in select.
                dbLink = new DatabaseLink(objConfig.ConnectionString);
                DataSet objds = new DataSet();              
                // Inputs sit at indexes 0 to 5 and outputs at 6 to 26; the readback after the call
                // uses these same indexes, so adding or moving a parameter means changing the
                // array size of 27 and every index below together.
                SqlParameter[] parameters = new SqlParameter[27];
                parameters[0] = new SqlParameter();
                parameters[0].ParameterName = "MasterTemplateID";
                parameters[0].SqlDbType = SqlDbType.BigInt;
                parameters[0].Direction = ParameterDirection.Input;
                // MasterTemplateID is a long, which matches BigInt; if it was never set, -1 is
                // sent rather than NULL.
                parameters[0].Value = objSelectData.MasterTemplateID;
                parameters[1] = new SqlParameter();
                parameters[1].ParameterName = "ProductId";
                parameters[1].SqlDbType = SqlDbType.VarChar;
                parameters[1].Direction = ParameterDirection.Input;
                // ToString().Trim() strips surrounding spaces before sending, so " A100 " reaches
                // the procedure as "A100". A null property would throw here; the String.Empty
                // defaults on clsSelectData avoid that. The same applies to the next four inputs.
                parameters[1].Value = objSelectData.ProductId.ToString().Trim();
                parameters[2] = new SqlParameter();
                parameters[2].ParameterName = "UpcType";
                parameters[2].SqlDbType = SqlDbType.VarChar;
                parameters[2].Direction = ParameterDirection.Input;
                parameters[2].Value = objSelectData.UpcType.ToString().Trim();
                parameters[3] = new SqlParameter();
                parameters[3].ParameterName = "WorkerNum";
                parameters[3].SqlDbType = SqlDbType.VarChar;
                parameters[3].Direction = ParameterDirection.Input;
                parameters[3].Value = objSelectData.WorkerNum.ToString().Trim();
                parameters[4] = new SqlParameter();
                parameters[4].ParameterName = "TechNum";
                parameters[4].SqlDbType = SqlDbType.VarChar;
                parameters[4].Direction = ParameterDirection.Input;
                parameters[4].Value = objSelectData.TechNum.ToString().Trim();
                parameters[5] = new SqlParameter();
                parameters[5].ParameterName = "Store";
                parameters[5].SqlDbType = SqlDbType.VarChar;
                parameters[5].Direction = ParameterDirection.Input;
                parameters[5].Value = objSelectData.Store.ToString().Trim();
                parameters[6] = new SqlParameter();
                parameters[6].ParameterName = "LabelCount";
                parameters[6].SqlDbType = SqlDbType.Int;
                // LabelCount is the only non-text output; as an Int it needs no Size.
                parameters[6].Direction = ParameterDirection.Output;
                parameters[7] = new SqlParameter();
                parameters[7].ParameterName = "UpcValue";
                parameters[7].SqlDbType = SqlDbType.VarChar;
                // Variable-length output parameters need an explicit Size, because SqlClient
                // rejects a VarChar output whose size is 0. The sizes used are 100 for UpcValue
                // and AuthTag, 20 for the customer, date and provider fields, 50 for each UpcLabel
                // and 200 for the two messages.
                parameters[7].Size = 100;
                parameters[7].Direction = ParameterDirection.Output;
                parameters[8] = new SqlParameter();
                parameters[8].ParameterName = "CustProductId";
                parameters[8].SqlDbType = SqlDbType.VarChar;
                parameters[8].Size = 20;
                parameters[8].Direction = ParameterDirection.Output;
                parameters[9] = new SqlParameter();
                parameters[9].ParameterName = "CustomerId";
                parameters[9].SqlDbType = SqlDbType.VarChar;
                parameters[9].Size = 20;
                parameters[9].Direction = ParameterDirection.Output;
                parameters[10] = new SqlParameter();
                parameters[10].ParameterName = "CustomerSN";
                parameters[10].SqlDbType = SqlDbType.VarChar;
                parameters[10].Size = 20;
                parameters[10].Direction = ParameterDirection.Output;
                parameters[11] = new SqlParameter();
                parameters[11].ParameterName = "CrtDate";
                parameters[11].SqlDbType = SqlDbType.VarChar;
                parameters[11].Size = 20;
                parameters[11].Direction = ParameterDirection.Output;
                parameters[12] = new SqlParameter();
                parameters[12].ParameterName = "ProviderCode";
                parameters[12].SqlDbType = SqlDbType.VarChar;
                parameters[12].Size = 20;
                parameters[12].Direction = ParameterDirection.Output;
                parameters[13] = new SqlParameter();
                parameters[13].ParameterName = "ProviderTag";
                parameters[13].SqlDbType = SqlDbType.VarChar;
                parameters[13].Size = 20;
                parameters[13].Direction = ParameterDirection.Output;
                parameters[14] = new SqlParameter();
                parameters[14].ParameterName = "AuthTag";
                parameters[14].SqlDbType = SqlDbType.VarChar;
                parameters[14].Size = 100;
                parameters[14].Direction = ParameterDirection.Output;
                parameters[15] = new SqlParameter();
                // Ten label-text outputs, UpcLabel1 to UpcLabel10 at indexes 15 to 24, each copied
                // into the UpcLabel property of the same number after the call.
                parameters[15].ParameterName = "UpcLabel1";
                parameters[15].SqlDbType = SqlDbType.VarChar;
                parameters[15].Size = 50;
                parameters[15].Direction = ParameterDirection.Output;
                parameters[16] = new SqlParameter();
                parameters[16].ParameterName = "UpcLabel2";
                parameters[16].SqlDbType = SqlDbType.VarChar;
                parameters[16].Size = 50;
                parameters[16].Direction = ParameterDirection.Output;
                parameters[17] = new SqlParameter();
                parameters[17].ParameterName = "UpcLabel3";
                parameters[17].SqlDbType = SqlDbType.VarChar;
                parameters[17].Size = 50;
                parameters[17].Direction = ParameterDirection.Output;
                parameters[18] = new SqlParameter();
                parameters[18].ParameterName = "UpcLabel4";
                parameters[18].SqlDbType = SqlDbType.VarChar;
                parameters[18].Size = 50;
                parameters[18].Direction = ParameterDirection.Output;
                parameters[19] = new SqlParameter();
                parameters[19].ParameterName = "UpcLabel5";
                parameters[19].SqlDbType = SqlDbType.VarChar;
                parameters[19].Size = 50;
                parameters[19].Direction = ParameterDirection.Output;
                parameters[20] = new SqlParameter();
                parameters[20].ParameterName = "UpcLabel6";
                parameters[20].SqlDbType = SqlDbType.VarChar;
                parameters[20].Size = 50;
                parameters[20].Direction = ParameterDirection.Output;
                parameters[21] = new SqlParameter();
                parameters[21].ParameterName = "UpcLabel7";
                parameters[21].SqlDbType = SqlDbType.VarChar;
                parameters[21].Size = 50;
                parameters[21].Direction = ParameterDirection.Output;
                parameters[22] = new SqlParameter();
                parameters[22].ParameterName = "UpcLabel8";
                parameters[22].SqlDbType = SqlDbType.VarChar;
                parameters[22].Size = 50;
                parameters[22].Direction = ParameterDirection.Output;
                parameters[23] = new SqlParameter();
                parameters[23].ParameterName = "UpcLabel9";
                parameters[23].SqlDbType = SqlDbType.VarChar;
                parameters[23].Size = 50;
                parameters[23].Direction = ParameterDirection.Output;
                parameters[24] = new SqlParameter();
                parameters[24].ParameterName = "UpcLabel10";
                parameters[24].SqlDbType = SqlDbType.VarChar;
                parameters[24].Size = 50;
                parameters[24].Direction = ParameterDirection.Output;

                parameters[25] = new SqlParameter();
                // AlertMesg and ErrMesg are only passed back on objSelectData; this method does
                // not look at them, so a call that throws nothing can still carry an error text
                // for the caller to check.
                parameters[25].ParameterName = "AlertMesg";
                parameters[25].SqlDbType = SqlDbType.VarChar;
                parameters[25].Size = 200;
                parameters[25].Direction = ParameterDirection.Output;
                parameters[26] = new SqlParameter();
                parameters[26].ParameterName = "ErrMesg";
                parameters[26].SqlDbType = SqlDbType.VarChar;
                parameters[26].Size = 200;
                parameters[26].Direction = ParameterDirection.Output;

                // The procedure name comes from objSelectData.StoredProcedure. The outputs are
                // read from this same parameter array after RunProc_ds returns, so the array must
                // stay the one passed to the call until the readback below is done.
                objds = dbLink.RunProc_ds(objSelectData.StoredProcedure, parameters);
                // The output values are handed back on objSelectData. A NULL LabelCount keeps -1,
                // and a NULL text comes back empty.
                if (parameters[6].Value is int)
                {
                    // The type test lets only a boxed int through; any other value leaves
                    // LabelCount as it was before the call, which is -1 only on a fresh object and
                    // an earlier result on a reused one.
                    objSelectData.LabelCount = (int)parameters[6].Value;
                }
                // Convert.ToString turns each output into text. The object is written in place, so
                // its earlier values for these twenty fields are always replaced, even by empty
                // text.
                objSelectData.UpcValue = Convert.ToString(parameters[7].Value);
                objSelectData.CustProductId = Convert.ToString(parameters[8].Value);
                objSelectData.CustomerId = Convert.ToString(parameters[9].Value);
                objSelectData.CustomerSN = Convert.ToString(parameters[10].Value);
                objSelectData.CrtDate = Convert.ToString(parameters[11].Value);
                objSelectData.ProviderCode = Convert.ToString(parameters[12].Value);
                objSelectData.ProviderTag = Convert.ToString(parameters[13].Value);
                objSelectData.AuthTag = Convert.ToString(parameters[14].Value);
                objSelectData.UpcLabel1 = Convert.ToString(parameters[15].Value);
                objSelectData.UpcLabel2 = Convert.ToString(parameters[16].Value);
                objSelectData.UpcLabel3 = Convert.ToString(parameters[17].Value);
                objSelectData.UpcLabel4 = Convert.ToString(parameters[18].Value);
                objSelectData.UpcLabel5 = Convert.ToString(parameters[19].Value);
                objSelectData.UpcLabel6 = Convert.ToString(parameters[20].Value);
                objSelectData.UpcLabel7 = Convert.ToString(parameters[21].Value);
                objSelectData.UpcLabel8 = Convert.ToString(parameters[22].Value);
                objSelectData.UpcLabel9 = Convert.ToString(parameters[23].Value);
                objSelectData.UpcLabel10 = Convert.ToString(parameters[24].Value);
                objSelectData.AlertMesg = Convert.ToString(parameters[25].Value);
                objSelectData.ErrMesg = Convert.ToString(parameters[26].Value);
                // The returned DataSet holds whatever result sets the procedure selected; the
                // output values travel only on objSelectData.
                return objds;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
