// Stand-in for DbLinq's vendor types (DbLinq is not served by NuGet). A vendor names the SQL dialect;
// this stand-in speaks only the plain SQL that SQLite reads, so the types carry no members.
namespace DbLinq.Vendor
{
    public interface IVendor
    {
    }
}

namespace DbLinq.Sqlite
{
    public class SqliteVendor : DbLinq.Vendor.IVendor
    {
    }
}
