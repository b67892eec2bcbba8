/*
 * Helpers for the executable's path and for reading a package's AppUserModelId from the current
 * user's ActivatableClasses registry. The id lookup opens the package's Server key and takes the
 * first subkey not named BackgroundTransferHost.1. It returns that subkey's AppUserModelId value,
 * or an empty string when a key is missing.
 */
using System;
using Microsoft.Win32;

namespace MetroProvider
{
    public static class ProgramHelper
    {
        public static string ExecutablePath
        {
            get
            {
                // BaseDirectory ends with a directory separator, so the domain's friendly name is
                // appended directly.
                return AppDomain.CurrentDomain.BaseDirectory + AppDomain.CurrentDomain.FriendlyName;
            }
        }
        public static string GetMetroPackageIdentifier(string szMetroPackage)
        {
            string result;
            //lol WHY IS THIS PER USER????? IT DOESN'T MAKE ANY SENSE AAAAAAAAAAA
            //HKEY_CURRENT_USER
            RegistryKey theKey = Registry.CurrentUser.OpenSubKey(@"Software\Classes\ActivatableClasses\Package\" + szMetroPackage + @"\Server", false);

            // Without a Server key the package has no identifier.
            if (theKey == null)
                return "";

            // Only the first subkey other than BackgroundTransferHost.1 is used, because the loop
            // returns on it.
            foreach (string szSubkeyName in theKey.GetSubKeyNames())
            {
                // Key names are compared without case, as the registry does; Mono's keeps them in lower case.
                if (String.Equals(szSubkeyName, "BackgroundTransferHost.1", StringComparison.OrdinalIgnoreCase)) continue;

                // The Server key is closed before the variable is reused for the subkey.
                theKey.Close();
                theKey = Registry.CurrentUser.OpenSubKey(@"Software\Classes\ActivatableClasses\Package\" + szMetroPackage + @"\Server\" + szSubkeyName, false);

                if (theKey == null) return "";

                try
                {
                    // A missing value gives null, not an empty string. A value that is not a
                    // string makes the cast throw, which gives "".
                    result = (string)theKey.GetValue("AppUserModelId");
                }
                catch (Exception)
                {
                    result = "";
                }

                theKey.Close();
                return result;
            }

            theKey.Close();
            return "";
        }
    }
}
