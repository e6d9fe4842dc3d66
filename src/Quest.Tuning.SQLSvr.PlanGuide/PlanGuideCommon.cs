/*
 * Static helpers for the plan-guide screens, in three groups. First, key lists for concurrency
 * checks: one element (GroupID) for a session, two (GroupID, plan-guide ID) for a plan guide.
 * Second, checks on a backup file path; these may prompt the user, create a folder, or inspect
 * folder access rules, and return a PathValidateResult that tells the caller whether to show an
 * error window, a warning window or nothing. Third, a Concurrent routine that builds search
 * objects from keys and passes them to a supplied TConcurrentManipulation delegate, calling it
 * again while a plan-guide-level search still hits.
 */
using System;
using Quest.Tuning.Common;
using System.IO;
using Quest.Tuning.SQLSvr.PlanGuide.Preferences;
using Quest.Tuning.SQLSvr.PlanGuide;
using Quest.Tuning.MessageBox;
using System.Windows.Forms;
using Quest.Tuning.Common.Business.Concurrent;
using Quest.Tuning.Common.Business;
using System.Collections.Generic;
using System.Text;

namespace Quest.Tuning.SQLSvr.PlanGuide
{
    internal class PlanGuideCommon
    {
        public static System.DateTime DefaultDateTime;
        // the key is made up with two parts, one is the session level key, and other is PGID in pg level.

        public static List<string> ToKey(PGSession aPGSession, PlanGuide aPG)
        {
            return ToKey(aPGSession, aPG.ID);
        }

        public static List<string> ToKey(PGSession aPGSession, string aPGID)
        {
            // A null session or null plan-guide ID gives an empty key rather than a partial one.
            List<string> aKey = new List<string>(0);

            if (aPGSession != null && aPGID != null)
            {
                aKey.Add(aPGSession.GroupID);
                aKey.Add(aPGID);
            }
            return aKey;
        }

        public static List<List<string>> ToKey(PGSession aPGSession, IEnumerable<PlanGuide> aPlanGuideList)
        {
            // One two-part key per plan guide, in the order the sequence yields them; a null
            // session or null sequence gives an empty outer list.
            List<List<string>> aKeyList = new List<List<string>>(0);

            if (aPGSession != null && aPlanGuideList != null)
            {
                foreach (PlanGuide aPG in aPlanGuideList)
                {
                    aKeyList.Add(ToKey(aPGSession, aPG));
                }
            }
            return aKeyList;
        }

        public static List<string> ToKey(PGSession aPGS)
        {
            // A session-level key has only GroupID, so it is one element shorter than a plan-guide
            // key under the same session.
            List<string> aKey = new List<string>(0);
            if (aPGS != null)
            {
                aKey.Add(aPGS.GroupID);
            }
            return aKey;
        }

        /// <summary>
        /// It just used for debug
        /// </summary>
        /// <param name="aKey"></param>
        /// <returns></returns>
        public static string KeyToString(List<string> aKey)
        {
            StringBuilder sb = new StringBuilder(0);
            // Parts are joined with no separator, so ["G1","7"] and ["G","17"] both print as
            // "G17".
            foreach (string key in aKey)
            {
                sb.Append(key);
            }
            return sb.ToString();
        }

        public static string DefaultBackUpFileName()
        {
            // The name has the form prefix-yyyyMMdd-HHmmss.qsosspg, using the plan-guide prefix
            // from the preferences singleton.
            StringBuilder sbDefaultFileName = new StringBuilder();
            sbDefaultFileName.Append(TParaMgrPG.Instance.PGPrefix);
            sbDefaultFileName.Append("-");
            // Every part is read from this one snapshot, so date and time cannot drift between
            // appends.
            DateTime lNow = DateTime.Now;
            sbDefaultFileName.Append(lNow.Year);
            // The "00" format pads month, day, hour, minute and second to two digits, so month 3
            // becomes "03". Hour is 0–23, and the year is written unpadded.
            sbDefaultFileName.Append(lNow.Month.ToString("00"));
            sbDefaultFileName.Append(lNow.Day.ToString("00"));
            sbDefaultFileName.Append("-");
            sbDefaultFileName.Append(lNow.Hour.ToString("00"));
            sbDefaultFileName.Append(lNow.Minute.ToString("00"));
            sbDefaultFileName.Append(lNow.Second.ToString("00"));
            sbDefaultFileName.Append(".qsosspg");
            return sbDefaultFileName.ToString();
        }
        /// <summary>
        /// This method supply public method to other class for examaning file name and directory name.
        /// </summary>
        /// <param name="aFileName">File name</param>
        /// <param name="aCheck">Check the directory already exits or check read/write premission</param>
        /// <param name="aReturnString">this is out parameter Error Message.</param>
        /// <returns></returns>
        public static PathValidateResult CheckDirectoryAndFileNameInvalid(string aFileName, CheckDirectory aCheck, out string aReturnString)
        {
            string aPath = null;
            PathValidateResult rtn = PathValidateResult.NoErrorWarn;
            // If the work failed, working will terminate and return the result.
            rtn = GetPath(aFileName, out aReturnString, out aPath);
            if (rtn != PathValidateResult.NoErrorWarn)
                return rtn;

            // The folder is checked, and possibly created, before the file name is checked, so a
            // Write check on a missing folder can prompt the user before any name error is
            // reported.
            rtn = DirectoryValidation(aFileName, aCheck, out aReturnString);
            if (rtn != PathValidateResult.NoErrorWarn)
                return rtn;

            // The last step's result is returned as it is, so its message reaches the caller.
            rtn = FileNameValidattion(aFileName, out aReturnString);
            return rtn;
        }

