/*
 * Holds the metadata of one shared file and derives display values from it. Name is taken from the
 * text after the last '/' in PathName. IsCached is read from Status. RouteToFile joins Owner, the
 * optional NameFolder and Name into one slash-separated route. The constructor starts every
 * instance as NonCached and NonCacheable, so IsCached is false until Status is changed.
 */
using System;
using System.Xml.XPath;
using System.Xml.Serialization;
using AppLimit.CloudComputing.SharpBox;
using AppLimit.CloudComputing.SharpBox.StorageProvider;
using AppLimit.CloudComputing.SharpBox.StorageProvider.WebDav;


namespace pelsaZo
{
    public class SharedFileInfo: FileSystemItem
    {
       public SharedFileInfo ()
        {
                Status = SharedFileStatus.NonCached;
                Type = FileType.NonCacheable;
        }

        public override bool isFile()
        {
            return true;
        }

        public override bool isShared()
        {
            return true;
        }

        internal string PathId { get; set; }

        public override string Name
        { 
            // With no '/' in PathName, LastIndexOf gives -1, so the substring starts at 0 and the
            // whole PathName is returned; a null PathName throws.
            get{ return PathName.Substring(PathName.LastIndexOf('/') +1);}
        }

        public DateTime? Created
        {
            get;
            set;
        }

        public long Size
        {
            get;set;
        }

        public SharedFileStatus Status
        {
            get;
            set;
        }

        public FileType Type
        {
            get;
            set;
        }

        public string Owner
        {
            get;
            set;
        }

        /// <summary>
        /// Only the value 1 makes RouteToFile include NameFolder; any other value leaves the folder
        /// out.
        /// </summary>
        public int InFolder
        {
            get;
            set;
        }

        public string NameFolder
        {
            get;
            set;
        }

        public string PathName
        {
            get;
            set;
        }

        public bool IsReadOnly
        {
            get;
            set;
        }

        /// <summary>
        /// False for NonCached, PendingToUpload and Uploading, so false for the status set in the
        /// constructor.
        /// </summary>
        public bool IsCached
        {
            get
            {
                return !(Status == SharedFileStatus.NonCached
                    || Status == SharedFileStatus.PendingToUpload
                    || Status == SharedFileStatus.Uploading);
            }
        }

        public string ETag
        {
            get;
            set;
        }

        public string RouteToFile
        {
            get
            {
                // Example: Owner "u1", InFolder 1, NameFolder "docs" and PathName "x/a.txt" give
                // "/u1/docs/a.txt"; with InFolder 0 the result is "/u1/a.txt".
                return '/' + Owner + '/' + (InFolder==1 ? NameFolder + '/': "") + Name;
            }
        }

        public override string ToString()
        {
            // Returns PathId unchanged, so the result is null while PathId is unset.
            return PathId;
        }
    }
}
