/*
 * Keeps a single client for a WebDAV cloud store, plus a service endpoint for quotas, users and
 * sharing, and tracks where the user is in the remote folder tree. Navigation methods move a stack
 * of folders whose top is the current folder. They then call populate_list, which takes that
 * folder's listing from Cache or fetches it through FetchDir, and sorts it. Path-based operations
 * (rename, move, delete, share, size) first resolve the path to an item through
 * GetTargetFromCache, so they only find items whose parent folder has already been listed.
 * GetInstance returns null until Initialice has run.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Linq;
using pelsaZo;
using FileInfo = pelsaZo.FileInfo;

namespace CloudStorage_Android
{
		public class FileManager
		{
				private const String LOGTAG = "FileManager";
				// Sort Options Selected
				private const int SORT_NONE = 0;
				private const int SORT_ALPHA = 1;
				private const int SORT_TYPE = 2;
				private const int SORT_SIZE = 3;
				/// <summary>
				/// Ordering used by populate_list; a value outside the four SORT_ constants leaves
				/// the listing unsorted.
				/// </summary>
				private int mSortType = SORT_ALPHA;
				/// <summary>
				/// Shared buffer returned by populate_list: every call clears and refills this same
				/// list, so a list returned earlier changes under its holder.
				/// </summary>
				private List<FileSystemItem> mDirContent;
				/// <summary>
				/// Folders from the root down to the current one; the top is the current folder and
				/// the root sits at the bottom.
				/// </summary>
				private Stack<DirInfo> mPathStack;
				private DirInfo rootFolder;

				/// <summary>
				/// Listings keyed by folder NativePath, each holding files first and then
				/// subfolders, in the order FetchDir added them; GetTargetFromCache and
				/// SearchInDirectory read only this and never the server.
				/// </summary>
				private Dictionary<string, List<FileSystemItem>> Cache;
				private ICloudFilesManager cfm;
				private ServiceManager sfm;
				private static FileManager instance;
				public string User {
						get {
								return cfm.User;
						}
				}
				public string Password {
						get {
								return cfm.Password;
						}
				}
				public string PrivateFolderName { private get; set; }
				public string SharedFolderName { private get; set; }
				public string SharedWithmeFolderName { private get; set; }
				public Dictionary<string, string> TranslationFolders { get; set; }
				private List<UserData> users;
				/// <summary>
				/// The quota totals are read once in the constructor; the used amounts, in bytes,
				/// are read again by refreshDir.
				/// </summary>
				private float quotaPublic;
				private float quotaPrivate;
				private float quotaUsedPublic;
				private float quotaUsedPrivate;

				public enum QuotaType
				{
						Public,
						Private		
				}

				/// <summary>
				/// The root is pushed before anything else so that getCurrentDir works, and the
				/// certificate callback is registered before Connect. The service manager reuses
				/// the credentials held by cfm. The employee list drops the entry whose Email
				/// equals the login name. The root listing is fetched last, so Cache already holds
				/// "/" for relative navigation.
				/// </summary>
				private FileManager (string user, string password, string server, string wsserver)
				{	
						mDirContent = new List<FileSystemItem> ();	// Contents of the Current Directory
						mPathStack = new Stack<DirInfo> ();
						Cache = new Dictionary<string, List<FileSystemItem>> ();
						rootFolder = new DirInfo ();
						rootFolder.NativeParent = "";
						rootFolder.NativePath = "/";
						rootFolder.Type = DirType.Multitenant;
						mPathStack.Push (rootFolder);


						ServicePointManager.ServerCertificateValidationCallback += ValidateServerCertficate;

						cfm = new WebDavCloudFilesManager (pelsaZo.FileManagerType.NECMVP);
						cfm.Server = server;
						cfm.User = user;
						cfm.Password = password;
						cfm.WSServer = wsserver;
						cfm.Connect ();

						sfm = new ServiceManager (wsserver, cfm.User, cfm.Password);
						this.quotaPublic = (float)sfm.GetQuota (pelsaZo.necst.servicemanager.TYPE_CONNECTION.CONNECT_SHARED);
						this.quotaPrivate = (float)sfm.GetQuota (pelsaZo.necst.servicemanager.TYPE_CONNECTION.CONNECT_PERSONAL);
						this.quotaUsedPublic = (float)sfm.GetUsedBytes ((int)pelsaZo.necst.servicemanager.TYPE_CONNECTION.CONNECT_SHARED);
						this.quotaUsedPrivate = (float)sfm.GetUsedBytes ((int)pelsaZo.necst.servicemanager.TYPE_CONNECTION.CONNECT_PERSONAL);
						users = sfm.GetEmployeeList ();
						UserData currentUser = users.Where (u => u.Email == user).FirstOrDefault ();
						users.Remove (currentUser);
				
						FetchDir ("/");
				}

				/// <summary>
				/// Builds a new instance, which connects and lists the root, and replaces any
				/// earlier instance.
				/// </summary>
				public static FileManager Initialice (string user, string password, string server, string wsserver)
				{
						instance = new FileManager (user, password, server, wsserver);
						return instance;
				}

				public static FileManager GetInstance ()
				{
						return instance;
				}

				//returns current Directory
				public DirInfo getCurrentDir ()
				{
						return mPathStack.Peek ();
				}

				// sets current directory to the root & loads content
				public List<FileSystemItem> setHomeDir ()
				{
						// Drops all navigation history, so a later getPreviousDir stays at the
						// root.
						mPathStack.Clear ();
						mPathStack.Push (rootFolder);
						return populate_list (mPathStack.Peek (), FetchType.FetchIfNeed);
				}

// sets the sorting type
				public void setSortType (int type)
				{
						mSortType = type;
				}

				// goes to the parent directory & returns file list
				public List<FileSystemItem> getPreviousDir ()
				{	
						// With only the root left, the stack is kept as it is and the root is
						// reloaded; an empty stack gets the root back.
						int nSize = mPathStack.Count;
						if (nSize > 1) {
								mPathStack.Pop ();	// remove current dir & go to previous
						} else if (nSize == 0) {
								mPathStack.Push (rootFolder);	// at system root
						}

						return populate_list (mPathStack.Peek (), FetchType.FetchIfNeed);
				}

				public List<FileSystemItem> refreshDir (string path)
				{
						// Used space is refreshed together with the forced server fetch; the total
						// quotas stay as read at construction.
						quotaUsedPublic = (float)sfm.GetUsedBytes ((int)pelsaZo.necst.servicemanager.TYPE_CONNECTION.CONNECT_SHARED);
						quotaUsedPrivate = (float)sfm.GetUsedBytes ((int)pelsaZo.necst.servicemanager.TYPE_CONNECTION.CONNECT_PERSONAL);
						return GetDir (path, FetchType.FetchAllways);
				}

				// goes to the target directory & returns file list
				public List<FileSystemItem> getNextDir (string path, bool isFullPath)
				{

						DirInfo aux;
						// A relative name is matched against the folder entries in the current
						// folder's cached listing, which populate_list stored when that folder was
						// shown. A name that matches no folder leaves the stack unchanged, and the
						// current folder is reloaded.
						if (path != mPathStack.Peek ().NativePath && !isFullPath) {
								aux = mPathStack.Peek ();
								foreach (FileSystemItem item in Cache[aux.NativePath]) {
										if (item.isDir ()) {
												if (item.Name == path) {
														mPathStack.Push ((DirInfo)item);
														break;
												}
										}
								}
						} else if (path != mPathStack.Peek ().NativePath) {
								// A full path is resolved through its parent's cached listing; a
								// file or an unknown path leaves the current folder in place. Only
								// one level is pushed, so getPreviousDir returns to the folder
								// shown before.
								if (isFullPath) {
										FileSystemItem targetFile = GetTargetFromCache (path);
										if (targetFile != null && targetFile.isDir ()) {
												mPathStack.Push ((DirInfo)targetFile);
										}
								}
						}
						return populate_list (mPathStack.Peek (), FetchType.FetchIfNeed);
				}

				/// <summary>
				/// Compares names without regard to case, so "Report.PDF" matches "report.pdf"; the
				/// folder listing is fetched first if it is not cached.
				/// </summary>
				public bool ContainsFile (string dirPath, string fileName)
				{	
						// check that path is a valid directory & update list with contents
						return (isDirectory (dirPath) && GetDir (dirPath, FetchType.FetchIfNeed).Any (file => file.Name.ToLower ().Equals (fileName.ToLower ())));
				}

				/// <summary>
				/// Returns a listing without changing the navigation stack. A non-root path must
				/// name a folder found in its parent's cached listing; an unknown path gives null,
				/// which populate_list turns into an empty list.
				/// </summary>
				public List<FileSystemItem> GetDir (string path, FetchType fetchType)
				{
						if (path == rootFolder.NativePath) {
								return populate_list (rootFolder, fetchType);
						}
						return populate_list ((DirInfo)GetTargetFromCache (path), fetchType);
				}

				private void FetchDir (string folderpath)
				{	
						// The entry is created before the server call, and the list is rebuilt in
						// place, files first and subfolders after, so existing references to this
						// cached list see the new content.
						if (!Cache.ContainsKey (folderpath)) {
								Cache.Add (folderpath, new List<FileSystemItem> ());
						}
						List<FileInfo> listFiles;
						List<DirInfo> listDirs;
						cfm.GetAllItemsInFolder (folderpath, out listDirs, out listFiles);
						Cache[folderpath].Clear ();
						foreach (FileInfo finfo in listFiles) {
								Cache[folderpath].Add (finfo);
						}
						foreach (DirInfo dinfo in listDirs) {
								Cache[folderpath].Add (dinfo);
						}
				}

				/// <summary>
				/// Splits a path into parent folder and item name, then looks the name up in the
				/// parent's cached listing. For example, "/Docs/report.pdf" gives folder "/Docs"
				/// and name "report.pdf", while "/Docs" gives folder "/" and name "Docs". Returns
				/// null when the parent has not been listed or holds no item with that exact,
				/// case-sensitive name; the first match wins.
				/// </summary>
				private FileSystemItem GetTargetFromCache (String path)
				{
						//Compute Folder Name					
						string folderName = path.Substring (0, path.LastIndexOf ('/'));						
						folderName = System.IO.Path.GetDirectoryName (path);
						// A parent that resolves to null or empty is treated as the root.
						if (string.IsNullOrEmpty (folderName)) {
								folderName = "/";
						}
						//Compute Item Name						
						string itemName = (folderName == "/") ? path.Substring (1)
								: path.Substring (folderName.Length + 1);
						FileSystemItem result = null;

						if (!Cache.ContainsKey (folderName)) {
								return null;
						}
						//Search Item
						foreach (FileSystemItem item in Cache[folderName]) {
								if (item.isDir ()) {
										/*Compute the folder name*/
										string name = ((DirInfo)item).Name;
										/*Compare with the target folder name*/
										if (name == itemName) {
												result = item;
												break;
										}
								} else {
										string name = ((FileInfo)item).Name;
										if (name == itemName) {
												result = item;
												break;
										}
								}
						}

						return result;
				}

				// loads the folder content (from cache or server) & sorts it
				private List<FileSystemItem> populate_list (DirInfo folder, FetchType fetchType)
				{
						mDirContent.Clear ();
						if (folder != null) {
								// FetchAllways always goes to the server, and FetchIfNeed only
								// when the folder has no Cache entry; any other value reads the
								// cache alone. A null folder yields an empty list.
								if (fetchType == FetchType.FetchAllways || (fetchType == FetchType.FetchIfNeed && !Cache.ContainsKey (folder.NativePath))) {
										FetchDir (folder.NativePath);
								}
								if (Cache.ContainsKey (folder.NativePath)) {
										mDirContent.AddRange (Cache[folder.NativePath]);
								}
						}

						if (mDirContent.Count > 0) {
								switch (mSortType) {
								case SORT_NONE:
										break;
								case SORT_ALPHA:
										// Orders by each item's ToString text, using the current
										// culture's string comparison.
										mDirContent.Sort ((x, y) => string.Compare (x.ToString (), y.ToString ()));
										break;
								case SORT_TYPE:
										// Files come before folders, and within each group items
										// are ordered by extension. For example, "a.txt" sorts
										// after "b.pdf" because ".pdf" < ".txt"; names without a
										// dot have an empty extension and come first.
										mDirContent.Sort ((x, y) => {
												if (x.isFile () && y.isFile ()) {
														return string.Compare (GetExtension (x), GetExtension (y));
												}
												if (x.isDir () && y.isDir ()) {
														return string.Compare (GetExtension (x), GetExtension (y));
												}
												if (x.isFile () && y.isDir ()) {
														return -1;
												}
												return 1;
										});
										break;
								case SORT_SIZE:
										// Files come before folders; files are ordered by Size and
										// folders by Count, both ascending.
										mDirContent.Sort ((x, y) => {
												if (x.isFile () && y.isFile ()) {
														long sizeX = ((FileInfo)x).Size;
														long sizeY = ((FileInfo)y).Size;
														if (sizeX < sizeY) {
																return -1;
														}
														if (sizeX == sizeY) {
																return 0;
														}
														return 1;
												}
												if (x.isDir () && y.isDir ()) {
														int countX = ((DirInfo)x).Count;
														int countY = ((DirInfo)y).Count;
														if (countX < countY) {
																return -1;
														}
														if (countX == countY) {
																return 0;
														}
														return 1;
												}
												if (x.isFile () && y.isDir ()) {
														return -1;
												}
												return 1;
										});
										break;
								}
						}
						return mDirContent;
				}

				/// <summary>
				/// Takes the text from the last dot onward, so "archive.tar.gz" gives ".gz".
				/// </summary>
				private static string GetExtension (FileSystemItem item)
				{
						string name = item.ToString ();
						int dot = name.LastIndexOf ('.');
						return (dot >= 0) ? name.Substring (dot) : "";
				}

				public bool RenameTarget (string filePath, string newName)
				{
						// Only an item already present in a cached listing can be renamed;
						// anything else, or any exception from the server call, yields false.
						// Cache is not updated here, so the old name stays listed until the folder
						// is fetched again.
						FileSystemItem targetFile = GetTargetFromCache (filePath);
						if (targetFile != null && targetFile.isFile ()) {
								FileInfo finfo = (FileInfo)targetFile;
								try {
										cfm.RenameFile (finfo.NativePath, newName);
								} catch (Exception e) {
										return false;
								}
						} else if (targetFile != null && targetFile.isDir ()) {
								DirInfo dir = (DirInfo)targetFile;
								try {
										cfm.RenameDir (dir.NativePath, newName);
								} catch (Exception e) {
										return false;
								}
						} else {
								return false;
						}
						return true;
				}

				public bool MoveTarget (string filePath, string newPath)
				{
						// Same resolution and failure handling as RenameTarget, with the file or
						// folder call chosen by the kind of item found.
						FileSystemItem targetFile = GetTargetFromCache (filePath);
						if (targetFile != null && targetFile.isFile ()) {
								FileInfo finfo = (FileInfo)targetFile;
								try {
										cfm.MoveFile (finfo.NativePath, newPath);
								} catch (Exception e) {
										return false;
								}
						} else if (targetFile != null && targetFile.isDir ()) {
								DirInfo dir = (DirInfo)targetFile;
								try {
										cfm.MoveFolder (dir.NativePath, newPath);
								} catch (Exception e) {
										return false;
								}
						} else {
								return false;
						}
						return true;
				}

				public bool CreateDir (string path, string name)
				{
						// Joins with exactly one slash: path "/Docs/" and name "New" give
						// "/Docs/New" with parent "/Docs". Root "/" gives "/New" with an empty
						// parent once the trailing slash is trimmed.
						string pathName = path;
						if (!pathName.EndsWith ("/")) {
								pathName += "/";
						}
						pathName += name;
						try {
								cfm.CreateFolder (new DirInfo {
										LastModified = DateTime.Now,
										NativeParent = path.TrimEnd (new char[] { '/' }),
										NativePath = pathName,
										Status = DirStatus.Normal,
										Type = DirType.Singletenant
								});
								return true;
						} catch (Exception e) {
								return false;
						}
				}

				public bool DeleteTarget (string path)
				{	
						// The cache lookup only chooses between a file and a folder delete and
						// rejects unknown paths; the path as given, not the item's NativePath, is
						// what goes to the server.
						FileSystemItem targetFile = GetTargetFromCache (path);
						if (targetFile != null && targetFile.isFile ()) {
								try {
										cfm.DeleteFile (path);
								} catch (Exception e) {
										return false;
								}
						} else if (targetFile != null && targetFile.isDir ()) {
								try {
										cfm.DeleteFolder (path);
								} catch (Exception e) {
										return false;
								}
						} else {
								return false;
						}
						return true;
				}

				public bool isDirectory (FileSystemItem item)
				{
						return item.isDir ();
				}

				public bool isDirectory (string filePath)
				{
						FileSystemItem targetFile = GetTargetFromCache (filePath);
						// The root counts as a directory even though it never appears as an entry
						// in any cached listing.
						return isRootPath (filePath) || (targetFile != null && targetFile.isDir ());
				}

				public bool isPrivatePath (FileSystemItem item)
				{
						return isPrivatePath (item.ToString ());
				}

				public bool isPrivatePath (string path)
				{
						// Plain prefix test against PrivateFolderName, which must be set before
						// this is called.
						return path.StartsWith (PrivateFolderName);
				}

				public bool isRootPath (string path)
				{
						return (path == "/");
				}

				public bool isRootPath (FileSystemItem item)
				{
						return isRootPath (item.ToString ());
				}

				public bool IsSharedPath (FileSystemItem item)
				{
						return IsSharedPath (item.ToString ());
				}

				public bool IsSharedPath (string path)
				{
						// Plain prefix test against SharedWithmeFolderName, which must be set
						// before this is called.
						return path.StartsWith (SharedWithmeFolderName);
				}

				public bool IsRootFolder (FileSystemItem item)
				{
						return item.isDir () && IsRootFolder (item.ToString ());
				}

				public bool IsRootFolder (string path)
				{
						// True when the only slash is the leading one, as in "/Docs" and also "/";
						// "/Docs/a" and names with no leading slash give false.
						return path.LastIndexOf ('/') == 0;
				}

				/// <summary>
				/// Searches only the cached listing of dir, without fetching, for entries whose
				/// name starts with fileName, ignoring case under the current culture; a dir that
				/// is not cached gives an empty list.
				/// </summary>
				public List<FileSystemItem> SearchInDirectory (String dir, string fileName)
				{
						List<FileSystemItem> results = new List<FileSystemItem> ();
						if (Cache.ContainsKey (dir)) {
								foreach (FileSystemItem item in Cache[dir]) {
										if (item.isDir ()) {
												DirInfo finfo = (DirInfo)item;
												if (finfo.Name.StartsWith (fileName, StringComparison.CurrentCultureIgnoreCase)) {
														results.Add (finfo);
												}
										} else {
												FileInfo finfo = (FileInfo)item;
												if (finfo.Name.StartsWith (fileName, StringComparison.CurrentCultureIgnoreCase)) {
														results.Add (finfo);
												}
										}
								}
						}
						return results;
				}

				public long getDirSize (string path)
				{
						FileSystemItem targetFile = GetTargetFromCache (path);
						if (targetFile != null && targetFile.isDir ()) {
								// Reports the folder's Count as stored in its cached entry, and -1
								// for a file or an unknown path.
								return ((DirInfo)targetFile).Count;
						} else {
								return -1;
						}

				}

				public float GetTotalSpace (QuotaType type)
				{
						return (type == QuotaType.Public) ? quotaPublic : quotaPrivate;
				}

				public float GetUsedSpace (QuotaType type)
				{
						float quotaUsed = (type == QuotaType.Public) ? quotaUsedPublic : quotaUsedPrivate;
						// Converts the stored byte count to units of 1024^3, so 2147483648 bytes
						// gives 2.0; GetTotalSpace returns the quota as the service gave it,
						// without conversion.
						return (float)(quotaUsed / Math.Pow (1024, 3));

				}

				public void FetchFile (string filepath, string targetPath, OperationProgressCallback fileDownloadDelegate)
				{
						// Runs synchronously and discards the three out values the download call
						// reports.
						cfm.DownloadFileSync (filepath, targetPath, out _, out _, out _, fileDownloadDelegate);
				}

				public void UploadFile (string filepath, Stream s, OperationProgressCallback fileUploadDelegate)
				{	
						// The stream is closed whether or not the upload throws, so the caller
						// must not reuse it after this call.
						try {
								cfm.UploadFileSync (s, filepath, fileUploadDelegate);
						} finally {
								s.Close ();
						}
				}

				public List<UserData> GetUsers ()
				{

						return this.users;
				}

				public bool ShareFile (string path, string username, double expirationTime, bool readOnly, string password, string comment, List<String> listUser, List<String> listEmail, List<String> listPhone)
				{	
						// A null password is sent as an empty string.
						if (string.IsNullOrEmpty (password)) {
								password = "";
						}
						FileSystemItem targetFile = GetTargetFromCache (path);
						if (targetFile == null) {
								return false;
						}
						// Anything that is not a file is shared as a folder, and the private flag
						// comes from the PrivateFolderName prefix.
						bool isFolder = !targetFile.isFile ();
						bool isPrivate = path.StartsWith (PrivateFolderName);
						return sfm.ShareFile (path, username, isFolder, password, isPrivate, readOnly, expirationTime, comment, listUser, listEmail, listPhone);
				}
					
				/// <summary>
				/// Accepts a certificate only when the platform reports no SSL policy errors. The
				/// constructor adds this to the process-wide ServicePointManager callback, so it
				/// applies to HTTPS connections made through that manager.
				/// </summary>
				private static bool ValidateServerCertficate (object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
				{
						return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
				}
		}
}
