/*
 * Writes diagnostic entries (formatted messages, exceptions with their inner chains, and failed
 * results with nested sub-results) as blocks framed by timestamped star lines. The public
 * Write*ToLogFile methods use the shared writer held in LogFile and do nothing while it is null.
 * The WriteToLog overloads instead open a time-named file under LogPath on each call, append one
 * entry, close it and swallow any error. The private helpers repeat the public logic against a
 * writer passed as a parameter.
 */
using System;
using System.IO;
using PrilaDex.EDK.Definition;

namespace PrilaDex.EDK.Service.File
{
    public static class etdTrace
	{
		/// <summary>
		/// Shared writer set from outside; this class never opens or closes it, so its caller owns
		/// its lifetime.
		/// </summary>
		private static StreamWriter logFile = null;
		public static StreamWriter LogFile
		{
			get
			{
				return logFile;
			}
			set
			{
				logFile = value;
			}
		}
		/// <summary>
		/// Always returns null; the result is passed as the access-control argument when LogPath
		/// creates the folder.
		/// </summary>
		private static System.Security.AccessControl.DirectorySecurity GetDirectorySecurity()
		{
			System.Security.AccessControl.DirectorySecurity directorySec = null;

			return directorySec;
		}
		public static string LogPath
		{
			get
			{
				System.Text.StringBuilder logPath = new System.Text.StringBuilder();
				logPath.Append(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData));
				logPath.Append("\\Sage\\Log\\");

				#region Tworzenie sciezki si nie istnieje

				// Each read of LogPath checks the folder and creates it if missing, so callers can
				// write into it straight away.
				if (!System.IO.Directory.Exists(logPath.ToString()))
					System.IO.Directory.CreateDirectory(logPath.ToString(), GetDirectorySecurity());

				#endregion

				return logPath.ToString();
			}
		}

		public static void WriteToLogFile(string str, params object[] p)
		{
			if (logFile == null)
				return;

			// Passing NewLine as an argument adds a blank line after the header.
			logFile.WriteLine("***********{0}***********{1}", DateTime.Now.ToString(), logFile.NewLine);
			logFile.WriteLine(str, p);
			logFile.WriteLine("*************************{0}", logFile.NewLine);

			// Flushing after each entry pushes it to the file even if the writer is never closed.
			logFile.Flush();
		}

		public static void WriteExToLogFile(Exception e)
		{
			if (logFile == null)
				return;

			WriteToLogFile("Wyjątek: {0}{1}Messaage: {2}{3}{4} StackTrace: {5}{6}", e.GetType().FullName, logFile.NewLine, e.Message, logFile.NewLine, logFile.NewLine, e.StackTrace, logFile.NewLine);
			if (e.InnerException != null)
			{
				logFile.WriteLine("---InnerException---{0}", logFile.NewLine);
				// Recursion walks the inner-exception chain, with a marker line before each level,
				// and stops at the first null InnerException.
				WriteExToLogFile(e.InnerException);
			}
		}

		public static void WriteResultToLogFile(IResult r)
		{
			if (logFile == null)
				return;

			// Only results whose Error is true are written; a successful result is skipped
			// together with all its sub-results.
			if (r.Error)
			{
				WriteToLogFile("Resultat: {0}{1}", r.Message, logFile.NewLine);
				foreach (Exception ex in r.Exceptions)
				{
					WriteExToLogFile(ex);
				}
				// The sub-result header is written once, then each child is logged recursively and
				// followed by a dashed separator.
				if (r.SubResults.Length > 0)
					logFile.WriteLine("---SubRes---{0}{1}", r.Message, logFile.NewLine);
				foreach (IResult subRes in r.SubResults)
				{
					WriteResultToLogFile(subRes);
					logFile.WriteLine("---------------------------------{0}", logFile.NewLine);
				}
			}
		}

		private static void WriteToLog(StreamWriter stream, string str, params object[] p)
		{
			stream.WriteLine("***********{0}***********{1}", DateTime.Now.ToString(), stream.NewLine);
			stream.WriteLine(str, p);
			stream.WriteLine("*************************{0}", stream.NewLine);

			stream.Flush();
		}

		private static void WriteExceptionToLog(StreamWriter stream, Exception ex)
		{
			WriteToLog(stream, "Wyjątek: {0}{1}Messaage: {2}{3}{4} StackTrace: {5}{6}", ex.GetType().FullName, stream.NewLine, ex.Message, stream.NewLine, stream.NewLine, ex.StackTrace, stream.NewLine);
			if (ex.InnerException != null)
			{
				stream.WriteLine("---InnerException---{0}", stream.NewLine);
				WriteExceptionToLog(stream, ex.InnerException);
			}
		}

		private static void WriteResultToLog(StreamWriter stream, IResult r)
		{
			if (r.Error)
			{
				WriteToLog(stream, "Resultat: {0}{1}", r.Message, stream.NewLine);
				foreach (Exception ex in r.Exceptions)
				{
					WriteExceptionToLog(stream, ex);
				}
				if (r.SubResults.Length > 0)
					stream.WriteLine("---SubRes---{0}{1}", r.Message, stream.NewLine);
				foreach (IResult subRes in r.SubResults)
				{
					WriteResultToLog(stream, subRes);
					stream.WriteLine("---------------------------------{0}", stream.NewLine);
				}
			}
		}

		private static string GetLogFilePath()
		{
			// The name carries the current time down to the second. Calls within the same second
			// therefore share one file, and because it is opened for appending their entries
			// accumulate there.
			string fileName = "Sage.eDeklaracje_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".log";

			return Path.Combine(LogPath, fileName);
		}

		public static void WriteToLog(Exception ex)
		{
			// A null argument returns before any file is created, and any exception raised while
			// logging is caught and dropped, so this method does not throw to its caller.
			try
			{
				if (ex == null)
					return;

				using (StreamWriter stream = new StreamWriter(GetLogFilePath(), true))
				{
					WriteExceptionToLog(stream, ex);
				}
			}
			catch
			{
			}
		}

		public static void WriteToLog(IResult res)
		{
			try
			{
				if (res == null)
					return;
				using (StreamWriter stream = new StreamWriter(GetLogFilePath(), true))
				{
					WriteResultToLog(stream, res);
				}
			}
			catch
			{
			}
		}
	}
}
