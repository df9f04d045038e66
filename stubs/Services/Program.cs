// Stand-in for the company's web services (wsDataWeb.asmx): an HTTP server on 127.0.0.1 doing the work on its own files.
//
// Speaks ASMX's "HTTP POST" protocol: POST /AdvancedFeaturesAdmin/wsDataWeb.asmx/<Method> with form fields, answered by an
// XML document whose root is in the namespace http://tempuri.org/, or by HTTP 500 with the failure's message as text.
//   RememberPassword(email)                     -> no body; a reminder for the user appended to the outbox file
//   GetQuota(user, password, type)              -> <double>quota in GB</double>
//   GetUsedBytes(user, password, type)          -> <long>bytes now under the private or shared folder</long>
//   GetEmployeeList(user, password)             -> <ArrayOfUserData><UserData><Email/><Name/></UserData>...</ArrayOfUserData>
//   ShareFile(user, password, path, username, isFolder, sharePassword, isPrivate, readOnly, expirationTime, comment,
//             listUser, listEmail, listPhone)   -> <boolean>, false where path is not in storage; a share is appended to
//                                                  the shares file as one JSON line. The lists repeat their field per item.
// type is the int value of TYPE_CONNECTION: 0 the shared folder (publicFolderName), 1 the private one (privateFolderName).
// A wrong user or password fails every method but RememberPassword.
// Usage: Services --port P --users users.txt --storage DIR --strings strings.xml --shares shares.txt --outbox outbox.txt
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Web;
using System.Xml;
using System.Xml.Linq;

static class Services
{
    const string Prefix = "/AdvancedFeaturesAdmin/wsDataWeb.asmx/";
    static readonly XNamespace Ns = "http://tempuri.org/";
    static readonly Dictionary<string, string> opt = new Dictionary<string, string>();
    static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    static void Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i += 2)
            opt[args[i].TrimStart('-')] = args[i + 1];
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + opt["port"] + "/");
        listener.Prefixes.Add("http://localhost:" + opt["port"] + "/");
        listener.Start();
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            string answer;
            try
            {
                string path = ctx.Request.Url.AbsolutePath, body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                if (ctx.Request.HttpMethod != "POST" || !path.StartsWith(Prefix))
                    throw new Exception("No web method at " + path);
                XElement result = Call(path.Substring(Prefix.Length), HttpUtility.ParseQueryString(body));
                answer = result == null ? "" : "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + result;
                ctx.Response.ContentType = "text/xml; charset=utf-8";
            }
            catch (Exception e)
            {
                ctx.Response.StatusCode = 500;
                ctx.Response.ContentType = "text/plain; charset=utf-8";
                answer = e.Message;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes);
            ctx.Response.Close();
        }
    }

    static XElement Call(string method, NameValueCollection f)
    {
        // e-mail;password;name;private quota GB;shared quota GB
        List<string[]> users = File.ReadLines(opt["users"]).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Split(';')).ToList();
        if (method == "RememberPassword")
        {
            string[] u = users.FirstOrDefault(x => x[0].Equals(f["email"], StringComparison.OrdinalIgnoreCase))
                ?? throw new Exception("Unknown e-mail address: " + f["email"]);
            File.AppendAllText(opt["outbox"], "To: " + u[0] + "\nSubject: Password reminder\n\nHello " + u[2] + ", your password is: " + u[1] + "\n\n");
            return null;
        }
        string[] me = users.FirstOrDefault(x => x[0] == f["user"] && x[1] == f["password"]) ?? throw new Exception("Wrong user or password");
        switch (method)
        {
            case "GetQuota":
                return new XElement(Ns + "double", XmlConvert.ToDouble(me[IsShared(f) ? 4 : 3]));
            case "GetUsedBytes":
                string folder = XDocument.Load(opt["strings"]).Root.Elements("string")
                    .First(e => (string)e.Attribute("name") == (IsShared(f) ? "publicFolderName" : "privateFolderName")).Value;
                return new XElement(Ns + "long", new DirectoryInfo(InStorage(folder)).EnumerateFiles("*", SearchOption.AllDirectories).Sum(x => x.Length));
            case "GetEmployeeList":
                return new XElement(Ns + "ArrayOfUserData", users.Select(u => new XElement(Ns + "UserData", new XElement(Ns + "Email", u[0]), new XElement(Ns + "Name", u[2]))));
            case "ShareFile":
                string target = InStorage(f["path"]);
                bool found = target != null && (File.Exists(target) || Directory.Exists(target));
                if (found)
                    File.AppendAllText(opt["shares"], JsonSerializer.Serialize(new {
                        user = me[0], path = f["path"], username = f["username"], isFolder = XmlConvert.ToBoolean(f["isFolder"]),
                        sharePassword = f["sharePassword"], isPrivate = XmlConvert.ToBoolean(f["isPrivate"]), readOnly = XmlConvert.ToBoolean(f["readOnly"]),
                        expirationTime = XmlConvert.ToDouble(f["expirationTime"]), comment = f["comment"],
                        listUser = f.GetValues("listUser") ?? new string[0], listEmail = f.GetValues("listEmail") ?? new string[0],
                        listPhone = f.GetValues("listPhone") ?? new string[0] }, Json) + "\n");
                return new XElement(Ns + "boolean", found);
        }
        throw new Exception("No web method " + method);
    }

    static bool IsShared(NameValueCollection f)
    {
        return f["type"] == "0" ? true : f["type"] == "1" ? false : throw new Exception("Unknown type " + f["type"]);
    }

    /// <summary>The file path of a storage path, null when it leads out of the storage.</summary>
    static string InStorage(string path)
    {
        string root = Path.GetFullPath(opt["storage"]) + "/", full = Path.GetFullPath(root + (path ?? "").TrimStart('/'));
        return (full + "/").StartsWith(root) ? full : null;
    }
}
