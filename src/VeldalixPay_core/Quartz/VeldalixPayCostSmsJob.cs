/*
 * Each firing reads today's due bills that are still not fully paid, along with their item name
 * and the owner's first phone number. Each row whose item name is one of nine known names gets an
 * SMS request posted to the veldalixUrl endpoint. The JSON reply is parsed into OutData and stored
 * in the sms table. Row failures are logged and the loop goes on, and afterwards the last one is
 * raised to Quartz.
 */
using System;
using Quartz;
using NLog;
using Utils;
using PMS.NetCore.BusinessCore;
using Sugar.Enties;
using System.Data;
using SqlSugar;
using System.Collections.Specialized;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Microsoft.Extensions.Configuration;

namespace PMS.NetCore.Service
{
    public class VeldalixPayCostSmsJob : IJob
    {
        //创建日志记录器
        private NLog.Logger logger = LogManager.GetCurrentClassLogger();

        public Task Execute(IJobExecutionContext context)
        {
            return Task.Run(() =>
            {
                try
                {
                    
                    // Local date in yyyy-MM-dd form, compared with dneeddate converted by SQL
                    // style 120 and cut to 10 characters, so only bills due today match whatever
                    // their time of day.
                    string dateStr = DateTime.Now.ToString("yyyy-MM-dd");
                    // A row qualifies when flag is 1 or null and the amount due is greater than
                    // the amount received.
                    string sql = " SELECT b.billitemname ,a.nneedpaymny ,a.nrevmny ,a.dneeddate,a.dbegindate,a.denddate,c.firsttel  FROM fdc_pm_fare_b a INNER JOIN fdc_pm_billsitem b ON a.billitemcode=b.billitemcode  INNER JOIN fdc_pm_owner c ON a.ownerid=c.ownerid WHERE     ( a.flag=1 OR a.flag IS NULL) AND a.nneedpaymny>a.nrevmny AND CONVERT(VARCHAR(10),a.dneeddate,120)='" + dateStr + "' ";

                    actionsManager manager = new actionsManager();
                    DataTable dt = manager.Db.Ado.GetDataTable(sql);
                    // Holds only the latest row failure, so one bad row does not stop the others
                    // and the job can still report failure after the loop.
                    Exception failed = null;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        try
                        {
                            string billitemname = dt.Rows[i]["billitemname"]?.ToString();
                            string firsttel = dt.Rows[i]["firsttel"]?.ToString();
                            // DataRow gives DBNull, not null, for empty columns, and its ToString
                            // is empty; an empty date string makes Convert.ToDateTime below throw,
                            // and the per-row catch records it.
                            string dneeddate = dt.Rows[i]["dneeddate"].ToString();

                            string dbegindate = dt.Rows[i]["dbegindate"]?.ToString();
                            string denddate = dt.Rows[i]["denddate"]?.ToString();
                            string type = "";
                      
                            // Exact match maps the item name to a code from "1" to "9"; any other
                            // name leaves type empty, and that row is skipped with no SMS and no
                            // log entry.
                            if (billitemname == "租金")
                            {
                                type = "1";
                            }
                            else if (billitemname == "水费")
                            {
                                type = "2";
                            }
                            else if (billitemname == "电费")
                            {
                                type = "3";
                            }
                            else if (billitemname == "服务费")
                            {
                                type = "4";
                            }
                            else if (billitemname == "押保")
                            {
                                type = "5";
                            }
                            else if (billitemname == "违约金")
                            {
                                type = "6";
                            }
                            else if (billitemname == "创收")
                            {
                                type = "7";
                            }
                            else if (billitemname == "水电费")
                            {
                                type = "8";
                            }
                            else if (billitemname == "物业费")
                            {
                                type = "9";
                            }
                        
                            if (type.IsNotNullAndEmpty())
                            {
                                // The billing period keeps only the year and month of the begin
                                // and end dates, joined by 至; the due date also keeps the day.
                                string closingDate = Convert.ToDateTime(dbegindate).ToString("yyyy年MM月") + "至" + Convert.ToDateTime(denddate).ToString("yyyy年MM月");
                                string outingDate = Convert.ToDateTime(dneeddate).ToString("yyyy年MM月dd日");

                                string url = AppSettingsHelper.Configuration["veldalixUrl"];

                                NameValueCollection nameValueCollection = new NameValueCollection();
                                nameValueCollection.Add("telephone", firsttel);
                                nameValueCollection.Add("type", type);
                                nameValueCollection.Add("closingDate", closingDate);
                                nameValueCollection.Add("outingDate", outingDate);

                                var res = WebClientHelper.ClientPost(url, nameValueCollection);
                                NlogHelper.quartzLogger.Info("手机号：" + firsttel + "发送短信执行完毕");


                                // A reply that is not valid JSON makes deserialization throw, so
                                // that phone gets no sms row.
                                OutData outData = JsonConvert.DeserializeObject<OutData>(res);

                                // Parameterized insert writes one row per SMS sent, with the
                                // status, message and contents the endpoint returned.
                                sql = "insert into sms(Phone,status,msg,contents) values (@Phone,@status,@msg,@contents)";

                               manager.Db.Ado.ExecuteCommand(sql, new SugarParameter[]
                               {
                                   new SugarParameter("@Phone", firsttel),
                                   new SugarParameter("@status", outData.status),
                                   new SugarParameter("@msg", outData.msg),
                                   new SugarParameter("@contents", outData.contents)
                               });

                            }

                        }
                        catch (Exception ex)
                        {
                            failed = ex;
                            NlogHelper.quartzLogger.Error(" 发短信执行出错:" + ex, true);
                        }
                    }
                    // Wrapping marks the firing as failed for Quartz; earlier row failures appear
                    // only in the log.
                    if (failed != null) throw new JobExecutionException(failed);

                }
                catch (Exception ex) when (ex is not JobExecutionException)
                {
                    // The when filter lets the loop's JobExecutionException through without
                    // logging it again or wrapping it twice; anything else, such as a failed
                    // query, is logged and wrapped here.
                    NlogHelper.quartzLogger.Error(" 发邮件执行出错:" + ex, true);
                    throw new JobExecutionException(ex);
                }
            });
        }



    }

    /// <summary>
    /// Shape of the endpoint's JSON reply; Json.NET fills these properties by matching names and
    /// leaves any absent field null.
    /// </summary>
    public class OutData
    {
        /// <summary>
        /// 推送状态，2为成功，999为不成功
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// 不成功返回原因
        /// </summary>
        public string msg { get; set; }
        /// <summary>
        /// 成功后，接收发送的内容
        /// </summary>
        public string contents { get; set; }
    }



}
