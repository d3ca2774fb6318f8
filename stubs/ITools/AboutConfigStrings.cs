// Stand-in for AboutConfigStrings of the maker's ITools library: the names of the about info's
// config and of its values.
namespace ITools.Forms
{
    public static class AboutConfigStrings
    {
        public const string configname = "About";
        public const string Product = "Product";
        public const string ProductTitle = "ProductTitle";
        public const string ProductVersion = "ProductVersion";
        public const string VersionBuild = "VersionBuild";
        public const string Company = "Company";
        public const string ReleaseYear = "ReleaseYear";
    }
}
