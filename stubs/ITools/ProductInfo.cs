// Stand-in for ProductInfo of the maker's ITools library, which describes the installed screen
// reader; here it only holds the user settings folder that it is created with.
namespace ITools.Freedomscientific
{
    public class ProductInfo
    {
        public ProductInfo(string userAppDataPath)
        {
            UserAppDataPath = userAppDataPath;
        }

        public string UserAppDataPath { get; private set; }
    }
}
