/*
 * Runs QuartzTask and checks that the default scheduler is started with exactly one job, of type
 * VeldalixPayCostSmsJob, driven by one cron trigger.
 */
using System.Linq;
using System.Threading.Tasks;
using Quartz;
using Quartz.Impl;
using Quartz.Impl.Matchers;
using Xunit;

namespace PMS.NetCore.Service.Tests
{
    public class QuartzTaskTests
    {
        [Fact]
        public async Task RunAsync_SchedulesSmsJobOnConfiguredCron()
        {
            await new QuartzTask().RunAsync();

            // A new StdSchedulerFactory returns the scheduler already registered under the default
            // name, which is how the test sees what RunAsync scheduled.
            IScheduler scheduler = await new StdSchedulerFactory().GetScheduler();
            Assert.True(scheduler.IsStarted);
            JobKey key = (await scheduler.GetJobKeys(GroupMatcher<JobKey>.AnyGroup())).Single();
            Assert.Equal(typeof(VeldalixPayCostSmsJob), (await scheduler.GetJobDetail(key)).JobType);
            ICronTrigger trigger = Assert.IsAssignableFrom<ICronTrigger>((await scheduler.GetTriggersOfJob(key)).Single());
            // The fields are seconds, minutes, hours, day, month and weekday, so this fires at
            // 09:00:00 every day.
            Assert.Equal("0 0 9 * * ?", trigger.CronExpressionString);
        }
    }
}
