/*
 * Static helpers send messages to the configured System.Diagnostics trace listeners, tagging entry
 * and exit lines with the calling member's name.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace GoldPocket.Util.Tracing
{
	public class TraceWrapper
	{
		/// <summary>
		/// When the method argument is omitted, the compiler supplies the caller's member name.
		/// </summary>
		public static void TraceMethodEntry(string message, [CallerMemberName] string method = "")
		{
			Trace.WriteLine("Enter " + method + ": " + message);
		}

		public static void TraceInfo(string message)
		{
			Trace.TraceInformation(message);
		}

		public static void TraceError(string message)
		{
			Trace.TraceError(message);
		}

		public static void TraceMethodExit([CallerMemberName] string method = "")
		{
			Trace.WriteLine("Exit " + method);
		}
	}
}
