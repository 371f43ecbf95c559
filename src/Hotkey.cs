using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
namespace ThinkPadHotkey
	{
	public partial class Hotkey : Form
		{
		#region Variables, Constructor
		//Dictionary stores all buttons and registry subkeys
		private Dictionary<string, string> button;
		//Name of the Service
		private string service;
		//Default installation path for service
		private string defaultPath;
		
		//Constructor
		public Hotkey()
			{
			//Init GUI
			InitializeComponent();
			
			//Create Dictionary and add Items
			button = new Dictionary<string, string>();
			// The ThinkVantage code is the only one written directly under TPHOTKEY; all other
			// codes go under Class\01. The three handlers below test for this exact key name, so
			// renaming it moves its registry location.
			button.Add("ThinkVantage",		"8001");
			button.Add("Fn + F1",			"01");
			button.Add("Fn + F2",			"02");
			button.Add("Fn + F3",			"03");
			button.Add("Fn + F4",			"04");
			button.Add("Fn + F5",			"05");
			button.Add("Fn + F6",			"06");
			button.Add("Fn + F7",			"07");
			button.Add("Fn + F8",			"08");
			button.Add("Fn + F9",			"09");
			button.Add("Fn + F10",			"0A");
			button.Add("Fn + F11",			"0B");
			button.Add("Fn + F12",			"0C");
			button.Add("Fn + Backspace",	"0D");
			button.Add("Fn + Einfg",		"0E");
			button.Add("Fn + Entf",			"0F");
			button.Add("Fn + Pos1",			"10");
			button.Add("Fn + Ende",			"11");
			button.Add("Fn + Bild rauf",	"12");
			button.Add("Fn + Bild runter",	"13");
			button.Add("Fn + Space",		"14");
			button.Add("Lauter",			"15");
			button.Add("Leiser",			"16");
			button.Add("Mute",				"17");
			
			//Name of the Service
			service = "TPHKSVC";
			//Default installation path for service
			defaultPath = @"C:\Program Files\Lenovo\HOTKEY";
			
			//Bind Dictonary keys (buttons) to the Combobox
			comboBox_Hotkey_Button.Items.AddRange(button.Keys.ToArray());
			//When the selection of the combobox changes
			comboBox_Hotkey_Button.SelectedIndexChanged += new EventHandler(comboBox_Hotkey_Button_SelectedIndexChanged);
			}
		#endregion Variables, Constructor
		
		//When the main form loads
		private void Hotkey_Load(object sender, EventArgs e)
			{
			//Variables
			RegistryKey key = null;
			// Stays false when the registration is missing or its file is gone; the defaults below
			// then enable installation again, even though Delete was enabled just above.
			bool found = false;
			
			//Read the service path of a previous installation from the registry
			// plus read the Start Option
			try
				{
				key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\TPHKSVC");
				if(key != null)
					{
					object keyValue = key.GetValue("ImagePath");
					
					if(keyValue != null)
						{
						// Only the directory of ImagePath is shown, because Create and Delete both
						// add the file name back with Path.Combine.
						string directory = Path.GetDirectoryName((string)keyValue);
						//Set textbox
						textBox_Service_Path.ResetText();
						textBox_Service_Path.AppendText(directory);
						//Allow deletion
						button_Service_Delete.Enabled = true;
						//Check if service file exists
						if(File.Exists((string)keyValue))
							{
							found = true;
							PrintMessage("Service already registered");
							}
						else
							{
							PrintMessage("Service registration found");
							PrintMessage("Error: TPHKSVC not found");
							label_led.Visible = true;
							label_led.Image = ThinkPadHotkey.Properties.Resources.ampel;
							panel_ampel.Visible = true;
							}
						}
					
					//Check the option that was set by registering
					object startValue = key.GetValue("Start");
					if(startValue != null)
						{
						// The cast assumes "Start" is a DWORD; a value of another type throws and
						// is swallowed by the empty catch below. Any value other than auto start is
						// reported as corrupted here, and nothing is changed in the registry.
						if((int)startValue != ServiceCtrl.SERVICE_AUTO_START)
							PrintMessage("Error: service start options corrupted");
						}
					}
				}
			catch{}
			finally
				{
				if(key != null) key.Close();
				}
			textBox_Service_Path.TextChanged += new EventHandler(textBox_Service_Path_TextChanged);
			
			//Set default values if nothing was found
			if(!found)
				{
				//Set defaults
				textBox_Service_Path.Enabled = true;
				button_Service_Path.Enabled = true;
				button_Service_Create.Enabled = true;
				button_Service_Delete.Enabled = false;
				button_Service_Start.Enabled = false;
				button_Service_Stop.Enabled = false;
				panel_ampel.Visible = false;
				//Set the default path, unless a registration named the folder
				if(textBox_Service_Path.Text.Length == 0) textBox_Service_Path.AppendText(defaultPath);
				}
			
			// This check runs after the registry pass and overrides its button states, so a
			// service the controller can see always locks the installation controls, whatever the
			// registry said.
			if(ServiceCtrl.ServiceIsInstalled(service))
				{
				ServiceState state = ServiceCtrl.GetServiceStatus(service);
				//Disable installation infrastructure
				textBox_Service_Path.Enabled = false;
				button_Service_Path.Enabled = false;
				button_Service_Create.Enabled = false;
				button_Service_Delete.Enabled = true;
				panel_ampel.Visible = true;
				
				if(state.Equals(ServiceState.Running))
					{
					PrintMessage("Service already running");
					button_Service_Start.Enabled = false;
					button_Service_Stop.Enabled = true;
					label_led.Visible = true;
					label_led.Image = ThinkPadHotkey.Properties.Resources.green;
					}
				else
					{
					PrintMessage("Service is not running (" + Enum.GetName(typeof(ServiceState), state) + ")");
					button_Service_Start.Enabled = true;
					button_Service_Stop.Enabled = false;
					label_led.Visible = true;
					label_led.Image = ThinkPadHotkey.Properties.Resources.ampel;
					}
				
				//Auto-Check (Create starts it for a service installed later, Delete stops it)
				timer_Service.Enabled = true;
				timer_Service.Start();
				}
			
			//Check if Overview is present and show button if that is the case
			if(File.Exists(Path.Combine(Application.StartupPath, "ThinkPadOverview.exe"))) button_Hotkey_Overview.Visible = true;
			}
		
		#region Install Service
		//Install (+StartService) Service
		//First Part: Gather options, specify installation directory
		private void button_Service_Path_Click(object sender, EventArgs e)
			{
			//When the current textbox content is a valid path (length>0), preselect this path in the dialog
			try
				{
				// The preselect is wrapped in a try because an invalid path in the textbox must
				// not stop the dialog from opening.
				if(textBox_Service_Path.Text.Length > 0) folderBrowserDialog_Service.SelectedPath = textBox_Service_Path.Text;
				}
			catch{}
			
			//Open dialog for folder selection
			if(folderBrowserDialog_Service.ShowDialog().Equals(DialogResult.OK))
				{
				textBox_Service_Path.ResetText();
				textBox_Service_Path.AppendText(folderBrowserDialog_Service.SelectedPath);
				}
			}
		
		//When the Text of the box where the installation directory is injected this codeblock is triggered
		private void textBox_Service_Path_TextChanged(object sender, EventArgs e)
			{
			//Check the length of text, as short as C:\ (3)
			if(textBox_Service_Path.Text.Length < 3)
				{
				// Three characters is the shortest rooted path, for example "C:\"; this is only a
				// length check, not a check that the path is valid.
				button_Service_Create.Enabled = false;
				return;
				}
			button_Service_Create.Enabled = true;
			}
		
		//Second Part: Create Service, Register, Create Directory, Write File, Start Service
		private void button_Service_Create_Click(object sender, EventArgs e)
			{
			//Objects
			RegistryKey key = null;
			
			//Create Directory
			//Write Files
			try
				{
				//Create text directory
				Directory.CreateDirectory(textBox_Service_Path.Text);
				PrintMessage("Create directory sucessfully");
				
				//Register directory in HKLM\Software\IBM\TPHOTKEY with String value clear
				key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\IBM\TPHOTKEY", RegistryKeyPermissionCheck.ReadWriteSubTree);
				// The empty name writes the key's default value; the path stored there is the
				// folder the user entered.
				key.SetValue("", textBox_Service_Path.Text);
				PrintMessage("Register directory sucessfully");
				}
			catch
				{
				PrintMessage("Error: create directory failed");
				}
			finally
				{
				if(key != null) key.Close();
				}
			
			// The embedded service is written and installed even if creating the directory failed;
			// each step reports its own error and nothing is rolled back.
			string target = Path.Combine(textBox_Service_Path.Text, service + ".exe");
			try
				{
				//Extract embedded service file
				File.WriteAllBytes(target, ThinkPadHotkey.Properties.Resources.TPHKSVC);
				PrintMessage("Write file sucessfully");
				}
			catch
				{
				PrintMessage("Error: write file failed");
				}
			
			//Create & Start Service
			try
				{
				// The service is set up to depend on IBMPMSVC, so it cannot start unless that
				// service is present.
				ServiceCtrl.InstallAndStart(service, "Anzeige am Bildschirm", target, "Extended Base", "IBMPMSVC");
				PrintMessage("Create and start service sucessfully");
				//After Service is created
				panel_ampel.Visible = true;
				label_led.Visible = true;
				label_led.Image = ThinkPadHotkey.Properties.Resources.green;
				textBox_Service_Path.Enabled = false;
				button_Service_Path.Enabled = false;
				button_Service_Create.Enabled = false;
				button_Service_Delete.Enabled = true;
				button_Service_Start.Enabled = false;
				button_Service_Stop.Enabled = true;
				timer_Service.Start();
				}
			catch
				{
				PrintMessage("Error: install and start service failed");
				PrintMessage("Approach: restart your system");
				label_led.Visible = false;
				}
			}
		#endregion Install Service

		#region Uninstall Service
		//Uninstall (+StopService) Service
		private void button_Service_Delete_Click(object sender, EventArgs e)
			{
			//Installation directory
			string directory = textBox_Service_Path.Text;
			//Delete File
			string target = Path.Combine(directory, service + ".exe");
			//Uninstall & Delete File
			try
				{
				ServiceCtrl.Uninstall(service);
				PrintMessage("Service deleted sucessfully");
				// Uninstalling before deleting the file matters because the file of a running
				// service can stay locked; if Uninstall throws, the file and the UI state stay as
				// they were.
				File.Delete(target);
				PrintMessage("File deleted sucessfully");
				
				//After Service is deleted
				textBox_Service_Path.ResetText();
				textBox_Service_Path.AppendText(defaultPath);
				textBox_Service_Path.Enabled = true;
				button_Service_Path.Enabled = true;
				button_Service_Create.Enabled = true;
				button_Service_Delete.Enabled = false;
				button_Service_Start.Enabled = false;
				button_Service_Stop.Enabled = false;
				label_led.Image = ThinkPadHotkey.Properties.Resources.ampel;
				label_led.Visible = false;
				panel_ampel.Visible = false;
				
				timer_Service.Stop();
				timer_Service.Enabled = false;
				}
			catch
				{
				PrintMessage("Error: delete service failed");
				}
			
			//Delete Directory
			try
				{
				// Directory.Delete without recursion works only on an empty folder, so any extra
				// file left in the install folder keeps it and reports an error.
				Directory.Delete(directory);
				PrintMessage("Directory deleted sucessfully");
				}
			catch
				{
				PrintMessage("Error: delete directory failed");
				}
			}
		#endregion Uninstall Service
		
		#region Start Service
		//Start Service
		private void button_Service_Start_Click(object sender, EventArgs e)
			{
			try
				{
				// Yellow is shown while the call blocks. After a failure it stays yellow until the
				// next timer tick resets it.
				label_led.Image = ThinkPadHotkey.Properties.Resources.yellow;
				ServiceCtrl.StartService(service);
				PrintMessage("Start service sucessfully");
				//After Service started
				button_Service_Start.Enabled = false;
				button_Service_Stop.Enabled = true;
				label_led.Visible = true;
				label_led.Image = ThinkPadHotkey.Properties.Resources.green;
				}
			catch
				{
				PrintMessage("Error: start service failed");
				}
			}
		#endregion Start Service
		
		#region Stop Service
		//Stop Service
		private void button_Service_Stop_Click(object sender, EventArgs e)
			{
			try
				{
				label_led.Image = ThinkPadHotkey.Properties.Resources.yellow;
				ServiceCtrl.StopService(service);
				PrintMessage("Stop service sucessfully");
				//After Service stopped
				button_Service_Start.Enabled = true;
				button_Service_Stop.Enabled = false;
				label_led.Visible = true;
				label_led.Image = ThinkPadHotkey.Properties.Resources.red;
				}
			catch
				{
				PrintMessage("Error: stop service failed");
				}
			}
		#endregion Stop Service
		
		#region Register Hotkey
		//Register Hotkey: on selecting a button
		private void comboBox_Hotkey_Button_SelectedIndexChanged(object sender, EventArgs e)
			{
			//Reset input fields first
			textBox_Hotkey_File.ResetText();
			textBox_Hotkey_Parameter.ResetText();
			//Enable input fields
			textBox_Hotkey_File.Enabled = true;
			button_Hotkey_File.Enabled = true;
			textBox_Hotkey_Parameter.Enabled = true;
			button_Hotkey_Register.Enabled = true;
			checkBox_Hotkey_ShortPath.Enabled = true;
			
			//Background
			RegistryKey key = null;
			
			//Check for already registered keys and fetch data
			try
				{
				string selectedItem = (string)comboBox_Hotkey_Button.SelectedItem;
				if(button.ContainsKey(selectedItem))
					{
					string item = button[selectedItem];
					// The same subkey path is built in Reset and Register; the three places must
					// stay the same or reads and writes would go to different keys. CreateSubKey
					// also creates the key on read, so just selecting a button leaves an empty
					// subkey behind.
					if(selectedItem.Equals("ThinkVantage"))
						{ key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\IBM\TPHOTKEY\" + item, RegistryKeyPermissionCheck.ReadWriteSubTree);}
					else
						{ key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\IBM\TPHOTKEY\Class\01\" + item, RegistryKeyPermissionCheck.ReadWriteSubTree);}
					}
				
				if(key != null)
					{
					label_icon.Visible = false;
					label_attention.Visible = false;
					
					object keyValue = key.GetValue("File");
					if(keyValue != null)
						{
						//File already registered
						textBox_Hotkey_File.AppendText((string)keyValue);
						PrintMessage("Registration found for " + selectedItem);
						button_Hotkey_Reset.Enabled = true;
						
						//Check if value is empty (disabled)
						if(textBox_Hotkey_File.Text.Length == 0)
							{
							label_icon.Visible = true;
							label_attention.Visible = true;
							}
						}
					else
						{
						//No File registered
						button_Hotkey_Reset.Enabled = false;
						PrintMessage("No registration found for " + selectedItem);
						}
					
					//Parameter
					object parameterValue = key.GetValue("Parameters");
					if(parameterValue != null) textBox_Hotkey_Parameter.AppendText((string)parameterValue);
					}
				}
			catch
				{
				button_Hotkey_Reset.Enabled = false;
				PrintMessage("Error: read registration failed");
				}
			finally
				{
				if(key != null) key.Close();
				}
			}
		
		//When the Open-File-Dialog should open up
		private void button_Hotkey_File_Click(object sender, EventArgs e)
			{
			//Preselect a valid file
			try
				{
				if(textBox_Hotkey_File.Text.Length > 0)
					{
					//A file is in the textfield, select this directory and file
					openFileDialog_Hotkey.InitialDirectory = Path.GetDirectoryName(textBox_Hotkey_File.Text);
					openFileDialog_Hotkey.FileName = Path.GetFileName(textBox_Hotkey_File.Text);
					openFileDialog_Hotkey.FilterIndex = 1;
					}
				else
					{
					//Show all files when textfield is empty
					openFileDialog_Hotkey.InitialDirectory = string.Empty;
					openFileDialog_Hotkey.FileName = string.Empty;
					// An empty field selects the second filter ("Executables"). The Filter
					// property is one-based, so 1 is "All Files".
					openFileDialog_Hotkey.FilterIndex = 2;
					}
				}
			catch{/*Nothing to do*/}
			
			//Open dialog for file selection
			if(openFileDialog_Hotkey.ShowDialog().Equals(DialogResult.OK))
				{
				textBox_Hotkey_File.ResetText();
				textBox_Hotkey_File.AppendText(openFileDialog_Hotkey.FileName);
				}
			}
		
		//Reset a Hotkey registration
		private void button_Hotkey_Reset_Click(object sender, EventArgs e)
			{
			//Background
			RegistryKey key = null;
			
			try
				{
				string selectedItem = (string)comboBox_Hotkey_Button.SelectedItem;
				if(button.ContainsKey(selectedItem))
					{
					string item = button[selectedItem];
					if(selectedItem.Equals("ThinkVantage"))
						{ key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\IBM\TPHOTKEY\" + item, RegistryKeyPermissionCheck.ReadWriteSubTree);}
					else
						{ key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\IBM\TPHOTKEY\Class\01\" + item, RegistryKeyPermissionCheck.ReadWriteSubTree);}
					}
				
				if(key != null)
					{
					key.DeleteValue("File", false);
					key.DeleteValue("Parameters", false);
					textBox_Hotkey_File.ResetText();
					textBox_Hotkey_Parameter.ResetText();
					button_Hotkey_Reset.Enabled = false;
					label_icon.Visible = false;
					label_attention.Visible = false;
					
					PrintMessage("Registration reset for " + selectedItem);
					}
				}
			catch(UnauthorizedAccessException)
				{
				PrintMessage("Error: unauthorized access");
				}
			catch
				{
				PrintMessage("Error: reset failed");
				}
			finally
				{
				if(key != null) key.Close();
				}
			}
		
		//Create a Registry File that stores the assigned file that is called when this hotkk is hit
		private void button_Hotkey_Register_Click(object sender, EventArgs e)
			{
			//Background
			RegistryKey key = null;
			
			try
				{
				//Bind the subkey
				string selectedItem = (string)comboBox_Hotkey_Button.SelectedItem;
				if(button.ContainsKey(selectedItem))
					{
					string item = button[selectedItem];
					//ThinkVantage-Button doesn't belong to class 01
					if(selectedItem.Equals("ThinkVantage"))
						{ key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\IBM\TPHOTKEY\" + item, RegistryKeyPermissionCheck.ReadWriteSubTree);}
					else
						{ key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\IBM\TPHOTKEY\Class\01\" + item, RegistryKeyPermissionCheck.ReadWriteSubTree);}
					}
				
				//Ready to write up
				if(key != null)
					{
					//Check input textbox for file, must be present if not in disabled mode
					if(textBox_Hotkey_File.Text.Length > 0)
						{
						if(File.Exists(textBox_Hotkey_File.Text))
							{
							//File found
							label_icon.Visible = false;
							label_attention.Visible = false;
							}
						else
							{
							//File input but not found
							PrintMessage("Error: file not found");
							// Throwing skips the writes below, so a missing file leaves the old
							// registry values untouched; the general catch adds a second
							// "registration failed" line to the status box.
							throw new Exception("file not found");
							}
						}
					else
						{
						//Nothing in the registerbox
						//Enter disabled mode
						label_icon.Visible = true;
						label_attention.Visible = true;
						}
					
					//Create File string value (even when input textbox is zero, cause it is disabled then)
					string file = textBox_Hotkey_File.Text;
					//Check if Short Path is selected and overwrite file with Short Path
					if(checkBox_Hotkey_ShortPath.Checked)
						{
						// 256 characters is the buffer size passed to the API. When the call
						// fails, the long path is written unchanged. A long path whose short form
						// does not fit makes the call return the size it needs, which is still
						// greater than zero.
						char[] buffer = new char[256];
						if(GetShortPathName(file, buffer, buffer.Length) > 0)
							{
							// The unused tail of the buffer stays '\0' and would otherwise be
							// stored in the registry string.
							file = new string(buffer).Trim('\0');
							PrintMessage("Short path generated");
							}
						else
							{
							PrintMessage("Error: short path");
							}
						}
					//Write key value file
					key.SetValue("File", file);
					//Create parameters (even when input textbox is zero, cause it is still not valid)
					key.SetValue("Parameters", textBox_Hotkey_Parameter.Text);
					button_Hotkey_Reset.Enabled = true;
					PrintMessage("Registration sucessfully for " + selectedItem);
					}
				}
			catch(UnauthorizedAccessException)
				{
				PrintMessage("Error: unauthorized access");
				}
			catch
				{
				PrintMessage("Error: registration failed");
				}
			finally
				{
				if(key != null) key.Close();
				}
			}
		#endregion Register Hotkey
		
		//Print message to status window
		//Inform user that something happed
		private delegate void PrintMessageCallback(string message);
		private void PrintMessage(string message)
			{
			//Marshal the call to the UI thread
			if(this.InvokeRequired)
				{
				// Invoke blocks the calling thread until the UI thread has written the message, so
				// messages keep their order.
				this.Invoke(new PrintMessageCallback(this.PrintMessage), new object[]{message});
				}
			else
				{
				//Append or inital text
				if(textBox_Status.Text.Length > 0) textBox_Status.AppendText(Environment.NewLine);
				textBox_Status.AppendText(message);
				}
			}
		
		//Periodically check the status of the service
		private void timer_Service_Tick(object sender, EventArgs e)
			{
			//Determine State of Service
			try
				{
				// Exceptions are ignored on purpose; a failed poll keeps the last LED and button
				// state until the next tick, one second later by default.
				if(ServiceCtrl.ServiceIsInstalled(service))
					{
					ServiceState state = ServiceCtrl.GetServiceStatus(service);
					if(state.Equals(ServiceState.Running))
						{
						button_Service_Start.Enabled = false;
						button_Service_Stop.Enabled = true;
						label_led.Visible = true;
						label_led.Image = ThinkPadHotkey.Properties.Resources.green;
						}
					else
						{
						button_Service_Start.Enabled = true;
						button_Service_Stop.Enabled = false;
						label_led.Visible = true;
						label_led.Image = ThinkPadHotkey.Properties.Resources.red;
						}
					}
				}
			catch{}
			}
		
		//Start Overview supporting the hotkeys - when present in the same directory
		private void button_Hotkey_Overview_Click(object sender, EventArgs e)
			{
			//Search ThinkPadOverview executable
			try
				{
				string path = Path.Combine(Application.StartupPath, "ThinkPadOverview.exe");
				if(File.Exists(path)) Process.Start(path, "keyboard");
				}
			catch{}
			}
		}
	}
