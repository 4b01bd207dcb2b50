/*
 * Carries one product part record and also serves as the criteria object for
 * ProductInfoDAO.selectProductPartInfo. Strings start as string.Empty, dates as DateTime.MinValue
 * and OutsidePartType as -1, so a new instance sets no filter. The query reads only ProductNum,
 * AllPartNum, EngName, PartType and PartChType as criteria; the other fields only hold values.
 */
using System;

namespace DownLoadPrintDll.DO
{
    /// <summary>
    /// 数据库操作中产品型号信息用的结构体
    /// </summary>
    class clsProductInfo
    {
        /// <summary>
        /// As a criterion, empty or null means no productNum filter; any other value must match
        /// exactly.
        /// </summary>
        private string productNum = string.Empty;
        /// <summary>
        /// 产品型号
        /// </summary>
        public string ProductNum { get { return productNum; } set { productNum = value; } }

        /// <summary>
        /// Filtered by exact match when non-empty; selectProductPartInfo also sorts its results by
        /// this column.
        /// </summary>
        private string allPartNum = string.Empty;
        /// <summary>
        /// 料号
        /// </summary>
        public string AllPartNum { get { return allPartNum; } set { allPartNum = value; } }

        /// <summary>
        /// Filtered by exact match when non-empty, with quotes escaped before it enters the SQL.
        /// </summary>
        private string engName = string.Empty;
        /// <summary>
        /// 料号英文品名
        /// </summary>
        public string EngName { get { return engName; } set { engName = value; } }

        /// <summary>
        /// ChnName is returned by the query but never used as a filter.
        /// </summary>
        private string chnName = string.Empty;
        /// <summary>
        /// 料号中文品名
        /// </summary>
        public string ChnName { get { return chnName; } set { chnName = value; } }

        private string roughNum = string.Empty;
        /// <summary>
        /// 粗机型
        /// </summary>
        public string RoughNum { get { return roughNum; } set { roughNum = value; } }

        private string finProductNum = string.Empty;
        /// <summary>
        /// 成品型号
        /// </summary>
        public string FinProductNum { get { return finProductNum; } set { finProductNum = value; } }

        private string taskDept = string.Empty;
        /// <summary>
        /// 生産单位
        /// </summary>
        public string TaskDept { get { return taskDept; } set { taskDept = value; } }

        private string taskIsland = string.Empty;
        /// <summary>
        /// 生産島(线)别
        /// </summary>
        public string TaskIsland { get { return taskIsland; } set { taskIsland = value; } }

        private string inCell = string.Empty;
        /// <summary>
        /// 收料库位
        /// </summary>
        public string InCell { get { return inCell; } set { inCell = value; } }

        private string deliverCell = string.Empty;
        /// <summary>
        /// 交货库位
        /// </summary>
        public string DeliverCell { get { return deliverCell; } set { deliverCell = value; } }

        private string productClass = string.Empty;
        /// <summary>
        /// 产品等级(体积等级)
        /// </summary>
        public string ProductClass { get { return productClass; } set { productClass = value; } }

        /// <summary>
        /// DateTime.MinValue marks an unset date. The query checks the validity window against the
        /// server clock, not against this value.
        /// </summary>
        private DateTime validDate = DateTime.MinValue;
        /// <summary>
        /// 成效日期 begin
        /// </summary>
        public DateTime ValidDate { get { return validDate; } set { validDate = value; } }

        /// <summary>
        /// This shares the MinValue default with ValidDate, so an unset pair cannot be told apart
        /// from a genuine MinValue.
        /// </summary>
        private DateTime invalidDate = DateTime.MinValue;
        /// <summary>
        /// 成效日期 end
        /// </summary>
        public DateTime InvalidDate { get { return invalidDate; } set { invalidDate = value; } }

        private string subbyunit = string.Empty;
        /// <summary>
        /// 机种
        /// </summary>
        public string Subbyunit { get { return subbyunit; } set { subbyunit = value; } }

        private string roNum = string.Empty;
        /// <summary>
        /// 订单号
        /// </summary>
        public string RoNum { get { return roNum; } set { roNum = value; } }

        private string ltrNum = string.Empty;
        /// <summary>
        /// 集团编号
        /// </summary>
        public string LtrNum { get { return ltrNum; } set { ltrNum = value; } }

        /// <summary>
        /// Used as an exact-match criterion when non-empty, alongside PartChType.
        /// </summary>
        private string partType = string.Empty;
        /// <summary>
        /// 机种代码
        /// </summary>
        public string PartType { get { return partType; } set { partType = value; } }

        /// <summary>
        /// Used as an exact-match criterion when non-empty; the query returns it trimmed.
        /// </summary>
        private string partChType = string.Empty;
        /// <summary>
        /// 机种名
        /// </summary>
        public string PartChType { get { return partChType; } set { partChType = value; } }

        private string prodID = string.Empty;
        /// <summary>
        /// 机种Id
        /// </summary>
        public string ProdID { get { return prodID; } set { prodID = value; } }

        private string prtOrder = string.Empty;
        /// <summary>
        /// 打印序号
        /// </summary>
        public string PrtOrder { get { return prtOrder; } set { prtOrder = value; } }

        /// <summary>
        /// -1 marks an unset value; selectProductPartInfo returns this column but never filters on
        /// it.
        /// </summary>
        private int outsidePartType = -1;
        /// <summary>
        /// 委外机种
        /// </summary>
        public int OutsidePartType { get { return outsidePartType; } set { outsidePartType = value; } }

        /// <summary>
        /// CreateDate is not among the columns selectProductPartInfo returns, so it stays at
        /// MinValue unless set elsewhere.
        /// </summary>
        private DateTime createDate = DateTime.MinValue;
        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime CreateDate { get { return createDate; } set { createDate = value; } }
    }
}
