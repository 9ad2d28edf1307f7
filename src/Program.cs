/*
 * Entry point: starts the scheduling that QuartzTask sets up, then never returns.
 */
using System.Threading;
using System.Threading.Tasks;

namespace PMS.NetCore.Service
{
    public class Program
    {
        public static async Task Main(string[] args)
        {
            await new QuartzTask().RunAsync();
            //调度器线程执行任务，进程保持运行
            await Task.Delay(Timeout.Infinite);
        }
    }
}
