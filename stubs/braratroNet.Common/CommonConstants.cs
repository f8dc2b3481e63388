// Stand-in for the maker's braratroNet.Common library, which no registry serves: only the members
// the project calls.
using System;
using System.IO;

namespace braratroNet.Common
{
    public static class CommonConstants
    {
        /// <summary>
        /// The folder of that name under the user's local application data folder (XDG_DATA_HOME on
        /// Linux); it is not created here.
        /// </summary>
        public static string GetAppDataLocation(string name)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), name);
        }
    }
}
