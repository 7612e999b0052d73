using System;
using System.Windows.Forms;

namespace PC_Update {
	static class Program {
		/// <summary>
		/// Windows Forms needs its UI thread in a single-threaded apartment.
		/// </summary>
		[STAThread]
		static void Main() {
			Application.EnableVisualStyles();
			Application.Run(new UpdateForm());
		}
	}
}
