// Stand-in for the maker's braratroNet.Common library, which no registry serves: NHibernate has no
// driver for Microsoft.Data.Sqlite, so this one names its types.
using NHibernate.Driver;

namespace braratroNet.Common.Domain.DAL
{
    public class SqliteDriver : ReflectionBasedDriver
    {
        public SqliteDriver()
            : base("Microsoft.Data.Sqlite", "Microsoft.Data.Sqlite.SqliteConnection", "Microsoft.Data.Sqlite.SqliteCommand")
        {
        }

        public override bool UseNamedPrefixInSql => true;

        public override bool UseNamedPrefixInParameter => true;

        public override string NamedPrefix => "@";

        public override bool SupportsMultipleOpenReaders => false;
    }
}
