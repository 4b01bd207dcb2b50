/*
 * Carries one row of tblBarcodeMasterTemplate and also serves as the filter passed to
 * MasterTemplateDAO. To that class its defaults mean "not set": MasterTemplateID 0, empty strings
 * and Isvalid -1 add no condition. The dates start at DateTime.MinValue and BartenderFile starts
 * as null.
 */
using System;

namespace DownLoadPrintDll.DO
{
    internal class clsMasterTemplate
    {
        //母條模板編號
        private long masterTemplateID = 0;
        //條碼模板(Bartender Lbl文件原名)
        private string templateName = string.Empty;
        //修改版號
        private string versionID = string.Empty;
        //01碼(Bartender Lbl文件的資料庫名)
        private string productCode = string.Empty;
        //碼值類型(Bartender Lbl文件產出的碼值類型,如不分碼值類型EAN128)
        private string upcType = string.Empty;
        //上傳Bartender lbl文件的使用者(用於制定模板者)
        private string createUser = string.Empty;
        //上傳Bartender lbl文件的日期
        private DateTime createDate = DateTime.MinValue;
        //此條碼模板檔的生效日期
        private DateTime validDate = DateTime.MinValue;
        //此條碼模板檔的失效日期
        private DateTime inValidDate = DateTime.MinValue;
        //是否有效，顯示此筆條碼模板檔是否還在使用中
        private int isvalid = -1;
        //條碼模板檔實體
        private byte[] bartenderFile;

        /// <summary>
        /// -1 is the no-filter value; MasterTemplateDAO writes 0 on delete and requires 1 when
        /// deleting or fetching the file.
        /// </summary>
        public int Isvalid
        {
            get { return isvalid; }
            set { isvalid = value; }
        }

        /// <summary>
        /// Set this to DateTime.MaxValue before an update to keep the stored value; any other
        /// value, including the default, is written.
        /// </summary>
        public DateTime InValidDate
        {
            get { return inValidDate; }
            set { inValidDate = value; }
        }

        public DateTime ValidDate
        {
            get { return validDate; }
            set { validDate = value; }
        }

        public DateTime CreateDate
        {
            get { return createDate; }
            set { createDate = value; }
        }

        public string CreateUser
        {
            get { return createUser; }
            set { createUser = value; }
        }

        /// <summary>
        /// Raw label file bytes; null is inserted as database NULL.
        /// </summary>
        public byte[] BartenderFile
        {
            get { return bartenderFile; }
            set { bartenderFile = value; }
        }

        public string UpcType
        {
            get { return upcType; }
            set { upcType = value; }
        }

        public string ProductCode
        {
            get { return productCode; }
            set { productCode = value; }
        }

        public string VersionID
        {
            get { return versionID; }
            set { versionID = value; }
        }

        public string TemplateName
        {
            get { return templateName; }
            set { templateName = value; }
        }

        /// <summary>
        /// A value of zero or below adds no ID condition in MasterTemplateDAO.
        /// </summary>
        public long MasterTemplateID
        {
            get { return masterTemplateID; }
            set { masterTemplateID = value; }
        }
    }
}
