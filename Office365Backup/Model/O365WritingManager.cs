/*
 * Exports Office 365 mailbox items either as EML files on disk or into a PST file through a writer
 * plug-in that is loaded by reflection. CreateWriterObject must run first: it records the backup
 * option, resets the per-type counters, prepares the temp folder and, for PST, finds and creates
 * the writer and subscribes to its events. AddItem is then called once per item. For EML it builds
 * a sanitized, length-limited file path and converts the mail. For PST it maps the item to one of
 * the Folder objects in m_LstFolders and hands both to the writer. Progress goes out through
 * eveOnSuccess as a mailbox ID, a running count and a column index. Overlong names are reported
 * through eveFileNameChanged.
 */
#region Using directives

using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;

using Microsoft.Win32;
using Office365Backup.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

#endregion Using directives

namespace Office365Backup.Model
{
    /// <summary>
    /// Holds per-mailbox export state, so one instance is meant for one mailbox run at a time: the
    /// counters, the demo flags, the chosen naming index and the loaded writer are all shared by
    /// every call.
    /// </summary>
    internal class O365WritingManager
    {
        /// <summary>
        /// p_ColumnIndex identifies the item kind in progress reports: 1 for mail, 2 for calendar,
        /// 3 for contacts and distribution lists, as used by the success handlers in this class.
        /// </summary>
        internal delegate void OnSuccessSave(string p_UserID, int p_Count, int p_ColumnIndex);

        internal delegate void OnMailboxCompletion(string P_userID);

        internal delegate void FileNameChanged(ExportFileInfo p_FileInfo);

        /// <summary>
        /// Folder beside the executing assembly, set by CreateWriterObject and passed to the EML
        /// converter as scratch space; it stays null until that call.
        /// </summary>
        private string m_TempPath;
        /// <summary>
        /// Set by the caller before items are added; it is passed unchanged as the user ID in every
        /// eveOnSuccess call.
        /// </summary>
        internal string m_MailboxID;
        internal IWriter m_ObjWriter;

        internal event OnSuccessSave eveOnSuccess;

        internal event OnMailboxCompletion eveMailboxComplete;

        internal event FileNameChanged eveFileNameChanged;

        /// <summary>
        /// Must be filled with the mailbox's Folder objects before PST export, because
        /// GetFolderItem looks up each item's destination folder here by folder ID string.
        /// </summary>
        internal List<Folder> m_LstFolders;
        internal BackupParam.BackupOptionEnum m_BackupOptionEnum;
        /// <summary>
        /// Chooses the EML file-name pattern in ConvertMailToEml (0 to 9). The constructor's -1
        /// matches no case.
        /// </summary>
        internal int m_SelectedNamingIndex;
        #region Constructor

        /// <summary>
        /// Starts with no writer, no temp path, an empty folder list, zero counters and all
        /// demo-complete flags cleared.
        /// </summary>
        internal O365WritingManager()
        {
            m_TempPath = null;
            m_MailboxID = null;
            m_ObjWriter = null;

            m_LstFolders = null;
            m_SelectedNamingIndex = -1;
            m_CalCount = 0;
            m_ContCount = 0;
            m_MailCnt = 0;
            m_DemoMailComplete = false;
            m_DemoCalComplete = false;
            m_DemoContactComplete = false;
            if (m_LstFolders == null)
                m_LstFolders = new List<Folder>();
        }

        #endregion Constructor

        #region Export Writer

        /// <summary>
        /// Method to Load Binaries From Path
        /// </summary>
        /// <param name="p_strDLLFullPathToLoad">Asembly Real path</param>
        private object LoadDllFromPathUsingReflection(string p_strDLLFullPathToLoad, object[] p_objParams)
        {
            // Returns the object produced by the first qualifying type's CreateInstance method. A
            // missing file gives null at once, and a load or type-enumeration failure is logged
            // and also gives null.
            Assembly objAssembly = null;
            string strLogMessage = string.Empty;
            object objInvokedObject = null;

