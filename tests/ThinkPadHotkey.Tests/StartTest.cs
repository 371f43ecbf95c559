/*
 * Opens the form as Program.Main would, then checks the title and the exact order of the hotkey
 * list.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
namespace ThinkPadHotkey.Tests
	{
	public class StartTest : WindowTest
		{
		[Fact]
		public void WindowShowsTitleAndKeysInOrder()
			{
			Hotkey form = Open();
			Assert.True(form.Visible);
			Assert.Equal("ThinkPad Hotkey", form.Text);
			string[] keys = Get<ComboBox>(form, "comboBox_Hotkey_Button").Items.Cast<string>().ToArray();
			// Position matters: it gives the two-digit hex subkey each key uses, for example
			// Lauter at 21 is 15.
			Assert.Equal(new[] { "ThinkVantage", "Fn + F1", "Fn + F2", "Fn + F3", "Fn + F4", "Fn + F5", "Fn + F6", "Fn + F7", "Fn + F8", "Fn + F9", "Fn + F10", "Fn + F11", "Fn + F12",
				"Fn + Backspace", "Fn + Einfg", "Fn + Entf", "Fn + Pos1", "Fn + Ende", "Fn + Bild rauf", "Fn + Bild runter", "Fn + Space", "Lauter", "Leiser", "Mute" }, keys);
			}
		}
	}
