/*
 * Runs the rule set installer from the command line. It reads the catalog address and the user
 * settings folder from the app config, then loads the catalog's rules.xml into a RuleCollection.
 * The code then updates every outdated set, lists the active ones, or installs or removes one
 * named set. Any exception inside the try prints its message to standard error and returns exit
 * code 1; a finished run returns 0.
 */
using ITools.Freedomscientific;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace FSRInstaller
{
    static class Program
    {
        static string CatalogUrl { get { return ConfigurationManager.AppSettings["CatalogUrl"]; } }
        static string UserAppDataPath { get { return ConfigurationManager.AppSettings["UserAppDataPath"]; } }

        /// <summary>
        /// No argument runs the update; "list", "install file" and "remove file" do one job each.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            SaveAboutInfo.SaveIfNeeded();
            try
            {
                // A catalog that cannot be loaded throws here, and the catch below reports it with
                // exit code 1.
                RuleCollection rules = new RuleCollection(XElement.Load(CatalogUrl + "/rules.xml"), new ProductInfo(UserAppDataPath));
                if (args.Length == 0)
                {
                    List<String> updated = Update(rules, CatalogUrl);
                    // The form throws on an empty list, so it only opens when something was updated.
                    if (updated.Count > 0)
                        using (UpdateSummaryForm f = new UpdateSummaryForm())
                        {
                            f.AddList(updated);
                            f.ShowDialog();
                        }
                }
                else if (args.Length == 1 && args[0] == "list")
                {
                    // Prints one tab-separated line per active rule: file name, title, version,
                    // status name and description.
                    foreach (Rule r in rules.GetActiveList())
                        Console.WriteLine(String.Format("{0}\t{1}\t{2}\t{3}\t{4}", r.FileName, r.Title, r.Version, r.StatusName, r.Description));
                }
                else if (args.Length == 2 && args[0] == "install")
                    Find(rules.getAvailable(), args[1]).Install(CatalogUrl);
                else if (args.Length == 2 && args[0] == "remove")
                    Find(rules.getInstalled(), args[1]).Remove();
                else
                {
                    // Any other argument shape prints the usage text and exits with 1, such as an
                    // unknown verb or a verb without its file name.
                    Console.Error.WriteLine("Használat: FSRInstaller.exe [list | install <fájl> | remove <fájl>]");
                    return 1;
                }
            }
            catch (Exception e)
            {
                // Catches a rule set name that Find cannot find, as well as failures inside
                // Install or Remove.
                Console.Error.WriteLine(String.Format("Hiba: {0}", e.Message));
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Installs every outdated rule set again and returns the titles of the updated ones.
        /// </summary>
        internal static List<String> Update(RuleCollection rules, string url)
        {
            List<String> updated = new List<String>();
            // A title is added only after its Install returns. If one install throws, the
            // exception leaves this method, the earlier installs stay in place and no summary is
            // shown.
            foreach (Rule r in rules.getUpdateable())
            {
                r.Install(url);
                updated.Add(r.Title);
            }
            return updated;
        }

        /// <summary>
        /// Matches the file name exactly with ==, so letter case must agree, and the first match
        /// wins. An absent name throws ArgumentException, which Main turns into exit code 1. As a
        /// result, install finds only sets in the available list and remove finds only those in the
        /// installed list.
        /// </summary>
        static Rule Find(List<Rule> l, string file)
        {
            Rule r = l.FirstOrDefault(e => e.FileName == file);
            if (r == null)
                throw new ArgumentException(String.Format("Nincs ilyen szabálykészlet: {0}", file));
            return r;
        }
    }
}
