/*
 * Exercises the hotkey half of the Hotkey form against the registry and folder that WindowTest
 * gives each test. Tests seed values under SOFTWARE\IBM\TPHOTKEY before Open, pick a key by its
 * combo box text and drive the private controls that Get reaches by reflection. They then check
 * the status text, the control states and the registry values written back.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
namespace ThinkPadHotkey.Tests
	{
	public class HotkeyTest : WindowTest
		{
		/// <summary>
		/// Ends in a backslash so the key's two hex digits can be appended: Fn + F12, item 12 in
		/// the list, is 0C, and Mute, item 23, is 17.
		/// </summary>
		private const string ClassKey = @"SOFTWARE\IBM\TPHOTKEY\Class\01\";
		
		//Select the key and fill in File and Parameters
		private static void Enter(Hotkey form, string key, string file, string parameters)
			{
			// The key is selected first because selecting fills File and Parameters from the
			// registry, as the first test shows; the entered values then replace them.
			Get<ComboBox>(form, "comboBox_Hotkey_Button").SelectedItem = key;
			Get<TextBox>(form, "textBox_Hotkey_File").Text = file;
			Get<TextBox>(form, "textBox_Hotkey_Parameter").Text = parameters;
			}
		
		private static RegistryKey Key(string name)
			{
			// CreateSubKey opens or creates the key, so it serves both for seeding and for reading
			// back.
			return Registry.LocalMachine.CreateSubKey(name);
			}
		
		private string NewFile(string name)
			{
			string file = Path.Combine(Folder, name);
			File.WriteAllText(file, "");
			return file;
			}
		
		[Fact]
		public void SelectThinkVantageReadsItsRegistration()
			{
			// ThinkVantage has its own key 8001 rather than a subkey under ClassKey.
			Key(@"SOFTWARE\IBM\TPHOTKEY\8001").SetValue("File", "/bin/true");
			Key(@"SOFTWARE\IBM\TPHOTKEY\8001").SetValue("Parameters", "-a");
			Hotkey form = Open();
			Get<ComboBox>(form, "comboBox_Hotkey_Button").SelectedItem = "ThinkVantage";
			Assert.Equal("Registration found for ThinkVantage", Status(form));
			Assert.Equal("/bin/true", Get<TextBox>(form, "textBox_Hotkey_File").Text);
			Assert.Equal("-a", Get<TextBox>(form, "textBox_Hotkey_Parameter").Text);
			Assert.True(Get<Button>(form, "button_Hotkey_Reset").Enabled);
			}
		
		[Fact]
		public void SelectFnKeyWithoutAndWithEmptyRegistration()
			{
			// Fn + F11 (0B) gets no key, while Fn + F12 (0C) gets one with an empty File. The
			// empty File still counts as a registration and shows the attention label.
			Key(ClassKey + "0C").SetValue("File", "");
			Hotkey form = Open();
			ComboBox keys = Get<ComboBox>(form, "comboBox_Hotkey_Button");
			keys.SelectedItem = "Fn + F11";
			Assert.Equal("No registration found for Fn + F11", Status(form));
			Assert.False(Get<Button>(form, "button_Hotkey_Reset").Enabled);
			keys.SelectedItem = "Fn + F12";
			Assert.EndsWith("Registration found for Fn + F12", Status(form));
			Assert.True(Get<Label>(form, "label_attention").Visible);
			}
		
		[Fact]
		public void RegisterWritesFileAndParameters()
			{
			string file = NewFile("tool.sh");
			Hotkey form = Open();
			Enter(form, "Fn + F1", file, "-x 1");
			Click(form, "button_Hotkey_Register");
			Assert.EndsWith("Registration sucessfully for Fn + F1", Status(form));
			Assert.Equal(file, Key(ClassKey + "01").GetValue("File"));
			Assert.Equal("-x 1", Key(ClassKey + "01").GetValue("Parameters"));
			}
		
		[Fact]
		public void RegisterMissingFileKeepsOldValues()
			{
			// Seeded without Parameters, so a null value afterwards proves the failed register
			// wrote nothing.
			Key(ClassKey + "02").SetValue("File", "/bin/true");
			Hotkey form = Open();
			Enter(form, "Fn + F2", Path.Combine(Folder, "missing.exe"), "-y");
			Click(form, "button_Hotkey_Register");
			Assert.EndsWith("Error: file not found" + Environment.NewLine + "Error: registration failed", Status(form));
			Assert.Equal("/bin/true", Key(ClassKey + "02").GetValue("File"));
			Assert.Null(Key(ClassKey + "02").GetValue("Parameters"));
			}
		
		[Fact]
		public void RegisterEmptyFileDisablesKey()
			{
			Hotkey form = Open();
			Enter(form, "Mute", "", "");
			Click(form, "button_Hotkey_Register");
			// An empty path is expected to be stored as an empty File, not removed.
			Assert.Equal("", Key(ClassKey + "17").GetValue("File"));
			Assert.True(Get<Label>(form, "label_attention").Visible);
			}
		
		[Fact]
		public void RegisterWritesShortPath()
			{
			string file = NewFile("Hotkey Program.html");
			Hotkey form = Open();
			Enter(form, "Lauter", file, "");
			Get<CheckBox>(form, "checkBox_Hotkey_ShortPath").Checked = true;
			Click(form, "button_Hotkey_Register");
			Assert.EndsWith("Short path generated" + Environment.NewLine + "Registration sucessfully for Lauter", Status(form));
			// Worked example: ThinkPadHotkey.Tests becomes THINKP~1.TES, the 32-digit Guid folder
			// becomes its first six digits in upper case plus ~1, and Hotkey Program.html becomes
			// HOTKEY~1.HTM.
			Assert.Matches("/THINKP~1.TES/[0-9A-F]{6}~1/HOTKEY~1.HTM$", (string)Key(ClassKey + "15").GetValue("File"));
			}
		
		[Fact]
		public void ResetRemovesFileAndParameters()
			{
			Key(ClassKey + "0D").SetValue("File", "/bin/true");
			Key(ClassKey + "0D").SetValue("Parameters", "-z");
			Hotkey form = Open();
			Get<ComboBox>(form, "comboBox_Hotkey_Button").SelectedItem = "Fn + Backspace";
			Click(form, "button_Hotkey_Reset");
			Assert.EndsWith("Registration reset for Fn + Backspace", Status(form));
			// Reset deletes both values instead of blanking them.
			Assert.Null(Key(ClassKey + "0D").GetValue("File"));
			Assert.Null(Key(ClassKey + "0D").GetValue("Parameters"));
			Assert.Equal("", Get<TextBox>(form, "textBox_Hotkey_File").Text);
			}
		
		[Fact]
		public void BrowsePreselectsFile()
			{
			string file = NewFile("tool.sh");
			Hotkey form = Open();
			Enter(form, "Fn + F5", file, "");
			Assert.Equal("ThinkPad Hotkey File", ClickAndCancelDialog(form, "button_Hotkey_File"));
			OpenFileDialog dialog = Get<OpenFileDialog>(form, "openFileDialog_Hotkey");
			Assert.Equal(Folder, dialog.InitialDirectory);
			Assert.Equal("tool.sh", dialog.FileName);
			Assert.Equal(file, Get<TextBox>(form, "textBox_Hotkey_File").Text);
			}
		
		//Application.StartupPath is the folder of the test host
		[Fact]
		public void OverviewStartsWithKeyboard()
			{
			// The copy is placed next to the test host, and finally removes it so no later test
			// finds it.
			string overview = Path.Combine(Application.StartupPath, "ThinkPadOverview.exe");
			string arguments = Path.Combine(Application.StartupPath, "ThinkPadOverview.args");
			// Climbs five folders from the test output to reach stubs.
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/ThinkPadOverview.exe"), overview, true);
			File.Delete(arguments);
			try
				{
				Hotkey form = Open();
				Click(form, "button_Hotkey_Overview");
				// The program is started without being waited for, so this polls in 100 ms steps
				// for at most 5000 ms, that is 50 sleeps.
				for(int waited = 0; !File.Exists(arguments) && waited < 5000; waited += 100) Thread.Sleep(100);
				Assert.Equal("keyboard\n", File.ReadAllText(arguments));
				}
			finally
				{
				File.Delete(overview);
				File.Delete(arguments);
				}
			}
		}
	}
