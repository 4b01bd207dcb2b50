// Example of use: runs the library's two jobs from the command line.
//   dotnet run --project example -- <ProductId> <UpcType> <Printer> [Name=Value ...]
// Each Name=Value sets the public property of that name before Print.
using System;
using System.Reflection;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: Example <ProductId> <UpcType> <Printer> [Name=Value ...]");
                return;
            }
            DownLoadPrintDll.DownLoadPrintDll job = new DownLoadPrintDll.DownLoadPrintDll();
            job.ProductId = args[0];
            job.UpcType = args[1];
            int result = job.DownLoad();
            Console.WriteLine("DownLoad: " + result + " " + job.ErrMsg);
            if (result != 1)
            {
                return;
            }

            job.Printer = args[2];
            for (int i = 3; i < args.Length; i++)
            {
                int split = args[i].IndexOf('=');
                string value = args[i].Substring(split + 1);
                PropertyInfo property = job.GetType().GetProperty(args[i].Substring(0, split));
                property.SetValue(job, property.PropertyType == typeof(int) ? (object)int.Parse(value) : value);
            }
            result = job.Print();
            Console.WriteLine("Print: " + result + " " + job.ErrMsg);
        }
    }
}
