using System;

namespace pelsaZo
{
    /// <summary>
    /// A file or folder of the cloud store. Its string form is its path ("/Private/docs/a.pdf"),
    /// PathId is that path and ParentId the path of its folder.
    /// </summary>
    public abstract class FileSystemItem
    {
        private string _name;

        public virtual bool isFile() { return false; }
        public virtual bool isDir() { return !isFile(); }
        public virtual bool isShared() { return false; }

        public string NativePath { get; set; }
        public string NativeParent { get; set; }
        public DateTime LastModified { get; set; }

        /// <summary>The last segment of NativePath unless set (the ".." row sets it).</summary>
        public virtual string Name
        {
            get { return _name ?? NativePath?.Substring(NativePath.LastIndexOf('/') + 1); }
            set { _name = value; }
        }

        public string PathId
        {
            get { return NativePath; }
            set { NativePath = value; }
        }

        /// <summary>The folder part of PathId: "/a/b.txt" gives "/a", "/b.txt" gives "/".</summary>
        public string ParentId
        {
            get
            {
                string parent = NativePath.Substring(0, NativePath.TrimEnd('/').LastIndexOf('/'));
                return parent == "" ? "/" : parent;
            }
        }

        public override string ToString()
        {
            return NativePath;
        }
    }
}
