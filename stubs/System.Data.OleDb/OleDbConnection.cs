// Stand-in for Windows' OLE DB provider (System.Data.OleDb). The real package's Linux build
// throws PlatformNotSupportedException from new OleDbConnection(), which DatabaseLink's field
// initializer runs. DatabaseLink only creates this object and never opens it, so the class has
// its parameterless constructor and nothing else.
namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        public OleDbConnection()
        {
        }
    }
}
