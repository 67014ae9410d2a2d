/*
 * Starts the WinForms application with `FormMain`, loading Newtonsoft.Json from bytes embedded in
 * the resources instead of from a file on disk.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using WiFiUSBConfig.Properties;

namespace WiFiUSBConfig
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Registered before `FormMain` is created, so any later request for Newtonsoft.Json
            // goes through this handler.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
           // Any requested name containing this text matches; all other assemblies get null, which
           // leaves them unresolved.
           if(args.Name.Contains( "Newtonsoft.Json")){
                return Assembly.Load(Resources.Newtonsoft_Json);
            }
            return null;
        }
    }
}
