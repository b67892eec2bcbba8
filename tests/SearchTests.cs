/*
 * Exercises search from registry entries to listed rows. The fixture registers two packages and
 * writes two icons, and the tests drive a Form1 through its text box, resolve package identifiers
 * and look up icons. SearchRuleTests checks the matching and name parsing rules on plain objects,
 * with no registry or files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace MetroProvider.Tests
{
    /// <summary>
    /// Installs two packages in the current user's registry and icons in the metro_icons folder
    /// that IconDB reads, and removes the packages afterwards. Under the test runner the base
    /// directory has no trailing slash, so the folder and this program's own file stand at the
    /// paths the code computes from it.
    /// </summary>
    public class InstalledPackageTests : IDisposable
    {
        const string szPackageKey = @"Software\Classes\ActivatableClasses\Package\";
        const string szMusic = "Test.ZuneMusic_1.0_x64__abc";
        const string szCalculator = "Test.WindowsCalculator_1.0_x64__abc";

        private string m_szIconFolder = AppDomain.CurrentDomain.BaseDirectory + "metro_icons";

        public InstalledPackageTests()
        {
            // The background host entry sits beside the App entry under the same package, and the
            // identifier test expects only the App entry's value.
            AddPackage(szMusic, "BackgroundTransferHost.1", "Test.ZuneMusic_abc!Background");
            AddPackage(szMusic, "App", "Test.ZuneMusic_abc!App");
            AddPackage(szCalculator, "App", "Test.WindowsCalculator_abc!App");

            Directory.CreateDirectory(m_szIconFolder);
            // ZuneMusic matches a short name and Bing News a spaced-out name. The calculator gets
            // no icon, so its row uses the fallback path checked below.
            foreach (string szName in new[] { "ZuneMusic", "Bing News" })
                using (FileStream theFile = File.Create(Path.Combine(m_szIconFolder, szName + ".ico")))
                    SystemIcons.Application.Save(theFile);
            // The copy puts a real file at ExecutablePath, which onNewItem passes to
            // Icon.ExtractAssociatedIcon for the calculator row.
            File.Copy(typeof(Form1).Assembly.Location, ProgramHelper.ExecutablePath, true);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(szPackageKey + szMusic);
            Registry.CurrentUser.DeleteSubKeyTree(szPackageKey + szCalculator);
        }

        private static void AddPackage(string szPackage, string szServer, string szIdentifier)
        {
            using (RegistryKey theKey = Registry.CurrentUser.CreateSubKey(szPackageKey + szPackage + @"\Server\" + szServer))
                theKey.SetValue("AppUserModelId", szIdentifier);
        }

        [Fact]
        public void TypedQueryListsMatchingPackagesWithTheirIcons()
        {
            using (Form1 theForm = new Form1())
            {
                TextBox queryBox = theForm.Controls.OfType<TextBox>().Single();
                ListView resultList = theForm.Controls.OfType<ListView>().Single();

                // Each assignment raises TextChanged, which clears and refills the list, and the
                // assertions that follow read the list at once.
                queryBox.Text = "test.zune";
                ListViewItem theItem = Assert.Single(resultList.Items.Cast<ListViewItem>());
                // The expected caption follows the parsing shown in
                // FullNameIsParsedIntoCaptionAndNames, and case is ignored.
                Assert.Equal("Test ZuneMusic", theItem.Text, ignoreCase: true);
                Assert.Equal(Path.Combine(m_szIconFolder, "ZuneMusic.ico"), theItem.ImageKey);
                Assert.Equal("Test.ZuneMusic_abc!App", ((MetroApp)theItem.Tag).Identifier);

                queryBox.Text = "test.";
                // ToDictionary throws on a repeated key, so this also shows that the music
                // package, with two server entries, gives one row.
                Dictionary<string, string> rows = resultList.Items.Cast<ListViewItem>().ToDictionary(item => item.Text.ToUpper(), item => item.ImageKey);
                Assert.Equal(2, rows.Count);
                Assert.Equal(Path.Combine(m_szIconFolder, "ZuneMusic.ico"), rows["TEST ZUNEMUSIC"]);
                // With no matching icon file, the row's key falls back to ExecutablePath, and
                // onNewItem stores that file's icon under the same key.
                Assert.Equal(ProgramHelper.ExecutablePath, rows["TEST WINDOWSCALCULATOR"]);
                Assert.True(resultList.SmallImageList.Images.ContainsKey(ProgramHelper.ExecutablePath));

                queryBox.Text = "nothing";
                Assert.Empty(resultList.Items);
            }
        }

        [Fact]
        public void IdentifierSkipsTheBackgroundHostAndIsEmptyForAMissingPackage()
        {
            Assert.Equal("Test.ZuneMusic_abc!App", ProgramHelper.GetMetroPackageIdentifier(szMusic));
            // A missing package yields an empty string, not null.
            Assert.Equal("", ProgramHelper.GetMetroPackageIdentifier("Test.Missing_1.0_x64__abc"));
        }

        [Fact]
        public void IconFallsBackToTheSpacedOutName()
        {
            MetroApp theApp = new MetroApp();
            theApp.FullName = "Microsoft.BingNews_1.0_x64__abc";

            // No icon file is named after the short name BingNews, so the single hit is the
            // spaced-out Bing News icon.
            QueryFile theIcon = (QueryFile)Assert.Single(new IconDB().QueryByMetroApp(theApp));
            Assert.Equal(Path.Combine(m_szIconFolder, "Bing News.ico"), theIcon.Path);
        }
    }

    public class SearchRuleTests
    {
        private static QueryFile NewFile(string szName)
        {
            QueryFile theFile = new QueryFile();
            theFile.FullName = szName;
            return theFile;
        }

        [Fact]
        public void QueryMatchesAWordStartByPrefixInAnyCase()
        {
            List<QueryObject> theFiles = new List<QueryObject> { NewFile("Mail Client"), NewFile("Windows Calculator") };

            // "cAL" matches the start of Calculator in any case. "zzz mail" still finds Mail
            // Client through its second word. "ail" inside a word finds nothing, and neither does
            // a null query.
            Assert.Equal(new[] { "Windows Calculator" }, SearchHelper.QueryByString(theFiles, "cAL").Select(file => file.FullName));
            Assert.Equal(new[] { "Mail Client" }, SearchHelper.QueryByString(theFiles, "zzz mail").Select(file => file.FullName));
            Assert.Empty(SearchHelper.QueryByString(theFiles, "ail"));
            Assert.Empty(SearchHelper.QueryByString(theFiles, null));
            // Doubled and trailing spaces in the name still let "client" match its second word.
            Assert.Single(SearchHelper.QueryByString(new List<QueryObject> { NewFile("Mail  Client ") }, "client"));
        }

        [Fact]
        public void FullNameIsParsedIntoCaptionAndNames()
        {
            MetroApp theApp = new MetroApp();
            theApp.FullName = "Microsoft.ZuneMusic.Extra_1.0_x64__abc";
            // Dots before the underscore become spaces, ShortName is the second dot segment, and
            // SpacedOutName splits it at its capitals.
            Assert.Equal("Microsoft ZuneMusic Extra", theApp.Caption);
            Assert.Equal("ZuneMusic", theApp.ShortName);
            Assert.Equal("Zune Music", theApp.SpacedOutName);

            theApp = new MetroApp();
            theApp.FullName = "Plain.Name";
            Assert.Equal("Plain.Name", theApp.Caption);
            Assert.Null(theApp.ShortName);
            Assert.Null(theApp.SpacedOutName);
        }

        [Fact]
        public void SpaceOutPutsASpaceBeforeEachCapital()
        {
            Assert.Equal("Zune Music Video", SearchHelper.SpaceOutMetroName("ZuneMusicVideo"));
            // Existing spaces are not doubled, and a lone space comes back empty.
            Assert.Equal("Bing News", SearchHelper.SpaceOutMetroName("Bing News"));
            Assert.Equal("", SearchHelper.SpaceOutMetroName(" "));
        }
    }
}
