/*
 * Checks the utility helpers against fixed inputs: time and size formatting, a mouse gesture
 * traced by moving the real cursor, magnet snapping of a form near the screen edge, and a
 * screenshot of a coloured panel. The gesture, magnet and screenshot tests act on the live
 * desktop, so they depend on the real cursor and the primary screen.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using LANLALOR.Utility;
using Xunit;

namespace LANLALOR.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void TimeStringIsHoursMinutesSeconds()
        {
            Assert.Equal("0:00:05", DateTimeUtility.GetTimeString(5));
            // 3661 seconds is 3600 + 60 + 1, giving one hour, one minute and one second; minutes
            // and seconds are padded to two digits, hours are not.
            Assert.Equal("1:01:01", DateTimeUtility.GetTimeString(3661));
        }

        [Fact]
        public void TotalSizeStringIsEmptyForNothingAndReadableOtherwise()
        {
            Assert.Equal(string.Empty, FileUtility.GetTotalSizeString(0));
            Assert.Equal("512B", FileUtility.GetTotalSizeString(512));
            // 1536 * 1024 bytes is 1.5 times 1024 * 1024, so the expected text is MB with one
            // decimal, while 0 bytes gives an empty string rather than 0B.
            Assert.Equal("1.5MB", FileUtility.GetTotalSizeString(1536 * 1024));
        }

        [Fact]
        public void GestureRecordsEachDiagonalStrokeOnceAndNothingWithoutMoving()
        {
            using (MouseGesture gesture = new MouseGesture())
            {
                Cursor.Position = new Point(300, 300);
                gesture.StartGesture();
                // With no cursor movement between start and finish, no strokes are recorded.
                Assert.Empty(gesture.FinishGesture());

                gesture.StartGesture();
                // From (300,300) the cursor moves +30,+30 twice, then -30,+30, then +40,-40;
                // screen y grows downward, and the repeated move must collapse into a single BR,
                // giving BR, BL, UR.
                foreach (Point p in new[] { new Point(330, 330), new Point(360, 360), new Point(330, 390), new Point(370, 350) })
                {
                    Cursor.Position = p;
                    DateTimeUtility.WaitTime(60);
                }
                IList strokes = gesture.FinishGesture();

                Assert.Equal(new object[] { MouseDirectType.BR, MouseDirectType.BL, MouseDirectType.UR }, strokes);
            }
        }

        [Fact]
        public void MagnetSnapsOnlyWithinTheWidth()
        {
            using (Form form = new Form())
            {
                form.StartPosition = FormStartPosition.Manual;
                Rectangle area = Screen.PrimaryScreen.WorkingArea;
                form.Size = new Size(100, 80);
                // The form sits 20 px from the working area's right edge, outside the snap width
                // of 10 passed below, so its Left must stay unchanged.
                form.Location = new Point(area.Right - form.Width - 20, area.Top + 200);
                DesktopMagnetHelper.Perform(form, 10);
                Assert.Equal(area.Right - form.Width - 20, form.Left);
            }
        }

        [Fact]
        public void ScreenShotHoldsTheWindowsPixels()
        {
            using (Form form = new Form())
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(100, 100);
                Panel panel = new Panel();
                panel.Bounds = new Rectangle(10, 10, 60, 40);
                panel.BackColor = Color.FromArgb(0, 128, 255);
                form.Controls.Add(panel);
                form.Show();
                // Waits so the shown form is painted before its pixels are captured.
                DateTimeUtility.WaitTime(300);

                using (Bitmap shot = (Bitmap)ScreenShotUtility.GetScreenShot(panel.Handle, panel.Width, panel.Height))
                {
                    Assert.Equal(new Size(60, 40), shot.Size);
                    // (30, 20) is the centre of the 60x40 panel, away from any edge, and must
                    // match the panel's back colour exactly.
                    Assert.Equal(Color.FromArgb(0, 128, 255).ToArgb(), shot.GetPixel(30, 20).ToArgb());
                }
            }
        }
    }
}
