// Starts the SQL Server stand-in (see TdsServer.cs):
//   dotnet run --project stubs/SqlServer -- <port> <database file> [script.sql ...]
using System;
using System.Linq;
using System.Threading;

namespace SqlServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: SqlServer <port> <database file> [script.sql ...]");
                return 2;
            }
            TdsServer server = new TdsServer(args[1], args.Skip(2).ToArray());
            server.Start(int.Parse(args[0]));
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + args[0] + ", data in " + args[1]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
