/*
 * Holds one tblBarcodeTemplateDetails row and serves TemplateDetailsDAO as insert values and as
 * search or delete criteria. IDs of 0, empty strings and Isvalid -1 each mean no filter.
 */
namespace DownLoadPrintDll.DO
{
    /// <summary>
    /// 数据库操作中条码模版详细信息用的结构体
    /// </summary>
    class clsTemplateDetails
    {
        private long templateDetailsID = 0;
        /// <summary>
        /// 条码模版详细信息Id
        /// </summary>
        public long TemplateDetailsID { get { return templateDetailsID; } set { templateDetailsID = value; } }
      

        private string templateName = string.Empty;
        /// <summary>
        /// 模版名称
        /// </summary>
        public string TemplateName { get { return templateName; } set { templateName = value; } }

        private string versionID = string.Empty;
        /// <summary>
        /// 版本编号
        /// </summary>
        public string VersionID { get { return versionID; } set { versionID = value; } }

        private string upcType = string.Empty;
        /// <summary>
        /// UPC类型
        /// </summary>
        public string UpcType { get { return upcType; } set { upcType = value; } }

        private string model = string.Empty;
        /// <summary>
        /// 机种
        /// </summary>
        public string Model { get { return model; } set { model = value; } }

        /// <summary>
        /// This is matched against tblBarcodeTemplAssocData.TemplateAssocDataID in the join query;
        /// 0 means no filter.
        /// </summary>
        private long templateAssocDataID = 0 ;
        /// <summary>
        /// 模版关联数据Id
        /// </summary>
        public long TemplateAssocDataID { get { return templateAssocDataID; } set { templateAssocDataID = value; } }

        private string modelValue = string.Empty;
        /// <summary>
        /// 机种值
        /// </summary>
        public string ModelValue { get { return modelValue; } set { modelValue = value; } }

        /// <summary>
        /// -1 means no filter in the queries. Insert writes the value as given, so set 0 or 1
        /// before inserting.
        /// </summary>
        private int isvalid = -1;
        /// <summary>
        /// 是否有效
        /// </summary>
        public int Isvalid { get { return isvalid; } set { isvalid = value; } }
    }
}
