/*
 * Implements ICloudFilesManager on top of a SharpBox CloudStorage opened with a WebDAV
 * configuration. Set Server, User and Password first, then call Connect, because every other
 * operation uses the connection it creates. Folder listings turn SharpBox entries into DirInfo and
 * FileInfo records. Their absolute paths are built by walking up the Parent chain. Upload and
 * download split a slash path into folder and name. They also copy each SharpBox progress event
 * into a FileTransferEventArgs for the caller's callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AppLimit.CloudComputing.SharpBox.StorageProvider.WebDav;
using AppLimit.CloudComputing.SharpBox;
using AppLimit.CloudComputing.SharpBox.StorageProvider;

namespace pelsaZo
{
	public class WebDavCloudFilesManager: ICloudFilesManager
	{
		private CloudStorage connection;
		private string _User;
		private string _Password;
		private string _Server;
        private string _WSServer;
		
		public string User {
			get { return _User;}
			set { _User = value;}
		}
	
		public string Password {
			get { return _Password;}
			set { _Password = value;}			
		}
		
		public string Server {
			get { return _Server;}
			set { _Server = value;}	
		}

        public string WSServer
        {
            get { return _WSServer; }
            set { _WSServer = value; }
        }		
	
        /// <summary>
        /// The Type argument is ignored, and connection stays null until Connect runs.
        /// </summary>
        public WebDavCloudFilesManager(FileManagerType Type)
        {
		}
		
		public void Connect()
		{
			// Each call replaces any earlier CloudStorage with a new one.
			connection = new CloudStorage();
            // new Uri throws when Server is null or is not a valid absolute URI, so Server must be
            // set before connecting.
            WebDavConfiguration config = new WebDavConfiguration(new Uri(this.Server));
            GenericNetworkCredentials credentials = new GenericNetworkCredentials
            {
                UserName = this.User,
                Password = this.Password
            };

            connection.Open(config, credentials);
		}
		
		private string GetPath(ICloudDirectoryEntry dir)
		{
			// The recursion prepends each parent's path. A root named "/" adds "/", and a child
			// "docs" adds "/docs", which gives "//docs"; Replace collapses that to "/docs".
			string result = '/' + (dir.Name == "/" ? "" : dir.Name);
			if(dir.Parent != null)
			    result = GetPath(dir.Parent) + result;
			return result.Replace("//", "/");
		}
		   
		
		private DirInfo GetDirInfo(ICloudDirectoryEntry dir)
		{
			// Directories are marked Cached, unlike files, and Count is the entry's Length
			// narrowed to int.
			return new DirInfo(){
				LastModified = dir.Modified,
				Status = DirStatus.Cached,
				Type = DirType.NonCacheable,
				Count = (int)dir.Length,
				CopiedFrom = "",
				NativeParent = GetPath(dir.Parent),
				NativePath = GetPath(dir)
			};
				
		}
		
		private FileInfo GetFileInfo(ICloudFileSystemEntry file){
			FileInfo result = new FileInfo();
			// The entry's Modified value is the only time used, so LastModified, LastAccessed and
			// Created all get it.
			result.LastModified = file.Modified;
			result.MimeType = "";
			result.Size = file.Length;
			result.Status = FileStatus.NonCached;
			result.Type = FileType.NonCacheable;
			result.LastAccessed = file.Modified;
			result.Created = file.Modified;
			result.ETag = "";
			result.Author = "";
            result.NativeParent = GetPath(file.Parent);
            // The parent path of a file in the root is "/", so its trailing slash is dropped
            // before the join, giving "/name" as GetPath would.
            result.NativePath = result.NativeParent.TrimEnd('/') + '/'+ file.Name;
			return result;
		}
		
		public List<FileSystemItem> GetAllItems()
		{
			throw new NotImplementedException("GetAllItems");
		}
		
		public void GetAllItems (out List<DirInfo> dirs, out List<FileInfo> files)
		{
			dirs  = new List<DirInfo>();
			files = new List<FileInfo>();
			foreach(FileSystemItem item in GetAllItems())
			{
				// Each item goes to a list according to its isFile() result and is cast to
				// FileInfo or DirInfo to match.
				if(item.isFile())
					files.Add((FileInfo)item);
				else
					dirs.Add((DirInfo)item);
			}
		}
	
		public void UploadFileSync(Stream stream, string path, OperationProgressCallback uploadDelegate)
		{
			// For "/docs/a.txt" the folder is "/docs" and the name is "a.txt". A path with no '/'
			// makes Substring throw ArgumentOutOfRangeException.
			string folder = path.Substring(0, path.LastIndexOf('/'));
            if (string.IsNullOrEmpty(folder)) folder = "/";
            string name = path.Substring(folder.Length + 1);
			ICloudDirectoryEntry dir = connection.GetFolder(folder);
			
			// The lambda runs for each SharpBox progress event. It copies the transfer figures and
			// reports only the entry's Name as Item.
			connection.UploadFile(stream, name, dir, (sender, fileTransferargs) =>{
					FileTransferEventArgs newargs = new FileTransferEventArgs()
					{
						Cancel = fileTransferargs.Cancel,
						CurrentBytes = fileTransferargs.CurrentBytes,
						TotalBytes = fileTransferargs.TotalBytes,
						PercentageProgress = fileTransferargs.PercentageProgress,
						TransferRateTotal = fileTransferargs.TransferRateTotal,
						TransferRateCurrent = fileTransferargs.TransferRateCurrent,
						OpenTransferTime = fileTransferargs.OpenTransferTime,
						Item = fileTransferargs.FileSystemEntry.Name,
						CustomnContext = fileTransferargs.CustomnContext
					};
                    // A null uploadDelegate throws NullReferenceException at the first progress
                    // event.
                    uploadDelegate(newargs);
				});	
		}
		
		public void DownloadFileSync(string path, string targetPath, out string ContentType, out string Name, out long Size, OperationProgressCallback downloadDelegate)
		{	
			string folder = path.Substring(0, path.LastIndexOf('/'));
            if (string.IsNullOrEmpty(folder)) folder = "/";
            string name = path.Substring(folder.Length + 1);
			ICloudDirectoryEntry dir 	   = connection.GetFolder(folder);
			// The file is looked up only so its Length can be reported as Size; a null result
			// reports 0.
			ICloudFileSystemEntry file     = connection.GetFile(name, dir);
			
			// The full path, not the folder and name pair, is what is passed to DownloadFile.
			connection.DownloadFile(path, targetPath, (sender, fileTransferargs) =>{
					FileTransferEventArgs newargs = new FileTransferEventArgs()
					{
						Cancel 				= fileTransferargs.Cancel,
						CurrentBytes 		= fileTransferargs.CurrentBytes,
						TotalBytes 			= fileTransferargs.TotalBytes,
						PercentageProgress 	= fileTransferargs.PercentageProgress,
						TransferRateTotal 	= fileTransferargs.TransferRateTotal,
						TransferRateCurrent = fileTransferargs.TransferRateCurrent,
						OpenTransferTime 	= fileTransferargs.OpenTransferTime,
						Item 				= fileTransferargs.FileSystemEntry.Name,
						CustomnContext 		= fileTransferargs.CustomnContext
					};
                    downloadDelegate(newargs);
				});
				// ContentType is always empty, and Name is the last path segment.
				ContentType = "";
				Name 	    = name;
				Size 		= file == null ? 0 : file.Length;
		}
		
		public void MoveFile(string fromfile, string tofile)
		{
			connection.MoveFileSystemEntry(fromfile, tofile);
		}
		
		public void RenameFile(string fromfile, string newname)
		{
			connection.RenameFileSystemEntry(fromfile, newname);
		}
		
		public void CreateFolder(DirInfo dir)
		{
			connection.CreateFolder(dir.PathId);			
		}
		
		public void DeleteFolder(string path)
		{
			connection.DeleteFileSystemEntry(path);	
		}
		
		public void MoveFolder(string fromdir, string todir)
		{
			connection.MoveFileSystemEntry(fromdir, todir);
		}
		
		public void RenameDir(string fromdir, string newname)
		{
			connection.RenameFileSystemEntry(fromdir, newname);			
		}
		
		public void DeleteFile(string path)
		{
			connection.DeleteFileSystemEntry(path);			
		}
		
		public long GetUsedBytes()
		{
			throw new NotImplementedException("GetUsedBytes");
		}
		
		public void GetItemInformation(ref FileInfo file)
		{        
			try {
				// The folder is resolved from file.ParentId and the file is then found in it by
				// file.Name.
				ICloudDirectoryEntry dir = connection.GetFolder(file.ParentId);
				ICloudFileSystemEntry tmp = connection.GetFile(file.Name, dir);
				// When the lookup finds nothing, the caller's object is left as it was.
				if(tmp!=null)
					file = GetFileInfo(tmp);
				
			} catch (Exception)
			{ 
				// Any exception from the lookup sets the caller's reference to null instead of
				// propagating.
				file = null;
			}
			
		}
		
		public FileInfo GetItemInformation (string PathId)
		{
        // Only PathId is set before the ref lookup, so the result can be this placeholder, a new
        // FileInfo, or null.
        FileInfo item = new FileInfo();
             item.PathId = PathId;
             GetItemInformation(ref item);
			return item;		
		}
		
		public void GetAllItemsInFolder(string folderPath, out List<DirInfo> subdirs, out List<FileInfo> files)
		{
			subdirs = new List<DirInfo>();
			files = new List<FileInfo>();
			
			try
			{
				ICloudDirectoryEntry dir;
				// "/" is resolved through GetRoot; every other path goes through GetFolder.
				if(folderPath == "/")
				{
				    dir = connection.GetRoot();
				}else
				{
				    dir = connection.GetFolder(folderPath, true);
				}
				
				foreach (ICloudFileSystemEntry entry in dir)
				{
					// Entries that implement ICloudDirectoryEntry become subdirectories and all
					// others become files.
					if(entry is ICloudDirectoryEntry)
					{
						subdirs.Add(GetDirInfo((ICloudDirectoryEntry)entry));
					}else{
						files.Add(GetFileInfo(entry));
					}
				}
			} catch (Exception ex)
			  {
				// The message is logged under the "WEBDAVCLIENT" tag, and the bare throw then
				// rethrows the same exception with its stack trace kept.
				Android.Util.Log.Error("WEBDAVCLIENT", ex.Message);
				throw;
			  }
		}
	}
}
