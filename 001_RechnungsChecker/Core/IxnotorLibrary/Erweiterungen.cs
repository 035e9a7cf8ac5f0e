using System.Diagnostics;

namespace IxnotorLibrary.Erweiterungen
{
	public static class StringErweiterungen
	{
		/// <summary>
		/// Opens an address or a file with the system's default program. A relative file name that lies
		/// beside the program is opened from there.
		/// </summary>
		public static void OpenUrl(this string url)
		{
			var beimProgramm = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, url);
			if (!Uri.IsWellFormedUriString(url, UriKind.Absolute) && !Path.IsPathRooted(url) && File.Exists(beimProgramm))
				url = beimProgramm;
			// On Linux the runtime cannot open documents itself; the desktop's opener (xdg-open) does.
			if (Environment.OSVersion.Platform == PlatformID.Unix)
				Process.Start(new ProcessStartInfo("xdg-open", "\"" + url.Replace("\"", "\\\"") + "\"") { UseShellExecute = false });
			else
				Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
		}
	}
}
