using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static Enterprise.Tests.SpreadsheetTests;

namespace Enterprise.Tests
{
	/// <summary>
	/// What the tests of the modules the suite opens share: its menus and the modules' parts.
	/// </summary>
	internal static class Suite
	{
		internal static T Field<T>(object owner, string name, Type type = null)
		{
			return (T)(type ?? owner.GetType()).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		internal static ToolStripMenuItem Item(ToolStripItemCollection items, params string[] path)
		{
			ToolStripMenuItem item = items.OfType<ToolStripMenuItem>().Single(i => i.Text != null && i.Text.Replace("&", "") == path[0]);
			return path.Length == 1 ? item : Item(item.DropDownItems, path.Skip(1).ToArray());
		}

		/// <summary>The main window shown, and the module window its menu item opens.</summary>
		internal static T Open<T>(ElneDor.MainForm main, params string[] menu) where T : Form
		{
			main.Show();
			Assert.Empty(Answering(() => Item(main.MainMenuStrip.Items, menu).PerformClick()));
			return main.MdiChildren.OfType<T>().Single();
		}
	}
}
