using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Tests {
	// shows a control in a form under Xvfb, drives it as a user would and takes what it paints
	static class Ui {
		public static Form Show(Control c) {
			var form = new Form { ClientSize = new Size(c.Width, c.Height + 10) };
			form.Controls.Add(c);
			form.Show();
			Pump(50);
			return form;
		}

		public static void Pump(int ms) {
			var sw = Stopwatch.StartNew();
			do { Application.DoEvents(); Thread.Sleep(5); } while (sw.ElapsedMilliseconds < ms);
		}

		// raises a protected On<Event> of Control, as the window system would
		public static void Raise(Control c, string name, System.EventArgs e) =>
			typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });

		public static void Click(Control c, int x, int y) =>
			Raise(c, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));

		public static Bitmap Snap(Control c) {
			var b = new Bitmap(c.Width, c.Height);
			c.DrawToBitmap(b, new Rectangle(0, 0, c.Width, c.Height));
			return b;
		}

		public static Bitmap Solid(Color color, int w, int h) {
			var b = new Bitmap(w, h);
			using (var g = Graphics.FromImage(b)) g.Clear(color);
			return b;
		}
	}
}
