/*
 * Starts the application and gates it on an access code stored under the current user's registry
 * key. Main runs verifyAccessCode first, which sets BiotDoc.gDemoMode and can end startup when the
 * demo has expired, then opens MainWindow, optionally with the first command-line argument.
 * checkForUpdatesWorker reads the update feed and writes three static fields that checkForUpdates
 * and notifyOfUpdates read right after calling it. presentVersion and threeNumberStringForVersion
 * supply the running version and its display form.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

namespace BiotSavart
{

	static class Program
	{
		
		/// <summary>
		/// Shared results of the last checkForUpdatesWorker call; they hold meaning only after that
		/// call has run.
		/// </summary>
		private static bool newerVersionExists = false;
		private static Version runningVersion;
		private static Version latestVersion;
		
		
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main( string[] args )
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault( false );
			
			// Only Cancel (demo mode and expired) stops startup; Yes (valid code) and No (demo
			// mode) both go on to open the main window.
			if ( verifyAccessCode() == DialogResult.Cancel ) {
				return;
			}
			// Only the first argument is passed to MainWindow; any further arguments are ignored.
			if ( args.Length > 0 ) {
				MainWindow mainWindow = new MainWindow( args[0] );
				Application.Run( mainWindow );
			}
			else {
				MainWindow mainWindow = new MainWindow();
				Application.Run( mainWindow );
			}
		}
		
		
		private static bool demoHasExpired()
		{
			DateTime cutoffDate = new DateTime( 2009, 3, 1 );
			// Compared against local time; any moment at or after the cutoff counts as expired.
			if ( DateTime.Now.CompareTo( cutoffDate ) >= 0 ) {
				string messageString = "Sorry, but demo version has expired.";
				System.Console.WriteLine( messageString );
				MessageBox.Show( messageString, "BiotSavart" );
				return true;
			}
			return false;
		}


		private static DialogResult verifyAccessCode()
		{
			// Demo mode is assumed until a stored or typed code matches.
			BiotDoc.gDemoMode = true;
			
			string subkeyString = "Software\\Zenrerix\\BiotSavart";
			string isValidCode = "33550336";

			RegistryKey subkeyRef = Registry.CurrentUser.OpenSubKey( subkeyString, false );
			// A missing key is created with a placeholder value, so the read-only and writable
			// opens below find it.
			if ( null == subkeyRef ) {
				subkeyRef = Registry.CurrentUser.CreateSubKey( subkeyString );
				subkeyRef.SetValue( "accessCode", "invalid" );
				subkeyRef.Close();
			}

			subkeyRef = Registry.CurrentUser.OpenSubKey( subkeyString );
			if ( null != subkeyRef ) {
				string code = (String) subkeyRef.GetValue( "accessCode" );
				if ( code == isValidCode ) {
					BiotDoc.gDemoMode = false;
				}
				subkeyRef.Close();
			}
			
			if ( BiotDoc.gDemoMode ) {
				// Opened writable because whatever the user types is saved back as the new stored
				// code.
				subkeyRef = Registry.CurrentUser.OpenSubKey( subkeyString, true );
				if ( null != subkeyRef ) {
					string defaultAccessCode = (String) subkeyRef.GetValue( "accessCode" );
					AccessCode dlog = new AccessCode();
					dlog.wAccessCode.Text = defaultAccessCode;
					// The dialog's result is not checked, so the trimmed box text is saved and
					// compared however the dialog was closed.
					dlog.ShowDialog();
					{
						String userSetting;
						userSetting = dlog.wAccessCode.Text.Trim();
						subkeyRef.SetValue( "accessCode", userSetting );
						if ( userSetting == isValidCode ) {
							BiotDoc.gDemoMode = false;
						}
					}
				}
			}
			
			if ( BiotDoc.gDemoMode ) {
				if ( demoHasExpired() ) {
					return DialogResult.Cancel;
				}
				else {
					MessageBox.Show( "BiotSavart access code invalid.\rContinuing in demo mode." );
					// No signals demo mode; Main treats it like Yes and continues.
					return DialogResult.No;
				}
			}
			else {
				return DialogResult.Yes;
			}
			
		}


		public static string threeNumberStringForVersion( Version version )
		{
			if ( version != null ) {
				StringBuilder str = new StringBuilder();
				str.AppendFormat( "{0}.{1}.{2}", version.Major, version.Minor, version.Build );
				return str.ToString();
			}
			return "unknown";
		}
		
		
		public static Version presentVersion()
		{
			Assembly assembly;
			AssemblyName aname;
			Version result = null;
			
			assembly = Assembly.GetEntryAssembly();
			if ( null != assembly ) {
				aname = assembly.GetName();
				if ( null != aname ) {
					result = aname.Version;
				}
			}
			Console.WriteLine( "presentVersion = {0}", result );
			// When no entry assembly or name is available, a 0.0 version is returned so the
			// comparisons in checkForUpdatesWorker have a value to work with.
			if ( null == result ) {
				result = new Version();
			}
			return result;
		}
		
		
		public static void checkForUpdates()
		{
			checkForUpdatesWorker();
			// The worker resets latestVersion to null, so null here means the feed failed to open
			// or parse, or held no version line.
			if ( latestVersion == null ) {
				MessageBox.Show( "The update feed could not be read, so it is not known whether a newer version exists.", "Check for updates failed" );
			}
			else if ( newerVersionExists ) {
				StringBuilder str = new StringBuilder();
				str.AppendFormat( "Version {0} of BiotSavart is now available.  You are running version {1}.",
				                 threeNumberStringForVersion( latestVersion),
				                 threeNumberStringForVersion( runningVersion ) );
				Console.WriteLine( str.ToString() );
				MessageBox.Show( str.ToString(), "Newer version available" );
			}
			else {
				StringBuilder str = new StringBuilder();
				str.AppendFormat( "You are up to date.  You are running version {0} of BiotSavart, which is the latest.",
				                 threeNumberStringForVersion( runningVersion ) );
				Console.WriteLine( str.ToString() );
				MessageBox.Show( str.ToString(), "Running latest version" );
			}
		}
		

		/// <summary>
		/// Unlike checkForUpdates, this stays silent when no newer version exists or the feed
		/// cannot be read.
		/// </summary>
		public static void notifyOfUpdates()
		{
			checkForUpdatesWorker();
			if ( newerVersionExists ) {
				StringBuilder str = new StringBuilder();
				str.AppendFormat( "Version {0} of BiotSavart is now available.  You are running version {1}.",
				                 threeNumberStringForVersion( latestVersion),
				                 threeNumberStringForVersion( runningVersion ) );
				Console.WriteLine( str.ToString() );
				MessageBox.Show( str.ToString(), "Newer version available" );
			}
		}
		

		public static void checkForUpdatesWorker()
		{
			System.Console.WriteLine( "Checking for updates..." );
			
			// Reset before the network call so a failed read leaves "no newer version" and an
			// unknown latest version.
			newerVersionExists = false;
			latestVersion = null;	// until the feed gives a version
			runningVersion = presentVersion();

			try {
				WebClient client = new WebClient();
				Stream data = client.OpenRead( "http://updates.example/feeds/BiotSavart.xml" );
				StreamReader reader = new StreamReader( data );
				string pattern = "sparkle:version=";
				string matchedString = null;

				string s;
				do {
					// Every matching line overwrites matchedString, so the last version attribute
					// in the feed wins.
					s = reader.ReadLine();
					if ( s != null ) {
						if ( s.Contains( pattern ) ) {
							int patternStart, numberEnd;
							string truncatedString;
							// Cuts from the pattern to the first quote after it, then up to the
							// next quote: for sparkle:version="1.4.2" this yields 1.4.2. A line
							// with no closing quote makes Substring throw, which the catch below
							// absorbs.
							patternStart = s.IndexOf( pattern );
							truncatedString = s.Substring( patternStart );
							patternStart = truncatedString.IndexOf( "\"" );
							truncatedString = truncatedString.Substring( patternStart + 1 );
							numberEnd = truncatedString.IndexOf( "\"" );
							matchedString = truncatedString.Substring( 0, numberEnd );
						}
					}
				} while ( s != null );
				data.Close();
				if ( null != matchedString ) {
					// A non-numeric string makes the Version constructor throw; latestVersion then
					// stays null.
					latestVersion = new Version( matchedString );
					newerVersionExists = false;
					if ( latestVersion.Major > runningVersion.Major ) {
						newerVersionExists = true;
					}
					else if ( latestVersion.Major == runningVersion.Major && latestVersion.Minor > runningVersion.Minor ) {
						newerVersionExists = true;
					}
					else if ( latestVersion.Major == runningVersion.Major && latestVersion.Minor == runningVersion.Minor
					         && latestVersion.Build > runningVersion.Build ) {
						newerVersionExists = true;
					}
				}
			} catch ( Exception eee ) {
				// Any failure, network or parsing, is only logged; callers detect it through
				// latestVersion being null.
				Console.WriteLine( "Failure during check for updates: {0}", eee );
			}
		}


	}
}
