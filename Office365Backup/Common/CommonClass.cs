/*
 * Holds state shared by the views: the alert texts, a slot for the localised resource manager and
 * three static folder dictionaries keyed by folder path. The views read and write the dictionaries
 * directly. AddImpersonatedUsers, for example, adds a checked tree folder to SelectedFolders only
 * when its key is already in folderPathCollection, and removes it again when the folder is
 * unchecked. Being static, the entries last for the life of the process until they are removed.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace Office365Backup.Common
{
    internal static class CommonClass
    {
        /// <summary>
        /// The field starts null, so any reader of it has to check it before use.
        /// </summary>
        internal static SYSLocalLibrary.ClassResourceManager m_objClassResourceManager = null;

        internal const string MESSAGE_SELECT_PSTPATH = "Please select a PST file.";
        internal const string MESSAGE_SELECT_PSTFOLDER = "Please select the PST folders to restore.";
        internal const string MESSAGE_SELECT_PST = "Please select at least one user to restore.";
        internal const string MESSAGE_ENTER_CREDENTIALS = "Please enter the user ID and the password.";
        internal const string MESSAGE_SELECT_DESTINATION = "Please select a destination folder.";
        internal const string MESSAGE_SELECT_FOLDER = "Please select at least one folder to back up.";
        internal const string MESSAGE_SELECT_USER = "Please select at least one user to back up.";
        internal const string MESSAGE_BACKUP_COMPLETED = "The backup is complete.";
        internal const string MESSAGE_BACKUP_FAILED = "The backup did not complete: see Office365Backup.log.";
        internal const string MESSAGE_NO_INTERNET = "The connection is lost: the backup is paused. Click Resume when it is back.";
    }

    /// <summary>
    /// Folder collections shared by the views and the presenter, keyed by folder path
    /// </summary>
    internal static class CommonCollection
    {
        /// <summary>
        /// These dictionaries use the default string comparer, which is ordinal and case-sensitive,
        /// so "Inbox" and "inbox" would be two separate keys.
        /// </summary>
        internal static Dictionary<string, string> folderPathCollection = new Dictionary<string, string>();
        /// <summary>
        /// The value stored for each selected path is the display text of its tree node.
        /// </summary>
        internal static Dictionary<string, string> SelectedFolders = new Dictionary<string, string>();
        internal static Dictionary<string, string> SelectedFoldersPST = new Dictionary<string, string>();
    }
}

namespace SYSLocalLibrary
{
    /// <summary>
    /// Resource manager of the program's localised resources
    /// </summary>
    internal class ClassResourceManager : ResourceManager
    {
        /// <summary>
        /// The base name and the assembly are passed unchanged to ResourceManager.
        /// </summary>
        internal ClassResourceManager(string p_BaseName, Assembly p_Assembly) : base(p_BaseName, p_Assembly)
        {
        }
    }
}
