/*
 * Gives true for any non-null, non-empty string, including whitespace-only ones.
 */
namespace Utils
{
    public static class StringExtension
    {
        public static bool IsNotNullAndEmpty(this string str)
        {
            return !string.IsNullOrEmpty(str);
        }
    }
}
