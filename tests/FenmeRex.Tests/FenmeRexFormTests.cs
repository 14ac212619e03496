/*
 * Opens the main form against ShopDatabase and drives it through its private controls and
 * handlers, reached by reflection. DialogAnswers clicks through the message boxes that each action
 * opens. The form saves its last settings to InitData.xml in the program folder after a successful
 * Go and restores them at start. Each test therefore begins and ends with that file deleted. The
 * assembly attribute turns off parallel test runs, because tests share that file, the program
 * folder and, in one test, the PATH variable.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenmeRex.Tests
{
    /// <summary>
    /// The main window's jobs, driven as a user would: its buttons are clicked, and its link and
    /// list handlers are called as their events call them.
    /// </summary>
    public class FenmeRexFormTests : IClassFixture<ShopDatabase>, IDisposable
    {
        private const string TemplateEngine = "Build FrameWork Code (Chinese) TemplateEngine";
        private readonly ShopDatabase _Server;
        private readonly string _InitData;
        private readonly FenmeRex _Form;

        public FenmeRexFormTests(ShopDatabase server)
        {
            _Server = server;
            // Enter's result is joined to the file name by plain concatenation, so it must end
            // with a separator.
            _InitData = ProgramFolder.Enter() + "InitData.xml";
            // With no settings file, the form starts from the configured defaults that the first
            // test checks.
            File.Delete(_InitData);
            _Form = new FenmeRex();
            _Form.Show();
        }

        public void Dispose()
        {
            _Form.Dispose();
            File.Delete(_InitData);
        }

        private T Control<T>(string name)
        {
            // GetField returns null for a name that does not exist, so a renamed control ends in a
            // NullReferenceException here.
            return (T)typeof(FenmeRex).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_Form);
        }

        private void Raise(string handler, EventArgs e)
        {
            // The handler is called with a null sender and the given event data, as its event
            // would call it.
            typeof(FenmeRex).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_Form, new object[] { null, e });
        }

        private CheckedListBox Tables
        {
            get { return Control<CheckedListBox>("chkTableList"); }
        }

        private DialogAnswers Connect(string dataBaseType, string connection)
        {
            Control<ComboBox>("combDataBaseType").SelectedItem = dataBaseType;
            Control<ComboBox>("combConnection").Text = connection;
            // The answers run only while the Connect button's handler runs. Disposing them stops
            // the timer, but the Captions gathered during the connect stay readable for the
            // caller.
            DialogAnswers answers = new DialogAnswers(null);
            Control<Button>("buConnect").PerformClick();
            answers.Dispose();
            return answers;
        }

        [Fact]
        public void StartListsConfigAndRestoresTheLastSettings()
        {
            // The item order is not relied on, so the items are sorted before they are compared.
            Assert.Equal(new[] { "Access", "MsSql2000", "MsSql2005" }, Control<ComboBox>("combDataBaseType").Items.Cast<string>().OrderBy(s => s));
            Assert.Contains("Data Source=127.0.0.1,11433;Initial Catalog=Sample;User ID=sa;Password=sa", Control<ComboBox>("combConnection").Items.Cast<string>());
            Assert.Equal(3, Control<ComboBox>("combTemplate").Items.Count);
            Assert.False(Control<Button>("btGo").Enabled);
            Assert.EndsWith("BuildDocument\\", Control<TextBox>("tbSavePath").Text);

            // Each of the four saved values must reappear in its control when a new form starts.
            File.WriteAllText(_InitData, "<?xml version=\"1.0\" encoding=\"utf-8\" ?><root><DataBaseType>MsSql2000</DataBaseType><SavePath>/tmp/saved</SavePath><Connection>Data Source=elsewhere</Connection><Template>" + TemplateEngine + "</Template></root>");
            using (FenmeRex again = new FenmeRex())
            {
                again.Show();
                Func<string, string> text = name => ((Control)typeof(FenmeRex).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(again)).Text;
                Assert.Equal(new[] { "MsSql2000", "/tmp/saved", "Data Source=elsewhere", TemplateEngine },
                    new[] { text("combDataBaseType"), text("tbSavePath"), text("combConnection"), text("combTemplate") });
            }
        }

        [Fact]
        public void ConnectListsTablesAndAllClearAndTheIdentityRuleSelectThem()
        {
            // A connect that succeeds shows no message box and checks every table and view it
            // lists.
            Assert.Empty(Connect("MsSql2005", _Server.ConnectionString).Captions);
            Assert.Equal(new[] { "OrderLine", "Orders", "OpenOrders" }, Tables.Items.Cast<string>());
            Assert.Equal(3, Tables.CheckedItems.Count);
            Assert.True(Control<Button>("btGo").Enabled);

            // Clear-all and select-all are called through their handlers, as the links would call
            // them.
            Raise("lkClearAll_LinkClicked", new LinkLabelLinkClickedEventArgs(null));
            Assert.Empty(Tables.CheckedItems);
            Raise("lkAll_LinkClicked", new LinkLabelLinkClickedEventArgs(null));
            Assert.Equal(3, Tables.CheckedItems.Count);

            // The TemplateEngine template unchecks the tables without an identity column, and refuses them.
            Control<ComboBox>("combTemplate").SelectedItem = TemplateEngine;
            using (DialogAnswers answers = new DialogAnswers(null))
            {
                Raise("combTemplate_SelectionChangeCommitted", EventArgs.Empty);
                Tables.SetItemChecked(0, true);
                Tables.SetItemChecked(2, true);
                // Each attempt to check a refused item shows one message box with this caption.
                Assert.Equal(new[] { "无法选中", "无法选中" }, answers.Captions);
            }
            Assert.Equal(new[] { "Orders", "OpenOrders" }, Tables.CheckedItems.Cast<string>());
        }

        [Fact]
        public void ConnectionThatFailsIsShownAndListsNothing()
        {
            // The server's port is replaced with 1 and the timeout is set to 5 seconds, so the
            // connect fails within seconds. This works only while the connection string contains
            // "," followed by the port.
            DialogAnswers answers = Connect("MsSql2000", _Server.ConnectionString.Replace("," + _Server.Port, ",1") + ";Connect Timeout=5");
            Assert.Equal(new[] { "Connection DataBase Error!" }, answers.Captions);
            // After the error, the table list stays empty.
            Assert.Empty(Tables.Items);
        }

        [Fact]
        public void GoWritesTheCheckedTablesAndKeepsTheSettings()
        {
            Connect("MsSql2000", _Server.ConnectionString);
            // OrderLine is unchecked, so Table.htm must leave it out.
            Tables.SetItemChecked(Tables.Items.IndexOf("OrderLine"), false);
            Control<ComboBox>("combTemplate").SelectedItem = "HTML database document";
            string save = TestTables.SaveFolder();
            Control<TextBox>("tbSavePath").Text = save;
            using (DialogAnswers answers = new DialogAnswers(null))
            {
                Control<Button>("btGo").PerformClick();
                // A successful Go ends with a single message box captioned "Alert".
                Assert.Equal(new[] { "Alert" }, answers.Captions);
            }
            string table = File.ReadAllText(Path.Combine(save, "Table.htm"));
            Assert.Contains("<a name=\"Orders\"></a>Orders 订单</h3>", table);
            Assert.DoesNotContain("<a name=\"OrderLine\">", table);
            string initData = File.ReadAllText(_InitData);
            // Go writes the save path and template into InitData.xml after it succeeds.
            Assert.Contains("<SavePath>" + save + "</SavePath>", initData);
            Assert.Contains("<Template>HTML database document</Template>", initData);
        }

        [Fact]
        public void GoRefusesWithoutASavePathOrACheckedTable()
        {
            Connect("MsSql2005", _Server.ConnectionString);
            // A blank path is refused first. After a valid folder is set and every table is
            // unchecked, the second Go is refused as well. Each refusal shows one "Alert".
            Control<TextBox>("tbSavePath").Text = " ";
            using (DialogAnswers answers = new DialogAnswers(null))
            {
                Control<Button>("btGo").PerformClick();
                Control<TextBox>("tbSavePath").Text = TestTables.SaveFolder();
                Raise("lkClearAll_LinkClicked", new LinkLabelLinkClickedEventArgs(null));
                Control<Button>("btGo").PerformClick();
                Assert.Equal(new[] { "Alert", "Alert" }, answers.Captions);
            }
            Assert.False(File.Exists(_InitData));
            // After two refused runs, the settings file is still not written and the new save
            // folder is still empty.
            Assert.Empty(Directory.GetFileSystemEntries(Control<TextBox>("tbSavePath").Text));
        }

        [Fact]
        public void BrowseTakesTheChosenFolder()
        {
            string folder = TestTables.SaveFolder();
            // The path is preset, so the folder the Browse button puts into tbSavePath is known.
            Control<FolderBrowserDialog>("folderBrowserDialog1").SelectedPath = folder;
            using (new DialogAnswers(null))
            {
                Control<Button>("btBrowse").PerformClick();
            }
            Assert.Equal(folder, Control<TextBox>("tbSavePath").Text);
        }

        [Fact]
        public void HelpLinkAndLogoOpenTheirAddresses()
        {
            // A browser of the test's own, found through PATH as the program looks for it.
            string bin = TestTables.SaveFolder(), opened = Path.Combine(bin, "opened.txt");
            // This shell script, named IExplore.exe, appends its arguments to opened.txt, one line
            // per call.
            File.WriteAllText(Path.Combine(bin, "IExplore.exe"), "#!/bin/sh\necho \"$@\" >> " + opened + "\n");
            Process.Start("chmod", "+x " + Path.Combine(bin, "IExplore.exe")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // The folder is put before the old PATH, separated by ":", so it is searched first.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                Raise("linkLabel1_LinkClicked", new LinkLabelLinkClickedEventArgs(null));
                Raise("pictureBox1_Click", EventArgs.Empty);
                // The started processes run on their own, so the test waits up to 100 × 50 ms = 5
                // s for both lines.
                for (int i = 0; i < 100 && (!File.Exists(opened) || File.ReadAllLines(opened).Length < 2); i++) Thread.Sleep(50);
            }
            finally
            {
                // PATH is restored in finally, so a failure doesn't leave it changed for later
                // tests.
                Environment.SetEnvironmentVariable("PATH", path);
            }
            // The two processes can finish in either order, so the lines are sorted before they
            // are compared.
            Assert.Equal(new[] { "framework.vendor.example/help/?FenmeRex.htm", "www.vendor.example" }, File.ReadAllLines(opened).OrderBy(s => s));
        }
    }
}
