using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LANLALOR.EvmeLio;
using LANLALOR.Utility;
using Xunit;

namespace LANLALOR.Tests
{
    /// <summary>
    /// The player's forms and services, joined as DummyMain's Load joins them (the test runner's own
    /// command line must not reach DummyMain, so Load's steps are taken here).
    /// </summary>
    public class PlayerFixture : IDisposable
    {
        public readonly MediaController Controller = MediaController.GetController();
        public readonly string Media = TestFiles.NewFolder();

        public PlayerFixture()
        {
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Skins"));
            DummyMain main = new DummyMain();
            Controller.MainForm = main;
            typeof(DummyMain).GetField("_controller", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, Controller);
            Controller.ControlForm = new ControlForm();
            Controller.DisplayForm = new DisplayForm();
            Controller.PlayListForm = new PlayListForm();
            Controller.ConfigLoad();
            Controller.ApplyFormOpacities();
            main.AddOwnedForm(Controller.PlayListForm);
            main.AddOwnedForm(Controller.ControlForm);
            main.AddOwnedForm(Controller.DisplayForm);
            Controller.HplSvc = new HplService();
            Controller.CursorSvc = new CursorService(Controller.DisplayForm);
            Controller.FileSvc = new FileService();
            Controller.FavoriteSvc = new FavoriteService();
            Controller.FavoriteSvc.Read();
            Controller.ControlForm.Show();
            Controller.DisplayForm.Show();
            Controller.PlayListForm.Show();
            Pump();
        }

        /// <summary>The forms are closed on the UI thread, not left to the finalizers.</summary>
        public void Dispose()
        {
            Controller.DisplayForm.Dispose();
            Controller.PlayListForm.Dispose();
            Controller.ControlForm.Dispose();
            Controller.MainForm.Dispose();
            Pump();
        }

        /// <summary>A WAV file of the given seconds (8 kHz, 16-bit mono, silent).</summary>
        public string Wave(string name, int seconds)
        {
            string path = Path.Combine(Media, name + ".wav");
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                int data = 16000 * seconds;
                w.Write("RIFF".ToCharArray()); w.Write(36 + data); w.Write("WAVE".ToCharArray());
                w.Write("fmt ".ToCharArray()); w.Write(16); w.Write((short)1); w.Write((short)1);
                w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
                w.Write("data".ToCharArray()); w.Write(data); w.Write(new byte[data]);
            }
            return path;
        }

        /// <summary>A new list holding these files, as the playlist's clear and add do.</summary>
        public void NewList(params string[] files)
        {
            MediaHelper.ClearCurrentPlaylist();
            Controller.PlayListForm.FileAddRange(files);
            Pump();
        }

        public static void Pump()
        {
            DateTimeUtility.WaitTime(150);
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(target, args);
        }

        /// <summary>Hands the next shown form whose type name holds the text to seen, then closes it (ends a modal dialog).</summary>
        public static void CloseWhenShown(string typeName, Action<Form> seen)
        {
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.GetType().Name.Contains(typeName) && form.Visible)
                    {
                        timer.Dispose();
                        seen(form);
                        form.Close();
                        return;
                    }
                }
            };
            timer.Start();
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }
    }

    [CollectionDefinition("Player")]
    public class PlayerCollection : ICollectionFixture<PlayerFixture>
    {
    }
}
