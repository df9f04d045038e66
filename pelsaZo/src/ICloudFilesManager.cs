/*
 * Contract for a cloud file store. It holds the user's credentials and the addresses of the file
 * server and web-service server. Callers list the items, either in one list or split into folders
 * and files, for the whole store or for one folder. Files are uploaded from a stream or downloaded
 * to a target path with a progress callback. Files and folders are moved, renamed, created or
 * deleted by path, and the store reports its used bytes.
 */
using System.Collections.Generic;
using System.IO;

namespace pelsaZo
{
    /// <summary>A cloud store the app browses and changes; Connect runs before any other call.</summary>
    public interface ICloudFilesManager
    {
        string User { get; set; }
        string Password { get; set; }
        string Server { get; set; }
        string WSServer { get; set; }
        void Connect();
        List<FileSystemItem> GetAllItems();
        void GetAllItems(out List<DirInfo> dirs, out List<FileInfo> files);
        void UploadFileSync(Stream stream, string path, OperationProgressCallback uploadDelegate);
        /// <summary>
        /// Besides writing the file to targetPath, the download returns the file's content type,
        /// name and size through the out parameters.
        /// </summary>
        void DownloadFileSync(string path, string targetPath, out string ContentType, out string Name, out long Size, OperationProgressCallback downloadDelegate);
        void MoveFile(string fromfile, string tofile);
        void RenameFile(string fromfile, string newname);
        void CreateFolder(DirInfo dir);
        void DeleteFolder(string path);
        void MoveFolder(string fromdir, string todir);
        void RenameDir(string fromdir, string newname);
        void DeleteFile(string path);
        long GetUsedBytes();
        /// <summary>
        /// There are two lookups of one file: this one fills a FileInfo the caller already holds,
        /// and the next one builds a FileInfo from a PathId, which FileSystemItem defines as the
        /// item's path.
        /// </summary>
        void GetItemInformation(ref FileInfo file);
        FileInfo GetItemInformation(string PathId);
        void GetAllItemsInFolder(string folderPath, out List<DirInfo> subdirs, out List<FileInfo> files);
    }
}
