/*
 * Lists the current user's Metro packages from the registry and reports those matching a search
 * string to a Form1, each with an icon path. Each query rereads the registry through Populate and
 * filters with SearchHelper.QueryByString. It then looks up icons in the IconDB built once in the
 * constructor.
 */
using System.Collections.Generic;
using Microsoft.Win32;

namespace MetroProvider
{
    class MetroPackageManager
    {
        private List<QueryObject> metroPackages;
        private IconDB m_iconManager;

        public MetroPackageManager()
        {
            m_iconManager = new IconDB();
        }

        public void QueryByString(string szQuery, Form1 eventNotifier)
        {
            // Populate runs on every query, so results reflect the registry at the time of the
            // query.
            Populate();
            List<QueryObject> results = SearchHelper.QueryByString(metroPackages, szQuery);

            // The cast holds because Populate adds only MetroApp objects.
            foreach (MetroApp theApp in results)
            {
                List<QueryObject> appIcons = m_iconManager.QueryByMetroApp(theApp);
                // The executable's own path is used as the icon when no icon file matches;
                // otherwise the first match is used.
                string szTheIcon = ProgramHelper.ExecutablePath;
                if (appIcons.Count > 0)
                {
                    QueryFile theFile = (QueryFile)appIcons[0]; //have to cast to get path and stuff :(
                    szTheIcon = theFile.Path;
                }

                eventNotifier.onNewItem(theApp, szTheIcon);
            }
        }

        public void Populate()
        {
            // The key is opened read-only. If it is missing, the list stays empty and the query
            // reports nothing.
            RegistryKey theKey = Registry.CurrentUser.OpenSubKey(@"Software\Classes\ActivatableClasses\Package", false);
            metroPackages = new List<QueryObject>();
            if (theKey == null)
                return;
            MetroApp theMetroApp;

            foreach (string szSubkeyName in theKey.GetSubKeyNames())
            {
                theMetroApp = new MetroApp();
                theMetroApp.FullName = szSubkeyName; //sets shit automatically aaaaaaaaaaa
                // This is a second registry lookup for each package, and it yields an empty string
                // when no server subkey is found.
                theMetroApp.Identifier = ProgramHelper.GetMetroPackageIdentifier(szSubkeyName);
                metroPackages.Add(theMetroApp);
            }
            theKey.Close();
        }
    }
}
