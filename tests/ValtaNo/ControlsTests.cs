using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LordaNix.PC_CCDP.CCDPCommon;
using TordeRix;
using ValtaNo;
using ValtaNo.ex;
using Xunit;

namespace Tests.ValtaNo {
	public class ControlsTests {
		/// <summary>
		/// Null when the id is unknown or the item is not a TextItem.
		/// </summary>
		static string TextOf(ItemControl c, int id) => (c.FindItem(id) as TextItem)?.Text;

		[Fact]
		public void TitleBuilderShowsItsItemsAndModifiesAfterReset() {
			var title = new CTitle();
			bool leftClicked = false;
			var b = title.Xbuilder.SetLeftImage(Ui.Solid(Color.Red, 20, 20), 20, (it, l) => leftClicked = true)
				.SetTitle("Title").SetRightText("Right").SetLeftText2("Second");
			b.Build();
			using (Ui.Show(title)) {
				title.Refresh();
				Assert.Equal("Title", TextOf(title, b.MiddleId));
				Assert.Equal("Right", TextOf(title, b.RightId));
				// the second left text sits after the first (24), not on it
				Assert.Equal(24, title.FindItem(b.Left2Id).Rectangle.Left);
				Assert.Equal(Color.Red.ToArgb(), Ui.Snap(title).GetPixel(22, 24).ToArgb());
				Ui.Click(title, 22, 24);
				Assert.True(leftClicked);

				// After Reset, Modify calls change the existing items in place instead of adding
				// new ones.
				b.Reset();
				b.ModifyMiddleText("New title").ModifyRightText("New right");
				title.Refresh();
				Assert.Equal("New title", TextOf(title, b.MiddleId));
				Assert.Equal("New right", TextOf(title, b.RightId));

				// the middle item removed on the control itself, and an icon with a palette
				b.ModifyRight2Image(Ui.Solid(Color.Green, 20, 20));
				title.RemoveItem(b.MiddleId);
				var icon = new Bitmap(20, 20, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
				b.ModifyRightText("Right").ModifyRight2Image(icon).ModifyRight3Image(icon);
				// The item holds the very bitmap passed in, not a copy.
				Assert.Same(icon, (title.FindItem(b.Right2Id) as ImageItem).Image);
				Assert.NotNull(title.FindItem(b.Right3Id));
			}
		}

		[Fact]
		public void BottomTabClickFocusesAndLanguageSwitchRedrawsTexts() {
			// CurrentLang is static, so the finally block restores Chinese for the other tests.
			try {
				YTextMap.CurrentLang = Lang.LanguageChn;
				var bottom = new CBottom();
				int clicked = 0;
				bottom.OnItemClick += id => clicked = id;
				using (Ui.Show(bottom)) {
					Ui.Click(bottom, 180, 30);
					Assert.Equal(bottom.TechItemId, clicked);
					Assert.Equal(bottom.TechItemId, bottom.CurrentItem);

					var before = Ui.Snap(bottom);
					YTextMap.CurrentLang = Lang.LanguageEng;
					bottom.SwitchLanguage();
					var after = Ui.Snap(bottom);
					bool Differs(int y0, int y1) => Enumerable.Range(0, bottom.Width).Any(x => Enumerable.Range(y0, y1 - y0).Any(y => before.GetPixel(x, y) != after.GetPixel(x, y)));
					// Only the text band at 54..72 may change on a language switch; the icons
					// above stay the same.
					Assert.False(Differs(2, 50));
					Assert.True(Differs(54, 72));
				}
			} finally {
				YTextMap.CurrentLang = Lang.LanguageChn;
			}
		}

		[Fact]
		public void RowHonoursTheLeftImageSizeAndFallsBackToTheDefaultImage() {
			var row = new CImageTextBuilder().SetLeftImage(Ui.Solid(Color.Red, 100, 100), 24, false).SetTopText("Row").Build(1, 300);
			var row2 = new CImageText { Size = new Size(300, 54) };
			// Nothing listens on port 1, so the download fails and the row must show the blue
			// default image.
			row2.SetImage("http://127.0.0.1:1/none.png", Ui.Solid(Color.Blue, 36, 36), new ImageItem.Builer().Left(null, 36, false).Build());
			using (Ui.Show(row)) using (Ui.Show(row2)) {
				var shot = Ui.Snap(row);
				// The image starts at x 12 and is drawn 24 wide, so x 32 is inside it and x 40 is
				// past it, though the source is 100 wide.
				Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(12 + 20, 27).ToArgb());
				Assert.NotEqual(Color.Red.ToArgb(), shot.GetPixel(12 + 28, 27).ToArgb());
				Ui.Pump(1000);
				Assert.Equal(Color.Blue.ToArgb(), Ui.Snap(row2).GetPixel(12 + 30, 27).ToArgb());
			}
		}

