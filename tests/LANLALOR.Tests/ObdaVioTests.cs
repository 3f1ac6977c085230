/*
 * Drives the skin editor form without a user. The Call helper invokes its private methods and
 * event handlers by reflection, and Find looks up controls by name through nested containers. Each
 * test writes a skin into a new folder through LanlalorMediaSkinManager and opens it with
 * LoadSkinFile. It then reads or edits the combo boxes, saves through the menu handlers, and reads
 * the skin back from disk to check what was written.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LANLALOR.EvmeLio.Skin;
using LANLALOR.ObdaVio;
using Xunit;

namespace LANLALOR.Tests
{
    public class ObdaVioTests
    {
        /// <summary>
        /// Only instance methods that are not public are found. Handlers are passed null sender and
        /// args, so they must not use them.
        /// </summary>
        private static object Call(EditorForm form, string method, params object[] args)
        {
            return typeof(EditorForm).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        private static Control Find(Control form, string name)
        {
            // Searches every descendant, not just direct children, and takes the first match. A
            // missing name throws IndexOutOfRangeException rather than returning null.
            return form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void OpenedSkinShowsItsChoicesAndSaveWritesTheEditedValues()
        {
            string dir = TestFiles.NewFolder();
            // The image files are empty; only their names count. The Contains check below shows
            // the play button combo offers files found in the skin folder, not just the one the
            // skin names.
            File.WriteAllBytes(Path.Combine(dir, "play.png"), new byte[0]);
            File.WriteAllBytes(Path.Combine(dir, "stop.png"), new byte[0]);
            LanlalorMediaSkinItem skin = new LanlalorMediaSkinItem();
            skin.PlayBtnImagePath = "play.png";
            skin.BarColor = "Red";
            LanlalorMediaSkinManager.GetInstance().WriteSkinItem(dir, skin);

            using (EditorForm form = new EditorForm())
            {
                form.Show();
                Call(form, "LoadSkinFile", dir);
                ComboBox play = (ComboBox)Find(form, "cbPlayBtnImage");
                Assert.Contains("stop.png", play.Items.OfType<string>());
                Assert.Equal("play.png", play.Text);
                Assert.Equal("Red", Find(form, "cbBarColor").Text);

                play.Text = "stop.png";
                Find(form, "cbBarColor").Text = "Blue";
                Call(form, "mnFileSave_Click", null, null);
            }

            LanlalorMediaSkinItem saved = LanlalorMediaSkinManager.GetInstance().GetSkinItem(dir);
            Assert.Equal("stop.png", saved.PlayBtnImagePath);
            Assert.Equal("Blue", saved.BarColor);
            // Name was never set on the written skin, yet the saved one carries the folder's name,
            // so saving fills it from the folder.
            Assert.Equal(Path.GetFileName(dir), saved.Name);
        }

        [Fact]
        public void SaveAsMovesTheSkinThatSaveThenOverwrites()
        {
            string dir = TestFiles.NewFolder(), other = TestFiles.NewFolder();
            LanlalorMediaSkinManager.GetInstance().WriteSkinItem(dir, new LanlalorMediaSkinItem());
            using (EditorForm form = new EditorForm())
            {
                form.Show();
                Call(form, "LoadSkinFile", dir);
                ((FolderBrowserDialog)typeof(EditorForm).GetField("fbDlg", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).SelectedPath = other;
                // This must be armed before the Save As call, which shows a modal DialogForm and
                // does not return until that form closes. The timer's ticks run inside the modal
                // loop, press OK, and then close the form.
                PlayerFixture.CloseWhenShown("DialogForm", dialog =>
                {
                    foreach (Button button in AllButtons(dialog))
                        if (button.Text == "OK") { button.PerformClick(); return; }
                });
                Call(form, "mnFileSaveAs_Click", null, null);
                Assert.True(File.Exists(Path.Combine(other, "Skin.xml")));

                Find(form, "cbBarColor").Text = "Blue";
                // After Save As, a plain Save goes to the new folder: the assertion reads Blue
                // from other, not from dir.
                Call(form, "mnFileSave_Click", null, null);
            }
            Assert.Equal("Blue", LanlalorMediaSkinManager.GetInstance().GetSkinItem(other).BarColor);
        }

        private static System.Collections.Generic.IEnumerable<Button> AllButtons(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                // Depth-first recursion, so buttons inside panels or other containers of the
                // dialog are found as well as top-level ones.
                if (child is Button) yield return (Button)child;
                foreach (Button button in AllButtons(child)) yield return button;
            }
        }

        [Fact]
        public void NewClearsTheForm()
        {
            string dir = TestFiles.NewFolder();
            LanlalorMediaSkinItem skin = new LanlalorMediaSkinItem();
            skin.PlsSelectBackColor = "Red";
            LanlalorMediaSkinManager.GetInstance().WriteSkinItem(dir, skin);
            using (EditorForm form = new EditorForm())
            {
                form.Show();
                Call(form, "LoadSkinFile", dir);
                Assert.Equal("Red", Find(form, "cbPlsSelectBackColor").Text);
                // New empties the name and the combo boxes, including a colour that the loaded
                // skin had set.
                Call(form, "mnNew_Click", null, null);
                Assert.Equal(string.Empty, Find(form, "txtName").Text);
                Assert.Equal(string.Empty, Find(form, "cbPlayBtnImage").Text);
                Assert.Equal(string.Empty, Find(form, "cbPlsSelectBackColor").Text);
            }
        }
    }
}
