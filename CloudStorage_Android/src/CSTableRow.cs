/*
 * Binds a list of FileSystemItem entries to list rows through an ArrayAdapter. Each row gets an
 * icon chosen by file extension or folder state, a size formatted in bytes, Kb, Mb or Gb, and a
 * faded look for non-folder rows when files are to be hidden. Row views are recycled through a
 * ViewHolder kept in each view's Tag, so every bind resets all of the holder's visible state.
 * Selection toggles go through AddMultiPosition, which keeps the shared
 * ClipboardManager.SelectedFiles list and the adapter's own row indexes in step, and Refill
 * replaces the items and drops those indexes.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;
using Java.Lang;
using pelsaZo;
using Android.Graphics;
using Android.Views;
using Android.Net;

namespace CloudStorage_Android
{
    /// <summary>
    /// Caches the four child views of one inflated row so GetView can skip FindViewById when a view
    /// is reused; it derives from Java.Lang.Object because View.Tag only stores Java objects.
    /// </summary>
    class ViewHolder : Java.Lang.Object
    {
        public TextView fileName;
        public TextView fileSize;
        public ImageView fileImage;
        public CheckBox mSelect;
    }

    public class CSTableRow : ArrayAdapter<FileSystemItem>
    {
        const string LOGTAG = "TableRow";

        /// <summary>
        /// Binary units: Kb is 1024, Mb is 1048576 and Gb is 1073741824 bytes.
        /// </summary>
        const int Kb = 1 << 10;
        const int Mb = 1 << 20;
        const int Gb = 1 << 30;

        /// <summary>
        /// Scratch text that GetView rebuilds for each file row before copying it into the size
        /// field.
        /// </summary>
        private string _displaySize;
        /// <summary>
        /// Indexes of rows whose checkbox is shown; they only make sense for the current list
        /// contents.
        /// </summary>
        private readonly List<int> _positions;
        /// <summary>
        /// When true, every row that is not a directory is drawn faded.
        /// </summary>
        private readonly bool _hideFiles;
        /// <summary>
        /// List that GetView indexes by position; Refill keeps it in step with the adapter's own
        /// items.
        /// </summary>
        private readonly List<FileSystemItem> _fileList;

        public CSTableRow(Context context, List<FileSystemItem> fileList, bool hideFiles)
            : base(context, Resource.Layout.FileTableRow2, fileList)
        {
            _fileList = fileList;
            _positions = new List<int>();
            _hideFiles = hideFiles;
        }

        /// <summary>
        /// Replaces both the adapter's items and _fileList with the given list, clears the selected
        /// row indexes because they pointed into the old list, then redraws. Entries in
        /// ClipboardManager.SelectedFiles are left untouched.
        /// </summary>
        public void Refill(List<FileSystemItem> fileList)
        {
            Clear();
            foreach (var item in fileList)
            {
                Add(item);
            }
            _fileList.Clear();
            _fileList.AddRange(fileList);
            _positions.Clear();
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Exact, case-sensitive name match against the current list; returns false when the list
        /// is empty.
        /// </summary>
        public bool Contains(string fileName)
        {
            return _fileList.Any(item => item.Name.Equals(fileName));
        }

        /// <summary>
        /// Toggles selection. The item's membership in ClipboardManager.SelectedFiles decides
        /// whether it is added or removed, and the row index in _positions follows that choice.
        /// _positions holds indexes, so Refill clears it.
        /// </summary>
        public void AddMultiPosition(int index, FileSystemItem item)
        {
            if (ClipboardManager.SelectedFiles.Contains(item))
            {
                if (_positions.Contains(index))
                    _positions.Remove(index);
                ClipboardManager.SelectedFiles.Remove(item);
            }
            else
            {
                _positions.Add(index);
                ClipboardManager.SelectedFiles.Add(item);
            }

            NotifyDataSetChanged();
        }

        /// <summary>
        /// Builds "-", then "d" for a directory, always "r", then "w" only for a shared file that
        /// is not read-only. A folder gives "-dr", a writable shared file "-rw", and a plain file
        /// "-r".
        /// </summary>
        public string getFilePermissions(FileSystemItem file) 
        {
            string permissions = "-";
            if (file.isDir()) permissions += "d";
            permissions +="r";
            if (file.isFile() && file.isShared() && !((SharedFileInfo)file).IsReadOnly) permissions += "w";
            return permissions;
        }


        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;
            var fileInfo = _fileList[position];

            // On first use of a row, the view is inflated without being attached to parent,
            // because the list attaches the returned view itself, and a holder is stored in its
            // Tag; later calls reuse that holder.
            if (convertView == null)
            {
                var inflater = Context.GetSystemService("layout_inflater") as LayoutInflater;
                convertView = inflater.Inflate(Resource.Layout.FileTableRow2, parent, false);
                
                holder = new ViewHolder {
				    fileName = convertView.FindViewById<TextView>(Resource.Id.fileName),
                    fileSize = convertView.FindViewById<TextView>(Resource.Id.fileSize),
                    fileImage = convertView.FindViewById<ImageView>(Resource.Id.fileImage),
                    mSelect = convertView.FindViewById<CheckBox>(Resource.Id.fileCheck)
				};

                convertView.Tag = holder;
            }
            else
            {
                holder = (ViewHolder) convertView.Tag;
            }

            // Visibility is set in both branches because a recycled view may still show the
            // checkbox of the row it held before.
            if (_positions != null && _positions.Contains(position))
            {
                holder.mSelect.Visibility = ViewStates.Visible;
            }
            else
            {
                holder.mSelect.Visibility = ViewStates.Gone;
            }
       
            if (fileInfo != null && fileInfo.isFile())
            {
                var fileName = fileInfo.Name;
                // With no dot, LastIndexOf gives -1, so the whole name becomes the extension:
                // "README" yields "readme" and falls to the default icon, while "a.tar.gz" yields
                // "gz".
                var ext = fileName.Substring(fileName.LastIndexOf(".") + 1);
                // Lowercasing lets "Photo.JPG" match "jpg".
                switch (ext.ToLower())
                {
                    case "pdf":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_pdf);
                        break;
                    case "m4p":
                    case "m4a":
                    case "mp3":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_music);
                        break;
                    case "wma":
                    case "wav":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_wav);
                        break;
                    case "tiff":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_tiff);
                        break;
                    case "gif":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_gif);
                        break;
                    case "jpeg":
                    case "jpg":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_jpg);
                        break;
                    case "bmp":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_bmp);
                        break;
                    case "png":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_png);
                        break;
                    case "ico":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_ico);
                        break;
                    case "ttf":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_psf);
                        break;
                    case "psd":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_psd);
                        break;
                    case "gz":
                    case "gzip":
                    case "rar":
                    case "zip":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_zip);
                        break;
                    case "avi":
                    case "mp4":
                    case "3gp":
                    case "wmv":
                    case "m4v":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_avi);
                        break;
                    case "mov":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_mov);
                        break;
                    case "docx":
                    case "doc":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_doc);
                        break;
                    case "xlsx":
                    case "xls":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_xls);
                        break;
                    case "pptx":
                    case "ppt":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_ppt);
                        break;
                    case "html":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_html);
                        break;
                    case "xml":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_xml);
                        break;
                    case "php":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_php);
                        break;
                    case "js":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_javascript);
                        break;
                    case "fla":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_fla);
                        break;
                    case "swf":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_swf);
                        break;
                    case "txt":
                        holder.fileImage.SetImageResource(Resource.Drawable.ico_txt);
                        break;
                    // apk, jar and any extension not listed share one icon.
                    case "apk":
                    case "jar":
                    default:
                        holder.fileImage.SetImageResource(Resource.Drawable.ic_answer_reject);
                        break;
                }
            }
            else if (fileInfo != null && fileInfo.isDir()) {

                // A folder at row 0 whose NativeParent is ".." gets the cloud folder icon and,
                // further down, an empty size. Other folders show the filled or empty folder icon
                // depending on Count.
                if (position == 0 && ((DirInfo)fileInfo).NativeParent == "..")
                    {
                        holder.fileImage.SetImageResource(Resource.Drawable.folder_cloud);
                    }
                    else
                    {
                        holder.fileImage.SetImageResource(((DirInfo)fileInfo).Count > 0 ? Resource.Drawable.ico_dircontent : Resource.Drawable.ico_dir);
                    }
            }

            if (fileInfo.isFile())
            {
                // Shared files and other files keep their size on different types, so the cast
                // follows isShared.
                var size = (fileInfo.isShared() ? ((SharedFileInfo)fileInfo).Size : ((FileInfo)fileInfo).Size); 

                // A size of exactly 1 Kb, 1 Mb or 1 Gb takes that unit. For example, 1024 is shown
                // as "1.00 Kb", 1536 as "1.50 Kb" and 1023 as "1023.00 bytes".
                if (size >= Gb)
                    _displaySize = string.Format("{0:0.00} Gb ", size / (double)Gb);
                else if (size < Gb && size >= Mb)
                    _displaySize = string.Format("{0:0.00} Mb ", size / (double)Mb);
                else if (size < Mb && size >= Kb)
                    _displaySize = string.Format("{0:0.00} Kb ", size / (double)Kb);
                else
                    _displaySize = string.Format("{0:0.00} bytes ", size);

                holder.fileSize.Text = _displaySize;
            }
            else
            {
                // Anything that is not a file is cast to DirInfo here and shows its Count, for
                // example "12 items".
                if (position == 0 && ((DirInfo) fileInfo).NativeParent == "..")
                    holder.fileSize.Text = "";
                else
                    holder.fileSize.Text = ((DirInfo) fileInfo).Count + " items";
            }
            holder.fileName.Text = fileInfo.Name;

            // Both branches set alpha or colour on every bind, so a recycled row that was faded is
            // restored when it is reused for a normal item.
            if (_hideFiles && !fileInfo.isDir())
            {
                // From SDK 11, where views have Alpha, the views are faded through it. Below it,
                // only the text colour changes and the icon is left as it is.
                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Honeycomb)
                {
                    holder.fileImage.Alpha = 0.4f;
                    holder.fileName.Alpha = 0.4f;
                    holder.fileSize.Alpha = 0.4f;
                }
                else
                {
                    holder.fileName.SetTextColor(Context.Resources.GetColor(Resource.Color.text_item_hidden));
                    holder.fileSize.SetTextColor(Context.Resources.GetColor(Resource.Color.text_item_hidden));
                }
            }
            else
            {
                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Honeycomb)
                {
                    holder.fileImage.Alpha = 1;
                    holder.fileName.Alpha = 1;
                    holder.fileSize.Alpha = 1;
                }
                else
                {
                    // Default greys, darker for the name and lighter for the size, which undo the
                    // hidden-item colour on devices below SDK 11.
                    holder.fileName.SetTextColor(new Color(85, 85, 85));
                    holder.fileSize.SetTextColor(new Color(170, 170, 170));
                }
            }

            return convertView;
        }
    }
}
