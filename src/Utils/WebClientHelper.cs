/*
 * Sends the fields as a form-encoded POST and returns the response body decoded as UTF-8,
 * disposing the WebClient after each call.
 */
using System.Collections.Specialized;
using System.Net;
using System.Text;

namespace Utils
{
    public static class WebClientHelper
    {
        public static string ClientPost(string url, NameValueCollection values)
        {
            using (WebClient client = new WebClient())
            {
                return Encoding.UTF8.GetString(client.UploadValues(url, "POST", values));
            }
        }
    }
}
