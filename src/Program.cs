/*
 * Entry point. With no arguments, it runs Form1, but only if no other process holds the named
 * mutex and a window titled ViStart_27081987_Master exists. With /launch_metro_app and an id, it
 * activates that Metro app instead.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Threading;

namespace MetroProvider
{
    class Program
    {
        static Mutex mutex;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int FindWindow(string strClassName, string strWindowName);
        
        public static void Main(string[] args)
        {
            if (args.Count() == 0)
            {
                bool mutexWasCreated;
                // The static field keeps the mutex referenced for the life of the process. If the
                // mutex already existed, this process exits.
                mutex = new Mutex(false, "MetroProvider-{ViStart-1987}", out mutexWasCreated);
                if (!mutexWasCreated)
                {
                    //the mutex already exists, so we're done here.
                    return;
                }

                // FindWindow with a null class matches by window title only. A result of zero
                // means no such window was found, and the process exits without showing any UI.
                if (FindWindow(null, "ViStart_27081987_Master") != 0)
                {
                    Application.Run(new Form1());
                }
            }
            else if (args[0] == "/launch_metro_app")
                MetroLauncher.LaunchMetroAppById(args[1]);
        }
    }
}
