using System;
using System.Drawing;
using TordeRix;
using Xunit;

namespace Tests.TordeRix {
	public class ItemControlTests {
		[Fact]
		public void ClicksReachTheItemUnderThePointerAndTheSpinnerRunsUntilItsTimeout() {
			var ctl = new ItemControl { Size = new Size(300, 48) };
			string hit = null;
			object raised = null;
			// a right item added first: its ItemX is a right margin, it must not catch clicks at the left
			ctl.AddItem(new ImageItem.Builer().Right(Ui.Solid(Color.Red, 24, 24), 24).SetClick((it, left) => { hit = "right"; return true; }).Build());
			ctl.AddItem(new TextItem.Builer().Left("left", 12).SetClick((it, left) => { hit = "left"; return false; }).Build());
			ctl.OnItemClick += (item, left) => raised = item;
			using (var form = Ui.Show(ctl)) {
				ctl.Refresh();
				Ui.Click(ctl, 20, 20);
				Assert.Equal("left", hit);
				// The left handler returned false, so OnItemClick fires with the control itself;
				// the right handler returns true and the event is not raised.
				Assert.Same(ctl, raised);
				raised = null;
				Ui.Click(ctl, 280, 24);
				Assert.Equal("right", hit);
				Assert.Null(raised);

				// The control's middle pixel is white while no work runs, so any other colour
				// there comes from the spinner.
				Assert.Equal(Color.White.ToArgb(), Ui.Snap(ctl).GetPixel(155, 24).ToArgb());
				ctl.StartWork(400);
				Ui.Pump(150);
				Assert.NotEqual(Color.White.ToArgb(), Ui.Snap(ctl).GetPixel(155, 24).ToArgb());
				// By 750 ms the 400 ms timeout has passed and the spinner must be gone.
				Ui.Pump(600);
				Assert.Equal(Color.White.ToArgb(), Ui.Snap(ctl).GetPixel(155, 24).ToArgb());
			}
		}

		[Fact]
		public void ZoomFitsTheLongerSideAndFailedWorkReachesFnError() {
			var wide = ImageHelper.Zoom(new Bitmap(100, 50), 36);
			Assert.Equal(new Size(36, 18), wide.Size);
			Assert.Equal(new Size(18, 36), ImageHelper.Zoom(new Bitmap(50, 100), 36).Size);

			object failed = null, done = null;
			using (var ctl = new ItemControl()) {
				var args = new object();
				NetImageDownloader.StartDownload(args, p => throw new InvalidOperationException(), r => done = r, e => failed = e);
				// The error comes back through the message loop, so it is pumped for at most 100 ×
				// 20 ms = 2 s.
				for (int i = 0; i < 100 && failed == null; i++) Ui.Pump(20);
				// The error callback receives the args given to StartDownload, not the exception.
				Assert.Same(args, failed);
				Assert.Null(done);
			}
		}
	}
}
