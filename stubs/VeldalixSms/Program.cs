// Stand-in for the Veldalix SMS gateway, which can't be had here: answers the form that VeldalixPayCostSmsJob
// posts with {status, msg, contents} computed from it, and sends nothing anywhere.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text.Json;
using System.Web;

namespace VeldalixSms
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(args.Length > 0 ? args[0] : "http://127.0.0.1:8085/");
            listener.Start();
            Console.WriteLine("Veldalix SMS stand-in listening");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
                object answer = string.IsNullOrEmpty(form["telephone"])
                    ? new { status = "999", msg = "手机号为空", contents = "" }
                    : new { status = "2", msg = "", contents = form["closingDate"] + "费用(类型" + form["type"] + ")请于" + form["outingDate"] + "前缴纳" };
                JsonSerializer.Serialize(context.Response.OutputStream, answer);
                context.Response.Close();
            }
        }
    }
}
