/*
 * Carries the values for one SelectDataDAO call in both directions. It holds the table and column
 * names for select, the procedure name and the six inputs for selectUpc, and the twenty-one fields
 * that selectUpc fills from the procedure's output parameters. Every string starts as String.Empty
 * and both numbers start at -1, so an object used without setting them still gives non-null values
 * to the DAO's ToString and Trim calls. Each property is a plain get/set over its backing field
 * with no checks.
 */
using System;

namespace DownLoadPrintDll.DO
{
   /// <summary>
   /// Reusing one instance across selectUpc calls keeps an earlier result wherever a later call
   /// does not overwrite it; LabelCount is the one field where that happens, when the procedure
   /// returns a non-int value.
   /// </summary>
   internal class clsSelectData
    {
        //表名
        private string tableName = String.Empty;

        //单个字段名
        private string dataName = String.Empty;

        //存储过程名
        private string storedProcedure = String.Empty;

        //模版唯一编号
        private long masterTemplateID = -1;

        //零件代码
        private string productId = String.Empty;

        //UPC类型
        private string upcType = String.Empty;

        //员工编码
        private string workerNum = String.Empty;

        //工位编码
        private string techNum = String.Empty;

        //店铺代码
        private string store = String.Empty;

        //数量
        private int labelCount = -1;

        //UPC内容
        private string upcValue = String.Empty;

        //用户零件代码
        private string custProductId = String.Empty;

        //客户代码
        private string customerId = String.Empty;

        //客户序列号
        private string customerSN = String.Empty;

        //生成日期
        private string crtDate = String.Empty;

        /// <summary>
        /// Filled from the ProviderCode output of selectUpc, sized at 20 characters.
        /// </summary>
        private string providerCode = String.Empty;

        /// <summary>
        /// Filled from the ProviderTag output, sized at 20 characters.
        /// </summary>
        private string providerTag = String.Empty;

        /// <summary>
        /// Filled from the AuthTag output, which allows up to 100 characters.
        /// </summary>
        private string authTag = String.Empty;

        /// <summary>
        /// upcLabel1 to upcLabel10 receive the ten 50-character UpcLabel outputs, in order, from
        /// parameter indexes 15 to 24.
        /// </summary>
        private string upcLabel1 = String.Empty;

        private string upcLabel2 = String.Empty;

        private string upcLabel3 = String.Empty;

        private string upcLabel4 = String.Empty;

        private string upcLabel5 = String.Empty;

        private string upcLabel6 = String.Empty;

        private string upcLabel7 = String.Empty;

        private string upcLabel8 = String.Empty;

        private string upcLabel9 = String.Empty;

        /// <summary>
        /// The last of the ten label texts, from parameter index 24.
        /// </summary>
        private string upcLabel10 = String.Empty;

        //警告信息
        private string alertMesg = String.Empty;

        //错误信息
        private string errMesg = String.Empty;
        #region 属性
        /// <summary>
        /// 功能:　　    表名属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string TableName
        {
            // Used only by select, which places it after FROM.
            get { return tableName; }
            set { tableName = value; }
        }

        /// <summary>
        /// 功能:　　    字段名属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string DataName
        {
            // Placed unchanged after SELECT DISTINCT by select; several comma-separated columns
            // work the same way.
            get { return dataName; }
            set { dataName = value; }
        }

        /// <summary>
        /// 功能:　　    存储过程名属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string StoredProcedure
        {
            // Names the procedure that selectUpc runs; that procedure must accept the 27
            // parameters selectUpc builds, by the same names.
            get { return storedProcedure; }
            set { storedProcedure = value; }
        }

        /// <summary>
        /// 功能:　　    模版唯一编号属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public long MasterTemplateID
        {
            // Sent to selectUpc's procedure as a BigInt; the -1 default is sent unchanged when
            // nothing sets it.
            get { return masterTemplateID; }
            set { masterTemplateID = value; }
        }

        /// <summary>
        /// 功能:　　    零件代码属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string ProductId
        {
            // Trimmed by selectUpc before sending, as are UpcType, WorkerNum, TechNum and Store.
            get { return productId; }
            set { productId = value; }
        }

        /// <summary>
        /// 功能:　　    UPC类型属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string UpcType
        {
            get { return upcType; }
            set { upcType = value; }
        }

        /// <summary>
        /// 功能:　　    员工编码属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string WorkerNum
        {
            get { return workerNum; }
            set { workerNum = value; }
        }

