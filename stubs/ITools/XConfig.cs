// Stand-in for XConfig of the maker's ITools library: keeps each config name's values in one XML
// file under the user's application data folder, so that they last from one run to the next.
using System;
using System.IO;
using System.Xml.Linq;

namespace ITools
{
    public static class XConfig
    {
        static string FileOf(string configName)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ITools", configName + ".xml");
        }

        public static object GetValue(string configName, string name, object defaultValue)
        {
            string f = FileOf(configName);
            XElement v = File.Exists(f) ? XElement.Load(f).Element(name) : null;
            return v != null ? v.Value : defaultValue;
        }

        public static void SetValue(string configName, string name, object value)
        {
            string f = FileOf(configName);
            Directory.CreateDirectory(Path.GetDirectoryName(f));
            XElement x = File.Exists(f) ? XElement.Load(f) : new XElement("config");
            x.SetElementValue(name, value);
            x.Save(f);
        }
    }
}
