using System;
using System.Data;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using PMS.NetCore.BusinessCore;
using Quartz;
using Utils;
using Xunit;

namespace PMS.NetCore.Service.Tests
{
    public class VeldalixPayCostSmsJobTests
    {
        private readonly actionsManager manager;

        static VeldalixPayCostSmsJobTests()
        {
            AppSettingsHelper.Configuration["veldalixUrl"] = "http://127.0.0.1:18085/";
            new Thread(() => VeldalixSms.Program.Main(new[] { "http://127.0.0.1:18085/" })) { IsBackground = true }.Start();
            Thread.Sleep(500);
        }

        public VeldalixPayCostSmsJobTests()
        {
            // xUnit builds one instance per test, so each test gets a new temp database; this must
            // come before new actionsManager, whose Db reads the connection string at
            // construction.
            AppSettingsHelper.Configuration["ConnectionStrings:PMS"] = "Data Source=" + Path.GetTempFileName();
            manager = new actionsManager();
            manager.Db.Ado.ExecuteCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")));
            // Of the six bills, only the first two should give an sms row; the last four each
            // differ from the first in one column: the first, the fourth, the last, or the date.
            string today = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), months = "','2026-01-01','2026-03-31',";
            manager.Db.Ado.ExecuteCommand(
                "insert into fdc_pm_billsitem values ('01','租金'),('09','物业费'),('20','停车费');" +
                "insert into fdc_pm_owner values ('A','13800000000'),('B',NULL);" +
                "insert into fdc_pm_fare_b values ('01','A',100,0,'" + today + months + "1)," +
                "('09','B',50,10,'" + today + months + "NULL),('20','A',100,0,'" + today + months + "1)," +
                "('01','A',100,100,'" + today + months + "1),('01','A',100,0,'" + today + months + "0)," +
                "('01','A',100,0,'" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd") + months + "1)");
        }

        [Fact]
        public async Task Execute_SendsOneSmsPerUnpaidKnownBillDueToday()
        {
            await new VeldalixPayCostSmsJob().Execute(null);

            // Ordering by status puts the "2" row before the "999" row.
            DataRowCollection rows = manager.Db.Ado.GetDataTable("select Phone, status, contents from sms order by status").Rows;
            Assert.Equal(2, rows.Count);
            Assert.Equal(new object[] { "13800000000", "2", "2026年01月至2026年03月费用(类型1)请于" + DateTime.Now.ToString("yyyy年MM月dd日") + "前缴纳" }, rows[0].ItemArray);
            Assert.Equal(new object[] { "", "999" }, rows[1].ItemArray[..2]);
        }

        [Fact]
        public async Task Execute_RowOrQueryFails_SendsTheRestAndFailsTheRun()
        {
            // An unparseable begin date on the first bill, owner A's, must fail only that row: B's
            // sms is still recorded, yet the run ends in JobExecutionException.
            manager.Db.Ado.ExecuteCommand("update fdc_pm_fare_b set dbegindate='x' where rowid=1");

            await Assert.ThrowsAsync<JobExecutionException>(() => new VeldalixPayCostSmsJob().Execute(null));

            Assert.Equal("999", manager.Db.Ado.GetDataTable("select status from sms").Rows[0][0]);
            // With the table gone, the query itself fails, and that too must end the run in
            // JobExecutionException.
            manager.Db.Ado.ExecuteCommand("drop table fdc_pm_fare_b");
            await Assert.ThrowsAsync<JobExecutionException>(() => new VeldalixPayCostSmsJob().Execute(null));
        }
    }
}
