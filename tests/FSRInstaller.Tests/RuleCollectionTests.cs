/*
 * Checks RuleCollection and Rule in-process against TestCatalog catalogs. The tests cover which
 * lists each rule set falls into for a mix of catalog flags and installed files. They also cover
 * what Install and Remove do to the data folder and to a rule's status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace FSRInstaller.Tests
{
    public class RuleCollectionTests
    {
        static string Names(List<Rule> l)
        {
            // Joins file names with commas, so a list's members and their order can be compared as
            // one string.
            return String.Join(",", l.Select(r => r.FileName));
        }

        [Fact]
        public void StatusFollowsCatalogAndInstalledFiles()
        {
            TestCatalog c = new TestCatalog();
            c.Add("Avail", "1", true);
            c.Add("Inst", "1", true);
            c.Installed("Inst", "[Details]\nVersion=1\n");
            c.Add("Old", "2", true);
            c.Installed("Old", "[Details]\nVersion=1\n");
            // NoVer's .rul has no [Details] section, yet it counts as updateable, like Old.
            c.Add("NoVer", "1", true);
            c.Installed("NoVer", "[Other]\nVersion=1\n");
            // Part has its .rul and .qry but lacks js/a.jsb, so it counts as available rather than
            // installed.
            c.Add("Part", "1", true, "js/a.jsb");
            c.Installed("Part", "[Details]\nVersion=1\n");
            // Gone is neither available nor installed and appears in no list. GoneInst, installed
            // with an empty .rul, counts as installed and not available, but not as updateable.
            c.Add("Gone", "1", false);
            c.Add("GoneInst", "1", false);
            c.Installed("GoneInst", "");
            RuleCollection rules = c.Load();

            Assert.Equal("Old,NoVer", Names(rules.getUpdateable()));
            Assert.Equal("Avail,Part", Names(rules.getAvailable()));
            Assert.Equal("Inst,Old,NoVer,GoneInst", Names(rules.getInstalled()));
            Assert.Equal("GoneInst", Names(rules.getNotAvailable()));
            // The active list keeps catalog order and leaves out only Gone.
            Assert.Equal("Avail,Inst,Old,NoVer,Part,GoneInst", Names(rules.GetActiveList()));
        }

        [Fact]
        public void InstallDownloadsEveryFile()
        {
            TestCatalog c = new TestCatalog();
            // Each catalog file holds its own "dir/name" text, so each check below shows which
            // source file was copied to which place.
            c.Add("Foo", "1", true, "js/a.jsb", "/top.txt");
            // The test creates the js folder itself; the RuleSets folder is left for Install to
            // produce.
            Directory.CreateDirectory(Path.Combine(c.Data, "js"));
            Rule r = c.Load().getAvailable().Single();
            r.Install(c.Url);

            Assert.Equal("[Details]\nVersion=1\n", File.ReadAllText(Path.Combine(c.Data, "RuleSets/Foo.rul")));
            Assert.Equal("q", File.ReadAllText(Path.Combine(c.Data, "RuleSets/Foo.qry")));
            Assert.Equal("js/a.jsb", File.ReadAllText(Path.Combine(c.Data, "js/a.jsb")));
            Assert.Equal("/top.txt", File.ReadAllText(Path.Combine(c.Data, "top.txt")));
            Assert.Equal(Rule.StatusType.Installed, r.Status);
        }

        [Fact]
        public void InstallRefusesPathOutOfDataFolderBeforeDownloading()
        {
            TestCatalog c = new TestCatalog();
            // The ".." dir points outside the data folder. The checks below show that neither the
            // .rul nor the outside file gets written.
            c.Add("Foo", "1", true, "../evil.txt");
            Rule r = c.Load().getAvailable().Single();

            Assert.Throws<UnauthorizedAccessException>(() => r.Install(c.Url));
            Assert.False(File.Exists(Path.Combine(c.Data, "RuleSets/Foo.rul")));
            Assert.False(File.Exists(Path.Combine(c.Root, "evil.txt")));
        }

        [Fact]
        public void RemoveDeletesEveryFile()
        {
            TestCatalog c = new TestCatalog();
            c.Add("Foo", "1", true, "/top.txt");
            c.Installed("Foo", "[Details]\nVersion=1\n");
            // Puts top.txt into the data folder by hand, so Remove has all three of Foo's files to
            // delete.
            c.Put("data/top.txt", "");
            Rule r = c.Load().getInstalled().Single();
            r.Remove();

            Assert.Empty(Directory.GetFiles(c.Data, "*", SearchOption.AllDirectories));
            // Foo stays available in the catalog, so after removal its status goes back to
            // Available.
            Assert.Equal(Rule.StatusType.Available, r.Status);
        }
    }
}
