using System.Collections.Generic;
using System.Linq;
using pelsaZo.necst.servicemanager;

namespace pelsaZo
{
    /// <summary>The company's web services (wsDataWeb) for one logged-in user: quotas, used space, colleagues, sharing.</summary>
    public class ServiceManager
    {
        private readonly wsDataWeb ws;
        private readonly string user;
        private readonly string password;

        public ServiceManager(string wsserver, string user, string password)
        {
            ws = new wsDataWeb { Url = wsserver + "/AdvancedFeaturesAdmin/wsDataWeb.asmx" };
            this.user = user;
            this.password = password;
        }

        /// <summary>The quota in GB.</summary>
        public double GetQuota(TYPE_CONNECTION type)
        {
            return ws.GetQuota(user, password, (int)type);
        }

        /// <summary>The bytes now used; type is a TYPE_CONNECTION value.</summary>
        public long GetUsedBytes(int type)
        {
            return ws.GetUsedBytes(user, password, type);
        }

        public List<UserData> GetEmployeeList()
        {
            return ws.GetEmployeeList(user, password).ToList();
        }

        /// <summary>Shares path; password protects the share (the user's own one signs the call).</summary>
        public bool ShareFile(string path, string username, bool isFolder, string password, bool isPrivate, bool readOnly, double expirationTime,
            string comment, List<string> listUser, List<string> listEmail, List<string> listPhone)
        {
            return ws.ShareFile(user, this.password, path, username, isFolder, password, isPrivate, readOnly, expirationTime, comment,
                listUser.ToArray(), listEmail.ToArray(), listPhone.ToArray());
        }
    }
}
