namespace mireTec.Shared
{
    using System.Data.Entity;
    using System.Data.Entity.Core.Common;
    using System.Data.SQLite;
    using System.Data.SQLite.EF6;

    /// <summary>
    /// Registers SQLite with Entity Framework under the invariant name of UtilityDataModel's
    /// connection string, "System.Data.SQLite".
    /// </summary>
    public class UtilityDataModelConfiguration : DbConfiguration
    {
        public UtilityDataModelConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderServices("System.Data.SQLite", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
        }
    }
}
