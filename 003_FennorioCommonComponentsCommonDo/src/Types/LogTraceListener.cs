/*
 * Writes trace output to a per-day log file whose folder comes from a registry setting or from a
 * common application data fallback. The static GetLogPath runs inside the base constructor call
 * and leaves the chosen folder in the static directoryName. GetFileName then combines that folder
 * with the optional process-name prefix, the shared day stamp and the extension. A registry
 * LogLevel value picks the event filter, and ShouldTrace applies it in every TraceEvent overload.
 * The message and format overloads call CheckDate, so output moves to a new file when the day
 * changes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;

namespace Fennorio.CommonComponents.CommonDomain.Types
{
	public class LogTraceListener : XmlWriterTraceListener
	{
		const string DateFileFormat = "yyyyMMdd";
		/// <summary>
		/// Both statics are shared by every instance; directoryName holds a usable folder only
		/// after GetLogPath has run.
		/// </summary>
		private static string directoryName = String.Empty;
		private static string dateFile = DateTime.Today.ToString(DateFileFormat);

		private bool prefix = false;
		private string currentLogFilePath;
		public bool FilterLevelSet { get; private set; }
		public string CurrentLogFilePath { get { return currentLogFilePath; } }
		private string fileExtension = "log";
		/// <summary>
		/// With prefix set, a process named svc and the default extension, the file name is the
		/// folder, then "svc-", the eight-digit yyyyMMdd stamp and ".log".
		/// </summary>
		public LogTraceListener(bool prefix = false, string fileExtension = "log") : 
			base(String.Format("{0}{1}{2}.{3}", GetLogPath(), prefix ? Process.GetCurrentProcess().ProcessName + "-" : String.Empty, dateFile, fileExtension))
		{
			this.prefix = prefix;
			this.fileExtension = fileExtension;
			this.Name = Process.GetCurrentProcess().ProcessName;
			this.TraceOutputOptions = TraceOptions.DateTime | TraceOptions.Timestamp | TraceOptions.ProcessId | TraceOptions.ThreadId | TraceOptions.Callstack;

			// Update the full path of the file
			currentLogFilePath = GetFileName();

			// Obtains and sets the log level
			RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"Software\Fennorio");
			if (rk != null)
			{
				int level = -1;
				// A missing value yields "-1", and text that cannot be parsed also becomes -1, so
				// only non-negative numbers change the filter: 2 passes everything and 0 passes
				// only errors. FilterLevelSet reports whether either of these happened.
				if (!int.TryParse((rk.GetValue("LogLevel", "-1") ?? level).ToString(), out level))
				{
					level = -1;
				}
				if (level > 0)
				{
					this.Filter = new EventTypeFilter(SourceLevels.All);
				}
				else if (level == 0)
				{
					this.Filter = new EventTypeFilter(SourceLevels.Error);
				}

				FilterLevelSet = level >= 0;
				rk.Close();
			}
		}

		public override void TraceEvent(TraceEventCache eventCache, String source, TraceEventType eventType, Int32 id)
		{
			if (ShouldTrace(eventType))
			{
				// The source is replaced by the local date and time, and the id by whole seconds
				// since system start; this overload does not check for a day change.
				base.TraceEvent(eventCache, String.Format("{0} {1}", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString()), eventType, Environment.TickCount / 1000);
			}
		}

		public override void TraceEvent(TraceEventCache eventCache, String source, TraceEventType eventType, Int32 id, String format, params Object[] args)
		{
			if (ShouldTrace(eventType))
			{
				CheckDate();
				base.TraceEvent(eventCache, String.Format("{0} {1}", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString()), eventType, Environment.TickCount / 1000, format, args);
			}
		}
		public override void TraceEvent(TraceEventCache eventCache, String source, TraceEventType eventType, Int32 id, String message)
		{
			if (ShouldTrace(eventType))
			{
				// This overload and the format one switch to a new day's file.
				CheckDate();
				base.TraceEvent(eventCache, String.Format("{0} {1}", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString()), eventType, Environment.TickCount / 1000, message);
				try
				{
					// Flushing after each message keeps the file current, and a failing flush is
					// ignored.
					Flush();
				}
				catch { }
			}
		}

		bool ShouldTrace(TraceEventType eventType)
		{
			bool shouldTrace = true;

			// Without an EventTypeFilter every event passes.
			EventTypeFilter eventTypeFilter = Filter as EventTypeFilter;
			if (eventTypeFilter != null)
			{
				switch (eventTypeFilter.EventType)
				{
					case SourceLevels.Critical:
						break;
					case SourceLevels.Error:
						shouldTrace = eventType == TraceEventType.Error || eventType == TraceEventType.Critical;
						break;
					// Warning passes warnings, errors and critical events, and Information also
					// passes informational events.
					case SourceLevels.Warning:
						shouldTrace = eventType == TraceEventType.Error || eventType == TraceEventType.Critical || eventType == TraceEventType.Warning;
						break;
					case SourceLevels.Information:
						shouldTrace = eventType == TraceEventType.Error || eventType == TraceEventType.Critical || eventType == TraceEventType.Information || eventType == TraceEventType.Warning;
						break;
					case SourceLevels.Off:
						shouldTrace = false;
						break;
					// Levels not listed, such as All and Verbose, pass every event.
					default:
						shouldTrace = true;
						break;
				}
			}

			return shouldTrace;
		}

		public override void Write(string message)
		{
			if (message == null)
				return;
			try
			{
				// Fixed header fragments and the process executable name are stripped before
				// writing; a null message is dropped and write errors are swallowed.
				base.Write(message.Replace(" Information: 0 : ", "")
					.Replace(" Warning: 0 : ", "")
					.Replace(Process.GetCurrentProcess().ProcessName + ".exe", ""));
			}
			catch { }
		}

		public override void WriteLine(string message)
		{
			if (message == null)
				return;
			try
			{
				base.WriteLine(message.Replace(" Information: 0 : ", "")
					.Replace(" Warning: 0 : ", "")
					.Replace(Process.GetCurrentProcess().ProcessName + ".exe", ""));
			}
			catch { }
		}

		private void CheckDate()
		{
			// If the date has changed, then update and create a new File
			if (dateFile != DateTime.Today.ToString(DateFileFormat))
			{
				// The stamp is updated before GetFileName so that the new path carries today's
				// stamp, and because it is static every instance sees the new stamp.
				dateFile = DateTime.Today.ToString(DateFileFormat);

				Writer.Close();
				Writer.Dispose();

				// We set the new filepath to our current filepath
				String newLogFilePath = this.GetFileName();
				currentLogFilePath = newLogFilePath;

				// An existing file with the same name, such as a file from an earlier run on the
				// same day, is appended to.
				Writer = new StreamWriter(newLogFilePath, true);
			}
		}

		private string GetFileName()
		{
			return String.Format("{0}{1}{2}.{3}", directoryName, prefix ? Process.GetCurrentProcess().ProcessName + "-" : String.Empty, dateFile, fileExtension); 
		}

		private static string GetLogPath()
		{
			// The WOW6432Node key is tried first, then the native key; if neither exists, the
			// folder starts empty.
			RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"Software\WOW6432Node\Fennorio");

			if (rk == null)
			{
				rk = Registry.LocalMachine.OpenSubKey(@"Software\Fennorio");
			}

			directoryName = String.Empty;
			if (rk != null)
			{
				directoryName = rk.GetValue("LogPath", String.Empty).ToString();
				rk.Close();
			}

			Assembly assy = Assembly.GetEntryAssembly();

			AssemblyCompanyAttribute acomp = null;
			AssemblyProductAttribute aprod = null;
			if (assy != null)
			{
				acomp = Attribute.GetCustomAttribute(assy, typeof(AssemblyCompanyAttribute)) as AssemblyCompanyAttribute;
				aprod = Attribute.GetCustomAttribute(assy, typeof(AssemblyProductAttribute)) as AssemblyProductAttribute;
			}
			// With no entry assembly, for example under some hosts, or one without these
			// attributes, fixed company and product names are used.
			acomp = acomp ?? new AssemblyCompanyAttribute("Fennorio Systems Corporation");
			aprod = aprod ?? new AssemblyProductAttribute("Centro");
			
			if (!String.IsNullOrEmpty(directoryName))
			{
				if (!directoryName.EndsWith("\\"))
				{
					directoryName += "\\";
				}
				// The folder becomes the configured path plus Logs, the product name and the user
				// name. It is kept only if a random file can be written and deleted there, and any
				// failure empties it.
				try
				{
					//We first try to put Logs on the registry
					directoryName = Path.Combine(directoryName, "Logs", aprod.Product, Environment.UserName) + Path.DirectorySeparatorChar;
					if (!Directory.Exists(directoryName))
					{
						Directory.CreateDirectory(directoryName);
					}

					//Then, we verify if we can create a file in the log directory
					string testFile = Path.Combine(directoryName, Path.GetRandomFileName());
					File.WriteAllText(testFile, "Hello World!");
					File.Delete(testFile);
				}
				catch (Exception)
				{
					directoryName = String.Empty;
				}
			}

			// This runs when no path is configured or the probe failed; errors while creating this
			// folder are not caught and reach the constructor's caller.
			if (String.IsNullOrEmpty(directoryName))
			{
				//If we have an error, we fallback on ProgramData needing administrator rights, but it will work
				directoryName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
						acomp.Company, "Logs", aprod.Product, Environment.UserName) + Path.DirectorySeparatorChar;
				
				//Always create this single directory
				if (!Directory.Exists(directoryName))
				{
					Directory.CreateDirectory(directoryName);
				}
			}
			return directoryName;
		}
	}
}
