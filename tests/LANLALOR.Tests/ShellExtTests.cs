/*
 * Tests a shell context-menu extension in three ways: its registry registration, the menu entries
 * it builds for a file selection, and the player process each verb starts. Every test builds its
 * extension through Initialized, which passes file paths in a DropData object. Menu text is read
 * through a helper in the examples program. Verbs are run by passing a marshalled
 * INVOKECOMMANDINFO. The launch test writes a script as the player and sets an InstallPath
 * registry value, and removes that value in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using LANLALOR.EvmeLio.ShellExt;
using Microsoft.Win32;
using Xunit;

namespace LANLALOR.Tests
{
    public class ShellExtTests
    {
        [Fact]
        public void RegistrationWritesTheKeysAndUnregistrationRemovesThem()
        {
            ShellExt.Registration();
            try
            {
                Assert.True(ShellExt.IsRegistration());
                Assert.True(ShellExt.ValidRegistration(Application.StartupPath));
                using (RegistryKey handler = Registry.ClassesRoot.OpenSubKey(@"LanlalorMedia\shellex\ContextMenuHandlers\EvmeLio"))
                {
                    Assert.Equal("{" + ShellExt.GUID_EVMELIO + "}", handler.GetValue(""));
                }
            }
            finally
            {
                ShellExt.Unregistration();
            }
            // After unregistration the whole LanlalorMedia key must be gone, not just the handler
            // subkey.
            Assert.False(ShellExt.IsRegistration());
            Assert.Null(Registry.ClassesRoot.OpenSubKey("LanlalorMedia"));
        }

        [Fact]
        public void CodecVerbIsOfferedOnlyForASingleAviFile()
        {
            string[] playAndAdd = { "1: EvmeLioで再生(&P)", "2: EvmeLioのプレイリストに追加(&A)" };
            // The codec entry appears, third, for a lone .avi file; a mixed selection or a lone
            // .wav gets only play and add.
            Assert.Equal(playAndAdd.Concat(new[] { "3: EvmeLioでコーデック表示(&C)" }), MenuOf("/m/a.avi"));
            Assert.Equal(playAndAdd, MenuOf("/m/a.avi", "/m/b.wav"));
            Assert.Equal(playAndAdd, MenuOf("/m/b.wav"));
        }

        [Fact]
        public void VerbsStartThePlayerFromTheInstallPathWithTheFiles()
        {
            string dir = TestFiles.NewFolder();
            string output = Path.Combine(dir, "args.txt");
            string player = Path.Combine(dir, "EvmeLio.exe");
            // The script writes each argument followed by '|', so a path with a space such as
            // "/m/x y.wav" stays one field.
            File.WriteAllText(player, "#!/bin/sh\nprintf '%s|' \"$@\" > '" + output + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + player + "\"").WaitForExit();
            RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\LANLALOR Project\EvmeLio");
            key.SetValue("InstallPath", dir);
            try
            {
                // Verb index 1 (add) prefixes /a, index 0 (play) passes the files alone, and index
                // 2 (codec) prefixes /c.
                Assert.Equal("/a|/m/x y.wav|/m/b.wav|", Invoke(1, output, "/m/x y.wav", "/m/b.wav"));
                Assert.Equal("/m/a.wav|", Invoke(0, output, "/m/a.wav"));
                Assert.Equal("/c|/m/a.avi|", Invoke(2, output, "/m/a.avi"));
            }
            finally
            {
                RegisterHelper.UnregistInstallPath();
            }
        }

        private static string Invoke(int verb, string output, params string[] files)
        {
            File.Delete(output);
            ShellExt ext = Initialized(files);
            // The menu is queried first, as the shell would, with command ids from 0 to 100.
            ext.QueryContextMenu(new HMenu(IntPtr.Zero), 0, 0, 100, CMF.CMF_NORMAL);
            INVOKECOMMANDINFO ici = new INVOKECOMMANDINFO();
            ici.cbSize = Marshal.SizeOf(typeof(INVOKECOMMANDINFO));
            ici.verb = (uint)verb;
            IntPtr pici = Marshal.AllocHGlobal(ici.cbSize);
            Marshal.StructureToPtr(ici, pici, false);
            Assert.Equal(ShellExt.S_OK, ext.InvokeCommand(pici));
            Marshal.FreeHGlobal(pici);
            // The player runs asynchronously, so this polls up to 100 times at 50 ms (about 5 s),
            // then waits 100 ms more for the write to finish.
            for (int i = 0; i < 100 && !File.Exists(output); i++) Thread.Sleep(50);
            Thread.Sleep(100);
            return File.ReadAllText(output);
        }

        private static string[] MenuOf(params string[] files)
        {
            return LANLALOR.Examples.Program.ContextMenu(Initialized(files));
        }

        private static ShellExt Initialized(string[] files)
        {
            ShellExt ext = new ShellExt();
            // The file paths reach the extension through DropData, and Initialize must report
            // S_OK.
            Assert.Equal(ShellExt.S_OK, ext.Initialize(IntPtr.Zero, new LANLALOR.Examples.Program.DropData(files), 0));
            return ext;
        }
    }
}
