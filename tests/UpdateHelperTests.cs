/*
 * Tests UpdateHelper.CheckNewVersion against canned update XML: the default web proxy points at
 * the local Server, which answers any address with its body, so the update address needs no
 * network. One entry describes the named program and one the updater, and the tests check which
 * new-version flag each version string sets.
 */
using System.Net;
using System.Text;
using Xunit;

namespace Avatar.Tests
{
    public class UpdateHelperTests
    {
        const string Xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Updater>"
            + "<Soft Name=\"Demo\"><Verson>{0}</Verson><Changes>修复错误</Changes><DownUrl2>http://updates.example/Demo.exe</DownUrl2></Soft>"
            + "<Soft Name=\"Updater\"><Verson>{1}</Verson><DownUrl>http://updates.example/Updater.exe</DownUrl></Soft></Updater>";

        /// <summary>
        /// CheckNewVersion with URL_UPDATE_XML reached through a proxy on this machine.
        /// </summary>
        static bool Check(int proxyPort)
        {
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + proxyPort + "/");
            // Clearing the flags first keeps a value left by an earlier check from hiding one this
            // check failed to set.
            Updater.IsNewSoft = Updater.IsNewUpdater = false;
            // The finally restores the old proxy even when the check throws, so later web requests
            // are not redirected.
            try { return UpdateHelper.CheckNewVersion("Demo"); }
            finally { WebRequest.DefaultWebProxy = proxy; }
        }

        [Fact]
        public void EachEntrySetsItsOwnFlag()
        {
            using (var server = new Server())
            {
                // The updater entry carries the running updater's version, so only the program's
                // flag is expected.
                server.Body = Encoding.UTF8.GetBytes(string.Format(Xml, "7.11", App.UPDATER_VERSION));
                Assert.True(Check(server.Port));
                Assert.Equal("7.11", Updater.SoftVerson);
                Assert.Equal("修复错误", Updater.SoftChanges);
                Assert.Equal("http://updates.example/Demo.exe", Updater.SoftDownUrl);
                Assert.Equal("http://updates.example/Updater.exe", Updater.UpdaterDownUrl);
                Assert.True(Updater.IsNewSoft);
                Assert.False(Updater.IsNewUpdater);

                server.Body = Encoding.UTF8.GetBytes(string.Format(Xml, App.VERSION, "7.11"));
                Assert.True(Check(server.Port));
                Assert.Equal("7.11", Updater.UpdaterVerson);
                Assert.False(Updater.IsNewSoft);
                Assert.True(Updater.IsNewUpdater);
            }
        }

        [Fact]
        public void FalseWhenUnreachableOrNotXml()
        {
            // A port with nothing listening and a non-XML body both make the check return false.
            Assert.False(Check(Server.FreePort()));
            using (var server = new Server { Body = Encoding.UTF8.GetBytes("<html>not found") })
                Assert.False(Check(server.Port));
        }
    }
}