        /// <summary>
        /// 功能:　　    工位编码属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string TechNum
        {
            get { return techNum; }
            set { techNum = value; }
        }

        /// <summary>
        /// 功能:　　    店铺代码属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string Store
        {
            get { return store; }
            set { store = value; }
        }

        /// <summary>
        /// 功能:　　    标签数量属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public int LabelCount
        {
            // Set by selectUpc only when the procedure returns an int, so -1 on a fresh object
            // means no count came back.
            get { return labelCount; }
            set { labelCount = value; }
        }

        /// <summary>
        /// 功能:　　    UPC内容属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string UpcValue
        {
            // Filled from the UpcValue output, up to 100 characters.
            get { return upcValue; }
            set { upcValue = value; }
        }

        /// <summary>
        /// 功能:　　    用户零件代码属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string CustProductId
        {
            get { return custProductId; }
            set { custProductId = value; }
        }

        /// <summary>
        /// 功能:　　    客户代码属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string CustomerId
        {
            get { return customerId; }
            set { customerId = value; }
        }

        /// <summary>
        /// 功能:　　    客户序列号属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string CustomerSN
        {
            get { return customerSN; }
            set { customerSN = value; }
        }

        /// <summary>
        /// 功能:　　    生成日期属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string CrtDate
        {
            get { return crtDate; }
            // Filled from the CrtDate output as text of up to 20 characters; it is not parsed as a
            // date.
            set { crtDate = value; }
        }

        /// <summary>
        /// 创建日期:    2008-11-12
        /// </summary>
        public string ProviderCode
        {
            get { return providerCode; }
            set { providerCode = value; }
        }

        /// <summary>
        /// 创建日期:    2008-11-12
        /// </summary>
        public string ProviderTag
        {
            get { return providerTag; }
            set { providerTag = value; }
        }

        /// <summary>
        /// 创建日期:    2008-11-12
        /// </summary>
        public string AuthTag
        {
            get { return authTag; }
            set { authTag = value; }
        }

        /// <summary>
        /// 创建日期:    2008-11-12
        /// </summary>
        public string UpcLabel1
        {
            get { return upcLabel1; }
            set { upcLabel1 = value; }
        }

        /// <summary>
        /// 创建日期:    2008-11-12
        /// </summary>
        public string UpcLabel2
        {
            get { return upcLabel2; }
            set { upcLabel2 = value; }
        }

        /// <summary>
        /// 创建日期:    2008-11-12
        /// </summary>
        public string UpcLabel3
        {
            get { return upcLabel3; }
            set { upcLabel3 = value; }
        }

        /// <summary>
        /// 创建日期:    2008-11-12
        /// </summary>
        public string UpcLabel4
        {
            get { return upcLabel4; }
            set { upcLabel4 = value; }
        }

        /// <summary>
        /// 创建日期:    2008-11-12
        /// </summary>
        public string UpcLabel5
        {
            get { return upcLabel5; }
            set { upcLabel5 = value; }
        }

        /// <summary>
        /// 创建日期:    2008-11-12
        /// </summary>
        public string UpcLabel6
        {
            get { return upcLabel6; }
            set { upcLabel6 = value; }
        }

        /// <summary>
        /// 创建日期:    2008-11-12
        /// </summary>
        public string UpcLabel7
        {
            get { return upcLabel7; }
            set { upcLabel7 = value; }
        }

        /// <summary>
        /// 创建日期:    2008-11-12
        /// </summary>
        public string UpcLabel8
        {
            get { return upcLabel8; }
            set { upcLabel8 = value; }
        }

        /// <summary>
        /// 创建日期:    2008-11-12
        /// </summary>
        public string UpcLabel9
        {
            get { return upcLabel9; }
            set { upcLabel9 = value; }
        }

        /// <summary>
        /// 创建日期:    2008-11-12
        /// </summary>
        public string UpcLabel10
        {
            get { return upcLabel10; }
            set { upcLabel10 = value; }
        }

        /// <summary>
        /// 功能:　　    警告信息属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string AlertMesg
        {
            // Holds the procedure's AlertMesg output, up to 200 characters; empty when the
            // procedure returns NULL.
            get { return alertMesg; }
            set { alertMesg = value; }
        }

        /// <summary>
        /// 功能:　　    错误信息属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string ErrMesg
        {
            // Holds the procedure's ErrMesg output, up to 200 characters; selectUpc copies it
            // without acting on it.
            get { return errMesg; }
            set { errMesg = value; }
        } 
        #endregion
    }
}
