/*
 * Progress report for an upload or download. ICloudFilesManager's UploadFileSync and
 * DownloadFileSync take an OperationProgressCallback, which receives these arguments with byte
 * counts, percentage, transfer rates and elapsed open time.
 */
using System;

namespace pelsaZo
{
    /// <summary>Progress of an upload or download; Item is the file's name.</summary>
    public class FileTransferEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
        public long CurrentBytes { get; set; }
        public long TotalBytes { get; set; }
        public int PercentageProgress { get; set; }
        public long TransferRateTotal { get; set; }
        public long TransferRateCurrent { get; set; }
        public TimeSpan OpenTransferTime { get; set; }
        public string Item { get; set; }
        public object CustomnContext { get; set; }
    }

    public delegate void OperationProgressCallback(FileTransferEventArgs e);
}
