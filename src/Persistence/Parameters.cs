using System;
using System.Collections.Generic;
using System.Linq;
using DUCX.Properties;

namespace DUCX.Persistence
{
    /// <summary>
    /// Keeps the recent-file history (at most 5, newest first) and the port that last answered,
    /// across runs, in the user's settings.
    /// </summary>
    public static class Parameters
    {
        private const int MAX_HISTORY = 5;
        private const char SEPARATOR = '|';

        public static void Initialise()
        {
            Settings.Default.Reload();
        }

        public static List<string> GetFileHistory()
        {
            return (Settings.Default.FileHistory ?? "").Split(new char[] { SEPARATOR }, StringSplitOptions.RemoveEmptyEntries)
                .Take(MAX_HISTORY).ToList();
        }

        public static void SetFileHistory(List<string> _history)
        {
            Settings.Default.FileHistory = String.Join(SEPARATOR.ToString(), _history.Take(MAX_HISTORY));
            Settings.Default.Save();
        }

        public static void SetConfigPort(string _port)
        {
            Settings.Default.ConfigPort = _port;
            Settings.Default.Save();
        }
    }
}
