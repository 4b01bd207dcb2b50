/*
 * Holds one tblBarcodeTemplAssocData row plus two details-table criteria, and serves
 * TemplateAssocDataDAO both as insert values and as search or delete criteria. Its defaults of ID
 * 0, empty strings and flags at -1 each mean no filter.
 */
namespace DownLoadPrintDll.DO
{
    /// <summary>
    /// 数据库操作中条码模版关联数据用的结构体
    /// </summary>
    class clsTemplateAssocData
    {
        /// <summary>
        /// 0 means unset; the DAO filters on the ID only when it is above zero.
        /// </summary>
        private long templateAssocDataID = 0;
        /// <summary>
        /// 模版关联数据Id
        /// </summary>
        public long TemplateAssocDataID { get { return templateAssocDataID; } set { templateAssocDataID = value; } }

        private string relationTable = string.Empty;
        /// <summary>
        /// 关联表名
        /// </summary>
        public string RelationTable { get { return relationTable; } set { relationTable = value; } }

        private string relationData = string.Empty;
        /// <summary>
        /// 关联数据
        /// </summary>
        public string RelationData { get { return relationData; } set { relationData = value; } }

        private string relationName = string.Empty;
        /// <summary>
        /// 关联名称
        /// </summary>
        public string RelationName { get { return relationName; } set { relationName = value; } }

        private string upcType = string.Empty;
        /// <summary>
        /// UPC类型
        /// </summary>
        public string UpcType { get { return upcType; } set { upcType = value; } }

        /// <summary>
        /// -1 marks unset; queries filter on it only when it differs from -1, and insert writes it
        /// as is.
        /// </summary>
        private int isStoredProcedure = -1;
        /// <summary>
        /// 存储过程标志
        /// </summary>
        public int IsStoredProcedure { get { return isStoredProcedure; } set { isStoredProcedure = value; } }

        private int isvalid = -1;
        /// <summary>
        /// 是否有效
        /// </summary>
        public int Isvalid { get { return isvalid; } set { isvalid = value; } }

        /// <summary>
        /// TemplateName and Model are not association columns; only selectTemplateAssocAndMaster
        /// uses them, against tblBarcodeTemplateDetails.
        /// </summary>
        private string templateName = string.Empty;
        /// <summary>
        /// 模版名称
        /// </summary>
        public string TemplateName { get { return templateName; } set { templateName = value; } }

        private string model = string.Empty;
        /// <summary>
        /// 机种
        /// </summary>
        public string Model { get { return model; } set { model = value; } }
    }
}
