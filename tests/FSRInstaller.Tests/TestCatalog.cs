using ITools.Freedomscientific;
using System;
using System.IO;
using System.Xml.Linq;

namespace FSRInstaller.Tests
{
    /// <summary>
    /// A catalog folder, served by its file:// URL, and a data folder, both under a new temporary folder.
    /// </summary>
    class TestCatalog
    {
        internal readonly string Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        internal string Data { get { return Path.Combine(Root, "data"); } }
        internal string Url { get { return new Uri(Path.Combine(Root, "catalog")).AbsoluteUri; } }
        XElement rules = new XElement("rules");

        /// <summary>
        /// Adds a rule set and writes its files into the catalog; each other file is given as "dir/name".
        /// </summary>
        internal void Add(string file, string version, bool available, params string[] others)
        {
            XElement o = new XElement("otherfiles");
            foreach (string s in others)
            {
                string[] d = s.Split('/');
                o.Add(new XElement("file", new XElement("name", d[1]), new XElement("dir", d[0])));
                Put(String.Format("catalog/{0}/{1}", file, s), s);
            }
            rules.Add(new XElement("rule", new XElement("title", file + " title"), new XElement("version", version),
                new XElement("description", "d"), new XElement("file", file), new XElement("available", available), o));
            Put(String.Format("catalog/{0}/RuleSets/{0}.rul", file), String.Format("[Details]\nVersion={0}\n", version));
            Put(String.Format("catalog/{0}/RuleSets/{0}.qry", file), "q");
        }

        /// <summary>
        /// Writes a rule set's .rul, with the given text, and .qry into the data folder.
        /// </summary>
        internal void Installed(string file, string rul)
        {
            Put(String.Format("data/RuleSets/{0}.rul", file), rul);
            Put(String.Format("data/RuleSets/{0}.qry", file), "");
        }

        internal void Put(string path, string content)
        {
            path = Path.Combine(Root, path);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
        }

        internal RuleCollection Load()
        {
            rules.Save(Path.Combine(Root, "catalog/rules.xml"));
            return new RuleCollection(rules, new ProductInfo(Data));
        }
    }
}
