using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Xml;
using System.Xml.Linq;

namespace pelsaZo.necst.servicemanager
{
    /// <summary>The storage area a web method is about; the web methods take its int value.</summary>
    public enum TYPE_CONNECTION { CONNECT_SHARED, CONNECT_PERSONAL }

    /// <summary>
    /// Client of the company's web services (wsDataWeb.asmx) through ASMX's HTTP POST protocol: each
    /// method posts its arguments as form fields to Url/method and reads the XML answer; an HTTP error
    /// throws a WebException with the server's message.
    /// </summary>
    public class wsDataWeb
    {
        private static readonly HttpClient http = new HttpClient();

        public string Url { get; set; }

        /// <summary>Mails the password to a known address; fails for an unknown one.</summary>
        public void RememberPassword(string email)
        {
            Post("RememberPassword", "email", email);
        }

        /// <summary>The quota in GB.</summary>
        public double GetQuota(string user, string password, int type)
        {
            return XmlConvert.ToDouble(Post("GetQuota", "user", user, "password", password, "type", type).Value);
        }

        public long GetUsedBytes(string user, string password, int type)
        {
            return XmlConvert.ToInt64(Post("GetUsedBytes", "user", user, "password", password, "type", type).Value);
        }

        public UserData[] GetEmployeeList(string user, string password)
        {
            return Post("GetEmployeeList", "user", user, "password", password).Elements().Select(e => new UserData {
                Email = (string)e.Element(e.Name.Namespace + "Email"),
                Name = (string)e.Element(e.Name.Namespace + "Name")
            }).ToArray();
        }

        /// <summary>Shares a path of the storage; false where the path is not there.</summary>
        public bool ShareFile(string user, string password, string path, string username, bool isFolder, string sharePassword, bool isPrivate,
            bool readOnly, double expirationTime, string comment, string[] listUser, string[] listEmail, string[] listPhone)
        {
            return XmlConvert.ToBoolean(Post("ShareFile", "user", user, "password", password, "path", path, "username", username,
                "isFolder", isFolder, "sharePassword", sharePassword, "isPrivate", isPrivate, "readOnly", readOnly,
                "expirationTime", expirationTime, "comment", comment, "listUser", listUser, "listEmail", listEmail, "listPhone", listPhone).Value);
        }

        /// <summary>Posts name/value pairs (an array repeats its name per item); the answer's root element, null for none.</summary>
        private XElement Post(string method, params object[] fields)
        {
            var form = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < fields.Length; i += 2)
                foreach (object v in fields[i + 1] as string[] ?? new[] { fields[i + 1] })
                    form.Add(new KeyValuePair<string, string>((string)fields[i],
                        v is bool b ? XmlConvert.ToString(b) : System.Convert.ToString(v, CultureInfo.InvariantCulture)));
            using (HttpResponseMessage response = http.Send(new HttpRequestMessage(HttpMethod.Post, Url + "/" + method) { Content = new FormUrlEncodedContent(form) }))
            {
                string text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
                if (!response.IsSuccessStatusCode)
                    throw new WebException(method + ": " + text);
                return text.Length == 0 ? null : XDocument.Parse(text).Root;
            }
        }
    }
}
