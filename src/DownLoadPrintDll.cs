/*
 * Prepares and prints a BarTender label for one part. DownLoad finds a template marked valid for
 * the ProductId and UpcType set on the object and writes its .btw file into the configured save
 * folder unless a file of that name is already there. It then loads the pairs of template field
 * names and data keys. Print opens that file, fills each named field from this object's properties
 * and sends the label to the chosen printer. Print depends on the templatePath, model and
 * relationData that a successful DownLoad leaves behind, so the calls go DownLoad and then Print
 * on one instance. Both return 1 on success and 0 on failure, with the reason left in ErrMsg.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using DownLoadPrintDll.DAO;
using DownLoadPrintDll.Common;
using DownLoadPrintDll.DO;
using Seagull.BarTender.Print;

namespace DownLoadPrintDll
{
    /// <summary>
    /// The public data properties such as UpcValue, CustomerId and the UpcLabel fields are only
    /// stored and read back here; no method of this class fills them, so the caller sets them
    /// before Print, and any left unset print as empty text.
    /// </summary>
    public  class DownLoadPrintDll
    {
        /// <summary>
        /// Supplies TemplateSavePath, the folder where DownLoad keeps template files.
        /// </summary>
        private Configuration objConfig = new Configuration();

        //模版名
        private string TemplateName = String.Empty;

        //模版唯一编号
        private long masterTemplateID = -1;

        //模版全路径
        private string templatePath = String.Empty;

        //打印机名称
        private string printer = String.Empty;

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
        private int labelCount = -1 ;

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
        /// Printed into any template field whose data key is ProviderCode.
        /// </summary>
        private string providerCode = String.Empty;

        private string providerTag = String.Empty;

        private string authTag = String.Empty;

        /// <summary>
        /// upcLabel1 to upcLabel10 fill the template fields mapped to the keys UpcLabel1 to
        /// UpcLabel10.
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

        private string upcLabel10 = String.Empty;

        //Bartender模版数据项
        private string[] model;

        //对应模版项的数据库字段
        private string[] relationData;

        //错误信息
        private string errMsg = String.Empty;
        #region 属性

        /// <summary>
        /// 功能:　　    模版路径属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string TemplatePath
        {
            // DownLoad sets this, whenever it finds a template row, to TemplateSavePath plus the
            // template name plus .btw, replacing any value set from outside.
            get { return templatePath; }
            set { templatePath = value; }
        }

        /// <summary>
        /// 功能:　　    打印机名称属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string Printer
        {
            get { return printer; }
            set { printer = value; }
        }

        /// <summary>
        /// 功能:　　    零件代码属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string ProductId
        {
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
        /// 创建日期:    2008-11-20
        /// </summary>
        public int LabelCount
        {
            // Printed as text for the LabelCount key; the default -1 prints as "-1".
            get { return labelCount; }
            set { labelCount = value; }
        }

        /// <summary>
        /// 功能:　　    UPC内容属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string UpcValue
        {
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
        /// 功能:　　    模版数据模型属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string[] Model
        {
            // Template field names, paired by index with RelationData: the field named Model[i] is
            // filled with the value chosen by RelationData[i]. DownLoad creates both arrays with
            // the same length.
            get { return model; }
            set { model = value; }
        }

        /// <summary>
        /// 功能:　　    对应模型数据库表项数组属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string[] RelationData
        {
            // Data keys matched by Print's switch; a key not listed there leaves the field's
            // template value unchanged.
            get { return relationData; }
            set { relationData = value; }
        }

        /// <summary>
        /// 功能:　　    错误信息属性
        /// 创建日期:    2008-11-12
        /// </summary>
        public string ErrMsg
        {
            // Holds the reason for the most recent 0 return. It is never cleared on success, so it
            // means something only right after a call returns 0.
            get { return errMsg; }
            set { errMsg = value; }
        }
        #endregion
        /// <summary>
        /// 功能:　　    下载模版
        /// 创建日期:    2008-11-12
        /// </summary>
        /// <returns></returns>
        public int DownLoad()
        {   
            // Every failure path, including an exception from a DAO or the file system, ends with
            // errMsg set and a return of 0.
            try
            {
                //获取dao
                MasterTemplateDAO dao_MasterTemplate = new MasterTemplateDAO();
                TemplateAssocDataDAO dao_TemplateAssocData = new TemplateAssocDataDAO();
                TemplateDetailsDAO dao_TemplateDetails = new TemplateDetailsDAO();
                SelectDataDAO dao_SelectData = new SelectDataDAO();

                //获取do
                clsMasterTemplate obj_MasterTemplate = new clsMasterTemplate();
                clsTemplateAssocData obj_TemplateAssocData = new clsTemplateAssocData();
                clsTemplateDetails obj_TemplateDetails = new clsTemplateDetails();
                clsSelectData obj_SelectData = new clsSelectData();

                DataSet dsMasterTemplate = new DataSet();
                DataSet dsTemplateDetails = new DataSet();
                DataSet dsMaxFormalVersion = new DataSet();
                DataSet dsUPCInfo = new DataSet();
                // Check sets errMsg itself when it fails, so the else branch at the end only
                // returns 0.
                if (Check())
                {
                    // The save folder must already exist; DownLoad does not create it.
                    if (!Directory.Exists(objConfig.TemplateSavePath))
                    {
                        errMsg = "模版文件的保存路径不存在！";
                        return 0;
                    }
                    else
                    {
                        //查找模版
                        obj_MasterTemplate.ProductCode = productId.ToString().Trim();
                        obj_MasterTemplate.UpcType = upcType.ToString().Trim();
                        obj_MasterTemplate.Isvalid = 1;
                        dsMasterTemplate = dao_MasterTemplate.selectMasterTemplate(obj_MasterTemplate);

                        if (dsMasterTemplate.Tables[0].Rows.Count > 0)
                        {
                            // Only the first row is used when several templates match.
                            masterTemplateID = int.Parse(dsMasterTemplate.Tables[0].Rows[0]["MasterTemplateID"].ToString());
                            TemplateName = dsMasterTemplate.Tables[0].Rows[0]["TemplateName"].ToString();
                            // Folder and name are joined by plain concatenation, so
                            // TemplateSavePath needs its own trailing separator: a path of C:\Tpl\
                            // and the name A100 give C:\Tpl\A100.btw.
                            this.templatePath = objConfig.TemplateSavePath + this.TemplateName + ".btw";
                            // An existing file with this name is reused and nothing is downloaded,
                            // so a template changed in the database is picked up only after the
                            // local file is removed.
                            if(!File.Exists(TemplatePath))
                            {
                                // The file bytes are fetched with the same product, type and
                                // Isvalid criteria as the row read above.
                                byte[] buffer = dao_MasterTemplate.selectBartenderFile(obj_MasterTemplate);
                                
                                // CreateNew throws if a file of this name appears between the
                                // existence check and this line; the outer catch then reports it.
                                FileStream newFile = new FileStream(TemplatePath, FileMode.CreateNew);
                                try
                                {
                                    using (BinaryWriter stream = new BinaryWriter(newFile))
                                    {
                                        // Leaving the using block disposes the writer, which also
                                        // closes the FileStream it wraps.
                                        stream.Write(buffer, 0, buffer.Length);
                                    }
                                }
                                catch
                                {
                                    // The writer has closed the file. A partial file would be
                                    // reused by every later call, so it is removed.
                                    File.Delete(TemplatePath);
                                    throw;
                                }
                            }
                        }
                        else
                        {
                            errMsg = "找不到零件[" + productId.ToString().Trim() + "]的模版文件！";
                            return 0;
                        }


                        // Field mappings are looked up by template name and UPC type with Isvalid
                        // 1, not by the template ID found above.
                        obj_TemplateDetails.TemplateName = TemplateName;
                        obj_TemplateDetails.UpcType = upcType.Trim().ToString();
                        obj_TemplateDetails.Isvalid = 1;
                        dsTemplateDetails = dao_TemplateDetails.selectTemplateDetailsAndAssocData(obj_TemplateDetails);
                        if (dsTemplateDetails.Tables[0].Rows.Count > 0)
                        {
                            // Both arrays are sized to the row count and filled at the same index,
                            // which is the pairing Print relies on; each call that finds rows
                            // replaces the arrays from an earlier call.
                            model = new string[dsTemplateDetails.Tables[0].Rows.Count];
                            relationData = new string[dsTemplateDetails.Tables[0].Rows.Count];
                            for (int i = 0; i < dsTemplateDetails.Tables[0].Rows.Count; i++)
                            {
                                model[i] = dsTemplateDetails.Tables[0].Rows[i]["Model"].ToString().Trim();
                                relationData[i] = dsTemplateDetails.Tables[0].Rows[i]["RelationData"].ToString().Trim();
                            }
                            // 1 is returned only after the template file exists locally and both
                            // arrays are filled.
                            return 1;
                        }
                        else
                        {
                            // A template with no mapping rows fails here even though its file may
                            // already have been written above.
                            errMsg = "找不到零件[" + productId.ToString().Trim() + "]的模版信息！";
                            return 0;
                        }
                    }
                }
                else
                {
                    return 0;
                }
            }
            catch (System.Exception e)
            {
                // The exception message replaces errMsg and the exception goes no further.
                errMsg = e.Message.ToString();
                return 0;
            }
        }

        /// <summary>
        /// 功能:　　    打印标签
        /// 创建日期:    2008-11-12
        /// </summary>
        /// <returns></returns>
        public int Print()
        {
            try
            {                 
                // DownLoad must have succeeded first: it fills model and relationData and sets
                // templatePath, which is opened below. Empty arrays give the argument-count
                // message without starting BarTender.
                if ((model.Length>0) && (relationData.Length>0))
                {
                    // The using block disposes the engine even when opening, filling or printing
                    // throws.
                    using (Seagull.BarTender.Print.Engine btEngine = new Seagull.BarTender.Print.Engine())
                    {
                        btEngine.Start();                        
                        LabelFormatDocument format = btEngine.Documents.Open(this.templatePath);

                        // The printer is set on this opened document only; the file is not saved,
                        // so the .btw keeps its own printer setting.
                        format.PrintSetup.PrinterName = printer;
                        // Every template field is compared with every Model entry. A field named
                        // twice in Model gets the value of the later entry, and fields not named
                        // in Model keep the value stored in the template.
                        for (int i = 0; i < format.SubStrings.Count; i++)
                        {
                            for (int j = 0; j < model.Length; j++)
                            {
                                // The == comparison is exact and case-sensitive, with only the
                                // Model entry trimmed, so its case must match the template's field
                                // name.
                                if (format.SubStrings[i].Name == model[j].ToString().Trim())
                                {
                                    // Keys mostly match property names, with two exceptions: UpcId
                                    // fills from UpcValue and CreateDate fills from CrtDate.
                                    switch (relationData[j].ToString().Trim())
                                    {
                                        case "MasterTemplateID":
                                            // masterTemplateID comes from the template row found
                                            // by DownLoad, not from a property.
                                            format.SubStrings[i].Value = masterTemplateID.ToString();
                                            break;

                                        case "ProductId":
                                            format.SubStrings[i].Value = ProductId.ToString();
                                            break;

                                        case "UpcType":
                                            format.SubStrings[i].Value = UpcType.ToString();
                                            break;

                                        case "WorkerNum":
                                            format.SubStrings[i].Value = WorkerNum.ToString();
                                            break;

                                        case "TechNum":
                                            format.SubStrings[i].Value = TechNum.ToString();
                                            break;

                                        case "Store":
                                            format.SubStrings[i].Value = Store.ToString();
                                            break;

                                        case "LabelCount":
                                            format.SubStrings[i].Value = LabelCount.ToString();
                                            break;

                                        case "UpcId":
                                            format.SubStrings[i].Value = UpcValue.ToString();
                                            break;

                                        case "CustProductId":
                                            format.SubStrings[i].Value = CustProductId.ToString();
                                            break;

                                        case "CustomerId":
                                            format.SubStrings[i].Value = CustomerId.ToString();
                                            break;

                                        case "CustomerSN":
                                            format.SubStrings[i].Value = CustomerSN.ToString();
                                            break;

                                        case "CreateDate":
                                            format.SubStrings[i].Value = CrtDate.ToString();
                                            break;

                                        case "ProviderCode":
                                            format.SubStrings[i].Value = ProviderCode.ToString();
                                            break;

                                        case "ProviderTag":
                                            format.SubStrings[i].Value = ProviderTag.ToString();
                                            break;

                                        case "AuthTag":
                                            format.SubStrings[i].Value = AuthTag.ToString();
                                            break;

                                        case "UpcLabel1":
                                            format.SubStrings[i].Value = UpcLabel1.ToString();
                                            break;

                                        case "UpcLabel2":
                                            format.SubStrings[i].Value = UpcLabel2.ToString();
                                            break;

                                        case "UpcLabel3":
                                            format.SubStrings[i].Value = UpcLabel3.ToString();
                                            break;

                                        case "UpcLabel4":
                                            format.SubStrings[i].Value = UpcLabel4.ToString();
                                            break;

                                        case "UpcLabel5":
                                            format.SubStrings[i].Value = UpcLabel5.ToString();
                                            break;

                                        case "UpcLabel6":
                                            format.SubStrings[i].Value = UpcLabel6.ToString();
                                            break;

                                        case "UpcLabel7":
                                            format.SubStrings[i].Value = UpcLabel7.ToString();
                                            break;

                                        case "UpcLabel8":
                                            format.SubStrings[i].Value = UpcLabel8.ToString();
                                            break;

                                        case "UpcLabel9":
                                            format.SubStrings[i].Value = UpcLabel9.ToString();
                                            break;

                                        case "UpcLabel10":
                                            format.SubStrings[i].Value = UpcLabel10.ToString();
                                            break;
                                    }
                                }
                            }
                        }

                        // After printing, the document is closed without saving, so the local .btw
                        // stays as downloaded for later calls.
                        format.Print();
                        format.Close(SaveOptions.DoNotSaveChanges);
                        // This stop runs only on the success path; when something above throws,
                        // the using block still disposes the engine.
                        btEngine.Stop();

                        return 1;
                    }
                }
                else
                {
                    // Reached when DownLoad found mapping rows for neither array, which leaves
                    // nothing to fill.
                    errMsg = "传入的参数个数不正确！";
                    return 0;
                }
            }
            catch (System.Exception e)
            {
                // As in DownLoad, the exception message becomes errMsg and 0 is returned instead
                // of rethrowing.
                errMsg = e.Message.ToString();
                return 0;
            }
        }

        /// <summary>
        /// 功能:　　    检验方法
        /// 创建日期:    2008-11-12
        /// </summary>
        /// <returns></returns>
        private bool Check()
        {
	        // Validates only ProductId and UpcType; each must contain something besides spaces, so
	        // "  " fails the same way as an empty string.
	        try
	        {
                if ((productId.ToString().Trim() == null) || (productId.ToString().Trim() == ""))
                {
                    // Each failure leaves its own message in errMsg, which DownLoad passes on
                    // unchanged.
                    errMsg = "未传入零件代码参数！"; 
                    return false;
                }

                if ((upcType.ToString().Trim() == null) || (upcType.ToString().Trim() == ""))
                {
                    errMsg = "未传入UPC类型参数！";
                    return false;
                }
                else
                {
                    return true;
                }	        
	        }
	        catch (System.Exception e)
	        {
		        throw e;
	        }
        }
    }
}
