/*
 * Each instance gets its own SqlSugar client for SQL Server, built at construction from the PMS
 * connection string.
 */
using Microsoft.Extensions.Configuration;
using SqlSugar;
using Utils;

namespace PMS.NetCore.BusinessCore
{
    public class actionsManager
    {
        public SqlSugarClient Db = new SqlSugarClient(new ConnectionConfig
        {
            ConnectionString = AppSettingsHelper.Configuration.GetConnectionString("PMS"),
            DbType = DbType.SqlServer
        });
    }
}
