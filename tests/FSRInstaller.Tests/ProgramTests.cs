/*
 * Tests the program end to end. Each test gets its own TestCatalog in a fresh temporary folder,
 * and Run starts a copy of the built program under mono against that catalog. The tests then check
 * exit codes, standard output and the files left in the data folder. Two tests call the code
 * in-process instead: one for the about info store, one for Update and the summary form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ITools;
using ITools.Forms;
using Xunit;

namespace FSRInstaller.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test has its own temporary root,
        /// data folder and app copy.
        /// </summary>
        TestCatalog c = new TestCatalog();

        /// <summary>
        /// Runs a copy of the built program on the test's catalog, data folder and about info store.
        /// </summary>
        int Run(out string output, params string[] args)
        {
            // Saves the catalog's rules.xml first, because the started program loads it from the
            // catalog URL.
            c.Load();
            string app = Path.Combine(c.Root, "app");
            // The app folder is filled once per catalog. The built dlls and exe are copied, and
            // the written config points CatalogUrl and UserAppDataPath at this catalog and its
            // data folder.
            if (!Directory.Exists(app))
            {
                Directory.CreateDirectory(app);
                foreach (string f in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory).Where(f => f.EndsWith(".dll") || f.EndsWith("FSRInstaller.exe")))
                    File.Copy(f, Path.Combine(app, Path.GetFileName(f)));
                File.WriteAllText(Path.Combine(app, "FSRInstaller.exe.config"), String.Format(
                    "<configuration><appSettings><add key='CatalogUrl' value='{0}'/><add key='UserAppDataPath' value='{1}'/></appSettings></configuration>", c.Url, c.Data));
            }
            // Arguments are joined with spaces and not quoted, so each argument must be a single
            // word.
            ProcessStartInfo p = new ProcessStartInfo("mono", "FSRInstaller.exe " + String.Join(" ", args)) { WorkingDirectory = app, UseShellExecute = false, RedirectStandardOutput = true };
            p.EnvironmentVariables["MONO_IOMAP"] = "all";
            // Under mono the application data folder follows XDG_CONFIG_HOME, so the about info
            // file lands in Root/config/ITools, the same place AnotherProductsAboutInfoStops
            // writes its file.
            p.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(c.Root, "config");
            using (Process proc = Process.Start(p))
            {
                // Standard output is read to the end before waiting, so a full pipe cannot block
                // the child process before it exits.
                output = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit();
                return proc.ExitCode;
            }
        }

        string[] DataFiles()
        {
            return Directory.GetFiles(c.Data, "*", SearchOption.AllDirectories);
        }

        [Fact]
        public void InstallListRemove()
        {
            c.Add("Foo", "1", true, "/top.txt");
            string output;
            Assert.Equal(0, Run(out output, "install", "Foo"));
            // Three files result: Foo.rul, Foo.qry and top.txt. The "/top.txt" entry has an empty
            // dir, so that file goes to the data folder root.
            Assert.Equal(3, DataFiles().Length);
            Assert.Equal(0, Run(out output, "list"));
            // Fields are the file name, the catalog title "Foo title", version 1, the installed
            // status name and description "d".
            Assert.Equal("Foo\tFoo title\t1\tTelepített\td", output.Trim());
            Assert.Equal(0, Run(out output, "remove", "Foo"));
            Assert.Empty(DataFiles());
        }

        [Fact]
        public void UnknownRuleSetFails()
        {
            c.Add("Foo", "1", true);
            string output;
            // Bar is not in the catalog, and Foo is available but not installed, so both lookups
            // fail in Find.
            Assert.Equal(1, Run(out output, "install", "Bar"));
            Assert.Equal(1, Run(out output, "remove", "Foo"));
            Assert.Empty(DataFiles());
        }

        [Fact]
        public void AnotherProductsAboutInfoStops()
        {
            c.Add("Foo", "1", true);
            c.Put("config/ITools/About.xml", "<config><Product>Other</Product></config>");
            string output;
            // An about info that names another product makes the run exit with 1, and nothing is
            // installed.
            Assert.Equal(1, Run(out output, "install", "Foo"));
            Assert.Empty(DataFiles());
        }

        [Fact]
        public void SaveIfNeededStoresAboutInfo()
        {
            // Sets the variable in this test process, so that the in-process SaveIfNeeded and
            // XConfig both use Root/config.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(c.Root, "config"));
            SaveAboutInfo.SaveIfNeeded();
            Assert.Equal("FSRInstaller", XConfig.GetValue(AboutConfigStrings.configname, AboutConfigStrings.Product, null));
            Assert.Equal("Installer", XConfig.GetValue(AboutConfigStrings.configname, AboutConfigStrings.ProductTitle, null));
            Assert.True(File.Exists(Path.Combine(c.Root, "config/ITools/About.xml")));
        }

        [Fact]
        public void UpdateReinstallsOutdatedAndSummaryShowsThem()
        {
            // Old is installed at version 1 while the catalog has version 2, so Old is the only
            // updateable set; New is only available.
            c.Add("Old", "2", true);
            c.Add("New", "1", true);
            c.Installed("Old", "[Details]\nVersion=1\n");
            RuleCollection rules = c.Load();
            Assert.Equal(new List<String> { "Old title" }, Program.Update(rules, c.Url));
            Assert.Equal(Rule.StatusType.Installed, rules.Rules[0].Status);
            Assert.Equal(Rule.StatusType.Available, rules.Rules[1].Status);

            using (UpdateSummaryForm f = new UpdateSummaryForm())
            {
                // The titles are added out of order to check that the list box shows them sorted
                // and selects the first one.
                f.AddList(new List<String> { "b", "c", "a" });
                f.Show();
                // Lets the shown form process its pending messages before the list box is read.
                Application.DoEvents();
                ListBox l = f.Controls.OfType<ListBox>().Single();
                Assert.Equal(new[] { "a", "b", "c" }, l.Items.Cast<String>());
                Assert.Equal(0, l.SelectedIndex);
            }
        }
    }
}
