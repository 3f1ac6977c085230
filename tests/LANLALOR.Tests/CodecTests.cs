/*
 * Checks that the ffdshow downloader lists and fetches installers from the address in
 * ffdshow.config, using a local HttpListener on a background thread. The listener serves a page
 * with two installer links, and any request ending in .exe gets a short script body. The test
 * points the config at that page and restores the shipped text in finally. It then checks the
 * returned order, where the downloaded file lands, and that FfdshowInstallForm fills its list
 * without touching controls from another thread. Being in the Player collection, it does not run
 * alongside PlayerTests, which also switch the process-wide CheckForIllegalCrossThreadCalls.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LANLALOR.EvmeLio.Codec;
using Xunit;

namespace LANLALOR.Tests
{
    [Collection("Player")]
    public class CodecTests
    {
        [Fact]
        public void FfdshowInstallersAreListedFromTheConfiguredPageAndDownloaded()
        {
            // Next(1000) gives 0 to 999, so the port falls between 18000 and 18999.
            int port = 18000 + new Random().Next(1000);
            string site = "http://127.0.0.1:" + port + "/";
            string installer = "#!/bin/sh\necho installed\n";
            // The page lists rev100 before rev200, yet both assertions below expect rev200 first,
            // so the downloader does not keep page order.
            string page = "<html><a href=\"" + site + "ffdshow-rev100.exe\">old</a>\n<a href=\"" + site + "ffdshow-rev200.exe\">new</a></html>";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(site);
            listener.Start();
            Thread server = new Thread(delegate()
            {
                try
                {
                    while (listener.IsListening)
                    {
                        // GetContext blocks until a request comes. Closing the listener in finally
                        // ends the wait with an HttpListenerException, which the catch takes so
                        // the thread can finish.
                        HttpListenerContext context = listener.GetContext();
                        byte[] body = Encoding.UTF8.GetBytes(context.Request.Url.AbsolutePath.EndsWith(".exe") ? installer : page);
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (HttpListenerException)
                {
                }
            });
            // As a background thread it cannot keep the test process alive if the listener is
            // never closed.
            server.IsBackground = true;
            server.Start();
            string config = Path.Combine(Application.StartupPath, "ffdshow.config");
            string shipped = File.ReadAllText(config);
            // The config gets the listing address and a blank line. The original text is kept in
            // shipped for the finally block.
            File.WriteAllText(config, site + "listing.html\r\n\r\n");
            try
            {
                FfdshowDownloader downloader = new FfdshowDownloader();
                string[] installers = downloader.GetFfdshowInstallers();
                Assert.Equal(new[] { site + "ffdshow-rev200.exe", site + "ffdshow-rev100.exe" }, installers);

                // A fresh downloader is enough, because only the returned Process's
                // StartInfo.FileName is inspected and nothing is started or awaited here.
                Process process = new FfdshowDownloader().DownloadInstaller(installers[0], false);
                Assert.Equal(installer, File.ReadAllText(process.StartInfo.FileName));
                Assert.Equal("ffdshowInstaller", Path.GetFileName(Path.GetDirectoryName(process.StartInfo.FileName)));

                // the install window lists them from its worker's callback on its own thread
                Control.CheckForIllegalCrossThreadCalls = true;
                using (LANLALOR.EvmeLio.FfdshowInstallForm form = new LANLALOR.EvmeLio.FfdshowInstallForm())
                {
                    form.Show();
                    PlayerFixture.Field<LANLALOR.WCL.LanlalorButton>(form, "btnGetInfo").PerformClick();
                    ListBox list = PlayerFixture.Field<ListBox>(form, "lbInstallers");
                    // The list is filled by a worker, so this polls up to 40 times (40 × 150 ms,
                    // about 6 s) until two entries appear.
                    for (int i = 0; i < 40 && list.Items.Count < 2; i++) PlayerFixture.Pump();
                    Assert.Equal(new[] { "ffdshow-rev200.exe", "ffdshow-rev100.exe" }, list.Items.Cast<string>());
                    Assert.Equal(0, list.SelectedIndex);
                }
            }
            finally
            {
                // The flag is static and process-wide, so it is reset even when an assertion
                // fails.
                Control.CheckForIllegalCrossThreadCalls = false;
                File.WriteAllText(config, shipped);
                listener.Close();
            }
        }
    }
}
