/*
 * Drives the updater window end to end: each test runs the program's real entry point on its own
 * STA thread, acts on the form at its first idle, and waits until the window closes. Files are
 * fetched from the local test Server, whose status and body the tests swap between clicks, and
 * controls are reached by name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Avatar.Tests
{
    public class FrmUpdaterTests
    {
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Starts Updater.exe's own Main with args and runs job on its window once it is idle;
        /// returns when the window's message loop has ended, which the job must bring about.
        /// </summary>
        static void Start(Action<Form> job, params string[] args)
        {
            // Main sets these only with two or more arguments, so this reset keeps a run without
            // arguments from seeing the last test's values.
            FrmUpdater.DownUrl = FrmUpdater.RestartSoft = null;
            Exception failure = null;
            var thread = new Thread(() =>
            {
                EventHandler idle = null;
                // Unhooking first makes the job run once, at the first idle after the form shows,
                // not on every later idle.
                idle = (s, e) =>
                {
                    Application.Idle -= idle;
                    // A failing job stores its exception and ends the message loop, so the thread
                    // exits and the exception is rethrown here after Join.
                    try { job(Application.OpenForms[0]); }
                    catch (Exception ex) { failure = ex; Application.Exit(); }
                };
                Application.Idle += idle;
                // Calls the real Main through the assembly's entry point, with args wrapped as its
                // single parameter.
                typeof(FrmUpdater).Assembly.EntryPoint.Invoke(null, new object[] { args });
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(30000), "the updater's window did not close");
            if (failure != null)
                throw failure;
        }

        /// <summary>
        /// Searches nested controls too and takes the first match; an unknown name throws instead
        /// of returning null.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        static string WaitForDownload(Form form)
        {
            var label = Find<Label>(form, "lblMsg");
            var stopwatch = Stopwatch.StartNew();
            // Pumps messages until the label shows any text ending in %, an error, or 10 seconds
            // pass; the text is returned either way so the assertion shows what appeared.
            while (!label.Text.EndsWith("%") && !label.Text.Contains("错误") && stopwatch.ElapsedMilliseconds < 10000)
                Application.DoEvents();
            return label.Text;
        }

        [Fact]
        public void WithoutArgumentsShowsSettingsAndCloses()
        {
            IniHelper.WriteBoolean("Main", "AutoUpdate", false);
            string title = null;
            Start(form =>
            {
                title = form.Text;
                Assert.False(Find<Button>(form, "btnRestart").Enabled);
                Assert.False(Find<Button>(form, "btnReDown").Enabled);
                Assert.False(Find<CheckBox>(form, "chkAutoUpdate").Checked);
                Find<Button>(form, "btnExit").PerformClick();
            });
            Assert.EndsWith(" " + App.VERSION, title);
        }

        [Fact]
        public void DownloadsOnFirstTickAndAgainOnReDown()
        {
            string target = Path.Combine(Dir, "soft.bin");
            using (var server = new Server())
            {
                server.Body = new byte[5000];
                new Random(1).NextBytes(server.Body);
                Start(form =>
                {
                    Assert.Equal("当前下载进度：100.00%", WaitForDownload(form));
                    Assert.Equal(server.Body, File.ReadAllBytes(target));
                    var progress = Find<ProgressBar>(form, "progressBar1");
                    Assert.Equal(progress.Maximum, progress.Value);

                    server.Body = Encoding.ASCII.GetBytes("new build");
                    // Checking the file right after the click expects the re-download to finish
                    // before PerformClick returns.
                    Find<Button>(form, "btnReDown").PerformClick();
                    Assert.Equal("new build", File.ReadAllText(target));
                    Find<Button>(form, "btnExit").PerformClick();
                }, server.Url("soft.bin"), target);
            }
        }

        [Fact]
        public void DownloadErrorShowsTheReason()
        {
            using (var server = new Server { Status = 404 })
                Start(form =>
                {
                    string message = WaitForDownload(form);
                    Assert.StartsWith("下载发生错误，请尝试重新升级或联系客服。\n错误原因：", message);
                    Assert.Contains("404", message);
                    Find<Button>(form, "btnExit").PerformClick();
                }, server.Url("missing.exe"), Path.Combine(Dir, "missing.exe"));
        }

        [Fact]
        public void ReDownAfterABrokenDownloadWritesTheFile()
        {
            string target = Path.Combine(Dir, "broken.bin");
            // With Breaks at 1 the first answer is reset after 100000 of the 200000 bytes; the
            // next answer is whole.
            using (var server = new Server { Breaks = 1, Body = new byte[200000] })
                Start(form =>
                {
                    Assert.Contains("错误", WaitForDownload(form));
                    server.Body = Encoding.ASCII.GetBytes("new build");
                    Find<Button>(form, "btnReDown").PerformClick();
                    Assert.Equal("当前下载进度：100.00%", Find<Label>(form, "lblMsg").Text);
                    Assert.Equal("new build", File.ReadAllText(target));
                    Find<Button>(form, "btnExit").PerformClick();
                }, server.Url("broken.bin"), target);
        }

        [Fact]
        public void RestartStartsTheDownloadedSoftware()
        {
            string target = Path.Combine(Dir, "soft.sh"), marker = Path.Combine(Dir, "started.txt");
            File.Delete(marker);
            // Prepares the target as an executable file before the download writes the script into
            // it.
            File.WriteAllText(target, "");
            Process.Start("chmod", "+x " + target).WaitForExit();
            using (var server = new Server { Body = Encoding.ASCII.GetBytes("#!/bin/sh\necho started > " + marker + "\n") })
                Start(form =>
                {
                    WaitForDownload(form);
                    // No exit click follows, so the restart click must itself close the window for
                    // Start to return.
                    Find<Button>(form, "btnRestart").PerformClick();
                }, server.Url("soft.sh"), target);
            // The started script runs on its own, so the marker is polled every 100 ms for up to
            // 10 seconds.
            var stopwatch = Stopwatch.StartNew();
            while (!File.Exists(marker) && stopwatch.ElapsedMilliseconds < 10000)
                Thread.Sleep(100);
            Assert.True(File.Exists(marker));
        }

        [Fact]
        public void ReminderCheckBoxIsSaved()
        {
            Start(form =>
            {
                var box = Find<CheckBox>(form, "chkAutoUpdate");
                // Passing through true makes the change to false fire and save even if false was
                // already stored.
                box.Checked = true;
                box.Checked = false;
                Assert.Contains("AutoUpdate=False", File.ReadAllText(IniHelper.file));
                Find<Button>(form, "btnExit").PerformClick();
            });
            // A new window must show the value the first one saved.
            Start(form =>
            {
                var box = Find<CheckBox>(form, "chkAutoUpdate");
                Assert.False(box.Checked);
                box.Checked = true;
                Assert.Contains("AutoUpdate=True", File.ReadAllText(IniHelper.file));
                Find<Button>(form, "btnExit").PerformClick();
            });
        }
    }
}
