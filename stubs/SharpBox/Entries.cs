// Stands in for SharpBox's file system entries: files and folders of a WebDAV store, folders listing their entries on first use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace AppLimit.CloudComputing.SharpBox
{
    public interface ICloudFileSystemEntry
    {
        string Name { get; }
        /// <summary>A file's size; for a folder, the number of entries in it.</summary>
        long Length { get; }
        DateTime Modified { get; }
        ICloudDirectoryEntry Parent { get; }
    }

    public interface ICloudDirectoryEntry : ICloudFileSystemEntry, IEnumerable<ICloudFileSystemEntry>
    {
    }

    class FileEntry : ICloudFileSystemEntry
    {
        protected readonly CloudStorage storage;
        internal readonly string Path;
        readonly long length;

        internal FileEntry(CloudStorage storage, string path, long length, DateTime modified)
        {
            this.storage = storage;
            Path = path;
            this.length = length;
            Modified = modified;
        }

        /// <summary>The last segment of the path; the root's name is "/".</summary>
        public string Name { get { return Path == "/" ? "/" : Path.Substring(Path.LastIndexOf('/') + 1); } }
        public virtual long Length { get { return length; } }
        public DateTime Modified { get; }
        public ICloudDirectoryEntry Parent
        {
            get { return Path == "/" ? null : new DirectoryEntry(storage, CloudStorage.Norm(Path.Substring(0, Path.LastIndexOf('/'))), DateTime.MinValue, null); }
        }
    }

    class DirectoryEntry : FileEntry, ICloudDirectoryEntry
    {
        List<ICloudFileSystemEntry> children;

        internal DirectoryEntry(CloudStorage storage, string path, DateTime modified, List<ICloudFileSystemEntry> children)
            : base(storage, path, 0, modified)
        {
            this.children = children;
        }

        List<ICloudFileSystemEntry> Children { get { return children ?? (children = storage.List(Path)); } }
        public override long Length { get { return Children.Count; } }
        public IEnumerator<ICloudFileSystemEntry> GetEnumerator() { return Children.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
