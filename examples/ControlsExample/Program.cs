using System;
using System.Drawing;
using System.Windows.Forms;
using TordeRix;
using ValtaNo;
using ValtaNo.ex;

namespace ControlsExample {
	// one form showing every control of 006_TordeRix and 002_ValtaNo with sample content
	class Program {
		static Bitmap Square(Color c, int size) {
			var b = new Bitmap(size, size);
			// The Graphics is disposed here, but the bitmap is returned and the caller owns it.
			using (var g = Graphics.FromImage(b)) g.Clear(c);
			return b;
		}

		[STAThread]
		static void Main() {
			var form = new Form { Text = "ValtaNo / TordeRix controls", ClientSize = new Size(560, 760) };
			var title = new CTitle { Dock = DockStyle.Top };
			title.Xbuilder.SetLeftImage(Square(Color.Orange, 20)).SetTitle("Title bar").SetRightText("Right text").Build();

			var rows = new CImageTextBuilder();
			var row1 = rows.SetLeftImage(Square(Color.SteelBlue, 48)).SetTopText("First row").SetBottomText("with a left image").SetRightText("12:00").Build(1, 560);
			var row2 = rows.SetTopText("Second row").SetBottomText("image from http://127.0.0.1:9/none.png").Build(2, 560);
			row2.SetImage("http://127.0.0.1:9/none.png", Square(Color.Gray, 36), new ImageItem.Builer().Left(null).Build());

			var label = new CLabelAutoScrollEx { Dock = DockStyle.Top, Width = 560 };
			label.MainText = "A long label that wraps into several lines and grows to fit its height. Select text with the mouse and press Ctrl+C to copy it. " +
				"The quick brown fox jumps over the lazy dog, again and again, until the line is long enough to wrap a few times.";

			var settings = new CLabelTextText { Dock = DockStyle.Top, LeftText = "Language", RightText = "English" };
			var progress = new CText2Text { Dock = DockStyle.Top, LeftText = "Firmware", TopText = "Version 1.0.2", BottomText = "Checking (5 s)" };

			var items = new ItemControl { Dock = DockStyle.Top };
			items.AddItem(new TextItem.Builer().Left("ItemControl with the busy spinner", 12).Build());
			items.ShowBottomLine();

			var overlays = new Panel { Dock = DockStyle.Top, Height = 160 };
			overlays.Controls.Add(new Label { Text = "behind the overlays", Location = new Point(40, 70), AutoSize = true });
			overlays.Controls.Add(new Label { Text = "behind the overlays", Location = new Point(320, 70), AutoSize = true });
			var layer = new MyOpaqueLayer(260, 150, 125, true, "Loading...") { Location = new Point(5, 5), BackColor = Color.Gray };
			var bar = new MyProgress { Location = new Point(290, 5), Size = new Size(260, 150), BackColor = Color.Gray, Percent = 60, Hint = "Uploading file... 60%" };
			overlays.Controls.Add(layer);
			overlays.Controls.Add(bar);
			// Controls added first sit on top of the z-order, so without BringToFront the two
			// labels added earlier would cover the overlays.
			layer.BringToFront();
			bar.BringToFront();

			var bottom = new CBottom { Dock = DockStyle.Bottom };
			// Clicking an item focuses it, and the box item is focused at start.
			bottom.OnItemClick += id => bottom.SetFocused(id);
			bottom.SetFocused(bottom.BoxItemId);

			// Dock Top stacks the last added control at the top
			foreach (Control c in new Control[] { overlays, items, progress, settings, label, row2, row1, title, bottom })
				form.Controls.Add(c);
			// The spinner and the timed operation start only once the form is first shown.
			form.Shown += (s, e) => {
				items.StartWork(60000, 500, -1);
				progress.StartTimeConsumingOperation(100, 5000, 1);
			};
			Application.Run(form);
		}
	}
}
