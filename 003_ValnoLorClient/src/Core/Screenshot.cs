/*
 * Captures bookmaker pages, panels and the main form as image files named with a .png ending.
 * CreateDirectory builds a timestamped per-event folder under ScreenshotDir, and callers pass it
 * back in as dir. GetScreenshotFileName then joins a caption and a suffix into the file name.
 * Gecko pages are rendered tile by tile into one full-page bitmap, WinForms panels are copied from
 * the pixels on screen, and the whole form is drawn with DrawToBitmap. SaveScreenshotOfBookmaker,
 * GetScreenshotFromBookieControls and GetScreenshotFromForm catch exceptions, log them, show a
 * warning box and return false.
 */
using DevExpress.XtraEditors;
using Gecko;
using Gecko.Utils;
using ValnoLor.AutoSurf;
using ValnoLor.Client.Controls;
using ValnoLor.Client.Properties;
using ValnoLor.Common;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using ValnoLor.Logging;
using System.Drawing.Imaging;
using System.Drawing;

namespace ValnoLor.Client.Core
{
	class Screenshot
	{
		#region Properties

		/// <summary>
		/// Root folder for every capture; event folders from CreateDirectory and the form overview
		/// file both sit directly under it.
		/// </summary>
		public static string ScreenshotDir = Path.Combine(FileHelper.LocalApplicationDataPath, "Screenshots");

		#endregion

		#region Public static methods

