// Stand-in for the string-protection tool's runtime that hid the project's own strings. Its data
// is not here, so each string shows as its id: x18ZyIKtY(804) gives "804".
namespace KwwEQ2M6hhbrjmwdsx
{
    internal class n6u3hYqL6ebsBnngZg
    {
        internal static string x18ZyIKtY(int id)
        {
            return id.ToString();
        }
    }
}
