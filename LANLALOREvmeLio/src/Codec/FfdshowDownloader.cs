/*
 * Finds, downloads and prepares ffdshow installers, and reports whether ffdshow is installed. At
 * construction, FfdshowDownloader reads a list of page addresses from ffdshow.config next to the
 * assembly. GetFfdshowInstallers fetches every page, pulls out quoted http links to ffdshow .exe
 * files, and orders them with FfdshowComparer. DownloadInstaller saves one link into an
 * ffdshowInstaller folder and returns an unstarted Process for it. Abort and Dispose share the
 * WebClient, the thread and the disposed flag with that download. FfdshowUtility reads the ffdshow
 * registry key.
 */
namespace LANLALOR.EvmeLio
{
	using System;
	using System.IO;
	using System.Diagnostics;
	using System.Net;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Collections;
	using System.Threading;
	using System.Reflection;

	/// <summary>
	/// Compares paths by file name with "ffdshow-" removed, ignoring case.
	/// </summary>
	public class FfdshowComparer : IComparer
	{
		public FfdshowComparer()
		{
		}

		public int  Compare(Object x, Object y)
		{
			string strX = Path.GetFileName(x.ToString()).Replace("ffdshow-", "");
			string strY = Path.GetFileName(y.ToString()).Replace("ffdshow-", "");
			// The arguments are swapped to give descending order, so "ffdshow-rev2.exe" sorts
			// before "ffdshow-rev1.exe".
			return string.Compare(strY, strX, true);
		}
	}
}

namespace LANLALOR.EvmeLio.Codec
{
	using System;
	using System.IO;
	using System.Diagnostics;
	using System.Net;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Collections;
	using System.Threading;
	using System.Reflection;
	using Microsoft.Win32;
	using LANLALOR.EvmeLio;

	/// <summary>
	/// These signatures match GetFfdshowInstallers and DownloadInstaller.
	/// </summary>
	public delegate string[] GetInstallersHandler();
	public delegate Process DownloadHandler(string address, bool autoInstall);

	public class FfdshowDownloader
	{
		private string _configPath = string.Empty;
		private string _dllDir = string.Empty;
		private string _ffdshowUrl = string.Empty;
		/// <summary>
		/// Each call to GetFfdshowInstallers or DownloadInstaller replaces this client and disposes
		/// it at the end. Abort and Dispose act on the most recent one.
		/// </summary>
		private WebClient _webClient = null;
		/// <summary>
		/// DownloadInstaller checks this after its download finishes, so a disposed downloader
		/// returns null instead of a Process.
		/// </summary>
		private bool _isDisposed = false;
		/// <summary>
		/// Records the thread running DownloadInstaller so that Abort, called from another thread,
		/// can abort it.
		/// </summary>
		private Thread _downloadThread = null;
		

		public FfdshowDownloader()
		{
			// CodeBase is a URI, and LocalPath turns it into a file path so files are resolved
			// beside the assembly.
			string codeBase = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
			this._dllDir = Path.GetDirectoryName(codeBase);
			this._configPath = Path.Combine(this._dllDir, "ffdshow.config");
			// If the config cannot be read, an IOException is thrown and construction fails.
			this.LoadWebUrl();
		}

		/// <summary>
		/// 通信処理を中止
		/// </summary>
		public void Abort()
		{
			if (this._webClient != null)
			{
				try
				{
					this._downloadThread.Abort();
				}
				catch
				{
				}

				this._downloadThread = null;
				this._webClient.Dispose();
			}
		}

		public void Dispose()
		{
			// The flag is set before the client is disposed, so a download still running sees it
			// once DownloadFile returns.
			this._isDisposed = true;
			if (this._webClient != null)
			{
				this._webClient.Dispose();
			}
			this._webClient = null;
		}

		#region Ffdshowのインストーラを取得する
		/// <summary>
		/// Ffdshowのインストーラを取得する
		/// </summary>
		/// <returns>Ffdshowのインストーラ</returns>
		public string[] GetFfdshowInstallers()
		{
			Stream stream = null;
			StreamReader reader = null;
			ArrayList resultList = new ArrayList();

			try
			{
				this._webClient = new WebClient();
				// The config holds one URL per line. Removing CR lets CRLF and LF files both work,
				// and blank lines are skipped.
				string[] webUrls = this._ffdshowUrl.Replace("\r", "").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
				foreach(string url in webUrls)
				{
					stream = this._webClient.OpenRead(url);
					reader = new StreamReader(stream, Encoding.UTF8);
					string html = reader.ReadToEnd();
					// The links from each page are appended in page order. Duplicates across pages
					// are kept.
					resultList.AddRange(this.ExtractInstallers(html));
					reader.Close();
				}
				resultList.Sort(new FfdshowComparer());
				return (string[])resultList.ToArray(typeof(string));
			}
			catch(Exception exp)
			{
				throw exp;
			}
			finally
			{
				if (stream != null)
				{
					stream.Close();
				}
				stream = null;
				if (reader != null)
				{
					reader.Close();
				}
				reader = null;
				if (this._webClient != null)
				{
					this._webClient.Dispose();
				}

			}
		}
		#endregion

