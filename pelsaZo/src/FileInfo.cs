/*
 * A file of the cloud store: FileSystemItem plus size, MIME type, status, timestamps, ETag and
 * author. Overriding isFile to return true also makes the inherited isDir return false.
 */
using System;

namespace pelsaZo
{
    public class FileInfo : FileSystemItem
    {
        public override bool isFile() { return true; }

        public long Size { get; set; }
        public string MimeType { get; set; }
        public FileStatus Status { get; set; }
        public FileType Type { get; set; }
        public DateTime LastAccessed { get; set; }
        public DateTime Created { get; set; }
        public string ETag { get; set; }
        public string Author { get; set; }
    }
}
