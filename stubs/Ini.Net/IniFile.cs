// Stand-in for the Ini.Net library's IniFile, which NuGet does not serve: reads an .ini file
// through the ini-parser-netstandard package.
using IniParser;
using IniParser.Model;

namespace Ini.Net
{
    public class IniFile
    {
        readonly IniData data;

        public IniFile(string path)
        {
            data = new FileIniDataParser().ReadFile(path);
        }

        /// <summary>
        /// A missing section or key reads as null.
        /// </summary>
        public string ReadString(string section, string key)
        {
            KeyDataCollection keys = data[section];
            return keys != null ? keys[key] : null;
        }
    }
}
