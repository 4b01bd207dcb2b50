/*
 * Holds one record as eight read-write properties. Each property passes straight through to a
 * private field with a default, so an unset instance reads zero IDs, empty strings,
 * DateTime.MinValue and -1 rather than null.
 */
using System;

namespace DownLoadPrintDll.DO
{
    class clsUpcCodeRole
    {
        private long upcCodeRoleID = 0;

        public long UpcCodeRoleID
        {
            get { return upcCodeRoleID; }
            set { upcCodeRoleID = value; }
        }

        /// <summary>
        /// Int64 is the same type as long, so both IDs share one range.
        /// </summary>
        private Int64 masterTemplateID = 0;

        public Int64 MasterTemplateID
        {
            get { return masterTemplateID; }
            set { masterTemplateID = value; }
        }

        private string productCode = string.Empty;

        public string ProductCode
        {
            get { return productCode; }
            set { productCode = value; }
        }

        private string upcType = string.Empty;

        public string UpcType
        {
            get { return upcType; }
            set { upcType = value; }
        }

        private string upcLogic = string.Empty;

        public string UpcLogic
        {
            get { return upcLogic; }
            set { upcLogic = value; }
        }

        private string createUser = string.Empty;

        public string CreateUser
        {
            get { return createUser; }
            set { createUser = value; }
        }

        /// <summary>
        /// DateTime cannot be null, so MinValue is what reads back until a date is assigned.
        /// </summary>
        private DateTime createDate = DateTime.MinValue;

        public DateTime CreateDate
        {
            get { return createDate; }
            set { createDate = value; }
        }

        /// <summary>
        /// Reads -1 until set; the setter stores any int without checking it.
        /// </summary>
        private int isValid = -1;

        public int IsValid
        {
            get { return isValid; }
            set { isValid = value; }
        }
    }
}
