// Stand-in for QFramework's string extension: the IsNullOrEmpty test the tables call on a string.
namespace QFramework
{
    public static class StringExtension
    {
        public static bool IsNullOrEmpty(this string selfStr)
        {
            return string.IsNullOrEmpty(selfStr);
        }
    }
}
