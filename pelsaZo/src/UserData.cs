namespace pelsaZo
{
    /// <summary>A colleague as the web services list him: e-mail address and name.</summary>
    public class UserData
    {
        public string Email { get; set; }
        public string Name { get; set; }
    }
}
