using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
namespace ThinkPadHotkey.Tests
	{
	//Base of the tests: each test gets a folder and a registry of its own, and opens the window as Program.Main does
	public abstract class WindowTest : IDisposable
		{
		protected readonly string Folder;
		private readonly List<Form> forms = new List<Form>();
		
		protected WindowTest()
			{
			Folder = Path.Combine(Path.GetTempPath(), "ThinkPadHotkey.Tests", Guid.NewGuid().ToString("N"));
			string registry = Path.Combine(Folder, "registry");
			Directory.CreateDirectory(registry);
			//The service manager stand-in reads the variable, Mono only once: point both at the new folder.
			//Mono also keeps the keys opened in the process, its root keys included, so its cache is left behind
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
			Type keyHandler = typeof(RegistryKey).Assembly.GetType("Microsoft.Win32.KeyHandler");
			keyHandler.GetField("machine_store", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, registry);
			((Hashtable)keyHandler.GetField("key_to_handler", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
			}
		
		protected Hotkey Open()
			{
			Hotkey form = new Hotkey();
			forms.Add(form);
			form.Show();
			Application.DoEvents();
			return form;
			}
		
		//Type a path and click Create, with the service IBMPMSVC running when power is true
		protected Hotkey Create(string folder, bool power = true)
			{
			if(power) ServiceCtrl.InstallAndStart("IBMPMSVC", "Power Management", "ibmpmsvc.exe", "", "");
			Hotkey form = Open();
			Get<TextBox>(form, "textBox_Service_Path").Text = folder;
			Click(form, "button_Service_Create");
			return form;
			}
		
		protected static void Click(Hotkey form, string button)
			{
			Get<Button>(form, button).PerformClick();
			}
		
		//Click a button that opens a dialog, cancel the dialog once it shows and return its title
		protected static string ClickAndCancelDialog(Hotkey form, string button)
			{
			string title = null;
			Timer cancel = new Timer { Interval = 500 };
			cancel.Tick += (sender, e) =>
				{
				cancel.Stop();
				Form dialog = Application.OpenForms[Application.OpenForms.Count - 1];
				title = dialog.Text;
				dialog.Close();
				};
			cancel.Start();
			Click(form, button);
			return title;
			}
		
		protected static string Status(Hotkey form)
			{
			return Get<TextBox>(form, "textBox_Status").Text;
			}
		
		//Colour in the middle of the LED, transparent for the blank ampel
		protected static Color Led(Hotkey form)
			{
			return ((Bitmap)Get<Label>(form, "label_led").Image).GetPixel(6, 16);
			}
		
		protected static T Get<T>(Hotkey form, string name)
			{
			return (T)typeof(Hotkey).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
			}
		
		public void Dispose()
			{
			foreach(Form form in forms) form.Dispose();
			}
		}
	}
