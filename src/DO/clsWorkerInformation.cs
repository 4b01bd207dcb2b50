/*
 * Holds one worker's fields and serves as the filter for WorkerInformationDAO, which reads only
 * the string properties used as conditions. Strings start empty, dates start at DateTime.MinValue
 * and comprate starts at -1.
 */
using System;

namespace DownLoadPrintDll.DO
{
    internal class clsWorkerInformation
    {
        //人員編號
        private string workerNum = string.Empty;
        //姓名
        private string workerName = string.Empty;
        //聘任類別
        private string emplType = string.Empty;
        //台位編號
        private string islandNum = string.Empty;
        //入職薪資基本分
        private float comprate = -1;
        //崗位編號
        private string workProcedure = string.Empty;
        //性別
        private string sex = string.Empty;
        //出生日期
        private DateTime birthday = DateTime.MinValue;
        //入職日期
        private DateTime inDate = DateTime.MinValue;
        //生效日期
        private DateTime validDate = DateTime.MinValue;
        //失效日期
        private DateTime invalidDate = DateTime.MinValue;
        //離職日期
        private DateTime outDate = DateTime.MinValue;

        /// <summary>
        /// WorkerNum, WorkerName, EmplType, IslandNum and WorkProcedure each narrow the lookup when
        /// non-null and non-empty; the empty default leaves that filter out.
        /// </summary>
        public string WorkerNum
        {
            get { return workerNum; }
            set { workerNum = value; }
        }

        public string WorkerName
        {
            get { return workerName; }
            set { workerName = value; }
        }

        public string IslandNum
        {
            get { return islandNum; }
            set { islandNum = value; }
        }

        public string EmplType
        {
            get { return emplType; }
            set { emplType = value; }
        }

        /// <summary>
        /// Defaults to -1, unlike the 0 that the lookup substitutes for a NULL comprate in its
        /// result.
        /// </summary>
        public float Comprate
        {
            get { return comprate; }
            set { comprate = value; }
        }

        public string WorkProcedure
        {
            get { return workProcedure; }
            set { workProcedure = value; }
        }

        public string Sex
        {
            get { return sex; }
            set { sex = value; }
        }

        /// <summary>
        /// The lookup returns birthday through RTRIM, which yields text, so filling this property
        /// from that result needs a conversion to DateTime.
        /// </summary>
        public DateTime Birthday
        {
            get { return birthday; }
            set { birthday = value; }
        }

        public DateTime InDate
        {
            get { return inDate; }
            set { inDate = value; }
        }

        public DateTime ValidDate
        {
            get { return validDate; }
            set { validDate = value; }
        }

        /// <summary>
        /// ValidDate and InvalidDate mirror the window the lookup checks against the server's
        /// current time; they are not sent as filters.
        /// </summary>
        public DateTime InvalidDate
        {
            get { return invalidDate; }
            set { invalidDate = value; }
        }

        public DateTime OutDate
        {
            get { return outDate; }
            set { outDate = value; }
        }
    }
}
