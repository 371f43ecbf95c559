/*
 * Exercises the service half of the Hotkey form: it finds, installs, starts, stops and deletes
 * TPHKSVC inside the per-test registry and folder. WindowTest's Create types a path and clicks
 * Create, installing IBMPMSVC first unless power is false. Several tests close that form and Open
 * a new one, so that only what the form detects on load is checked. Results come from the status
 * box, the button and timer states, and the LED colour that Led samples.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
namespace ThinkPadHotkey.Tests
	{
	public class ServiceTest : WindowTest
		{
		/// <summary>
		/// The install folder lies inside the test's own folder, which lets the delete tests remove
		/// it completely.
		/// </summary>
		private string Install { get { return Path.Combine(Folder, "HOTKEY"); } }
		
		private static void AssertLines(Hotkey form, params string[] lines)
			{
			// Compares the whole status text, so an extra or missing line fails, unlike the
			// EndsWith checks elsewhere.
			Assert.Equal(string.Join(Environment.NewLine, lines), Status(form));
			}
		
		[Fact]
		public void LoadWithNothingFoundShowsDefaults()
			{
			Hotkey form = Open();
			// With no registration found, the path box shows this default and status stays empty.
			Assert.Equal(@"C:\Program Files\Lenovo\HOTKEY", Get<TextBox>(form, "textBox_Service_Path").Text);
			Assert.True(Get<Button>(form, "button_Service_Create").Enabled);
			Assert.False(Get<Button>(form, "button_Service_Delete").Enabled);
			Assert.False(Get<Panel>(form, "panel_ampel").Visible);
			Assert.False(Get<Timer>(form, "timer_Service").Enabled);
			Assert.Equal("", Status(form));
			}
		
		[Fact]
		public void LoadFindsRegisteredRunningService()
			{
			// The first form installs and starts the service and is closed. The new form then only
			// reports what it finds.
			Create(Install).Close();
			Hotkey form = Open();
			AssertLines(form, "Service already registered", "Service already running");
			Assert.Equal(Install, Get<TextBox>(form, "textBox_Service_Path").Text);
			Assert.False(Get<TextBox>(form, "textBox_Service_Path").Enabled);
			Assert.False(Get<Button>(form, "button_Service_Create").Enabled);
			Assert.True(Get<Button>(form, "button_Service_Delete").Enabled);
			Assert.True(Get<Button>(form, "button_Service_Stop").Enabled);
			Assert.Equal(Color.Lime.ToArgb(), Led(form).ToArgb());
			Assert.True(Get<Timer>(form, "timer_Service").Enabled);
			}
		
		[Fact]
		public void LoadReportsMissingFileAndCorruptedStart()
			{
			// ImagePath points at a TPHKSVC.exe that was never written, and Start is 3. The form
			// is expected to report both problems and still offer Create.
			RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Services\TPHKSVC");
			key.SetValue("ImagePath", Path.Combine(Install, "TPHKSVC.exe"));
			key.SetValue("Start", 3);
			Hotkey form = Open();
			AssertLines(form, "Service registration found", "Error: TPHKSVC not found", "Error: service start options corrupted");
			Assert.True(Get<Button>(form, "button_Service_Create").Enabled);
			}
		
		[Fact]
		public void FolderDialogPreselectsPathAndShortPathDisablesCreate()
			{
			Hotkey form = Open();
			TextBox path = Get<TextBox>(form, "textBox_Service_Path");
			path.Text = Folder;
			Assert.Equal("Browse For Folder", ClickAndCancelDialog(form, "button_Service_Path"));
			Assert.Equal(Folder, Get<FolderBrowserDialog>(form, "folderBrowserDialog_Service").SelectedPath);
			// A bare drive without a backslash disables Create; C:\ enables it again.
			path.Text = "C:";
			Assert.False(Get<Button>(form, "button_Service_Create").Enabled);
			path.Text = @"C:\";
			Assert.True(Get<Button>(form, "button_Service_Create").Enabled);
			}
		
		[Fact]
		public void CreateInstallsAndStartsService()
			{
			Hotkey form = Create(Install);
			AssertLines(form, "Create directory sucessfully", "Register directory sucessfully", "Write file sucessfully", "Create and start service sucessfully");
			// The install folder is stored as the default value of the TPHOTKEY key.
			Assert.Equal(Install, Registry.LocalMachine.OpenSubKey(@"SOFTWARE\IBM\TPHOTKEY").GetValue(""));
			// The written TPHKSVC.exe must match the file in the stubs folder byte for byte.
			Assert.Equal(File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/TPHKSVC.exe")), File.ReadAllBytes(Path.Combine(Install, "TPHKSVC.exe")));
			Assert.Equal(ServiceState.Running, ServiceCtrl.GetServiceStatus("TPHKSVC"));
			Assert.Equal(Color.Lime.ToArgb(), Led(form).ToArgb());
			Assert.True(Get<Button>(form, "button_Service_Stop").Enabled);
			}
		
		[Fact]
		public void CreateWithoutPowerServiceFails()
			{
			// With power false, IBMPMSVC is never installed, so install and start fails. The form
			// then hides the LED, suggests a restart and leaves Create enabled.
			Hotkey form = Create(Install, false);
			Assert.EndsWith("Write file sucessfully" + Environment.NewLine + "Error: install and start service failed" + Environment.NewLine + "Approach: restart your system", Status(form));
			Assert.False(Get<Label>(form, "label_led").Visible);
			Assert.True(Get<Button>(form, "button_Service_Create").Enabled);
			}
		
		[Fact]
		public void StopThenStartService()
			{
			Hotkey form = Create(Install);
			Click(form, "button_Service_Stop");
			Assert.EndsWith("Stop service sucessfully", Status(form));
			Assert.Equal(ServiceState.Stopped, ServiceCtrl.GetServiceStatus("TPHKSVC"));
			Assert.Equal(Color.Red.ToArgb(), Led(form).ToArgb());
			Click(form, "button_Service_Start");
			Assert.EndsWith("Start service sucessfully", Status(form));
			Assert.Equal(ServiceState.Running, ServiceCtrl.GetServiceStatus("TPHKSVC"));
			Assert.Equal(Color.Lime.ToArgb(), Led(form).ToArgb());
			}
		
		[Fact]
		public void StartFailureLeavesLedYellow()
			{
			Hotkey form = Create(Install);
			Click(form, "button_Service_Stop");
			// Stopping IBMPMSVC after TPHKSVC makes the next start fail, and the LED shows yellow
			// instead of red or lime.
			ServiceCtrl.StopService("IBMPMSVC");
			Click(form, "button_Service_Start");
			Assert.EndsWith("Error: start service failed", Status(form));
			Assert.Equal(Color.Yellow.ToArgb(), Led(form).ToArgb());
			}
		
		[Fact]
		public void TimerShowsStateChangedOutside()
			{
			Create(Install).Close();
			Hotkey form = Open();
			// The service is stopped behind the form's back, so only timer_Service can notice the
			// change.
			ServiceCtrl.StopService("TPHKSVC");
			DateTime end = DateTime.Now.AddSeconds(5);
			while(!Get<Button>(form, "button_Service_Start").Enabled && DateTime.Now < end) Application.DoEvents();
			Assert.Equal(Color.Red.ToArgb(), Led(form).ToArgb());
			Assert.False(Get<Button>(form, "button_Service_Stop").Enabled);
			}
		
		[Fact]
		public void DeleteRemovesServiceFileAndFolder()
			{
			Create(Install).Close();
			Hotkey form = Open();
			Click(form, "button_Service_Delete");
			// The three steps run in order: first the service, then the file, then the folder.
			Assert.EndsWith("Service deleted sucessfully" + Environment.NewLine + "File deleted sucessfully" + Environment.NewLine + "Directory deleted sucessfully", Status(form));
			Assert.False(ServiceCtrl.ServiceIsInstalled("TPHKSVC"));
			Assert.False(Directory.Exists(Install));
			Assert.Equal(@"C:\Program Files\Lenovo\HOTKEY", Get<TextBox>(form, "textBox_Service_Path").Text);
			Assert.False(Get<Timer>(form, "timer_Service").Enabled);
			}
		
		[Fact]
		public void DeleteOfStoppedServiceKeepsFolderWithOtherFile()
			{
			Hotkey form = Create(Install);
			Click(form, "button_Service_Stop");
			// This extra file stops the folder from being deleted, while the service and
			// TPHKSVC.exe are still removed.
			File.WriteAllText(Path.Combine(Install, "other.txt"), "");
			Click(form, "button_Service_Delete");
			Assert.EndsWith("Service deleted sucessfully" + Environment.NewLine + "File deleted sucessfully" + Environment.NewLine + "Error: delete directory failed", Status(form));
			Assert.False(ServiceCtrl.ServiceIsInstalled("TPHKSVC"));
			Assert.True(Directory.Exists(Install));
			}
		}
	}
