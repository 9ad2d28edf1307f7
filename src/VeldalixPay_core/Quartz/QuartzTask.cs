/*
 * Builds a Quartz scheduler from the default factory settings, registers the payment-reminder SMS
 * job under a cron trigger taken from configuration, and starts the scheduler.
 */
using System;
using System.Threading.Tasks;

using Quartz;
using Quartz.Impl;
using Utils;

namespace PMS.NetCore.Service
{
    public class QuartzTask
    {
        public async Task RunAsync()
        {
            NlogHelper.quartzLogger.Info("开始 RunAsync");
           
            //通过调度工厂获得调度器
            StdSchedulerFactory factory = new StdSchedulerFactory();
            IScheduler scheduler = await factory.GetScheduler();

            //每天按 veldalixCron 执行催缴短信任务
            IJobDetail job = JobBuilder.Create<VeldalixPayCostSmsJob>().Build();
            // veldalixCron must hold a Quartz cron expression; it is read only once here, so later
            // edits to the setting do not change this trigger.
            ITrigger trigger = TriggerBuilder.Create().WithCronSchedule(AppSettingsHelper.Configuration["veldalixCron"]).Build();
            await scheduler.ScheduleJob(job, trigger);
            
            //调度器对象的方法来启动任务
            await scheduler.Start();

        }


    }
}
