/*
 * Declares shared static fonts and colors for drawing text and list items: Times New Roman sizes
 * at the top level, and Consolas sizes, one 宋体 size and one bold font under Common, plus line,
 * text and item-state colors. Each font is created once, when its class is first used, and every
 * caller gets the same object.
 */
using System.Drawing;

namespace CCDPCommon {
	public class YFont {
		/// <summary>
		/// The final argument, 134, is the GDI character-set byte from the Font constructor, and it
		/// is the same for all four fonts.
		/// </summary>
		public static Font EnF9 = new Font("Times New Roman", 9, FontStyle.Regular, GraphicsUnit.Point, 134);
		public static Font EnF10 = new Font("Times New Roman", 10, FontStyle.Regular, GraphicsUnit.Point, 134);
		public static Font EnF12 = new Font("Times New Roman", 12, FontStyle.Regular, GraphicsUnit.Point, 134);
		public static Font EnF14 = new Font("Times New Roman", 14, FontStyle.Regular, GraphicsUnit.Point, 134);
	}

	public class Common {
		/// <summary>
		/// Nested under Common, so this is a separate type from the top-level YFont of the same
		/// name.
		/// </summary>
		public class YFont {
			public static Font TextFont9 = new Font("Consolas", 9, FontStyle.Regular);
			public static Font TextFont10 = new Font("Consolas", 10, FontStyle.Regular);
			public static Font TextFont11 = new Font("Consolas", 11, FontStyle.Regular);
			public static Font TextFont12 = new Font("Consolas", 12, FontStyle.Regular);
			public static Font TextFont13 = new Font("Consolas", 13, FontStyle.Regular);
			public static Font TextFont14 = new Font("Consolas", 14, FontStyle.Regular);
			
			public static Font TextFont宋体12 = new Font("宋体", 12, FontStyle.Regular);
			
			public static Font TextFont10Bold = new Font("Consolas", 10, FontStyle.Bold);
		}
		
		public class YColor {
			public static Color LineColor = Color.Silver;
			/// <summary>
			/// Read from the system ControlText color rather than fixed, so it follows the Windows
			/// theme.
			/// </summary>
			public static Color MajorTextColor = Color.FromKnownColor(KnownColor.ControlText);
			public static Color MinorTextColor = Color.Silver;
			public static Color PlaceholdColor = Color.Silver;
			public static Color MarkColor = Color.FromKnownColor(KnownColor.AppWorkspace);
			
			public class ItemColor {
				public static Color HoverColor = Color.WhiteSmoke;
				public static Color BackgroundColor = Color.White;
				public static Color SelectedColor = Color.Orange;
			}
		}
	}
}