		#region インストーラを取得してくる
		/// <summary>
		/// インストーラを取得してくる
		/// </summary>
		/// <param name="webUrl">インストーラのURL</param>
		/// <param name="autoInstall">サイレントインストールするかどうか</param>
		/// <returns>Processのインスタンス</returns>
		public Process DownloadInstaller(string webUrl, bool autoInstall)
		{
			try
			{
				// DownloadInstaller blocks the calling thread, so the thread is stored here for
				// Abort.
				this._downloadThread = Thread.CurrentThread;
				this._webClient = new WebClient();
				// The saved name is the last path segment of the URL, so a later download with the
				// same name overwrites the earlier file.
				string fileName = Path.GetFileName(webUrl);
				string dir = Path.Combine(this._dllDir, "ffdshowInstaller");
				if (!Directory.Exists(dir))
				{
					Directory.CreateDirectory(dir);
				}
				string savePath = Path.Combine(dir, fileName);
				this._webClient.DownloadFile(webUrl, savePath);
				if (!this._isDisposed)
				{
					Process process = new Process();
					process.StartInfo.FileName = savePath;
					// "/S" is passed only for a silent install. The process is not started here,
					// so the caller must call Start.
					if (autoInstall) { process.StartInfo.Arguments = "/S"; }
					return process;
				}
				return null;
			}
			catch(Exception exp)
			{
				throw exp;
			}
			finally
			{
				if (this._webClient != null)
				{
					this._webClient.Dispose();
				}
			}
		}
		#endregion

		#region Webアドレス定義ファイルを読み込む
		/// <summary>
		/// Webアドレス定義ファイルを読み込む
		/// </summary>
		private void LoadWebUrl()
		{
			StreamReader sr = null;
			try
			{
				sr = new StreamReader(this._configPath);
				this._ffdshowUrl = sr.ReadToEnd();
			}
			catch(Exception exp)
			{
				throw new IOException("ffdshow設定ファイルの読込に失敗しました。", exp);
			}
			finally
			{
				if (sr != null)
				{
					sr.Close();
				}
				sr = null;
			}
		}
		#endregion

		#region htmlからffdshowインストーラのアドレスを取得する
		/// <summary>
		/// htmlからffdshowインストーラのアドレスを取得する
		/// </summary>
		/// <param name="html">html</param>
		/// <returns>ffdshowインストーラのアドレス</returns>
		private string[] ExtractInstallers(string html)
		{
			// Removes the CRLF between text beginning "<a" and a later ">" so that the two lines
			// become one.
			string tmp = Regex.Replace(html, @"(<a.*)(\r\n)(.*>)", "$1$3");
			MatchCollection mc = Regex.Matches(tmp, "\"http://[^\"]*ffdshow[^\"]*exe\"");
			string[] urls = new string[mc.Count];
			int i = 0;
			foreach(Match m in mc)
			{
				// Removes the surrounding quotes that the match includes.
				urls[i] = m.Value.Trim('"');
				Console.WriteLine(urls[i]);
				i++;
			}
			return urls;
		}
		#endregion
	}

	public class FfdshowUtility
	{
		public FfdshowUtility()
		{
		}

		/// <summary>
		/// Checks LocalMachine first, then CurrentUser. Any registry error reports false.
		/// </summary>
		public static bool IsInstalled
		{
			get
			{
				RegistryKey key = null;
				try
				{
					key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\GNU\ffdshow");
					if (key == null)
					{
						key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\GNU\ffdshow");
					}
					return key != null;
				}
				catch(Exception)
				{
					return false;
				}
				finally
				{
					if (key != null)
					{
						key.Close();
					}
					key = null;
				}
			}
		}

		/// <summary>
		/// Reads only the LocalMachine key. It returns an empty string when the key or the "pth"
		/// value is missing, or when an error occurs.
		/// </summary>
		public static string InstallPath
		{
			get
			{
				RegistryKey key = null;
				try
				{
					string path = string.Empty;
					key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\GNU\ffdshow");
					if (key != null)
					{
						path = key.GetValue("pth", string.Empty).ToString();
					}
					return path;
				}
				catch(Exception exp)
				{
					Console.WriteLine(exp.Message);
					return string.Empty;
				}
				finally
				{
					if (key != null)
					{
						key.Close();
					}
					key = null;
				}
			}
		}
	}
}