            try
            {
                if (!File.Exists(p_strDLLFullPathToLoad))
                {
                    return null;
                }

                objAssembly = Assembly.LoadFrom(p_strDLLFullPathToLoad);

                // Types are scanned in assembly order and the first match wins, so an assembly
                // with several factory classes yields only one writer.
                foreach (Type t_objType in objAssembly.GetTypes())
                {
                    if (!t_objType.IsInterface && t_objType.IsClass)
                    {
                        // A type qualifies only if its ancestry contains a class named
                        // IWriterFactory and its direct base class is abstract.
                        if (checkBaseType(t_objType))
                        {
                            if (null != t_objType.BaseType)
                            {
                                if (t_objType.BaseType.IsAbstract)
                                {
                                    objInvokedObject = process(t_objType, "CreateInstance", p_objParams);
                                    return objInvokedObject;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "LoadDllFromPathUsingReflection", exp);
            }
            finally
            {
            }

            return objInvokedObject;
        }

        /// <param name="p_ExportType">type of the requested backup</param>
        internal object CreateWriterObject(BackupParam.BackupOptionEnum p_ExportType, string p_strDllFullPathToLoad, string p_strDestPath)
        {
            // The counters are reset here so that progress numbers and the demo limits start from
            // zero for each new export.
            object[] objParams = null;
            object objWriterObject = null;
            m_BackupOptionEnum = p_ExportType;
            m_MailCnt = 0;
            m_ContCount = 0;
            m_CalCount = 0;
            try
            {
                // The temp folder is created beside the application binary, not under the
                // destination, and is reused if it already exists.
                m_TempPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\TORTEZATemp";
                if (!Directory.Exists(m_TempPath))
                {
                    Directory.CreateDirectory(m_TempPath);
                }

                objParams = new object[1];
                CreateWriterParams objDummyWriterParams = new CreateWriterParams();
                // Only the PST option loads a writer. For any other option objWriterObject stays
                // null and null is returned, yet m_BackupOptionEnum and m_TempPath are still set,
                // which is all the EML path in AddItem needs.
                if (p_ExportType == BackupParam.BackupOptionEnum.PST)
                {
                    // Resume mode asks the writer to continue an existing PST, while Refresh
                    // starts it anew; the choice follows the global MessageClass.Resume flag.
                    if (MessageClass.Resume)
                        objDummyWriterParams.objMode = Mode.Resume;
                    else
                        objDummyWriterParams.objMode = Mode.Refresh;

                    objDummyWriterParams.p_strPath = p_strDestPath + ".pst";
                    long l = GetMaxPstSize();
                    // The size from GetMaxPstSize is multiplied by 1024 three times to get a byte
                    // count. For example, 45 becomes 48,318,382,080 and the default 18 becomes
                    // 19,327,352,832.
                    objDummyWriterParams.SizeLimit = l * 1024L * 1024L * 1024L;
                    objParams[0] = objDummyWriterParams;

                    objWriterObject = LoadDllFromPathUsingReflection(p_strDllFullPathToLoad, objParams);
                }

                if (objWriterObject == null)
                {
                    return null;
                }
                else
                {
                    // The loaded object must implement IWriter, otherwise this cast throws, the
                    // error is logged and the uncast object is still returned while m_ObjWriter
                    // stays unchanged.
                    m_ObjWriter = (IWriter)objWriterObject;
                    m_ObjWriter.OnExportDriveFull += new ExportDriveFull(m_ObjWriter_OnExportDriveFull);
                    m_ObjWriter.OnExportFailure += new ExportFailure(m_ObjWriter_OnExportFailure);
                    m_ObjWriter.onExportFileNameChanged += new ExportFileNameChanged(m_ObjWriter_onExportFileNameChanged);
                    m_ObjWriter.OnExportSuccess += new ExportSuccess(m_ObjWriter_OnExportSuccess);
                }
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "CreateWriterObject", exp);
            }
            finally
            {
            }

            return objWriterObject;
        }

        /// <summary>
        /// Converts each writer success callback into a progress report, advancing the counter for
        /// that item kind. Distribution lists share the contact counter and column 3. The increment
        /// sits inside the guarded call, so the counters only advance while eveOnSuccess has a
        /// subscriber, and the PST demo limits in AddItem depend on these counters.
        /// </summary>
        private void m_ObjWriter_OnExportSuccess(ItemInfo p_objItemInfo)
        {
            try
            {
                ItemType itemType = p_objItemInfo.Type;
                switch (itemType)
                {
                    case ItemType.Calendar:
                        if (eveOnSuccess != null)
                            eveOnSuccess(m_MailboxID, ++m_CalCount, 2);
                        break;

                    case ItemType.Contact:
                        if (eveOnSuccess != null)
                            eveOnSuccess(m_MailboxID, ++m_ContCount, 3);
                        break;

                    case ItemType.DistList:
                        if (eveOnSuccess != null)
                            eveOnSuccess(m_MailboxID, ++m_ContCount, 3);
                        break;

                    case ItemType.Mail:
                        if (eveOnSuccess != null)
                            eveOnSuccess(m_MailboxID, ++m_MailCnt, 1);
                        break;
                }
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "m_ObjWriter_OnExportSuccess", exp);
            }
            finally
            {
            }
        }

        private void m_ObjWriter_onExportFileNameChanged(ExportFileInfo p_objEptFileInfo)
        {
        }

        private void m_ObjWriter_OnExportFailure(ItemInfo p_objItemInfo)
        {
        }

        private void m_ObjWriter_OnExportDriveFull()
        {
        }

        /// <summary>
        /// Creates an instance of p_Type with its public parameterless constructor and calls the
        /// public method p_MethodName on it. The method is chosen by matching the runtime types of
        /// the supplied arguments.
        /// </summary>
        private object process(Type p_Type, string p_MethodName, object[] p_ParameterForMethod)
        {
            Type[] l_Param = null;
            MethodInfo l_MethodInfo = null;
            ConstructorInfo l_ConstructorInfo = null;

            Type l_MainClassType = null;
            object l_result = null;
            object l_aInstance = null;
            int i = 0;

            try
            {
                l_MainClassType = p_Type;
                // The signature array has one slot per argument. A null argument leaves its slot
                // null, and GetMethod then treats the signature as invalid, so the exception is
                // logged and null is returned.
                l_Param = new Type[p_ParameterForMethod.GetUpperBound(0) + 1];

                foreach (object l_obj in p_ParameterForMethod)
                {
                    try
                    {
                        if (l_obj != null)
                            l_Param[i] = l_obj.GetType();
                        i++;
                    }
                    catch (Exception exp)
                    {
                        MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "process", exp);
                    }
                }
                // A type with no matching method or no parameterless constructor makes one of the
                // next calls throw a null reference error; the catch below logs it and the method
                // returns null.
                l_MethodInfo = l_MainClassType.GetMethod(p_MethodName, l_Param);
                l_ConstructorInfo = l_MainClassType.GetConstructor(Type.EmptyTypes);
                l_aInstance = l_ConstructorInfo.Invoke(null);
                l_result = l_MethodInfo.Invoke(l_aInstance, p_ParameterForMethod);
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "process", exp);
            }
            finally
            {
                l_MethodInfo = null;
                l_ConstructorInfo = null;
                l_aInstance = null;
                l_MainClassType = null;
                l_Param = null;
            }