        public static PathValidateResult CheckFileExist(string aPathString, out string aErorrMessage)
        {
            try
            {
                // The FileInfo constructor throws on a malformed path, which the catch turns into
                // ErrorPopErrorWindow with the exception text.
                FileInfo fileInfo = new FileInfo(aPathString);
                // if the file exits.
                if (fileInfo.Exists == true)
                {
                    string returnConfirm = string.Format(rsString.ReplaceFile, aPathString);
                    // Any answer other than Yes stops the save quietly; the user has already
                    // replied, so no error window follows and the message is null.
                    if (ShowMessage.Warning(returnConfirm, MessageBoxButtons.YesNo) != DialogResult.Yes)
                    {
                        aErorrMessage = null;
                        return PathValidateResult.ErrorWarnDoNotPopErrorWindow;
                    }
                    else
                    {
                        // The read-only check runs only after the user agrees to replace the file;
                        // a missing file passes straight to NoErrorWarn.
                        if (fileInfo.IsReadOnly == true)
                        {
                            aErorrMessage = string.Format(rsString.ReadOnlyFile, GetFileName(aPathString));
                            return PathValidateResult.ErrorPopErrorWindow;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                aErorrMessage = ex.Message;
                return PathValidateResult.ErrorPopErrorWindow;
            }
            aErorrMessage = null;
            return PathValidateResult.NoErrorWarn;
        }

        public static PathValidateResult CheckFileNotExist(string aPathString, out string aErorrMessage)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(aPathString);
                // Used before opening a file. A missing file returns a message together with a
                // result that says not to show an error window, so the caller decides whether to
                // display it.
                if (fileInfo.Exists == false)
                {
                    aErorrMessage = string.Format(rsString.FileNameInvalid, aPathString);
                    return PathValidateResult.ErrorWarnDoNotPopErrorWindow;
                }
            }
            catch (Exception ex)
            {
                aErorrMessage = ex.Message;
                return PathValidateResult.ErrorPopErrorWindow;
            }
            aErorrMessage = null;
            return PathValidateResult.NoErrorWarn;
        }
        /// <summary>
        /// this function is used for validation file name 
        /// usage : this function is used only once.
        /// </summary>
        /// <param name="aPathString">File name from textbox control.</param>
        /// <param name="aErrMsg">If validation failed, this parameter will return error message.</param>
        /// <returns>If validation failed, an error or warning result.</returns>
        private static PathValidateResult FileNameValidattion(string aPathString, out string aErrMsg)
        {
            aErrMsg = null;
            // The detailed checks run when the path has an extension or contains invalid path
            // characters. A clean path without an extension fails at once with ExtensionIsEmpty.
            if (aPathString.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || Path.HasExtension(aPathString))
            {

                char[] InvalidFileNameChars = Path.GetInvalidFileNameChars();
                try
                {
                    // sFileName = "ABC"; or "A.sql"
                    string sFileName = Path.GetFileNameWithoutExtension(aPathString);
                    if (string.IsNullOrEmpty(sFileName.Trim()))
                    {
                        aErrMsg = rsString.FileNameIsEmpty;
                        return PathValidateResult.WarnPopWarnWindow;
                    }
                    // Each character of the name without its extension is compared with every
                    // invalid file-name character; the first match returns an error naming the
                    // file.
                    char[] charArray = sFileName.ToCharArray();
                    int i, j;
                    for (i = 0; i < charArray.Length; i++)
                    {
                        for (j = 0; j < InvalidFileNameChars.Length; j++)
                        {
                            if (charArray[i] == InvalidFileNameChars[j])
                            {
                                aErrMsg = string.Format(rsString.FileNameFormatInvalid, sFileName);                                
                                return PathValidateResult.ErrorPopErrorWindow;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // An exception from the path calls, such as one caused by invalid path
                    // characters, is reported as a generic invalid-name error.
                    aErrMsg = GetFileName(aPathString) + "\r\n The file name is invalid";
                    return PathValidateResult.ErrorPopErrorWindow;
                }
            }
            else
            {
                aErrMsg = aPathString + "\r\n " + rsString.ExtensionIsEmpty;
                return PathValidateResult.ErrorPopErrorWindow;
            }
            return PathValidateResult.NoErrorWarn;
        }
        /// <summary>
        /// TextEditString = "D:\";
        /// Directory Validation
        /// </summary>
        /// <param name="aTextEditString"></param>
        /// <param name="aCheck"></param>
        /// <param name="aErrMsg"></param>
        /// <returns></returns>
        private static PathValidateResult DirectoryValidation(string aTextEditString, CheckDirectory aCheck, out string aErrMsg)
        {
            string sPath = "";
            try
            {
                if (string.IsNullOrEmpty(aTextEditString))
                {
                    aErrMsg = rsString.PathIsEmpty;
                    return PathValidateResult.WarnPopWarnWindow;
                }
                else
                {
                    // GetPath's result is ignored here. When CheckDirectoryAndFileNameInvalid
                    // calls this method, GetPath has already succeeded, so sPath holds everything
                    // before the last separator, e.g. "D:\Backup" for "D:\Backup\a.qsosspg".
                    GetPath(aTextEditString, out aErrMsg, out sPath);
                    if (!Directory.Exists(sPath))
                    {
                        // A missing folder is created only if the user answers Yes; declining
                        // returns a quiet error with no message.
                        if (ShowMessage.Information(rsString.ConfirmCreateDirectory, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            try
                            {
                                // A creation failure, such as access denied, is returned with the
                                // exception text and an error window.
                                Directory.CreateDirectory(sPath);
                            }
                            catch (Exception e)
                            {
                                aErrMsg = e.Message;
                                return PathValidateResult.ErrorPopErrorWindow;
                            }
                        }
                        else
                        {
                            aErrMsg = null;
                            return PathValidateResult.ErrorWarnDoNotPopErrorWindow;
                        }
                    }
                    // A CheckDirectory value other than Read or Write skips the access check, so
                    // the folder only has to exist.
                    switch (aCheck)
                    {
                        case CheckDirectory.Read:
                            {
                                bool directoryCanRead = DirectoryCanRead(sPath, out aErrMsg);
                                if (!directoryCanRead)
                                    return PathValidateResult.WarnPopWarnWindow;
                                break;
                            }
                        case CheckDirectory.Write:
                            {
                                string tempErr = null;
                                // The helper's own message is discarded and replaced with the
                                // standard no-permission text that names the folder.
                                bool directoryCanWrite = TCommon.DirectoryCanWrite(sPath, out tempErr);
                                if (!directoryCanWrite)
                                {
                                    aErrMsg = string.Format(rsString.WithOutPremission, sPath);
                                    return PathValidateResult.WarnPopWarnWindow;
                                }
                                break;
                            }
                        default:
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                aErrMsg = e.Message;
                return PathValidateResult.ErrorPopErrorWindow;
            }
            aErrMsg = null;
            return PathValidateResult.NoErrorWarn;
        }

        public static bool DirectoryCanRead(string aPath, out string aEorrMsg)
        {
            // Rules are matched by exact string comparison with this account name in NTAccount
            // form, so only rules that name the user directly count.
            string currentUserName = System.Security.Principal.WindowsIdentity.GetCurrent().Name;

            System.Security.AccessControl.DirectorySecurity ds = null;
            try
            {
                // Reading access rules throws PlatformNotSupportedException where they are not
                // available, and other exceptions on errors such as a missing folder or denied
                // access; each case is handled separately below.
                ds = System.IO.Directory.GetAccessControl(aPath);
            }
            catch (PlatformNotSupportedException)
            {
                // No access rules on this platform: the folder is readable when its entries can be read.
                try
                {
                    // Listing the entries is the fallback test; any exception it throws means the
                    // folder is not readable.
                    Directory.GetFileSystemEntries(aPath);
                    aEorrMsg = null;
                    return true;
                }
                catch (Exception e)
                {
                    aEorrMsg = string.Format(rsString.WithOutPremission, aPath) + " " + e.Message;
                    return false;
                }
            }
            catch (Exception e)
            {
                aEorrMsg = e.Message;
                return false;
            }

            System.Collections.Generic.Queue<System.Security.AccessControl.FileSystemRights> rightsQueue = new System.Collections.Generic.Queue<System.Security.AccessControl.FileSystemRights>();
            String username;
            // Inherited and explicit rules are both included, so a rule inherited from a parent
            // folder counts too.
            foreach (System.Security.AccessControl.FileSystemAccessRule rule
                in ds.GetAccessRules(true, true, typeof(System.Security.Principal.NTAccount)))
            {
                username = rule.IdentityReference.Value;
                if (currentUserName.Equals(username))
                {
                    // A Deny rule that includes ReadData returns false as soon as it is found,
                    // even when Allow rules for the user come later in the list.
                    if (rule.AccessControlType == System.Security.AccessControl.AccessControlType.Deny
                        && (rule.FileSystemRights & System.Security.AccessControl.FileSystemRights.ReadData) != 0)
                    {
                        aEorrMsg = string.Format(rsString.WithOutPremission, aPath);
                        return false;
                    }
                    // Every other rule for the user is queued, including Deny rules without
                    // ReadData, and their rights are combined below.
                    rightsQueue.Enqueue(rule.FileSystemRights);
                }
            }
            if (rightsQueue.Count > 0)
            {
                // The user's rules together decide: readable when they grant ReadData (List folder), the bit the switch sees.
                System.Security.AccessControl.FileSystemRights fs = 0;
                while (rightsQueue.Count > 0)
                {
                    // OR-ing merges the rules. For example, rules with Write (278) and
                    // ReadAndExecute (131241) combine to a value whose low bit is set, and masking
                    // with ReadData (1) then gives ReadData.
                    fs |= rightsQueue.Dequeue();
                }
                switch (fs & System.Security.AccessControl.FileSystemRights.ReadData)
                {
                    case System.Security.AccessControl.FileSystemRights.ReadData:                                               // 1
                    case System.Security.AccessControl.FileSystemRights.ExecuteFile:                                            // 32
                    case System.Security.AccessControl.FileSystemRights.ReadExtendedAttributes:                                 // 8

                    case System.Security.AccessControl.FileSystemRights.ReadPermissions:                                        // 131072
                    case System.Security.AccessControl.FileSystemRights.ReadAttributes:                                         // 128

                    case System.Security.AccessControl.FileSystemRights.WriteData:                                              // 2
                    case System.Security.AccessControl.FileSystemRights.AppendData:                                             // 4
                    case System.Security.AccessControl.FileSystemRights.WriteExtendedAttributes:                                // 16
                    case System.Security.AccessControl.FileSystemRights.WriteAttributes:                                        // 256
                    case System.Security.AccessControl.FileSystemRights.Write:                                                  // 278

                    case System.Security.AccessControl.FileSystemRights.Delete:                                                 // 65536
                    case System.Security.AccessControl.FileSystemRights.DeleteSubdirectoriesAndFiles:                           // 64

                    case System.Security.AccessControl.FileSystemRights.ChangePermissions:                                      // 262144

                    case System.Security.AccessControl.FileSystemRights.TakeOwnership:                                          // 524288

                    case System.Security.AccessControl.FileSystemRights.Synchronize:                                            // 1048576

                    case System.Security.AccessControl.FileSystemRights.FullControl:                                            // 2032127
                        aEorrMsg = null;
                        return true;
                    case System.Security.AccessControl.FileSystemRights.ReadAndExecute:                                         // 131241
                    case System.Security.AccessControl.FileSystemRights.Read:                                                   // 131209
                    case System.Security.AccessControl.FileSystemRights.Modify:                                                 // 197055
                    case System.Security.AccessControl.FileSystemRights.ReadData | System.Security.AccessControl.FileSystemRights.WriteData:   // 3

                    default:
                        aEorrMsg = string.Format(rsString.WithOutPremission, aPath);
                        return false;
                }
            }
            else
            {
                // No rule names the user (the rights come through groups): readable when its entries can be read.
                try
                {
                    // The same listing test as the platform fallback: success means readable, and
                    // any exception becomes the no-permission message plus the exception text.
                    Directory.GetFileSystemEntries(aPath);
                }
                catch (Exception e)
                {
                    aEorrMsg = string.Format(rsString.WithOutPremission, aPath) + " " + e.Message;
                    return false;
                }
                aEorrMsg = null;
                return true;
            }

        }
        /// <summary>
        /// file path is validated or not
        /// get path from aPathString string
        /// </summary>
        /// <param name="aPathString"></param>
        /// <param name="aErrMsg"></param>
        /// <param name="aPath"></param>
        /// <returns></returns>        
        public static PathValidateResult GetPath(string aPathString, out string aErrMsg, out string aPath)
        {
            if (aPathString.Contains(Path.DirectorySeparatorChar.ToString()))
            {
                // The split is at the last separator, so "D:\Backup\pg\a.qsosspg" gives
                // "D:\Backup\pg", with no trailing separator.
                int index = aPathString.LastIndexOf(Path.DirectorySeparatorChar);
                aErrMsg = null;
                aPath = aPathString.Remove(index);
                return PathValidateResult.NoErrorWarn;

            }
            else
            {
                // A string with no separator, such as a bare file name, gives an empty path and a
                // warning, which stops CheckDirectoryAndFileNameInvalid before the folder checks.
                aErrMsg = string.Format(rsString.PathIsinvalid, string.Empty);
                aPath = string.Empty;
                return PathValidateResult.WarnPopWarnWindow;
            }

        }

        private static string GetFileName(string aPathString)
        {
            if (aPathString.Contains(Path.DirectorySeparatorChar.ToString()))
            {
                int index = aPathString.LastIndexOf(Path.DirectorySeparatorChar);
                // Keeps what follows the last separator; a string without one is returned
                // unchanged.
                return aPathString.Remove(0, index + 1);
            }
            else
                return aPathString;
        }


        public static ConcurrentSearchingRtn Concurrent(TConcurrentManipulation aCM, List<string> aKey, object aAction, object aStatus, ConcurrentAction aConcurrentAction)
        {
            // A single key is wrapped in a one-element list so that every overload ends in the
            // same loop.
            return Concurrent(aCM, new List<List<string>>() { aKey }, aAction, aStatus, aConcurrentAction);
        }
        public static ConcurrentSearchingRtn Concurrent(TConcurrentManipulation aCM, List<List<string>> aKeys, object aAction, object aStatus, ConcurrentAction aConcurrentAction)
        {
            // The searching list built here is rebuilt inside the loop and not returned, so
            // callers of this overload see only the result code.
            List<TConcurrentSearchingObj> aSearchingObjList = new List<TConcurrentSearchingObj>(0);
            return Concurrent(aCM, aKeys, aAction, aStatus, aConcurrentAction, ref aSearchingObjList);
        }
        /// <summary>
        /// this method used for job conrrent checking.
        /// If the item was hitted, will next check it more once time.
        /// </summary>
        /// <param name="aCM"></param>
        /// <param name="aKeys"></param>
        /// <param name="aAction"></param>
        /// <param name="aStatus"></param>
        /// <param name="aConcurrentAction"></param>
        /// <returns></returns>
        public static ConcurrentSearchingRtn Concurrent(TConcurrentManipulation aCM, List<List<string>> aKeys, object aAction, object aStatus, ConcurrentAction aConcurrentAction, ref List<TConcurrentSearchingObj> aSearchingObjList)
        {
            ConcurrentSearchingRtn rtn = ConcurrentSearchingRtn.NotHit;
            do
            {
                // The list is rebuilt from aKeys on every pass because aCM takes it by ref and may
                // change it or replace it.
                aSearchingObjList = new List<TConcurrentSearchingObj>(0);
                foreach (List<string> aKey in aKeys)
                {
                    // Every key gets the same action, status and concurrent action; only the key
                    // differs between entries.
                    aSearchingObjList.Add(new TConcurrentSearchingObj(new TConcurrentObj(aKey, aAction, aStatus), aConcurrentAction));
                }
                // The delegate does the searching. The loop repeats only for a plan-guide-level
                // submit whose first entry reports a readable or writable hit. Other entries are
                // not looked at, and an empty list ends the loop after one call.
                rtn = aCM(ref aSearchingObjList);
            } while (aSearchingObjList.Count > 0 && 
                    (aConcurrentAction == ConcurrentAction.CanSubmitSearchingByPGLevel &&
                    (aSearchingObjList[0].HitConcurrentRuleRtn == ConcurrentSearchingRtn.PGReadable_HITTING ||
                    aSearchingObjList[0].HitConcurrentRuleRtn == ConcurrentSearchingRtn.PGWritable_HITTING)));            
            // The result of the last delegate call is returned.
            return rtn;
        }
    }
}