		public static bool SaveScreenshotOfBookmaker(BookmakerControl bookmakerControl, string pictureInfo, string dir)
		{
			try
			{
				// Betfair Exchange is shown in a native panel rather than the browser, so it is
				// copied from the screen; every other bookmaker goes through the Gecko page
				// capture.
				if (bookmakerControl.Bookmaker == ValnoLor.Common.Constants.BookmakerEnum.BetfairExchange)
				{
					string filename = GetScreenshotFileName(dir, pictureInfo, "Bookmaker");
					SaveScreenshotOfControl(bookmakerControl.BetfairPanel, filename);
					return true;
				}

				// SaveScreenshotOfWeb does not catch, so its exceptions land in the handler below.
				return SaveScreenshotOfWeb(bookmakerControl.Browser, pictureInfo, dir);
			}
			catch (Exception ex)
			{
				Log.Print("Error when saving screenshot: " + ex.ToString(), LogLevel.Error);
				XtraMessageBox.Show(strings.Screenshot_Could_not_save + " " + ex.Message, strings.Screenshot_Something_went_wrong, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			return false;
		}

		public static bool SaveScreenshotOfWeb(RebelBrowser browser, string pictureInfo, string dir)
		{
			if (browser == null)
				return false;

			// Without a loaded document there is no DOM to measure, so nothing is saved and false
			// is returned.
			if (browser.Document == null)
				return false;

			// Create directory if it doesn't exist
			if (!Directory.Exists(Screenshot.ScreenshotDir))
				Directory.CreateDirectory(Screenshot.ScreenshotDir);

			// Get the current url
			string url = ((GeckoWebBrowser)browser).Document.Url.ToString();

			// An empty placeholder page is not worth saving, so it also counts as a failure.
			if (url.ToLowerInvariant().Contains("about:blank"))
				return false;

			double size = 1;

			// Set scroll attribute
			((GeckoDomDocument)((GeckoWebBrowser)browser).Document).DocumentElement.SetAttribute("scroll", "yes");
			((GeckoElement)((GeckoWebBrowser)browser).Document.Body).SetAttribute("style", "overflow:visible;");

			// Take screenshot without the scrollbars
			int height = ((GeckoDomDocument)((GeckoWebBrowser)browser).Document).DocumentElement.ScrollHeight;
			// Scroll sizes give the full page extent, and client sizes give the viewport that one
			// rendered tile covers.
			int width = ((GeckoDomDocument)((GeckoWebBrowser)browser).Document).DocumentElement.ScrollWidth;
			int visibleHeight = ((GeckoDomDocument)((GeckoWebBrowser)browser).Document).DocumentElement.ClientHeight;
			int visibleWidth = ((GeckoDomDocument)((GeckoWebBrowser)browser).Document).DocumentElement.ClientWidth;

			// A zero viewport would also make the ySteps division below throw, so this return
			// guards it.
			if (visibleHeight == 0 || visibleWidth == 0)
				return false; // not visible

			// Create bitmap to save screenshot data
			Bitmap part = new Bitmap(visibleWidth, visibleHeight);
			// Sized to the whole scrollable page; every tile is painted into it at its own page
			// offset.
			Bitmap whole = new Bitmap(width, height);
			// Create a graphics object to paint on the bitmaps
			Graphics g = Graphics.FromImage(whole);

			// Save screenshot
			int x = 0, y = 0;

			// Integer division, so the loop below runs ySteps + 1 rows. For example, height 2500
			// and visibleHeight 800 give ySteps 3 and rows at y = 2400, 1600, 800 and 0, the last
			// one reaching past the page end.
			int ySteps = height / visibleHeight;

			int xSteps = 0;
			// Columns step by visibleWidth - 5, so neighbours overlap by 5 pixels. For example,
			// width 2000 and visibleWidth 1000 give columns at x = 0 and x = 995, and the loop
			// stops when xSteps reaches 2.
			while (xSteps * visibleWidth < width)
			{
				x = (visibleWidth - 5) * xSteps;

				for (int i = ySteps; i >= 0; i--)
				{
					y = visibleHeight * i;

					// The page is rendered straight from Gecko at the given offset, so the area
					// does not have to be scrolled into view.
					part = WindowsImageCreator.GetBitmap(
						(GeckoWebBrowser)browser,
						(uint)x,
						(uint)y,
						(uint)visibleWidth,
						(uint)visibleHeight);

					g.DrawImage(part, x, y);
				}

				xSteps++;
			}

			bool RULER = false;

			if (RULER)
			{
				// draw screen borders to visualize screen resolution
				int borderWidth = 1;
				Pen p = new Pen(Color.Navy, borderWidth);
				float dx = -borderWidth - 1, dy = -borderWidth - 1;
				float cx600 = 600 + borderWidth + 1, cy480 = 480 + borderWidth + 1;
				float cx800 = 800 + borderWidth + 1, cy600 = 600 + borderWidth + 1;
				float cx1024 = 1024 + borderWidth + 1, cy768 = 768 + borderWidth + 1;
				float cx1280 = 1280 + borderWidth + 1, cy1024 = 1024 + borderWidth + 1;

				g.DrawRectangle(p, dx, dy, cx600 + borderWidth, cy480 + borderWidth);
				g.DrawRectangle(p, dx, dy, cx800 + borderWidth, cy600 + borderWidth);
				g.DrawRectangle(p, dx, dy, cx1024 + borderWidth, cy768 + borderWidth);
				g.DrawRectangle(p, dx, dy, cx1280 + borderWidth, cy1024 + borderWidth);

				Font fn = new Font("Arial", 12);
				SolidBrush brush = new SolidBrush(Color.Navy);
				StringFormat format = new StringFormat();
				format.FormatFlags = StringFormatFlags.FitBlackBox;

				g.DrawString("600 x 480", fn, brush, 5, cy480 - 20, format);
				g.DrawString("800 x 600", fn, brush, 5, cy600 - 20, format);
				g.DrawString("1024 x 768", fn, brush, 5, cy768 - 20, format);
				g.DrawString("1280 x 1024", fn, brush, 5, cy1024 - 20, format);
			}

			bool HIGHLIGHT_URL = false;

			if (HIGHLIGHT_URL)
			{ // highlight URL


				SolidBrush myBrush = new SolidBrush(Color.White);
				Rectangle rect = new Rectangle(0, 0, width, 2);
				Region urlShader = new Region(rect);

				g.FillRegion(myBrush, urlShader);

				SolidBrush blackPen = new SolidBrush(Color.Black);
				Font urlFn = new Font("Arial", 12);
				StringFormat urlFormat = new StringFormat();
				urlFormat.FormatFlags = StringFormatFlags.FitBlackBox;

				g.DrawLine(Pens.Black, 0, 0, part.Width, 0);
				g.DrawString(url, urlFn, blackPen, 0, 0, urlFormat);
			}

			// Save data
			double per = size * 100 * 0.01;
			// per is size as a fraction (size 1 gives 1.0), so the output keeps the page size. The
			// copy uses 16-bit RGB555, which has no alpha channel.
			int newWidth = (int)(width * per);
			int newHeight = (int)(height * per);
			Bitmap newScreenshot = new Bitmap(newWidth, newHeight, PixelFormat.Format16bppRgb555);
			Graphics resizedScreenshot = Graphics.FromImage(newScreenshot);

			resizedScreenshot.DrawImage(whole, 0, 0, newWidth, newHeight);

			// The suffix is fixed to "Bookmaker", so a later save with the same caption in the
			// same dir overwrites the earlier file.
			string fileName = GetScreenshotFileName(dir, pictureInfo, "Bookmaker");

			// Save to predefined path
			newScreenshot.Save(fileName, ImageFormat.Png);

			// restore mouse cursor
			Cursor.Current = Cursors.Default;

			try
			{
				g.Dispose();
				resizedScreenshot.Dispose();
				part.Dispose();
				whole.Dispose();
				newScreenshot.Dispose();
			}
			catch { }

			return true;
		}

		private static string GetScreenshotFileName(string dir, string pictureInfo, string prefix)
		{
			// For example, caption "Match 1" and prefix "Arb" give "Match 1 Arb.png". Cleaning
			// runs before dir is joined, so only the name part is changed, never the folder path.
			string filename = pictureInfo + " " + prefix + ".png";
			filename = StringHelper.FileOrDirectoryNameRemoveIllegalCharacters(filename);
			filename = Path.Combine(dir, filename);
			return filename;
		}

		private static void SaveScreenshotOfControl(Control control, string filename)
		{
			// Client area in screen coordinates, because CopyFromScreen works on desktop pixels.
			// Anything covering the control on screen ends up in the image.
			Rectangle bounds = control.RectangleToScreen(control.ClientRectangle);

			using (Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height, PixelFormat.Format32bppArgb))
			{
				Graphics g = System.Drawing.Graphics.FromImage(bitmap);

				g.CopyFromScreen(bounds.Location, Point.Empty, control.Size);

				bitmap.Save(filename);
			}
		}

		/// <summary>
		/// bookie and info are parallel lists matched by index. count advances for skipped entries
		/// too, so info[count] always belongs to the current control.
		/// </summary>
		internal static bool GetScreenshotFromBookieControls(List<BookmakerControl> bookie, List<string> info, string dir)
		{
			try
			{
				int count = 0;
				foreach (BookmakerControl ctrl in bookie)
				{
					if (ctrl.Bet == null) // Skip void bookmakers
					{
						count++;
						continue;
					}

					Control[] panels = ctrl.Controls.Find("splitContainerBookie", false);
					// Searches direct children only. A control without this split container stops
					// the loop with false, and files already written stay on disk.
					if (panels.Length > 0)
					{
						var splitPanel = (DevExpress.XtraEditors.SplitContainerControl)panels[0];
						var panel1 = splitPanel.Panel1;

						string filename = GetScreenshotFileName(dir, info[count], "Arb");
						SaveScreenshotOfControl(panel1, filename);

						count++;
					}
					else
						return false;
				}

				return true;
			}
			catch (Exception ex)
			{
				Log.Print("Error when saving bet overview screenshots: " + ex.ToString(), LogLevel.Error);
				XtraMessageBox.Show(strings.Screenshot_Could_not_save + " " + ex.Message, strings.Screenshot_Something_went_wrong, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			return false;
		}

		public static string CreateDirectory(string eventName, string[] participants)
		{
			// Minute-level timestamp that uses underscores instead of colons between hour and
			// minute. Two events in the same minute differ only by the event name.
			string prefix = DateTime.Now.ToString("yyyy-MM-dd HH_mm");

			string dir = prefix + " " + eventName;

			dir = StringHelper.FileOrDirectoryNameRemoveIllegalCharacters(dir);

			// If the cleaned name is still not usable, the timestamp alone is used as the folder
			// name.
			if (!StringHelper.DirectoryNameIsValid(dir))
			{
				Log.Print("Invalid path for screenshot, using only date. [" + dir + "]", LogLevel.Warning);
				dir = prefix;
			}

			dir = Path.Combine(ScreenshotDir, dir);
			DirectoryInfo info = System.IO.Directory.CreateDirectory(dir);
			
			// If the folder could not be created, the root ScreenshotDir is returned, so callers
			// always get a path to write into.
			if (info.Exists)
				return dir;

			Log.Print("Could not create screenshot directory! [" + dir + "]", LogLevel.Error);
			return ScreenshotDir;
		}

		private static ImageCodecInfo GetEncoderInfo(string mimeType)
		{
			int j;
			ImageCodecInfo[] encoders;
			encoders = ImageCodecInfo.GetImageEncoders();
			for (j = 0; j < encoders.Length; ++j)
			{
				if (encoders[j].MimeType == mimeType)
					return encoders[j];
			}
			return null;
		}

		/// <summary>
		/// DrawToBitmap renders the form's own controls instead of copying screen pixels, so
		/// windows lying over the form are not captured. The file goes directly into ScreenshotDir,
		/// named with the date and minute.
		/// </summary>
		public static bool GetScreenshotFromForm(Form form)
		{
			try
			{
				String date = DateTime.Now.ToString("yyyy-MM-dd_HH_mm");

				string filename = date + "_Overview.png";

				using (Bitmap screenGrab = new Bitmap(form.Width, form.Height))
				{
					// draw the form content to the Bitmap
					form.DrawToBitmap(screenGrab, new Rectangle(0, 0, screenGrab.Width, screenGrab.Height));

					screenGrab.Save(Path.Combine(ScreenshotDir, filename));
				}

				return true;
			}
			catch (Exception ex)
			{
				Log.Print("Error when saving total form screenshot: " + ex.ToString(), LogLevel.Error);
				XtraMessageBox.Show(strings.Screenshot_Could_not_save + " " + ex.Message, strings.Screenshot_Something_went_wrong, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			return false;
		}

		#endregion
	}
}