            return l_result;
        }

        /// <summary>
        /// Walks up the base-class chain by name. It returns true as soon as an ancestor is named
        /// exactly IWriterFactory, and false once it reaches a class whose base is named object (in
        /// any letter case), which ends the recursion at System.Object.
        /// </summary>
        private bool checkBaseType(Type p_type)
        {
            try
            {
                if (p_type != null)
                {
                    // A type with no base class, such as System.Object itself, falls through to
                    // the final false.
                    if (p_type.BaseType != null)
                    {
                        if (p_type.BaseType.Name.ToLower().CompareTo("object") == 0)
                        {
                            return false;
                        }
                        else if (p_type.BaseType.Name.CompareTo("IWriterFactory") == 0)
                        {
                            return true;
                        }
                        else
                        {
                            return checkBaseType(p_type.BaseType);
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "checkBaseType", exp);
            }
            return false;
        }

        /// <summary>
        /// Picks a PST size cap from the detected Outlook version: 2 for 2000 and 2002, 19 for 2003
        /// and 2007, 45 for 2010, 2013 and 2016. Any other value keeps 18, although
        /// GetOutlookVersion as shown never returns one. CreateWriterObject scales the result to
        /// bytes.
        /// </summary>
        public int GetMaxPstSize()
        {
            int intMaxSize = 18;
            try
            {
                switch (GetOutlookVersion())
                {
                    case 2000:
                        {
                            intMaxSize = 2;
                            break;
                        }
                    case 2002:
                        {
                            intMaxSize = 2;
                            break;
                        }
                    case 2003:
                        {
                            intMaxSize = 19;
                            break;
                        }
                    case 2007:
                        {
                            intMaxSize = 19;
                            break;
                        }
                    case 2010:
                        {
                            intMaxSize = 45;
                            break;
                        }
                    case 2013:
                        {
                            intMaxSize = 45;
                            break;
                        }
                    case 2016:
                        {
                            intMaxSize = 45;
                            break;
                        }
                }
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "GetMaxPstSize", "=====Max Size = " + intMaxSize);
            }
            catch (Exception e)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "GetMaxPstSize", e);
            }
            finally
            { }
            return intMaxSize;
        }

