/*
 * Named states and kinds of folders, files, shared-file uploads and the file manager; DirInfo and
 * FileInfo hold the folder and file ones.
 */
namespace pelsaZo
{
    public enum DirStatus { Normal, Cached }
    public enum DirType { NonCacheable, Multitenant, Singletenant }
    public enum FileStatus { NonCached }
    public enum FileType { NonCacheable }
    public enum SharedFileStatus { NonCached, PendingToUpload, Uploading }
    public enum FileManagerType { NECMVP }
}
