/*
 * Checks write access to a folder by writing and deleting an empty probe file, and returns false
 * with the exception's message on any failure.
 */
using System;
using System.IO;

namespace Quest.Tuning.Common
{
    public static class TCommon
    {
        /// <summary>True when a file can be created in the folder.</summary>
        public static bool DirectoryCanWrite(string aPath, out string aErrorMessage)
        {
            // A fresh GUID name makes a clash with an existing file unlikely.
            string probe = Path.Combine(aPath, Guid.NewGuid().ToString("N") + ".tmp");
            try
            {
                File.WriteAllText(probe, string.Empty);
                File.Delete(probe);
                aErrorMessage = null;
                return true;
            }
            catch (Exception e)
            {
                aErrorMessage = e.Message;
                return false;
            }
        }
    }
}
