/*
 * Supplies the database connection settings and local save paths that the data-access classes
 * read. Both connection-string properties are rebuilt on every read from the DBServer, DBName,
 * UserID and Password getters, so they share one source. ConnectionString uses the SqlClient
 * keyword form, and ConnectionString2 uses the OLE DB form with the SQLOLEDB provider. Nothing is
 * cached, so each getter call goes back to appSettings or to its literal.
 */
using System.Configuration;

namespace DownLoadPrintDll.Common
{
    internal class Configuration
    {
        #region Public method
        public string ConnectionString
        {
            get
            {
                // For example, with DBServer set to SQL01 the string ends in "; Server=SQL01;
                // Connect Timeout=30". The timeout is the number of seconds an open attempt waits
                // before it fails.
                string connstr = string.Empty;
                connstr = "user id =" + this.UserID;//有时候可能不需要ID
                connstr = connstr + "; password=" + this.Password;
                connstr = connstr + "; initial Catalog=" + this.DBName;
                connstr = connstr + "; Server=" + this.DBServer;
                connstr += "; Connect Timeout=30";
                return connstr;
            }
        }

        /// <summary>
        /// 获取连接5.0DB的ConnStr
        /// </summary>
        /// <returns></returns>
        public string ConnectionString2
        {
            get
            {
                string connstr = string.Empty;
                // Same four values as ConnectionString, but in OLE DB keywords: the provider name
                // comes first and Data Source carries the server.
                connstr = "Provider=SQLOLEDB.1";
                connstr = connstr + "; User ID=" + this.UserID;
                connstr = connstr + "; Password=" + this.Password;
                connstr = connstr + "; Initial Catalog=" + this.DBName;
                connstr = connstr + "; Data Source=" + this.DBServer;
                connstr += "; Persist Security Info=True";
                return connstr;
            }
        }

        public string DBServer
        {
            get
            {
                // The ?? fallback applies only when the key is missing; a key that is present with
                // an empty value returns that empty string.
                return ConfigurationManager.AppSettings[DBSERVER] ?? "203.0.113.10";
            }
        }
        public string DBName
        {
            get
            {
                return "barcodedb";
            }
        }

        public string UserID
        {
            get
            {
                return "barcodeuser";
            }
        }

        public string Password
        {
            get
            {
                return "<password>";
            }
        }

        /// <summary>
        /// 工单下云到本机后的存放路径
        /// </summary>
        public string TemplateSavePath
        {
            get
            {
                return ConfigurationManager.AppSettings[TEMPLATESAVEPATH] ?? @"D:\";
            }
        }

        public string TemplatePicSavePath
        {
            get
            {
                return @"D:\";
            }
        }
        #endregion

        #region ConstMembers
        /// <summary>
        /// appSettings keys. DBServer and TemplateSavePath are read with DBSERVER and
        /// TEMPLATESAVEPATH and keep their literal when the key is absent. The other values above
        /// are returned as fixed literals.
        /// </summary>
        private const string CONNECTIONSTRING = "ConnectionString";
        private const string DBSERVER = "DBServer";
        private const string DBNAME = "DBName";
        private const string USERID = "UserID";
        private const string PASSWORD = "Password";
        private const string TEMPLATESAVEPATH = "TemplateSavePath";
        private const string TEMPLATEPICSAVEPATH = "TemplatePicSavePath";
        #endregion
    }
}
