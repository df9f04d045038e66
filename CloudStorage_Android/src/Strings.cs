/*
 * Holds a user name and password as public string constants.
 */
namespace CloudStorage_Android
{
	public class Strings
	{
        public const string UserName = "demo_user";
        public const string Password = "<PASSWORD>";
	}
}
