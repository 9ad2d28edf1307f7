/*
 * Quartz job with a class NLog logger whose Execute hands back a Task.Run task with an empty body,
 * so every firing completes immediately.
 */
using Quartz;
using NLog;
using Utils;
using System.Net.Mail;
using Sugar.Enties;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace PMS.NetCore.Service
{
    public class SendEmailToChairmanJob : IJob
    {
        //创建日志记录器
        private  NLog.Logger logger = LogManager.GetCurrentClassLogger();



        public  Task Execute(IJobExecutionContext context)
        {
            return Task.Run(() =>
            {

            });
        }


    }
}
