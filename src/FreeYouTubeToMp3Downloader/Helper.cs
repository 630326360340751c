/*
 * Static helpers for a Windows Forms downloader. They kill a process by name prefix, build a web
 * proxy from saved settings or the system proxy, and pull the video id out of a watch URL. They
 * also toggle the per-user startup entry, resize images, shut the machine down through WMI and
 * report a remote file's size. GetWebFileSize is the one path that links them: it passes the
 * stored proxy settings through InitialProxy, which in turn may call getIEProxy.
 */
namespace FreeYouTubeToMp3Downloader
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Management;
    using System.Net;
    using System.Reflection;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using MetroApp;

    public static class Helper
    {
        public static bool FindAndKillProcess(string name)
        {
            Process[] processes = Process.GetProcesses();
            for (int i = 0; i < processes.Length; i++)
            {
                Process process = processes[i];
                // Matching is by prefix, so "abc" also matches "abcd". Only the first match in
                // enumeration order is killed before returning true.
                if (process.ProcessName.StartsWith(name))
                {
                    process.Kill();
                    return true;
                }
            }
            return false;
        }

        private static string getIEProxy()
        {
            IWebProxy defaultWebProxy = WebRequest.DefaultWebProxy;
            if (defaultWebProxy != null)
            {
                WebProxy proxy;
                // When the default proxy is a wrapper rather than a WebProxy, reflection reads its
                // non-public "WebProxy" property to reach the configured address.
                if (!(defaultWebProxy is WebProxy))
                {
                    Type type = defaultWebProxy.GetType();
					proxy = type.GetProperty("WebProxy", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.CreateInstance | BindingFlags.FlattenHierarchy | BindingFlags.IgnoreCase | BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.GetField | BindingFlags.SetField).GetValue(defaultWebProxy, null) as WebProxy;
                }
                else
                {
                    proxy = (WebProxy)defaultWebProxy;
                }
                // Null is returned when there is no default proxy, no address, or the address has
                // an empty path.
                if (((proxy != null) && (proxy.Address != null)) && !string.IsNullOrEmpty(proxy.Address.AbsolutePath))
                {
                    // The host and port are returned, without the scheme.
                    return proxy.Address.Authority;
                }
            }
            return null;
        }

        public static string GetVideoIDFromUrl(string url)
        {
            // When there is no '?', IndexOf gives -1, so the whole string is scanned. For
            // "watch?v=abc&t=10" the parts are "v=abc" and "t=10", which yields "abc".
            url = url.Substring(url.IndexOf("?") + 1);
            string[] parts = url.Split(new char[] { '&' });
            string videoId = "";
            foreach (string part in parts)
            {
                // A later "v=" part overwrites an earlier one, and "" is returned when none is
                // found.
                if (part.StartsWith("v="))
                {
                    videoId = part.Substring(part.IndexOf("v=") + 2);
                }
            }
            return videoId;
        }

        public static IWebProxy InitialProxy(string proxyAddress, string proxyPort, string proxyUsername, string proxyPassword, string proxyType)
        {
            if (proxyType == "Manual")
            {
                // Credentials are attached only when both username and password are non-empty.
                if ((proxyUsername != "") && (proxyPassword != ""))
                {
                    WebProxy proxy = new WebProxy(new Uri("http://" + proxyAddress + ":" + proxyPort));
                    proxy.Credentials = new NetworkCredential(proxyUsername, proxyPassword);
                    return proxy;
                }
                return new WebProxy(new Uri("http://" + proxyAddress + ":" + proxyPort));
            }
            if (proxyType == "Use System Proxy Settings")
            {
                // getIEProxy returns host:port without a scheme, or null.
                string uriString = getIEProxy();
                return new WebProxy(uriString) { Credentials = CredentialCache.DefaultNetworkCredentials };
            }
            // Any other proxy type yields null. Assigned to WebRequest.Proxy, that means no proxy
            // is used.
            return null;
        }

        public static void LoadOnWindowsStartup(bool LoadOnStartup)
        {
            string codeBase = Assembly.GetExecutingAssembly().GetName().CodeBase;
            // The code base with its file URI prefix removed becomes the value name, while the
            // value data is the executable path.
            codeBase = codeBase.Replace(@"file:///", "");
            RegistryKey currentUser = Registry.CurrentUser;
            RegistryKey runKey = currentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
            // A value is written only if it is absent and startup is wanted, and removed only if
            // it is present and startup is unwanted. Otherwise the key is left as is.
            if (runKey.GetValue(codeBase) == null)
            {
                if (LoadOnStartup)
                {
                    runKey.SetValue(codeBase, Application.ExecutablePath, RegistryValueKind.ExpandString);
                }
            }
            else if (!LoadOnStartup)
            {
                runKey.DeleteValue(codeBase);
            }
            runKey.Close();
        }

        public static Image ResizeImage(Image image, Size size, bool preserveAspectRatio)
        {
            int width;
            int height;
            if (preserveAspectRatio)
            {
                int originalWidth = image.Width;
                int originalHeight = image.Height;
                float widthRatio = (float)size.Width / originalWidth;
                float heightRatio = (float)size.Height / originalHeight;
                // The smaller ratio keeps both sides within the box. For example, 400x200 into
                // 100x100 gives ratios 0.25 and 0.5, so the result is 100x50. The int casts
                // truncate.
                float ratio = (heightRatio < widthRatio) ? heightRatio : widthRatio;
                width = (int)(originalWidth * ratio);
                height = (int)(originalHeight * ratio);
            }
            else
            {
                width = size.Width;
                height = size.Height;
            }
            Image resizedImage = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(resizedImage))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, width, height);
            }
            return resizedImage;
        }

        public static void ShutDownComputer()
        {
            ManagementClass osClass = new ManagementClass("Win32_OperatingSystem");
            osClass.Get();
            // Privileges are enabled before the call because shutting down requires the shutdown
            // privilege.
            osClass.Scope.Options.EnablePrivileges = true;
            ManagementBaseObject methodParameters = osClass.GetMethodParameters("Win32Shutdown");
            methodParameters["Flags"] = "1";
            methodParameters["Reserved"] = "0";
            foreach (ManagementObject os in osClass.GetInstances())
            {
                // Win32Shutdown is invoked on every operating system instance the query returns.
                os.InvokeMethod("Win32Shutdown", methodParameters, null);
            }
        }

        public static string GetWebFileSize(string url)
        {
            string tempFileSize = "";
            WebRequest myWebRequest = WebRequest.Create(url);
            var mySettings = SettingHandler.Settings;
            // The request goes through the proxy built from the stored proxy settings.
            myWebRequest.Proxy = InitialProxy(mySettings.ProxyIp, mySettings.ProxyPort.ToString(), mySettings.ProxyUserName, mySettings.ProxyPassword, mySettings.ProxyType);
            using (WebResponse myWebResponse = myWebRequest.GetResponse())
            {
                int size;
                // A missing header, or a length above int.MaxValue, fails the parse and leaves the
                // result "".
                if(int.TryParse(myWebResponse.Headers.Get("Content-Length"), out size))
                {
                    // Bytes are divided twice by 1024 to get megabytes. For example, 1,572,864
                    // bytes gives 1.5, shown as "1.5 MB" with the current culture's decimal
                    // separator.
                    decimal kbSize = Convert.ToDecimal(size) / 1024 / 1024;
                    decimal kbSizeRounded = Math.Round(kbSize, 2);
                    tempFileSize = kbSizeRounded.ToString() + " MB";
                }
            }
            myWebRequest = null;
            return tempFileSize;
        }
    }
}
