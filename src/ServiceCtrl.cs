/*
 * Wraps the advapi32 service manager calls so that callers name a service and never handle one
 * themselves. Each public method opens a manager connection and opens the service with only the
 * rights its work needs. It then acts and closes both handles in finally blocks, mostly through
 * WithService. Starting and stopping block: after the request, WaitFor polls the state every 250
 * ms until it matches or 30 seconds pass. InstallAndStart creates the service on one connection,
 * closes it, then starts it on a fresh one
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
namespace ThinkPadHotkey
	{
	//States of a service, as the service manager reports them
	public enum ServiceState
		{
		/// <summary>
		/// These numbers are the service manager's own state codes; QueryState casts dwCurrentState
		/// straight to this enum, so they must keep these values
		/// </summary>
		Stopped = 1,
		StartPending = 2,
		StopPending = 3,
		Running = 4,
		ContinuePending = 5,
		PausePending = 6,
		Paused = 7
		}
	
	//Installs, removes, starts, stops and queries services through the Windows service manager
	//Every failure throws a Win32Exception with the error code of the service manager
	public static class ServiceCtrl
		{
		#region Service manager API
		private const uint SC_MANAGER_CONNECT = 0x0001;
		private const uint SC_MANAGER_CREATE_SERVICE = 0x0002;
		private const uint SERVICE_QUERY_STATUS = 0x0004;
		private const uint SERVICE_START = 0x0010;
		private const uint SERVICE_STOP = 0x0020;
		private const uint SERVICE_DELETE = 0x00010000;
		private const uint SERVICE_ALL_ACCESS = 0x000F01FF;
		private const uint SERVICE_WIN32_OWN_PROCESS = 0x00000010;
		internal const uint SERVICE_AUTO_START = 0x00000002;
		private const uint SERVICE_ERROR_NORMAL = 0x00000001;
		private const uint SERVICE_CONTROL_STOP = 0x00000001;
		//How long StartService and StopService wait for the state
		private const int WaitTimeout = 30000;
		
		/// <summary>
		/// Sequential layout with seven uint fields mirrors the native status record field for
		/// field, so their order must not change
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct SERVICE_STATUS
			{
			public uint dwServiceType;
			public uint dwCurrentState;
			public uint dwControlsAccepted;
			public uint dwWin32ExitCode;
			public uint dwServiceSpecificExitCode;
			public uint dwCheckPoint;
			public uint dwWaitHint;
			}
		
		/// <summary>
		/// SetLastError keeps the native error code so each failure path can read it with
		/// Marshal.GetLastWin32Error; CharSet.Auto picks the Unicode entry points for the string
		/// functions
		/// </summary>
		[DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern IntPtr OpenSCManager(string lpMachineName, string lpDatabaseName, uint dwDesiredAccess);
		[DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern IntPtr OpenService(IntPtr hSCManager, string lpServiceName, uint dwDesiredAccess);
		[DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern IntPtr CreateService(IntPtr hSCManager, string lpServiceName, string lpDisplayName, uint dwDesiredAccess, uint dwServiceType, uint dwStartType, uint dwErrorControl, string lpBinaryPathName, string lpLoadOrderGroup, IntPtr lpdwTagId, string lpDependencies, string lpServiceStartName, string lpPassword);
		[DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern bool StartService(IntPtr hService, int dwNumServiceArgs, string[] lpServiceArgVectors);
		[DllImport("advapi32.dll", SetLastError = true)]
		private static extern bool ControlService(IntPtr hService, uint dwControl, ref SERVICE_STATUS lpServiceStatus);
		[DllImport("advapi32.dll", SetLastError = true)]
		private static extern bool QueryServiceStatus(IntPtr hService, ref SERVICE_STATUS lpServiceStatus);
		[DllImport("advapi32.dll", SetLastError = true)]
		private static extern bool DeleteService(IntPtr hService);
		[DllImport("advapi32.dll", SetLastError = true)]
		private static extern bool CloseServiceHandle(IntPtr hSCObject);
		#endregion Service manager API
		
		//True when the service manager knows a service of this name
		public static bool ServiceIsInstalled(string serviceName)
			{
			IntPtr manager = OpenManager(SC_MANAGER_CONNECT);
			try
				{
				// Any failure of OpenService, not only an unknown name, returns false here
				IntPtr service = OpenService(manager, serviceName, SERVICE_QUERY_STATUS);
				if(service == IntPtr.Zero) return false;
				CloseServiceHandle(service);
				return true;
				}
			finally
				{
				CloseServiceHandle(manager);
				}
			}
		
		//Current state of the service
		public static ServiceState GetServiceStatus(string serviceName)
			{
			// Zero is no state, but the lambda either assigns the queried state or throws before
			// the return is reached
			ServiceState state = 0;
			WithService(serviceName, SERVICE_QUERY_STATUS, service => state = QueryState(service));
			return state;
			}
		
		//Create an own-process service that starts automatically, then start it
		public static void InstallAndStart(string serviceName, string displayName, string fileName, string loadOrderGroup, string dependencies)
			{
			IntPtr manager = OpenManager(SC_MANAGER_CONNECT | SC_MANAGER_CREATE_SERVICE);
			try
				{
				//The dependency list ends with two null characters
				IntPtr service = CreateService(manager, serviceName, displayName, SERVICE_ALL_ACCESS, SERVICE_WIN32_OWN_PROCESS, SERVICE_AUTO_START, SERVICE_ERROR_NORMAL, fileName, loadOrderGroup, IntPtr.Zero, dependencies + "\0", null, null);
				if(service == IntPtr.Zero) throw new Win32Exception(Marshal.GetLastWin32Error());
				CloseServiceHandle(service);
				}
			finally
				{
				CloseServiceHandle(manager);
				}
			// The creating connection is already closed; StartService opens its own handles and
			// blocks until the state is Running or the wait times out
			StartService(serviceName);
			}
		
		//Stop the service when it runs, then delete it
		public static void Uninstall(string serviceName)
			{
			WithService(serviceName, SERVICE_STOP | SERVICE_QUERY_STATUS | SERVICE_DELETE, service =>
				{
				// Only a running service is stopped; any other state, such as StartPending or
				// Paused, goes straight to DeleteService
				if(QueryState(service) == ServiceState.Running) Stop(service);
				if(!DeleteService(service)) throw new Win32Exception(Marshal.GetLastWin32Error());
				});
			}
		
		//Start the service and wait until it runs
		public static void StartService(string serviceName)
			{
			WithService(serviceName, SERVICE_START | SERVICE_QUERY_STATUS, Start);
			}
		
		//Stop the service and wait until it is stopped
		public static void StopService(string serviceName)
			{
			WithService(serviceName, SERVICE_STOP | SERVICE_QUERY_STATUS, Stop);
			}
		
		#region Helpers
		private static IntPtr OpenManager(uint access)
			{
			IntPtr manager = OpenSCManager(null, null, access);
			if(manager == IntPtr.Zero) throw new Win32Exception(Marshal.GetLastWin32Error());
			return manager;
			}
		
		//Open the service, run the action on it, then close both handles
		private static void WithService(string serviceName, uint access, Action<IntPtr> action)
			{
			// Connect rights are enough on the manager; the access passed in must cover every call
			// the action makes, since OpenService grants only what is asked
			IntPtr manager = OpenManager(SC_MANAGER_CONNECT);
			try
				{
				IntPtr service = OpenService(manager, serviceName, access);
				if(service == IntPtr.Zero) throw new Win32Exception(Marshal.GetLastWin32Error());
				// The inner finally closes the service handle even when the action throws, before
				// the outer one closes the manager
				try
					{
					action(service);
					}
				finally
					{
					CloseServiceHandle(service);
					}
				}
			finally
				{
				CloseServiceHandle(manager);
				}
			}
		
		private static ServiceState QueryState(IntPtr service)
			{
			SERVICE_STATUS status = new SERVICE_STATUS();
			if(!QueryServiceStatus(service, ref status)) throw new Win32Exception(Marshal.GetLastWin32Error());
			return (ServiceState)status.dwCurrentState;
			}
		
		private static void Start(IntPtr service)
			{
			if(!StartService(service, 0, null)) throw new Win32Exception(Marshal.GetLastWin32Error());
			// If the service stops on its own while starting, the state never reaches Running and
			// the wait ends with a TimeoutException rather than a Win32Exception
			WaitFor(service, ServiceState.Running);
			}
		
		private static void Stop(IntPtr service)
			{
			SERVICE_STATUS status = new SERVICE_STATUS();
			// The status that ControlService fills in is not used; WaitFor queries the state
			// afresh
			if(!ControlService(service, SERVICE_CONTROL_STOP, ref status)) throw new Win32Exception(Marshal.GetLastWin32Error());
			WaitFor(service, ServiceState.Stopped);
			}
		
		//Poll the state until it is reached, throw when the wait times out
		private static void WaitFor(IntPtr service, ServiceState wanted)
			{
			// The state is checked before each sleep, so a state already reached returns at once.
			// Otherwise waited runs 0, 250, and so on, and the throw comes when it reaches 30000,
			// after 120 sleeps of 250 ms
			for(int waited = 0; QueryState(service) != wanted; waited += 250)
				{
				if(waited >= WaitTimeout) throw new TimeoutException("Service did not reach state " + wanted);
				Thread.Sleep(250);
				}
			}
		#endregion Helpers
		}
	}
