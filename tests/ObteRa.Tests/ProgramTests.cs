/*
 * Exercises main-window jobs that need no device: naming a detailed timing, the About dialog, the
 * update check against a file named in the settings, and the installer's commit step. Private
 * members are reached by reflection through MainWindow, and each dialog handler is armed with
 * Ui.OnDialog before the click that opens it, so its timer is already polling when the dialog
 * appears.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using _840HXL_Controller;
using _840HXL_Controller.Properties;
using EDIDManager;
using KMain.KUtility;
using Xunit;

namespace ObteRa.Tests
{
    /// <summary>
    /// The jobs that need no device.
    /// </summary>
    public class ProgramTests
    {
        [Fact]
        public void ResolutionNamesGiveRefreshAndInterlace()
        {
            using (MainWindow main = new MainWindow())
            {
                byte[] p1080 = CEA_Editor.Detailed_Timing.ToBytes(148500, 1920, 280, 88, 44, 1080, 45, 4, 5, false);
                // The interlaced descriptor carries 540 lines, yet the expected name reads 1080i,
                // so the naming doubles the line count for interlaced timings.
                byte[] i1080 = CEA_Editor.Detailed_Timing.ToBytes(74250, 1920, 280, 88, 44, 540, 22, 2, 5, true);

                Assert.Equal("1920x1080 60", main.Call("getUserDefinedResolutionName", new CEA_Editor.Detailed_Timing(p1080)));
                Assert.Equal("1920x1080i 60", main.Call("getUserDefinedResolutionName", new CEA_Editor.Detailed_Timing(i1080)));
            }
        }

        [Fact]
        public void AboutShowsNameAndVersion()
        {
            using (MainWindow main = new MainWindow())
            {
                string product = null, version = null;
                Ui.OnDialog<About>(about =>
                {
                    product = Ui.Find(about, "lblProduct").Text;
                    version = Ui.Find(about, "lblVersion").Text;
                    Ui.Find<Button>(about, "btnOk").PerformClick();
                });

                main.Get<ToolStripMenuItem>("aboutToolStripMenuItem").PerformClick();

                Assert.Equal(FrmMain.PRODUCT_NAME, product);
                // The version label is the assembly version with a "Version " prefix.
                Assert.Equal("Version " + typeof(FrmMain).Assembly.GetName().Version, version);
            }
        }

        [Theory]
        [InlineData("9.0", "Version 9.0 is available (you have 1.0.0.0).")]
        [InlineData("1.0.0", "You have the newest version (1.0.0.0).")]
        [InlineData(null, "The update check failed")]
        public void UpdateCheckComparesWithTheSource(string newest, string message)
        {
            string source = Path.GetTempFileName();
            // GetTempFileName creates the file, so for the null case it is deleted to leave a
            // missing source.
            if (newest == null)
                File.Delete(source);
            else
                File.WriteAllText(source, newest + "\n");
            Settings.Default["UpdateSource"] = source;
            try
            {
                using (MainWindow main = new MainWindow())
                {
                    string shown = null;
                    Ui.OnDialog<AppUpdate>(dialog =>
                    {
                        shown = Ui.Find(dialog, "lblMessage").Text;
                        Ui.Find<Button>(dialog, "btnOk").PerformClick();
                    });

                    main.Get<ToolStripMenuItem>("checkForUpdatesToolStripMenuItem").PerformClick();

                    Assert.StartsWith(message, shown);
                }
            }
            finally
            {
                // Reload drops the unsaved UpdateSource override so later tests see the stored
                // setting, and the finally block does this even when an assertion fails.
                Settings.Default.Reload();
                File.Delete(source);
            }
        }

        [Fact]
        public void InstallerCommitStartsTheProgram()
        {
            // Each numbered folder under /proc is a process whose cmdline holds its command line,
            // so this lists the ids of running ObteRa.exe processes.
            Func<int[]> programs = () => Directory.GetDirectories("/proc")
                .Where(dir => File.Exists(Path.Combine(dir, "cmdline")) && ReadCmdline(dir).Contains("ObteRa.exe"))
                .Select(dir => int.Parse(Path.GetFileName(dir))).ToArray();
            // Instances already running are left out, so only the ones Commit starts get killed.
            int[] before = programs();

            new Installer().Commit(new Hashtable());

            int[] started = null;
            Assert.True(Ui.WaitFor(() => (started = programs().Except(before).ToArray()).Length > 0));
            foreach (int id in started)
                Process.GetProcessById(id).Kill();
        }

        /// <summary>
        /// A process can exit between listing and reading, so an IOException counts as no match.
        /// </summary>
        private static string ReadCmdline(string processFolder)
        {
            try
            {
                return File.ReadAllText(Path.Combine(processFolder, "cmdline"));
            }
            catch (IOException)
            {
                return "";
            }
        }
    }
}
