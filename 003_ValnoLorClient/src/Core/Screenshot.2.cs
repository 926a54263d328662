/*
 * Saves screenshots of bookmaker views, browser pages, bet panels and whole forms as image files
 * under a screenshot root in local application data. Web pages are captured by tiling
 * viewport-sized bitmaps over the page's full scroll size and re-encoding the result. Controls are
 * captured by copying their on-screen pixels, and forms through DrawToBitmap. CreateDirectory
 * builds a timestamped folder per event, and GetScreenshotFileName turns a caption and prefix into
 * a path inside a given folder. SaveScreenshotOfBookmaker, GetScreenshotFromBookieControls and
 * GetScreenshotFromForm log any exception, show a warning box and return false.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Gecko;
using Gecko.Utils;
using ValnoLor.AutoSurf;
using ValnoLor.Client.Controls;
using ValnoLor.Client.Properties;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using Pen = System.Drawing.Pen;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;

namespace ValnoLor.Client.Core
{
    class Screenshot
    {
        /// <summary>
        /// Evaluated once when the type is initialised; it is the parent of every folder from
        /// CreateDirectory and the direct target of form screenshots.
        /// </summary>
        public static string ScreenshotDir = Path.Combine(FileHelper.LocalApplicationDataPath, "Screenshots");

	    public static bool SaveScreenshotOfBookmaker(BookmakerControl bookmakerControl, string pictureInfo, string dir)
	    {
            try
            {
                // A Betfair view is captured from its panel's screen pixels instead of the
                // browser; both paths use the "Bookmaker" prefix, so for the same caption they
                // write the same file name.
                if (bookmakerControl.Bookmaker == BookmakerEnum.Betfair)
                {
                    string finalFile = GetScreenshotFileName(dir, pictureInfo, "Bookmaker");
                    SaveScreenshotOfControl(bookmakerControl.BetfairPanel, finalFile);
                    return true;
                }

                return SaveScreenshotOfWeb(bookmakerControl.Browser, pictureInfo, dir);
            }
            catch (Exception e)
            {
                Log.Print("Error when saving screenshot: " + e, LogLevel.Error);
                XtraMessageBox.Show(strings.Screenshot_Could_not_save + " " + e.Message, strings.Screenshot_Something_went_wrong, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
	    }

	    public static bool SaveScreenshotOfWeb(RebelBrowser browser, string pictureInfo, string dir)
        {
            // Returns false without writing anything when there is no document to render; a blank
            // page at 54 is treated the same way.
            if (browser == null) return false;
            if (browser.Document == null) return false;

            // Only the shared root is created here; the image itself is written into dir, which
            // must already exist.
            if (!Directory.Exists(ScreenshotDir)) Directory.CreateDirectory(ScreenshotDir);
            string url = browser.Document.Url.ToString();
            if (url.ToLowerInvariant().Contains("about:blank")) return false;

            double displayScale = 1.00;
            #region Größe bestimmen
            //scroll==yes außen dran und style(overflow:visible;)) an Body dran, damit ein leeres style vorhanden ist
            browser.Document.DocumentElement.SetAttribute("scroll", "yes");
            browser.Document.Body.SetAttribute("style", "overflow:visible;");

            // Scroll sizes are the full page extent, while client sizes at 65 are the visible
            // viewport that each captured tile covers.
            int htmlh = browser.Document.DocumentElement.ScrollHeight;
            int htmlw = browser.Document.DocumentElement.ScrollWidth;

            int maxh = browser.Document.DocumentElement.ClientHeight;
            int maxw = browser.Document.DocumentElement.ClientWidth;

            // A zero viewport aborts the capture, which also keeps the division at 76 from
            // dividing by zero.
            if (maxh == 0 || maxw == 0) return false; 
            #endregion
            Bitmap picture = new Bitmap(maxw, maxh);
            Bitmap workBmp = new Bitmap(htmlw, htmlh);
            Graphics graphics = Graphics.FromImage(workBmp);
            int topLoc = 0, lSide = 0;
            int hRuns = 0;

            // For example, htmlh 2500 and maxh 800 give 3, so the inner loop takes four rows with
            // tops 2400, 1600, 800 and 0. The last row may run past the page bottom and is clipped
            // by workBmp.
            hRuns = htmlh / maxh;

            #region LOOP - diese Schleife geht die Breite runter.
            const int overlapPixel = 5;
            // Columns step by maxw minus the overlap: with maxw 1000 and htmlw 2500, j runs 0, 1,
            // 2 with left edges 0, 995 and 1990, so each later column overdraws 5 pixels of the
            // one before.
            for (int j = 0; j * maxw < htmlw; j++)
            {
                lSide = (maxw - overlapPixel) * j;

                for (int i = hRuns; i >= 0; i--)
                {
                    topLoc = maxh * i;
                    // Each tile is rendered at page offset (lSide, topLoc) and drawn at that same
                    // offset in workBmp, so the mosaic reproduces page coordinates.
                    picture = WindowsImageCreator.GetBitmap(browser, (uint)lSide, (uint)topLoc, (uint)maxw, (uint)maxh);
                    graphics.DrawImage(picture, lSide, topLoc);
                }
            }
            #endregion

            #region bild erstellen
            // With displayScale 1.00 this is 1.0, so x1 and y1 equal the page size and the redraw
            // only converts to 16-bit RGB555 before the PNG save.
            double mpm = displayScale * 100 * 0.01;
            int x1 = (int)(htmlw * mpm);
            int y1 = (int)(htmlh * mpm);

            Bitmap newimage = new Bitmap(x1, y1, PixelFormat.Format16bppRgb555);
            Graphics graphics1 = Graphics.FromImage(newimage);
            graphics1.DrawImage(workBmp, 0, 0, x1, y1);
            #endregion

            string finalFile = GetScreenshotFileName(dir, pictureInfo, "Bookmaker");

            newimage.Save(finalFile, ImageFormat.Png);

            Cursor.Current = Cursors.Default;

            #region Speicher freigeben...
            // Errors while releasing the bitmaps are swallowed, because the file has already been
            // saved at this point.
            try
            {
                graphics.Dispose();
                graphics1.Dispose();
                picture.Dispose();
                workBmp.Dispose();
                newimage.Dispose();
            }
            catch { }
            #endregion

            return true;
        }

        /// <summary>
        /// For example, caption "A vs B" and prefix "Arb" give "A vs B Arb.png". Illegal characters
        /// are stripped before combining, so the separators in dir are kept.
        /// </summary>
        private static string GetScreenshotFileName(string dir, string pictureInfo, string prefix)
        {
            string finalFile = pictureInfo + " " + prefix + ".png";
            finalFile = StringHelper.FileOrDirectoryNameRemoveIllegalCharacters(finalFile);
            finalFile = Path.Combine(dir, finalFile);
            return finalFile;
        }

        private static void SaveScreenshotOfControl(Control control, string filename)
        {
            // The client rectangle is converted to screen coordinates because CopyFromScreen reads
            // whatever is shown on screen there, including any window that covers the control.
            var screenshotRect = control.RectangleToScreen(control.ClientRectangle);

            using (var screenshot = new Bitmap(screenshotRect.Width, screenshotRect.Height,
                                                   PixelFormat.Format32bppArgb))
            {
                var stageGraphics = Graphics.FromImage(screenshot);

                stageGraphics.CopyFromScreen(screenshotRect.Location, Point.Empty,
                                             control.Size);

                screenshot.Save(filename);
            }
        }


        /// <summary>
        /// info is read in step with bookie by index; idx also advances for controls without an
        /// arb, so captions stay aligned. The search at 162 covers direct children only. A control
        /// lacking the split container ends the run with false, and files already written stay on
        /// disk.
        /// </summary>
        internal static bool GetScreenshotFromBookieControls(BookmakerControl[] bookie, string[] info, string dir)
        {
            try
            {
                int idx = 0;
                foreach (BookmakerControl bc in bookie)
                {
                    if (bc.Arb == null)
                    {
                        idx++;
                        continue;
                    }

                    var bookieControls = bc.Controls.Find("splitContainerBookie", false);
                    if (bookieControls.Length > 0)
                    {
                        var splitContainer = (SplitContainerControl) bookieControls[0];
                        var panel1 = splitContainer.Panel1;
                        string finalFile = GetScreenshotFileName(dir, info[idx], "Arb");
                        SaveScreenshotOfControl(panel1, finalFile);
                        idx++;
                    }
                    else
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                Log.Print("Error when saving bet overview screenshots: " + e, LogLevel.Error);
                XtraMessageBox.Show(strings.Screenshot_Could_not_save + " " + e.Message, strings.Screenshot_Something_went_wrong, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        public static string CreateDirectory(string eventName, string[] participants)
        {
            // The minute-level timestamp is put first so folders sort chronologically. If the
            // cleaned event name still fails validation, only the timestamp is used.
            string dateString = DateTime.Now.ToString("yyyy-MM-dd HH_mm");
            string newDir = dateString + " " + eventName;
            newDir = StringHelper.FileOrDirectoryNameRemoveIllegalCharacters(newDir);

            if (!StringHelper.DirectoryNameIsValid(newDir))
            {
                Log.Print("Invalid path for screenshot, using only date. [" + newDir + "]", LogLevel.Warn);
                newDir = dateString;
            }

            newDir = Path.Combine(ScreenshotDir, newDir);
            DirectoryInfo di = Directory.CreateDirectory(newDir);


            // If the folder cannot be confirmed, images fall back to the shared root instead of
            // failing.
            if (di.Exists) return newDir;

            Log.Print("Could not create screenshot directory! [" + newDir + "]", LogLevel.Error);
            return ScreenshotDir;
        }

        public static bool GetScreenshotFromForm(System.Windows.Forms.Form form)
        {
            try
            {
                // The name holds only date, hour and minute, so two overview captures in the same
                // minute write to the same file.
                string dateString = DateTime.Now.ToString("yyyy-MM-dd_HH_mm") + "_Overview.png";
                using (Bitmap printscreen = new Bitmap(form.Width, form.Height))
                {
                    // DrawToBitmap renders the form at its full outer size, title bar and borders
                    // included, independent of what covers it on screen.
                    form.DrawToBitmap(printscreen, new Rectangle(0, 0, printscreen.Width, printscreen.Height));
                    printscreen.Save(Path.Combine(ScreenshotDir, dateString));
                }
                return true;
            }
            catch (Exception e)
            {
                Log.Print("Error when saving total form screenshot: " + e, LogLevel.Error);
                XtraMessageBox.Show(strings.Screenshot_Could_not_save + " " + e.Message, strings.Screenshot_Something_went_wrong, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }
    }
}
