namespace pelsaZo
{
    public class DirInfo : FileSystemItem
    {
        /// <summary>Number of entries in the folder.</summary>
        public int Count { get; set; }
        public DirStatus Status { get; set; }
        public DirType Type { get; set; }
        public string CopiedFrom { get; set; }
    }
}
