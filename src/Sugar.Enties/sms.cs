/*
 * Holds a phone number and the gateway's status, msg and contents strings.
 */
namespace Sugar.Enties
{
    //短信发送记录表
    public class sms
    {
        public string Phone { get; set; }
        public string status { get; set; }
        public string msg { get; set; }
        public string contents { get; set; }
    }
}
