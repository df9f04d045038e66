// Stands in for SharpBox's WebDavConfiguration: the address of the WebDAV server.
using System;

namespace AppLimit.CloudComputing.SharpBox.StorageProvider.WebDav
{
    public class WebDavConfiguration
    {
        public WebDavConfiguration(Uri uriWebDavServer) { ServiceLocator = uriWebDavServer; }

        public Uri ServiceLocator { get; }
    }
}
