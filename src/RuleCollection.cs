/*
 * Builds installable rule entries from a "rules" XML element, one entry per child element, with
 * each entry's files placed in the product's user app-data folder. Each entry works out its status
 * from whether every local file exists, its availability flag, and the version in its .rul file's
 * Details section. Install downloads the entry's files from a base URL and Remove deletes them.
 * Both check every local path against the data folder before touching any file, then recompute the
 * status. The collection creates the rule-set folder when it is constructed and returns lists of
 * entries filtered by status.
 */
using ITools.Freedomscientific;
using Ini.Net;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace FSRInstaller
{
    /// <summary>
    /// Pairs a download path, relative to a base URL, with the full local path the file is written
    /// to.
    /// </summary>
    struct RFile
    {
        internal string LocalFile { get; set; }
        internal string RemoteFile { get; set; }

        internal RFile(string r, string l)
        {
            RemoteFile = r;
            LocalFile = l;
        }        
    }
    class Rule
    {
        string setPath { get; set; }
        internal enum StatusType { Available, Installed, UpdateAvailable, NotAvailable, NotAvailableInstalled }
        /// <summary>
        /// Indexed by the StatusType values, so the order must match the enum;
        /// NotAvailableInstalled shows the same text as Installed.
        /// </summary>
        string[] StatusNames = { "Elérhető", "Telepített", "Frissítés elérhető", "Nem elérhető", "Telepített" };

        internal string Title { get; private set; }
        internal string Version { get; private set; }
        internal string Description { get; private set; }
        internal string FileName { get; private set; }
        List<RFile> Files = new List<RFile>();
        ProductInfo SetProduct { get; set; }
        internal string rulFilename { get { return String.Format("{0}\\{1}\\{2}.rul", setPath, RuleCollection.rulesDir, FileName); } }
        internal string qryFilename { get { return String.Format("{0}\\{1}\\{2}.qry", setPath, RuleCollection.rulesDir, FileName); } }
        internal bool Available { get; private set; }

        internal StatusType Status { get; set; }
        internal string StatusName { get { return StatusNames[(int)Status]; } }

        internal Rule(XElement x, ProductInfo fsp) { Set(x, fsp); }

        void Set(XElement x, ProductInfo fsp)
        {
            SetProduct = fsp;
            if (SetProduct == null)
                throw new ArgumentNullException();
            setPath = SetProduct.UserAppDataPath;
            // A missing child element makes Element return null, so the Value read throws
            // NullReferenceException.
            Title = x.Element("title").Value;
            Version = x.Element("version").Value;
            Description = x.Element("description").Value;
            FileName = x.Element("file").Value;
            // For file "word" the remote path is "word/RuleSets/word.rul" and the local path is
            // "{setPath}\RuleSets\word.rul", so every rule has at least these two files.
            Files.Add(new RFile(String.Format("{0}/{1}/{2}.rul", FileName, RuleCollection.rulesDir, FileName), rulFilename));
            Files.Add(new RFile(String.Format("{0}/{1}/{2}.qry", FileName, RuleCollection.rulesDir, FileName), qryFilename));
            // Accepts only "true" or "false" in any letter case; other text throws
            // FormatException.
            Available = Convert.ToBoolean(x.Element("available").Value);
            foreach (XElement e in x.Element("otherfiles").Elements())
            {
                string n = e.Element("name").Value;
                // An empty name ends the loop, so later entries in otherfiles are ignored.
                if (n == "")
                    break;
                string dir = e.Element("dir").Value;
                // With dir "sub" and name "a.jss" for file "word", the remote path is
                // "word/sub/a.jss" and the local path is "{setPath}\sub\a.jss"; an empty dir drops
                // the folder part.
                string localdir = dir.Length > 0 ? dir + "\\" : "";
                string remotedir = dir.Length > 0 ? dir + "/" : "";
                Files.Add(new RFile(String.Format("{0}/{1}{2}", FileName, remotedir, n), String.Format("{0}\\{1}{2}", setPath, localdir, n)));
            }
            SetStatus();
        }

        void SetStatus()
        {
            // Installed only if every file exists; the first missing file resets the flag and
            // stops the scan.
            bool installed = false;
            foreach (RFile rf in Files)
            {
                if (File.Exists(rf.LocalFile))
                    installed = true;
                else
                {
                    installed = false;
                    break;
                }
            }
            if (installed && Available)
            {
                Status = StatusType.Installed;
                IniFile rulConfig = new IniFile(rulFilename);
                // The versions are compared as exact strings, so "1.0" against "1.00" counts as an
                // update.
                if (rulConfig.ReadString("Details", "Version") != Version)
                    Status = StatusType.UpdateAvailable;
            }
            else if (installed && !Available)
                Status = StatusType.NotAvailableInstalled;
            else
                Status = Available ? StatusType.Available : StatusType.NotAvailable;
        }

        string LocalPathInDataFolder(string localFile)
        {
            // The trailing separator keeps a sibling folder such as "Data2" from passing a prefix
            // check against "Data".
            string basePath = Path.GetFullPath(setPath + "\\");
            string fullPath = Path.GetFullPath(localFile);
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException(String.Format("A fájl útvonala kívül esik az adatmappán: {0}", localFile));
            return fullPath;
        }

        internal void Install(string u)
        {
            // Every path is checked before any download, so one bad path stops the install before
            // any file is written.
            foreach (RFile rf in Files)
                LocalPathInDataFolder(rf.LocalFile);
            using (System.Net.WebClient c = new System.Net.WebClient())
            {
                foreach (RFile rf in Files)
                    c.DownloadFile(String.Format("{0}/{1}", u, rf.RemoteFile), LocalPathInDataFolder(rf.LocalFile));
            }
            SetStatus();
        }

        internal void Remove()
        {
            foreach (RFile rf in Files)
                LocalPathInDataFolder(rf.LocalFile);
            // File.Delete does nothing for a file that is already missing, so a partly installed
            // rule can still be removed.
            foreach (RFile rf in Files)
                File.Delete(LocalPathInDataFolder(rf.LocalFile));
            SetStatus();
        }
        public override string ToString()
        {          
            return Title;
        }
    }

    class RuleCollection
    {
        internal static readonly string rulesDir = "RuleSets";
        ProductInfo SetProduct { get; set; }
        string Url { get; set; }
        internal List<Rule> Rules = new List<Rule>();
        internal int Count { get { return Rules.Count; } }

        internal RuleCollection(XElement x, ProductInfo p) : this(p) { Set(x); }

        internal RuleCollection(ProductInfo p)
        {
            SetProduct = p;
            // Uses the same "{UserAppDataPath}\RuleSets" folder that the rule file paths point
            // into.
            if (!Directory.Exists(String.Format("{0}\\{1}", p.UserAppDataPath, rulesDir)))
                Directory.CreateDirectory(String.Format("{0}\\{1}", p.UserAppDataPath, rulesDir));
        }
        void Set(XElement x)
        {
            XDocument xmlDoc = new XDocument(x);
            // The wrapped root must be named "rules"; otherwise Element returns null and the loop
            // throws.
            foreach (XElement e in xmlDoc.Element("rules").Elements())
                Rules.Add(new Rule(e, SetProduct));
        }

        internal void Add(Rule r)
        {
            Rules.Add(r);
        }

        internal List<Rule> getUpdateable()
        {
            return Rules.Where(e => e.Status == Rule.StatusType.UpdateAvailable).ToList<Rule>();
        }
        internal List<Rule> getAvailable()
        {
            return Rules.Where(e => e.Status == Rule.StatusType.Available).ToList<Rule>();
        }

        /// <summary>
        /// Counts a rule as installed when its files are present, whether or not it is current or
        /// still offered.
        /// </summary>
        internal List<Rule> getInstalled()
        {
            return Rules.Where(e => e.Status == Rule.StatusType.Installed || e.Status == Rule.StatusType.UpdateAvailable || e.Status == Rule.StatusType.NotAvailableInstalled).ToList<Rule>();
        }

        internal List<Rule> getNotAvailable()
        {
            // Returns only rules that are installed but no longer offered, not those with status
            // NotAvailable.
            return Rules.Where(e => e.Status == Rule.StatusType.NotAvailableInstalled).ToList<Rule>();
        }

        internal List<Rule> GetActiveList()
        {
            // Keeps every rule except those that are neither offered nor installed.
            return Rules.Where(e => e.Status != Rule.StatusType.NotAvailable).ToList<Rule>();
        }
    }

}