        /// <summary>
        /// Reads the default value of HKEY_CLASSES_ROOT\Outlook.Application\CurVer and maps the
        /// text after its last dot to a year. For example, "Outlook.Application.16" gives suffix
        /// "16" and returns 2016. A missing default value is read as "Outlook.Application.9", which
        /// gives 2000.
        /// </summary>
        internal int GetOutlookVersion()
        {
            RegistryKey objOutlookKey = null;

            try
            {
                objOutlookKey = Registry.ClassesRoot.OpenSubKey("Outlook.Application\\CurVer", false);
                if (objOutlookKey != null)
                {
                    string strKey = objOutlookKey.GetValue("", "Outlook.Application.9").ToString();
                    objOutlookKey.Close();
                    // A value with no dot skips the mapping and falls to the default 2000. An
                    // unmapped suffix such as "13" is logged and also returns 2000.
                    int i = strKey.LastIndexOf(".");
                    if (i >= 0)
                    {
                        strKey = strKey.Remove(0, i + 1);
                        if (strKey.Equals("9"))
                        {
                            return 2000;
                        }
                        if (strKey.Equals("10"))
                        {
                            return 2002;
                        }
                        if (strKey.Equals("11"))
                        {
                            return 2003;
                        }
                        if (strKey.Equals("12"))
                        {
                            return 2007;
                        }
                        if (strKey.Equals("14"))
                        {
                            return 2010;
                        }
                        if (strKey.Equals("15"))
                        {
                            return 2013;
                        }
                        if (strKey.Equals("16"))
                        {
                            return 2016;
                        }
                        MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "GetOutlookVersion", "===========Outlook Version :: " + strKey);
                    }
                }
            }
            catch (Exception exp)
            {
                // The key is already closed on the normal path, so the catch closes it only when
                // the failure happened while it was open.
                objOutlookKey?.Close();
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "GetOutlookVersion", exp);
            }
            return 2000; //default otlk 2000
        }

        /// <summary>
        /// Routes one item by the current backup option. EML sends mail straight to
        /// ConvertMailToEml, and PST fills CreateParams and calls the writer. Any other option does
        /// nothing. The caller must have run CreateWriterObject and, for PST, filled m_LstFolders.
        /// </summary>
        internal void AddItem(object p_ItemObj, string p_strDestPathWithUser)
        {
            string strFolderPath = string.Empty;
            FolderID objFolderId = null;
            ContactItem objContactItem = null;
            AppointmentItem objAppointmentItem = null;
            Mail objMailItem = null;
            DistListItem objDistObj = null;
            try
            {
                CreateParams objItemParams = new CreateParams();

                switch (m_BackupOptionEnum)
                {
                    case BackupParam.BackupOptionEnum.EML:
                        // The EML branch casts the item to Mail, so only mail items can be
                        // exported this way; any other item makes the cast throw, and the error is
                        // logged by the outer catch.
                        ConvertMailToEml((Mail)p_ItemObj, p_strDestPathWithUser);
                        break;

                    case BackupParam.BackupOptionEnum.PST:
                        // The four branches test the runtime type name rather than using else-if.
                        // Since a name can match only one of them, exactly one branch fills the
                        // parameters for a known item kind.
                        if (p_ItemObj.GetType().Name == "Mail")
                        {
                            if (MessageClass.DemoVersion)
                            {
                                // In demo mode the limit is checked before writing: once more than
                                // 99 mails have been counted, that is after 100, the flag is set
                                // and every further mail is skipped without being written.
                                if (this.m_MailCnt > 99)
                                {
                                    this.m_DemoMailComplete = true;
                                    return;
                                }
                            }
                            objMailItem = (Mail)p_ItemObj;
                            // GetMailFolderPath drops the first segment of the item's folder path.
                            // When a deeper path remains it replaces the stored path. A
                            // single-segment path yields an empty string and leaves the item's
                            // path unchanged.
                            strFolderPath = GetMailFolderPath(strFolderPath, objMailItem.m_strFolderPath);
                            if (!string.IsNullOrEmpty(strFolderPath))
                                objMailItem.m_strFolderPath = strFolderPath;
                            objItemParams.objGenericMsgItem = objMailItem;
                            objItemParams.DestinationFileNameWithoutExtension = objMailItem.Subject;
                            // The destination folder is the user's destination path plus the
                            // item's folder path with its leading backslashes removed.
                            objItemParams.DestinationFolderPath = p_strDestPathWithUser + "\\" + objMailItem.m_strFolderPath.TrimStart('\\');
                            objItemParams.ShortFolderPath = p_strDestPathWithUser;
                            objFolderId = objMailItem.m_objMailID.m_objFolderID;
                        }

                        if (p_ItemObj.GetType().Name == "AppointmentItem")
                        {
                            if (MessageClass.DemoVersion)
                            {
                                // Calendar items stop after 25 in demo mode (the check is greater
                                // than 24).
                                if (this.m_CalCount > 24)
                                {
                                    this.m_DemoCalComplete = true;
                                    return;
                                }
                            }
                            objAppointmentItem = (AppointmentItem)p_ItemObj;
                            strFolderPath = GetMailFolderPath(strFolderPath, objAppointmentItem.FolderPath);
                            if (!string.IsNullOrEmpty(strFolderPath))
                                objAppointmentItem.FolderPath = strFolderPath;
                            objItemParams.objGenericMsgItem = objAppointmentItem;
                            objItemParams.DestinationFileNameWithoutExtension = objAppointmentItem.Subject;
                            objItemParams.DestinationFolderPath = p_strDestPathWithUser + "\\" + objAppointmentItem.FolderPath.TrimStart('\\');
                            objItemParams.ShortFolderPath = p_strDestPathWithUser;
                            objFolderId = objAppointmentItem.Appointment_ID.m_objFolderID;
                        }

                        if (p_ItemObj.GetType().Name == "ContactItem")
                        {
                            objContactItem = (ContactItem)p_ItemObj;
                            if (MessageClass.DemoVersion)
                            {
                                // Contacts and distribution lists share m_ContCount, so together
                                // they are capped at 25 in demo mode.
                                if (this.m_ContCount > 24)
                                {
                                    this.m_DemoContactComplete = true;
                                    return;
                                }
                            }
                            strFolderPath = GetMailFolderPath(strFolderPath, objContactItem.FoldePath);
                            if (!string.IsNullOrEmpty(strFolderPath))
                                objContactItem.FoldePath = strFolderPath;

                            objItemParams.objGenericMsgItem = objContactItem;
                            objItemParams.DestinationFileNameWithoutExtension = objContactItem.Subject;
                            objItemParams.DestinationFolderPath = p_strDestPathWithUser + "\\" + objContactItem.FoldePath.TrimStart('\\');
                            objItemParams.ShortFolderPath = p_strDestPathWithUser;
                            objFolderId = objContactItem.Contact_ID.m_objFolderID;
                        }
                        if (p_ItemObj.GetType().Name == "DistListItem")
                        {
                            objDistObj = (DistListItem)p_ItemObj;

                            if (MessageClass.DemoVersion)
                            {
                                if (this.m_ContCount > 24)
                                {
                                    this.m_DemoContactComplete = true;
                                    return;
                                }
                            }
                            strFolderPath = GetMailFolderPath(strFolderPath, objDistObj.FolderPath);
                            if (!string.IsNullOrEmpty(strFolderPath))
                                objDistObj.FolderPath = strFolderPath;
                            objItemParams.objGenericMsgItem = objDistObj;
                            objItemParams.DestinationFileNameWithoutExtension = objDistObj.Subject;
                            objItemParams.DestinationFolderPath = p_strDestPathWithUser + "\\" + objDistObj.FolderPath.TrimStart('\\');
                            objItemParams.ShortFolderPath = p_strDestPathWithUser;
                            objFolderId = objDistObj.DistList_ID.m_objFolderID;
                        }
                        // DiskFullContinue is set on every call before writing, so it is in effect
                        // no matter what the writer did with it earlier.
                        m_ObjWriter.DiskFullContinue = true;
                        // GetFolderItem also registers the matched folder with the writer through
                        // AddFolder before the item is added. When no folder matches, null is
                        // passed as the folder. The writer's boolean result is not acted on;
                        // progress comes only through the success event.
                        if (m_ObjWriter.AddItem(GetFolderItem(objFolderId), objItemParams))
                        {
                        }

                        // Removes the temporary EML file the mail carries once the item is handed
                        // to the writer. Any exception here is swallowed, so a failed delete never
                        // aborts the item.
                        try
                        {
                            File.Delete(((Mail)p_ItemObj).m_strEMLFilePath);
                        }
                        catch { }
                        objContactItem = null;
                        objAppointmentItem = null;
                        objMailItem = null;

                        break;
                }
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "AddItem", exp);
            }
        }

        /// <summary>
        /// Joins every backslash-separated segment after the first onto path, with empty segments
        /// ignored. For example, path "" and "\\Top\\Inbox\\Sub" give "\\Inbox\\Sub", while "\\Top"
        /// alone gives "".
        /// </summary>
        private static string GetMailFolderPath(string path, string p_FolderPath)
        {
            string[] Divided_Folderpath = p_FolderPath.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 1; i < Divided_Folderpath.Length; i++)
            {
                path = path + "\\" + Divided_Folderpath[i];
            }

            return path;
        }

        /// <summary>
        /// Running per-kind counts for the current export. CreateWriterObject resets them, and they
        /// feed both progress reports and the demo limits.
        /// </summary>
        internal int m_CalCount = 0;
        internal int m_ContCount = 0;

        internal int m_MailCnt = 0;
        /// <summary>
        /// Demo-complete flags are set when a demo limit stops further items of that kind. Nothing
        /// in this class clears them except the constructor.
        /// </summary>
        internal bool m_DemoMailComplete = false;
        internal bool m_DemoCalComplete = false;
        internal bool m_DemoContactComplete = false;
        /// <summary>
        /// Writes one mail as an .eml file under the destination, mirroring the mail's folder path.
        /// It builds a file name from the naming pattern, keeps the path within length limits,
        /// avoids overwriting existing files and then raises eveOnSuccess with the mail count.
        /// </summary>
        private void ConvertMailToEml(Mail p_ObjMail, string p_strDestPath)
        {
            MailManipulator objMailManipulator;
            string strfinalPath = null;
            string FileName = "";
            string NewFileName = null;
            try
            {
                if (MessageClass.DemoVersion)
                {
                    if (this.m_MailCnt > 99)
                    {
                        this.m_DemoMailComplete = true;
                        return;
                    }
                }

                objMailManipulator = new TORTEZA.MessagingHelper.MailManipulator();
                // The mail's own folder path is rewritten in place: outer backslashes trimmed,
                // colons turned into underscores and invalid characters replaced in each segment.
                // The caller's Mail object therefore keeps the sanitized path.
                p_ObjMail.m_strFolderPath = RemoveInvalidChar(p_ObjMail.m_strFolderPath.Trim('\\').Replace(':', '_'));
                strfinalPath = p_strDestPath + '\\' + p_ObjMail.m_strFolderPath.Trim('\\');

                // A folder path longer than 248 characters is replaced by the fixed subfolder
                // CDTPL under the destination, so deep mail folders are flattened there.
                if (strfinalPath.Length > 248)
                {
                    strfinalPath = p_strDestPath + "\\CDTPL";
                }
                if (!Directory.Exists(strfinalPath))
                    Directory.CreateDirectory(strfinalPath);

                FileName = null;
                string subject = p_ObjMail.Subject;
                // An empty or null subject becomes "no subject", so the subject part of every
                // pattern is always present.
                if (string.IsNullOrEmpty(subject))
                    subject = "no subject";

                // Patterns: 0 is the subject only; 1 is subject_sender; 2, 3 and 4 put the date
                // after the subject as day_month_year, month_day_year and year_month_day; 5, 6 and
                // 7 put those dates before the subject; 8 is sender_subject; 9 is
                // senderEmail_day_month_year_subject. Any other index leaves FileName null, so the
                // Replace below throws and the outer catch logs it without writing a file or
                // raising eveOnSuccess.
                switch (this.m_SelectedNamingIndex)
                {
                    case 0:
                        FileName = subject;
                        break;

                    case 1:
                        if (subject == null && p_ObjMail.SenderEmailAddress == null && p_ObjMail.SenderName == null)
                        {
                            FileName = "no subject_no sender";
                        }
                        else if (p_ObjMail.SenderEmailAddress == null && p_ObjMail.SenderName != null)
                            FileName = subject + "_" + p_ObjMail.SenderName;
                        else
                            FileName = subject + "_" + p_ObjMail.SenderEmailAddress;
                        break;

                    case 2:
                        // The received time is preferred, and the sent time is used when the
                        // received time is DateTime.MinValue. Date parts are not zero-padded, so
                        // subject "Hi" with day 7 and month 4 gives "Hi_7_4_" followed by the
                        // year.
                        if (p_ObjMail.ReceivedDateTime != DateTime.MinValue)
                        {
                            FileName = subject + "_" + p_ObjMail.ReceivedDateTime.Day.ToString() + "_" +
                                p_ObjMail.ReceivedDateTime.Month.ToString() + "_" + p_ObjMail.ReceivedDateTime.Year.ToString();
                        }
                        else
                        {
                            FileName = subject + "_" + p_ObjMail.SentOn.Day.ToString() + "_" +
                                p_ObjMail.SentOn.Month.ToString() + "_" + p_ObjMail.SentOn.Year.ToString();
                        }
                        break;

                    case 3:
                        if (p_ObjMail.ReceivedDateTime != DateTime.MinValue)
                        {
                            FileName = subject + "_" + p_ObjMail.ReceivedDateTime.Month.ToString() + "_" + p_ObjMail.ReceivedDateTime.Day.ToString() + "_" + p_ObjMail.ReceivedDateTime.Year.ToString();
                        }
                        else
                        {
                            FileName = subject + "_" + p_ObjMail.SentOn.Month.ToString() + "_" + p_ObjMail.SentOn.Day.ToString() + "_" + p_ObjMail.SentOn.Year.ToString();
                        }
                        break;

                    case 4:
                        if (p_ObjMail.ReceivedDateTime != DateTime.MinValue)
                        {
                            FileName = subject + "_" + p_ObjMail.ReceivedDateTime.Year.ToString() + "_" + p_ObjMail.ReceivedDateTime.Month.ToString() + "_" + p_ObjMail.ReceivedDateTime.Day.ToString();
                        }
                        else
                        {
                            FileName = subject + "_" + p_ObjMail.SentOn.Year.ToString() + "_" + p_ObjMail.SentOn.Month.ToString() + "_" + p_ObjMail.SentOn.Day.ToString();
                        }
                        break;

                    case 5:
                        if (p_ObjMail.ReceivedDateTime != DateTime.MinValue)
                        {
                            FileName = p_ObjMail.ReceivedDateTime.Day.ToString() + "_" + p_ObjMail.ReceivedDateTime.Month.ToString() + "_" + p_ObjMail.ReceivedDateTime.Year.ToString() + "_" + subject;
                        }
                        else
                        {
                            FileName = p_ObjMail.SentOn.Day.ToString() + "_" + p_ObjMail.SentOn.Month.ToString() + "_" + p_ObjMail.SentOn.Year.ToString() + "_" + subject;
                        }
                        break;

                    case 6:
                        if (p_ObjMail.ReceivedDateTime != DateTime.MinValue)
                        {
                            FileName = p_ObjMail.ReceivedDateTime.Month.ToString() + "_" + p_ObjMail.ReceivedDateTime.Day.ToString() + "_" + p_ObjMail.ReceivedDateTime.Year.ToString() + "_" + subject;
                        }
                        else
                        {
                            FileName = p_ObjMail.SentOn.Month.ToString() + "_" + p_ObjMail.SentOn.Day.ToString() + "_" + p_ObjMail.SentOn.Year.ToString() + "_" + subject;
                        }
                        break;

                    case 7:
                        if (p_ObjMail.ReceivedDateTime != DateTime.MinValue)
                        {
                            FileName = p_ObjMail.ReceivedDateTime.Year.ToString() + "_" + p_ObjMail.ReceivedDateTime.Month.ToString() + "_" + p_ObjMail.ReceivedDateTime.Day.ToString() + "_" + subject;
                        }
                        else
                        {
                            FileName = p_ObjMail.SentOn.Year.ToString() + "_" + p_ObjMail.SentOn.Month.ToString() + "_" + p_ObjMail.SentOn.Day.ToString() + "_" + subject;
                        }
                        break;

                    case 8:
                        if (subject == null && p_ObjMail.SenderEmailAddress == null && p_ObjMail.SenderName == null)
                        {
                            FileName = "no sender_no subject";
                        }
                        else if (p_ObjMail.SenderEmailAddress == null && p_ObjMail.SenderName != null)
                            FileName = p_ObjMail.SenderName + "_" + subject;
                        else
                            FileName = p_ObjMail.SenderEmailAddress + "_" + subject;
                        break;

                    case 9:
                        if (p_ObjMail.ReceivedDateTime != DateTime.MinValue)
                        {
                            FileName = p_ObjMail.SenderEmailAddress + "_" + p_ObjMail.ReceivedDateTime.Day.ToString() + "_" + p_ObjMail.ReceivedDateTime.Month.ToString() + "_" + p_ObjMail.ReceivedDateTime.Year.ToString() + "_" + subject;
                        }
                        else
                        {
                            FileName = p_ObjMail.SenderEmailAddress + "_" + p_ObjMail.SentOn.Day.ToString() + "_" + p_ObjMail.SentOn.Month.ToString() + "_" + p_ObjMail.SentOn.Year.ToString() + "_" + subject;
                        }
                        break;
                }
                // Colons and backslashes in the generated name become underscores before the
                // per-segment sanitizing, so the name can never create extra subfolders.
                NewFileName = RemoveInvalidChar(FileName.Replace(':', '_').Replace('\\', '_'));
                strfinalPath = strfinalPath + "\\" + NewFileName + ".eml";
                // When the full path passes 248 characters and the name is longer than the excess,
                // the name is cut by exactly that excess. For example, a 260-character path with a
                // 40-character name has excess 12, so the name becomes 28 characters and the path
                // 248.
                if (strfinalPath.Length > 248)
                {
                    if (NewFileName.Length > strfinalPath.Length - 248)
                    {
                        NewFileName = NewFileName.Substring(0, NewFileName.Length - (strfinalPath.Length - 248));
                        // The shortened path is rebuilt from the destination and the mail's folder
                        // path, not from the CDTPL fallback chosen above.
                        strfinalPath = p_strDestPath + "\\" + p_ObjMail.m_strFolderPath.Trim('\\') + "\\" + NewFileName + ".eml";
                    }
                    else
                    {
                        // When trimming the name alone cannot reach the limit, the file is moved
                        // to the destination root. The rename is reported through
                        // eveFileNameChanged only when the destination itself is under 248
                        // characters.
                        if(p_strDestPath.Length < 248)
                        {
                            ExportFileInfo fileinfo1 = new ExportFileInfo();
                            fileinfo1.OriginalFileName = strfinalPath;
                            strfinalPath = p_strDestPath + "\\" + NewFileName + ".eml";
                            fileinfo1.ChangedFileName = strfinalPath;
                            if (eveFileNameChanged != null)
                                eveFileNameChanged(fileinfo1);
                        }
                        else
                        {
                            strfinalPath = p_strDestPath + "\\" + NewFileName + ".eml";
                        }
                        
                    }
                }

                try
                {
                    // A name collision is resolved by adding a numbered suffix, and the collision
                    // check runs again after the 242-character shortening because that step can
                    // change both folder and name.
                    if (File.Exists(strfinalPath))
                        strfinalPath = getNewFileSequence(strfinalPath);
                }
                catch (Exception exp)
                {
                    MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "ConvertMailToEml", exp);
                }
                try
                {
                    strfinalPath = GetShortFilePathIfExceedsLongPath(p_strDestPath, strfinalPath);
                    if (File.Exists(strfinalPath))
                    {
                        strfinalPath = getNewFileSequence(strfinalPath);
                    }
                    // The mail count rises only after a successful conversion. eveOnSuccess below
                    // is raised whether or not this inner block failed, reporting the count as it
                    // stands.
                    objMailManipulator.convertEmailItemToEml(ref p_ObjMail, strfinalPath, m_TempPath);
                    this.m_MailCnt++;
                }
                catch (Exception exp)
                {
                    MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "ConvertMailToEml", exp);
                }

                if (eveOnSuccess != null)
                {
                    eveOnSuccess(m_MailboxID, this.m_MailCnt, 1);
                }
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "ConvertMailToEml", exp);
            }
        }

        /// <summary>
        /// Finds the Folder in m_LstFolders whose folder ID string equals the item's, registers it
        /// with the writer through AddFolder and returns it. The list is scanned from the start on
        /// every call, so AddFolder runs again for every item in the same folder. No match gives
        /// null.
        /// </summary>
        private Folder GetFolderItem(FolderID f_ObjFolderId)
        {
            try
            {
                if (m_LstFolders == null)
                    MessageConst.m_ExceptionLogger.LogInformation("O365WritingManager::GetFolderItemm_LstFolders is null");
                else
                    for (int iFolder = 0; iFolder < m_LstFolders.Count; iFolder++)
                    {
                        // A null f_ObjFolderId or a null ID string throws here; the catch logs it
                        // and null is returned.
                        if (f_ObjFolderId.m_strFolderID.Equals(m_LstFolders[iFolder].m_objFolderID.m_strFolderID))
                        {
                            m_ObjWriter.AddFolder(m_LstFolders[iFolder]);
                            return m_LstFolders[iFolder];
                        }
                    }
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "GetFolderItem", exp);
            }

            return null;
        }

        /// <summary>
        /// Returns the given path if neither a file nor a directory exists there; otherwise it
        /// tries name(1), name(2) and so on in the same folder until it finds a free one. For
        /// example, "out\\a.eml" becomes "out\\a(1).eml" when "out\\a.eml" exists.
        /// </summary>
        private string getNewFileSequence(string f_strSrcFilepath)
        {
            int i = 1;
            string f_strFolderPath = System.IO.Path.GetDirectoryName(f_strSrcFilepath);
            string f_strNewFilepath = f_strSrcFilepath;
            string f_strFilename = System.IO.Path.GetFileName(f_strSrcFilepath);
            string f_strExtension = System.IO.Path.GetExtension(f_strSrcFilepath);

            try
            {
                while (Directory.Exists(f_strNewFilepath) || File.Exists(f_strNewFilepath))
                {
                    f_strNewFilepath = System.IO.Path.GetFileNameWithoutExtension(f_strSrcFilepath);
                    f_strNewFilepath = f_strNewFilepath + "(" + i + ")";
                    f_strNewFilepath = f_strFolderPath + "\\" + f_strNewFilepath + f_strExtension;
                    i++;
                }
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "getNewFileSequence", exp);
            }
            finally
            {
                f_strSrcFilepath = null;
                f_strExtension = null;
                f_strFilename = null;
            }
            return f_strNewFilepath;
        }

        /// <summary>
        /// Keeps a file path at or under 242 characters. An overlong path is moved into a CDTPL
        /// subfolder of ShortFolderPath, which is created if missing, or into its own folder when
        /// ShortFolderPath is empty. The name is then cut one character at a time until it fits,
        /// the collision suffix is applied and eveFileNameChanged reports the old and new paths.
        /// Shorter paths are returned unchanged.
        /// </summary>
        internal string GetShortFilePathIfExceedsLongPath(string ShortFolderPath, string DestinationFilePath)
        {
            bool isExceedsPath = false;
            string tempPath = DestinationFilePath;
            string filename = null;
            string fileExtn = null;
            try
            {
                if (!string.IsNullOrEmpty(tempPath))
                {
                    filename = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('\\') + 1);
                    // The name must contain a dot. Without one, LastIndexOf gives -1, Substring
                    // throws, and the catch returns the original path unchanged.
                    filename = filename.Substring(0, filename.LastIndexOf('.'));
                    fileExtn = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('.'));

                    if (DestinationFilePath.Length > 242)
                    {
                        isExceedsPath = true;
                    }

                    if (isExceedsPath)
                    {
                        ExportFileInfo fileinfo = new ExportFileInfo();
                        fileinfo.OriginalFileName = DestinationFilePath;
                        if (string.IsNullOrEmpty(ShortFolderPath))
                        {
                            ShortFolderPath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf('\\'));
                        }
                        else
                        {
                            if (!Directory.Exists(ShortFolderPath.TrimEnd('\\') + "\\CDTPL"))
                            {
                                Directory.CreateDirectory(ShortFolderPath.TrimEnd('\\') + "\\CDTPL");
                                ShortFolderPath = ShortFolderPath.TrimEnd('\\') + "\\CDTPL";
                            }
                            else
                            {
                                ShortFolderPath = ShortFolderPath.TrimEnd('\\') + "\\CDTPL";
                            }
                        }
                        tempPath = ShortFolderPath.TrimEnd('\\') + "\\" + filename;

                        // Trimming stops at one remaining character, so a very long folder can
                        // still leave the path over 242. The extension is appended after the
                        // check, so the final path can exceed 242 by the extension's length.
                        int charToBeSkipped = filename.Length;
                        if (tempPath.Length > 242)
                        {
                            while (tempPath.Length > 242)
                            {
                                if (charToBeSkipped == 1)
                                {
                                    break;
                                }

                                tempPath = ShortFolderPath.TrimEnd('\\') + "\\" + filename.Substring(0, charToBeSkipped - 1);
                                charToBeSkipped--;
                            }
                        }
                        tempPath = tempPath + fileExtn;
                        // The collision suffix is added after trimming, so it can also push the
                        // final path slightly past the limit.
                        tempPath = getNewFileSequence(tempPath);
                        fileinfo.ChangedFileName = tempPath;
                        //write event call for folder name shortening
                        if (eveFileNameChanged != null)
                            eveFileNameChanged(fileinfo);
                    }
                    else
                    {
                        tempPath = DestinationFilePath;
                    }
                }
            }
            catch (Exception exp)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", "GetShortFilePathIfExceedsLongPath", exp);
            }
            return tempPath;
        }

        /// <summary>
        /// Treats the input as a backslash-separated path and replaces every invalid file-name
        /// character in each segment with an underscore. Empty segments are dropped and the leading
        /// separator is trimmed. For example, "\\Inbox\\Re?\\" gives "Inbox\\Re_". A null input
        /// makes Split throw; the error is logged and an empty string is returned.
        /// </summary>
        public static string RemoveInvalidChar(string strString)
        {
            string funName = "RemoveInvalidChar";
            string strPath = "";
            try
            {
                var arrNew = strString.Split('\\');

                for (int i = 0; i < arrNew.Length; i++)
                {
                    if (!string.IsNullOrEmpty(arrNew[i]))
                    {
                        // Backslash is itself an invalid file-name character, but splitting on it
                        // first keeps the separators between segments.
                        var arrInvalidFileNameChars = System.IO.Path.GetInvalidFileNameChars();
                        foreach (char invalidFileNameChar in arrInvalidFileNameChars)
                        {
                            arrNew[i] = arrNew[i].Replace(invalidFileNameChar, '_');
                        }
                        strPath = strPath + "\\" + arrNew[i];
                    }
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365WritingManager", funName, ex);
            }
            return strPath.TrimStart('\\');
        }

        #endregion Export Writer
    }
}
