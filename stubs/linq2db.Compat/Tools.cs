// Stands in for linq2db 3.x's LinqToDB.Common.Tools.IsNullOrEmpty(string), which 6.x no longer has
// (its Tools moved to LinqToDB.Internal.Common and takes collections only).
namespace LinqToDB.Common
{
    public static class Tools
    {
        public static bool IsNullOrEmpty(string str) => string.IsNullOrEmpty(str);
    }
}