		[Fact]
		public void LongTextWrapsGrowsTheLabelAndCtrlCCopiesTheSelection() {
			var label = new CLabelAutoScrollEx { Width = 200, MainText = "short" };
			using (Ui.Show(label)) {
				int oneLine = label.Height;
				label.MainText = "a long text that cannot stay on one line of a narrow label and must wrap";
				Assert.True(label.Height > 2 * oneLine);
				Assert.Equal(Color.Silver.ToArgb(), Ui.Snap(label).GetPixel(100, label.Height - 1).ToArgb());

				Ui.Raise(label, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 3, 8, 0));
				Ui.Raise(label, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 1, 60, 8, 0));
				label.Refresh();
				Ui.Raise(label, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.C));
				string copied = Clipboard.GetText();
				Assert.False(string.IsNullOrEmpty(copied));
				// The copied text must be a prefix of MainText.
				Assert.StartsWith(copied, label.MainText);
			}
		}

		[Fact]
		public void SelectionFromPastALineEndOrFromTheLastLetterCopiesItsText() {
			var label = new CLabelAutoScrollEx { Width = 200, MainText = "ab\ncdefgh" };
			using (Ui.Show(label)) {
				// The drag starts on the second line; xh is the last pixel of "cdefgh" after the 3
				// px left padding.
				int y2 = label.Height - 8, xh = 3 + Tools.MeasureSize(label.CreateGraphics(), label.TextFont, "cdefgh").Width - 1;
				string Drag(int x1, int ya, int x2, int yb) {
					Clipboard.SetText("none");
					Ui.Raise(label, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x1, ya, 0));
					Ui.Raise(label, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 1, x2, yb, 0));
					label.Refresh();
					Ui.Raise(label, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x2, yb, 0));
					Ui.Raise(label, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.C));
					return Clipboard.GetText();
				}
				// Starting past the end of "ab" adds nothing from the first line.
				Assert.Equal("cdefgh", Drag(150, 8, 150, y2));
				// Dragging left from the last pixel of h leaves h out.
				Assert.Equal("cdefg", Drag(xh, y2, 0, y2));
			}
		}

		[Fact]
		public void TheSettingsRowProgressHidesAfterTheAskedTime() {
			var row2 = new CText2Text { LeftText = "Firmware", TopText = "1.0.2", BottomText = "checking" };
			var bar = row2.Controls.OfType<ProgressBar>().Single();
			using (Ui.Show(row2)) {
				var started = DateTime.Now;
				row2.StartTimeConsumingOperation(50, 1000, 1);
				// the ticks come from the thread pool, which can start them late on a busy machine
				while (!bar.Visible && DateTime.Now - started < TimeSpan.FromSeconds(5)) Ui.Pump(10);
				Assert.InRange(bar.Value, 1, bar.Maximum);
				while (bar.Visible && DateTime.Now - started < TimeSpan.FromSeconds(10)) Ui.Pump(10);
				Assert.False(bar.Visible);
				// The bar must stay up for the asked 1000 ms; 950 leaves room for coarse timers.
				Assert.True(DateTime.Now - started >= TimeSpan.FromMilliseconds(950));
			}
		}

		[Fact]
		public void OverlaysConstructAndTheProgressBarFollowsTheWidth() {
			var layer = new MyOpaqueLayer();
			Assert.NotNull(layer.Controls.OfType<PictureBox>().Single().Image);
			var progress = new MyProgress { Size = new Size(300, 200) };
			using (Ui.Show(layer)) using (Ui.Show(progress)) {
				// The bar is 40 px narrower than the 300 px control.
				Assert.Equal(260, progress.Controls.OfType<ProgressBar>().Single().Width);
			}
		}

		[Fact]
		public void WrappingSplitsATextToTheWidth() {
			const string text = "the quick brown fox jumps over the lazy dog and runs far away";
			using (var bmp = new Bitmap(1, 1))
			using (var g = Graphics.FromImage(bmp)) {
				var font = Common.YFont.TextFont12;
				var lines = Tools.SplitLinesWithWidth(g, font, text, 120);
				Assert.True(lines.Count > 2);
				Assert.All(lines, l => Assert.True(Tools.MeasureSize(g, font, l).Width <= 120, l));
				// Joining the trimmed lines restores the text, so breaks fall only on spaces and
				// no word is lost.
				Assert.Equal(text, string.Join(" ", lines.Select(l => l.Trim())));
				// a line as wide as the width keeps its last letter; a width under one letter puts one on each line
				Assert.Equal(new[] { "abcdefg", "h" }, Tools.SplitLinesWithWidth(g, font, "abcdefgh", Tools.MeasureSize(g, font, "abcdefgh").Width));
				// The split runs on a task with a 5 s wait, so a loop that never ends fails the
				// test instead of hanging it.
				var narrow = System.Threading.Tasks.Task.Run(() => Tools.SplitLinesWithWidth(g, font, "abc", 2));
				Assert.True(narrow.Wait(5000));
				Assert.Equal(new[] { "a", "b", "c" }, narrow.Result);
			}
		}
	}
}
