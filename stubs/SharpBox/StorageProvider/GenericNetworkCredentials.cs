// Stands in for SharpBox's GenericNetworkCredentials: a user name and password.
namespace AppLimit.CloudComputing.SharpBox.StorageProvider
{
    public class GenericNetworkCredentials
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
