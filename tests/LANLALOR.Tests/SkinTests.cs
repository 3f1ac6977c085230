/*
 * Writes a skin item into one of two sibling folders under a fresh temp root, then checks that
 * only that folder is listed as a skin and that its fields read back unchanged.
 */
using System.IO;
using LANLALOR.EvmeLio.Skin;
using Xunit;

namespace LANLALOR.Tests
{
    public class SkinTests
    {
        [Fact]
        public void SkinWrittenToAFolderIsListedAndReadBack()
        {
            string root = TestFiles.NewFolder();
            string skinDir = Directory.CreateDirectory(Path.Combine(root, "Blue")).FullName;
            Directory.CreateDirectory(Path.Combine(root, "NoSkin"));
            LanlalorMediaSkinManager manager = LanlalorMediaSkinManager.GetInstance();
            LanlalorMediaSkinItem item = new LanlalorMediaSkinItem();
            item.BarColor = "Blue";
            item.PlayBtnImagePath = "play.png";

            manager.WriteSkinItem(skinDir, item);

            // The empty NoSkin folder is expected to be skipped, so only the folder holding a
            // written skin is listed.
            Assert.Equal(new[] { "Blue" }, manager.GetSkinNames(root));
            LanlalorMediaSkinItem read = manager.GetSkinItem(skinDir);
            Assert.Equal("Blue", read.BarColor);
            Assert.Equal("play.png", read.PlayBtnImagePath);
        }
    }
}
