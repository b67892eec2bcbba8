/*
 * Builds a list of icon files from the metro_icons folder beside the executable once, at
 * construction, and finds the icons whose names match a MetroApp. Lookup runs
 * SearchHelper.QueryByString with the app's ShortName first. It falls back to SpacedOutName only
 * when that finds nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MetroProvider
{
    class IconDB
    {
        private List<QueryObject> m_iconFiles;
        public IconDB()
        {
            
            PopulateIcons();
        }
        public List<QueryObject> QueryByMetroApp(MetroApp theMetroApp)
        {
            List<QueryObject> result = SearchHelper.QueryByString(m_iconFiles, theMetroApp.ShortName);
            // A camel-case ShortName such as "MailApp" is a single query word, so it cannot match
            // an icon named "Mail App". The spaced-out form splits it into words that can match.
            // If SpacedOutName is null, QueryByString returns an empty list.
            if (result.Count == 0)
                result = SearchHelper.QueryByString(m_iconFiles, theMetroApp.SpacedOutName);
            return result;
        }
        private void PopulateIcons()
        {
            m_iconFiles = new List<QueryObject>();
            try
            {
                // m_iconFiles is already set before this call, so any failure here leaves the list
                // empty rather than null.
                var files = Directory.EnumerateFiles(AppDomain.CurrentDomain.BaseDirectory + "metro_icons");
                QueryFile newFile;
                foreach (var file in files)
                {
                    newFile = new QueryFile();
                    // Every ".ico" in the name is removed. Through QueryFile.FullName this also
                    // sets the upper-case search text and the word starts.
                    newFile.FullName = Path.GetFileName(file).Replace(".ico", "");
                    newFile.Path = file;

                    m_iconFiles.Add(newFile);
                }
            }
            catch (Exception)
            {
                //the icon folder doesn't exist so nevermind.
            }
        }
    }
}
