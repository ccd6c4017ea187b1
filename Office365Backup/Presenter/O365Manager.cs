/*
 * Coordinates a mailbox backup. A reading manager scans a cloud mailbox and raises events for each
 * mailbox, folder and item it finds. This class turns those items into entries in a per-mailbox
 * queue, and a background writer thread drains that queue into a writer object built by a writing
 * manager. The queues sit in a Hashtable keyed by the current mailbox ID, and writes to them are
 * guarded by a lock on that table. The shared flag m_IsMailboxComplete and the static pause, stop,
 * impersonation and demo flags in MessageClass decide when waiting and writing end.
 * InitializeBackup must run first, because it stores the backup parameters and creates the reading
 * manager that the later calls use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using Office365Backup.Common;
using Office365Backup.Model;

namespace Office365Backup.Presenter
{
    /// <summary>
    /// This class performs the operation of Office365 backup and PST conversion
    /// </summary>
    internal class O365Manager
    {
        /// <summary>
        /// delegate for the notification of backup completion
        /// </summary>
        /// <param name="p_Status"></param>
        internal delegate void BackupCompleted(bool p_Status);

        /// <summary>
        /// event which is triggered when backup completed
        /// </summary>
        internal event BackupCompleted eveBackupComplete;

        /// <summary>
        /// delegate for the mailbox completion event
        /// </summary>
        /// <param name="Mailbox"></param>
        internal delegate void MailboxComplete(ClsMailboxCompletion Mailbox);

        /// <summary>
        /// event triggered when mailbox process completed
        /// </summary>
        internal event MailboxComplete eveMailboxComplete;

        /// <summary>
        /// delegate for mailbox found
        /// </summary>
        /// <param name="userID"></param>
        internal delegate void MailboxFound(string userID);

        /// <summary>
        /// event triggered when mailbox found event triggered
        /// </summary>
        internal event MailboxFound eveMailboxFound;

        /// <summary>
        /// delegate for updating item count
        /// </summary>
        /// <param name="p_Count"></param>
        internal delegate void Updatecount(string p_MailboxID, int p_Count, int p_ColumnIndex);

        /// <summary>
        /// event triggered when data is exported to the disk
        /// </summary>
        internal event Updatecount eveUpdateCount;

        /// <summary>
        /// delegate for the internet connection error
        /// </summary>
        /// <param name="p_Status"></param>
        internal delegate void NoInternetConnection(bool p_Status);

        /// <summary>
        /// event for internet connection error
        /// </summary>
        internal event NoInternetConnection eveNoInternet;

        /// <summary>
        /// Backup writing manager class reference
        /// </summary>
        internal O365WritingManager m_WriteManager;

        /// <summary>
        /// Backup reading manager class reference
        /// </summary>
        internal O365ReadingManager m_ReadManager;

        /// <summary>
        /// Queue object reference to store items
        /// </summary>
        private Hashtable m_HTQueueItems;

        /// <summary>
        /// string object to hold the mailbox id value
        /// </summary>
        private string m_StrMailboxID;

        /// <summary>
        /// string object to hold the backup user id
        /// </summary>
        private string m_UserId;

        /// <summary>
        /// Backupparam object to store the necessary information for the backup
        /// </summary>
        private BackupParam m_ObjBackParam;

        /// <summary>
        /// Boolean to track if the process is completed
        /// </summary>
        private bool m_IsMailboxComplete;

        /// <summary>
        /// Thread that writes the items of the current mailbox
        /// </summary>
        private Thread m_WriterThread;

        /// <summary>
        /// Constructor of the O365 manager class
        /// </summary>
        internal O365Manager()
        {
            try
            {
                m_WriteManager = null;
                m_ReadManager = null;
                // The queue table must exist before any reader event arrives. EnqueItems locks on
                // it, and bgWorkerWriter_DoWork adds each mailbox's queue to it. No shown code
                // replaces it after construction.
                m_HTQueueItems = null;
                m_StrMailboxID = null;
                m_UserId = null;
                m_ObjBackParam = null;
                m_IsMailboxComplete = false;
                if (m_HTQueueItems == null)
                    m_HTQueueItems = new System.Collections.Hashtable();
            }
            catch (Exception)
            {
                // A bare throw rethrows the exception with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// This function initializes the backup process for a single user mailbox
        /// </summary>
        /// <param name="p_ObjParam"></param>
        internal void InitializeBackup(BackupParam p_ObjParam, List<string> p_UserList)
        {            
            try
            {               
                // Stored so that writer setup (destination path, naming index, backup option) and
                // DeQueItems can read these parameters after this method has moved on.
                m_ObjBackParam = p_ObjParam;

                // The reading manager is created once and reused by later calls. readPSTFolders
                // creates it in the same lazy way.
                if (m_ReadManager == null)
                    m_ReadManager = new O365ReadingManager();
                // Handlers are detached before they are attached, so calling this method again
                // does not make each reader event fire its handler twice.
                Registerevents();

                // The caller's user list reaches the reading manager only in impersonation mode;
                // otherwise this method ignores it.
                if (MessageClass.AppImpersonation)
                    m_ReadManager.m_O365UserList = p_UserList;

                try
                {
                    TORTEZA.Reader.Reader2.ICloudReader.ICloudReader _Reader = null;

                    string strAdminID = p_ObjParam.adminID;
                    string strUserID = p_ObjParam.userID;
                    string strPassWord = p_ObjParam.password;

                    // The login identity is chosen here. With impersonation on and adminID
                    // "admin", the reader is opened as "admin". With adminID null, or with
                    // impersonation off, it is opened with userID. The same password field is used
                    // in both cases.
                    if (MessageClass.AppImpersonation && strAdminID != null)
                        _Reader = m_ReadManager.InitializeReader(strAdminID, strPassWord);
                    else
                        _Reader = m_ReadManager.InitializeReader(strUserID, strPassWord);

                    if (_Reader != null)
                    {
                        // The mailbox-found, folder-found and item-found events handled further
                        // down build the queue and start the writer thread for the mailbox being
                        // scanned.
                        m_ReadManager.scan(_Reader, p_ObjParam);
                        // Status is judged only when the scan is not paused. A paused scan is
                        // resumed through PauseBackup, which repeats these same checks afterwards.
                        if (!MessageClass.IsPause)
                        {
                            // The status text is compared exactly, including its leading space. A
                            // successful download that the user did not stop marks the mailbox
                            // complete and releases the reader reference.
                            if (m_ReadManager.m_StrLastErrorCode == " Download completed successfully." && !MessageClass.IsStop)
                            {
                                m_IsMailboxComplete = true;
                                m_ReadManager.m_ICloudReader = null;
                            }
                            // A user stop shows up as " Unknown error." with IsStop set. It is
                            // also counted as complete, so the wait below ends and the writer loop
                            // can finish once its queue is empty.
                            if (m_ReadManager.m_StrLastErrorCode == " Unknown error." && MessageClass.IsStop)
                            {
                                m_IsMailboxComplete = true;
                                m_ReadManager.m_ICloudReader = null;
                            }
                        }
                        
                        //Set the internet connection error
                        if(m_ReadManager.m_StrLastErrorCode.Contains("Network not available."))
                        {
                            MessageClass.IsPause = true;
                            m_ReadManager.m_ICloudReader.Serialize(m_ReadManager.m_StrSerializePath);
                            if (eveNoInternet != null)
                                eveNoInternet(false);
                        }
                    }
                    else
                    {
                        // InitializeReader returned null, so no scan runs and no completion state
                        // is set. The status checks below then see whatever status the reading
                        // manager already holds.
                        MessageConst.m_ExceptionLogger.LogError("O365Manager", "bgWorkerReader_DoWork()",
                                                                "==========READER OBJECT IS NULL=========");
                        
                    }
                }
                catch (Exception Ex)
                {
                    // Reader failures are logged and swallowed, so the completion block below
                    // still runs.
                    MessageConst.m_ExceptionLogger.LogError("O365Manager", "bgWorkerReader_DoWork", Ex);
                    MessageConst.m_ExceptionLogger.LogError("O365Manager", "bgWorkerReader_DoWork::StackTrace", Ex.StackTrace); 
                }

                try
                {
                    // Completion is reported from here only when the run is neither paused nor
                    // stopped.
                    if (!MessageClass.IsPause && !MessageClass.IsStop)
                    {                        
                        // Spins while the status reads success but the flag is still false. The
                        // flag can be set by m_ReadManager_eveMailBoxComplete. With any other
                        // status, such as " Unknown error." without a stop, the loop is skipped
                        // and listeners receive false.
                        while (!m_IsMailboxComplete && m_ReadManager.m_StrLastErrorCode == " Download completed successfully.")
                        {
                            
                        }

                        // Listeners receive the flag itself: true for a finished mailbox, false
                        // when the status never reached success.
                        if (eveBackupComplete != null)
                            eveBackupComplete(m_IsMailboxComplete);
                    }
                }
                catch (Exception Ex)
                {
                    MessageConst.m_ExceptionLogger.LogError("O365Manager", "bgWorkerReader_RunWorkerCompleted", Ex);
                    MessageConst.m_ExceptionLogger.LogError("O365Manager", "bgWorkerReader_RunWorkerCompleted::StackTrace", Ex.StackTrace); 
                }
            }
            catch (Exception Ex)
            {
                // Catches anything thrown outside the two inner blocks, such as from
                // reading-manager creation or Registerevents, and logs it.
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "readUserMailbox", Ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "readUserMailbox::StackTrace", Ex.StackTrace);
                
            }
        }

        /// <summary>
        /// This event is triggered when the Reader back ground worker process is completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bgWorkerReader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {                
                // Same wait-and-report logic as the final block of InitializeBackup, written as a
                // BackgroundWorker completion handler.
                if (!MessageClass.IsPause && !MessageClass.IsStop)
                {
                    while (!m_IsMailboxComplete && m_ReadManager.m_StrLastErrorCode == " Download completed successfully.")
                    {
                        
                    }
                    if (eveBackupComplete != null)
                        eveBackupComplete(m_IsMailboxComplete);
                }
            }
            catch (Exception Ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "bgWorkerReader_RunWorkerCompleted", Ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "bgWorkerReader_RunWorkerCompleted::StackTrace", Ex.StackTrace); 
            }
        }

        /// <summary>
        /// This event is triggered back ground worker class for the writer is instantiated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bgWorkerWriter_DoWork(object sender, DoWorkEventArgs e)
        {
            // Sets up writing for one mailbox. It receives the mailbox ID as the worker argument,
            // creates the mailbox's queue, builds a writer through the writing manager, and starts
            // the writer thread.
            try
            {
                IWriter _Iwriter = null;

                string strWriterClassName = null;
                string strWriterDllName = null;
                string strImpWriterDllName = null;

                string strMailBoxID = (string)e.Argument;
                // From here on, GetQue and DeQueItems look up the queue through this field, so
                // items enqueued afterwards go to this mailbox's queue.
                m_StrMailboxID = strMailBoxID;

                Queue Q = new Queue();
                // Hashtable.Add throws on a mailbox ID that is already present, or on a null one.
                // The catch below then logs the error, and no writer is created for that call.
                m_HTQueueItems.Add(strMailBoxID, Q);

                // The writer plug-in names are looked up only in PST mode. Otherwise both names
                // stay null and strImpWriterDllName becomes just the assembly directory followed
                // by a backslash.
                if (MessageClass.IsPst)
                GetClassNameFromWriterXMLFile("PST", out strWriterClassName, out strWriterDllName);

                strImpWriterDllName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\" + strWriterDllName;
                string strTempDestinationPath = m_ObjBackParam.destinationPath + @"\" + m_StrMailboxID;
                strTempDestinationPath = strTempDestinationPath.TrimEnd(new Char[] { '\\' });
                if (m_WriteManager == null)
                    m_WriteManager = new O365WritingManager();
                // The writing manager is reused across mailboxes. Removing each handler before
                // adding it keeps exactly one subscription per event.
                m_WriteManager.eveFileNameChanged -= new O365WritingManager.FileNameChanged(m_WriteManager_eveFileNameChanged);
                m_WriteManager.eveOnSuccess -= new O365WritingManager.OnSuccessSave(m_WriteManager_eveOnSuccess);
                m_WriteManager.eveMailboxComplete -= new O365WritingManager.OnMailboxCompletion(m_WriteManager_eveMailboxComplete);
                m_WriteManager.eveMailboxComplete += new O365WritingManager.OnMailboxCompletion(m_WriteManager_eveMailboxComplete);
                m_WriteManager.eveOnSuccess += new O365WritingManager.OnSuccessSave(m_WriteManager_eveOnSuccess);
                m_WriteManager.eveFileNameChanged += new O365WritingManager.FileNameChanged(m_WriteManager_eveFileNameChanged);
                // The mailbox ID and naming index are set on the writing manager before the writer
                // object is created.
                m_WriteManager.m_MailboxID = m_StrMailboxID;
                m_WriteManager.m_SelectedNamingIndex = m_ObjBackParam.selectedIndex;
                _Iwriter = (IWriter)m_WriteManager.CreateWriterObject(m_ObjBackParam.BackupOption, strImpWriterDllName, strTempDestinationPath);

                // Because && binds before ||, PST starts the thread only when a writer was
                // created, while EML starts it whether or not one was.
                if (_Iwriter != null && m_ObjBackParam.BackupOption == BackupParam.BackupOptionEnum.PST || m_ObjBackParam.BackupOption == BackupParam.BackupOptionEnum.EML)
                {
                    // The thread drains the queue added above for m_StrMailboxID.
                    StartWriterThread();
                }
            }
            catch (Exception Ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "bgWorkerWriter_DoWork", Ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "bgWorkerWriter_DoWork::StackTrace", Ex.StackTrace); 
            }
        }

        /// <summary>
        /// This event is triggered when mailbox completion event is called
        /// </summary>
        /// <param name="P_userID"></param>
        void m_WriteManager_eveMailboxComplete(string P_userID)
        {
            try
            {
            }
            catch (Exception Ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "StopBackup", Ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "StopBackup::StackTrace", Ex.StackTrace);
            }
        }

        /// <summary>
        /// This function stops the backup of the current mailbox 
        /// </summary>
        internal void StopBackup()
        {
            try
            {
                // The stop is delegated to the reading manager. It later surfaces as the " Unknown
                // error." status, which the checks in InitializeBackup and PauseBackup count as
                // complete when IsStop is set.
                m_ReadManager.StopBackup();
            }
            catch (Exception Ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "StopBackup", Ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "StopBackup::StackTrace", Ex.StackTrace);
            }
        }

        /// <summary>
        /// This function pauses the backup proceess for the mailbox user
        /// </summary>
        internal bool PauseBackup()
        {
            // The caller sets MessageClass.IsPause before calling, and this method pauses or
            // resumes to match. It returns true only when a resume ends with the mailbox complete.
            bool check = false;

           
            try
            {
                // When the flag is set, only the reader is paused, and the method returns false.
                if (MessageClass.IsPause)
                {
                    m_ReadManager.Pauseprocess(true);
                }
                else
                {
                    // Resumes the reader. The checks below read the reader status as it stands
                    // when this call returns.
                    m_ReadManager.Pauseprocess(false);
                    // Read again because the flag is static and shared, and it may have changed
                    // while Pauseprocess ran.
                    if (!MessageClass.IsPause)
                    {
                        // Same rules as in InitializeBackup: success without a stop, or " Unknown
                        // error." with a stop, counts as complete and releases the reader
                        // reference.
                        if (m_ReadManager.m_StrLastErrorCode == " Download completed successfully." && !MessageClass.IsStop)
                        {
                            m_IsMailboxComplete = true;
                            m_ReadManager.m_ICloudReader = null;
                        }
                        if (m_ReadManager.m_StrLastErrorCode == " Unknown error." && MessageClass.IsStop)
                        {
                            m_IsMailboxComplete = true;
                            m_ReadManager.m_ICloudReader = null;
                        }
                    }
                    //Set the internet connection error
                    if (m_ReadManager.m_StrLastErrorCode.Contains("Network not available."))
                    {
                        MessageClass.IsPause = true;
                        m_ReadManager.m_ICloudReader.Serialize(m_ReadManager.m_StrSerializePath);
                        if (eveNoInternet != null)
                            eveNoInternet(false);
                    }
                    // For example, a resume that ends with " Download completed successfully." and
                    // no stop sets the flag, fires eveBackupComplete(true), and returns true.
                    if (m_IsMailboxComplete)
                    {
                        if (eveBackupComplete != null)
                            eveBackupComplete(true);
                        check = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "PauseBackup", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "PauseBackup::StackTrace", ex.StackTrace); 
            }
             
            return check;
        }
        /// <summary>
        /// This function is triggered when item is exported to the disk successfully
        /// </summary>
        /// <param name="p_UserID"></param>
        /// <param name="p_Count"></param>
        void m_WriteManager_eveOnSuccess(string p_UserID, int p_Count, int p_ColumnIndex)
        {
            // Forwards the writing manager's count update to this class's listeners, passing
            // mailbox ID, count and column index unchanged.
            if (eveUpdateCount != null)
                eveUpdateCount(p_UserID, p_Count,p_ColumnIndex);
        }
        /// <summary>
        /// triggers when the export drive is full
        /// </summary>
        void f_Iwriter_OnExportDriveFull()
        {
        }

        /// <summary>
        /// Events called when a single item fails to export
        /// </summary>
        /// <param name="p_objItemInfo"></param>
        void f_Iwriter_OnExportFailure(ItemInfo p_objItemInfo)
        {
           
        }

        /// <summary>
        /// Event is triggered when biggest PST file size reached
        /// </summary>
        /// <param name="p_objEptFileInfo"></param>
        void f_Iwriter_onExportFileNameChanged(ExportFileInfo p_objEptFileInfo)
        {
        }

        /// <summary>
        /// Event is triggered when data is exported successfully
        /// </summary>
        void f_Iwriter_OnExportSuccess(ItemInfo p_objItemInfo)
        {
            try
            {
            }
            catch (Exception Ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "f_Iwriter_OnExportSuccess", Ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "f_Iwriter_OnExportSuccess::StackTrace", Ex.StackTrace); 
            }
        }

        /// <summary>
        /// Event is triggered when file is being created as per the BPS size
        /// </summary>
        void m_WriteManager_eveFileNameChanged(ExportFileInfo p_FileInfo)
        {
        }

        /// <summary>
        /// event triggered called when item found to be exported
        /// </summary>
        /// <param name="obj"></param>
        void m_WriteManager_eveItemfound(object obj)
        {
        }

        /// <summary>
        /// This event is triggered inside   bgWorkerReader
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void bgWorkerReader_DoWork(object sender, DoWorkEventArgs e)
        {
            // Same reader selection and scan as InitializeBackup, but it takes the BackupParam
            // from the worker argument and performs no status checks or completion reporting.
            try
            {
                TORTEZA.Reader.Reader2.ICloudReader.ICloudReader _Reader = null;
                BackupParam BackupParam = (BackupParam)e.Argument;
                string strAdminID = BackupParam.adminID;
                string strUserID= BackupParam.userID;
                string strPassWord=BackupParam.password;

                if (MessageClass.AppImpersonation && strAdminID!=null)
                    _Reader = m_ReadManager.InitializeReader(strAdminID, strPassWord);
                else
                    _Reader = m_ReadManager.InitializeReader(strUserID, strPassWord);
                    
                if (_Reader != null)
                {
                    m_ReadManager.scan(_Reader, BackupParam);
                }
                else
                {
                    MessageConst.m_ExceptionLogger.LogError("O365Manager", "bgWorkerReader_DoWork()",
                                                            "==========READER OBJECT IS NULL=========");
                }
            }
            catch (Exception Ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "bgWorkerReader_DoWork", Ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "bgWorkerReader_DoWork::StackTrace", Ex.StackTrace);
            }
        }

        /// <summary>
        ///  This function registers the event for reader and writer thread
        /// </summary>
        private void Registerevents()
        {
            try
            {

                // Removing a handler that is not attached does nothing, so detaching every handler
                // first leaves exactly one subscription per event, however often this runs.
                m_ReadManager.eve_ReaderMailFound -= new O365ReadingManager.ReaderMailFound(m_ReadManager_eve_ReaderMailFound);
                m_ReadManager.eve_ReaderCalendarFound -= new O365ReadingManager.ReaderCalendarFound(m_ReadManager_eve_ReaderCalendarFound);
                m_ReadManager.eve_ReaderContactFound -= new O365ReadingManager.ReaderContactFound(m_ReadManager_eve_ReaderContactFound);
                m_ReadManager.eve_ReaderMailBoxFound -= new O365ReadingManager.ReaderMailBoxFound(m_ReadManager_eve_ReaderMailBoxFound);
                m_ReadManager.eve_Folderfound -= new O365ReadingManager.Folderfound(m_ReadManager_eve_Folderfound);
                m_ReadManager.eveMailBoxComplete -= new O365ReadingManager.ReaderMailboxComplete(m_ReadManager_eveMailBoxComplete);

                // The completion, folder and mailbox-found handlers are attached alongside the
                // item handlers.
                m_ReadManager.eveMailBoxComplete += new O365ReadingManager.ReaderMailboxComplete(m_ReadManager_eveMailBoxComplete);
                m_ReadManager.eve_Folderfound += new O365ReadingManager.Folderfound(m_ReadManager_eve_Folderfound);
                m_ReadManager.eve_ReaderMailBoxFound += new O365ReadingManager.ReaderMailBoxFound(m_ReadManager_eve_ReaderMailBoxFound);


                m_ReadManager.eve_ReaderMailFound += new O365ReadingManager.ReaderMailFound(m_ReadManager_eve_ReaderMailFound);
                m_ReadManager.eve_ReaderCalendarFound += new O365ReadingManager.ReaderCalendarFound(m_ReadManager_eve_ReaderCalendarFound);
                m_ReadManager.eve_ReaderContactFound += new O365ReadingManager.ReaderContactFound(m_ReadManager_eve_ReaderContactFound);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "Registerevents", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "Registerevents::StackTrace", ex.StackTrace);
            }
        }

        /// <summary>
        /// Event triggerd when user mailbox is completed
        /// </summary>
        /// <param name="p_Mailbox"></param>
        void m_ReadManager_eveMailBoxComplete(ClsMailboxCompletion p_Mailbox)
        {
            try
            {
                // The flag is set first, so DeQueItems stops waiting on an empty queue and exits
                // once the queue has drained.
                m_IsMailboxComplete = true;
                // Waits in 100 ms slices for the writer thread to finish the remaining queued
                // items. The wait ends early if a pause is set, so a paused writer does not block
                // this handler.
                while (m_WriterThread != null && m_WriterThread.IsAlive && !MessageClass.IsPause)
                    m_WriterThread.Join(100);
                // Listeners therefore learn of mailbox completion only after the writer thread has
                // ended, unless a pause cut the wait short.
                if (eveMailboxComplete != null)
                    eveMailboxComplete(p_Mailbox);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eveMailBoxComplete", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eveMailBoxComplete::StackTrace", ex.StackTrace);
            }
        }

        /// <summary>
        /// Event triggerd when folder is found
        /// </summary>
        /// <param name="p_Obj"></param>
        void m_ReadManager_eve_Folderfound(object p_Obj)
        {
            try
            {
                Folder fldr = null;
                // A non-Folder argument fails the cast, and the error is logged.
                fldr = (Folder)p_Obj;

                // Folders are added only when the writing manager already has a list. Contains
                // relies on Folder's equality, so a folder reported again is not added twice.
                if (m_WriteManager.m_LstFolders != null && !m_WriteManager.m_LstFolders.Contains(fldr))
                {
                    m_WriteManager.m_LstFolders.Add(fldr);
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_Folderfound", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_Folderfound::StackTrace", ex.StackTrace);
            }
        }

        /// <summary>
        /// This function reads the file that contains the classname and dll name of the writer
        /// </summary>
        /// <param name="p_WriterName">The name of the writer</param>
        /// <param name="p_FactoryClassName">The name of the plugin class name stored in the dll</param>
        /// <param name="p_DllName">The name of the writer dll</param>
        private void GetClassNameFromWriterXMLFile(string p_WriterName, out string p_FactoryClassName, out string p_DllName)
        {
            // Both outputs start empty. A missing file, an empty decryption result or no matching
            // element leaves them as "" rather than null.
            p_FactoryClassName = string.Empty;
            p_DllName = string.Empty;
            // Writer.xml is looked up in an XML folder next to the executing assembly.
            string l_strFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\XML\Writer.xml";
            FileProtection l_objFileProtection = null;
            XmlDocument l_objXmlDoc = null;
            XmlNodeList l_lstReaders = null;
            try
            {
                if (File.Exists(l_strFilePath))
                {
                    l_objFileProtection = new FileProtection();
                    // The file contents are decrypted by FileProtection before parsing. An empty
                    // result skips the parse.
                    string l_strData = l_objFileProtection.DecryptXMLFile(l_strFilePath);
                    if (!string.IsNullOrEmpty(l_strData))
                    {
                        l_objXmlDoc = new XmlDocument();
                        l_objXmlDoc.LoadXml(l_strData);
                        // Each candidate element must carry name, dll and class-name attributes.
                        // Elements missing any of them are passed over.
                        l_lstReaders = l_objXmlDoc.GetElementsByTagName(MessageConst.WriterXMLTagName);
                        foreach (XmlNode node in l_lstReaders)
                        {
                            if (node != null &&
                                node.Name.ToLower() == MessageConst.WriterXMLTagName.ToLower()
                                && node.Attributes[RdrWriXMlAttributes.Name] != null
                                && node.Attributes[RdrWriXMlAttributes.Dll] != null
                                && null != node.Attributes[RdrWriXMlAttributes.ClassName])
                            {
                                // The name is matched case-insensitively, so "PST" matches "pst".
                                // The break means the first matching element wins.
                                if (node.Attributes[RdrWriXMlAttributes.Name].Value.ToLower() ==
                                    p_WriterName.ToLower())
                                {
                                    p_FactoryClassName = node.Attributes[RdrWriXMlAttributes.ClassName].Value;
                                    p_DllName = node.Attributes[RdrWriXMlAttributes.Dll].Value;
                                    break;
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception l_ex)
            {
                // Load or parse failures are logged only, and the outputs stay empty.
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "GetClassNameFromWriterXMLFile", l_ex);
            }
            finally
            {
                l_objFileProtection = null;
                l_objXmlDoc = null;
                l_lstReaders = null;
            }
        }

        /// <summary>
        /// This event is triggered when the reader finds the mailbox
        /// </summary>
        void m_ReadManager_eve_ReaderMailBoxFound(string p_mailboxID)
        {
            try
            {
                // Listeners hear about the mailbox before its writer setup begins.
                if (eveMailboxFound != null)
                    eveMailboxFound(p_mailboxID);

                // A worker is created and configured, but its handler is called directly rather
                // than through RunWorkerAsync. Writer setup therefore runs synchronously on the
                // thread that raised this event.
                System.ComponentModel.BackgroundWorker bgWorkerWriter = new System.ComponentModel.BackgroundWorker();
                bgWorkerWriter.DoWork -= new System.ComponentModel.DoWorkEventHandler(bgWorkerWriter_DoWork);
                bgWorkerWriter.DoWork += new System.ComponentModel.DoWorkEventHandler(bgWorkerWriter_DoWork);
                bgWorkerWriter.WorkerSupportsCancellation = true;
                bgWorkerWriter_DoWork(bgWorkerWriter, new DoWorkEventArgs(p_mailboxID));              

            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "Registerevents", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "Registerevents::StackTrace", ex.StackTrace);
            }
        }

        /// <summary>
        /// This event is triggered when contact is found for exporting     
        /// </summary>
        void m_ReadManager_eve_ReaderContactFound(object p_Obj)
        {
            try
            {
                // Contacts, calendar items and mail all go into the same queue, in the order the
                // reader raises them.
                EnqueItems(p_Obj);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_ReaderContactFound", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_ReaderContactFound::StackTrace", ex.StackTrace);
            }
        }

        /// <summary>
        /// This event is triggered when calendar is found for exporting
        /// </summary>
        /// <param name="p_Obj"></param>
        void m_ReadManager_eve_ReaderCalendarFound(object p_Obj)
        {
            try
            {
                EnqueItems(p_Obj);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_ReaderCalendarFound", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_ReaderCalendarFound :: StackTrace::", ex);
            }
        }

        /// <summary>
        /// This event is triggered when mail item for the writer found for export
        /// </summary>
        void m_ReadManager_eve_ReaderMailFound(object p_Obj)
        {
            try
            {
                EnqueItems(p_Obj);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_ReaderMailFound", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "m_ReadManager_eve_ReaderMailFound :: StackTrace::", ex);
            }
            finally { p_Obj = null; }
        }

        /// <summary>
        /// This function adds the item to the queue of the current mailbox
        /// </summary>
        /// <param name="p_Obj"></param>        
        private void EnqueItems(object p_Obj)
        {
            // Adds an item to the queue of whichever mailbox was set up most recently, because
            // GetQue reads the current m_StrMailboxID.
            Queue l_Queue = null;
            try
            {
                l_Queue = GetQue();
                // Queue is not synchronized, and DeQueItems dequeues under the same lock on the
                // table. Holding it here keeps enqueue and dequeue from overlapping.
                lock (m_HTQueueItems)
                {
                    // When no queue exists for the current mailbox, the item is logged as an error
                    // and dropped.
                    if (l_Queue != null)
                        l_Queue.Enqueue(p_Obj);
                    else
                        MessageConst.m_ExceptionLogger.LogError("O365Manager", "EnqueItems", "======QUEUE IS NULL=====");
                }                                
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "EnqueItems", ex);
            }
            finally
            {
                // Clearing the parameter affects only this method's local reference.
                p_Obj = null;
            }
        }

        /// <summary>
        /// This function gets Queue object for the current thread mailbox user
        /// </summary>
        /// <returns></returns>
        private Queue GetQue()
        {
            Queue Q = null;
            try
            {
                // Returns null when the table has no queue for the mailbox. A null m_StrMailboxID
                // makes ContainsKey throw ArgumentNullException, which is logged, and null is
                // returned.
                if (m_HTQueueItems.ContainsKey(m_StrMailboxID))
                {
                    Q = (Queue)m_HTQueueItems[m_StrMailboxID];
                }
            }
            catch (Exception e1)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "GetQue", e1.Message);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "GetQue", e1.StackTrace);
            }
            return Q;
        }

        /// <summary>
        /// Opens a PST at the given path through the reading manager. It creates the manager if
        /// needed and does not touch the backup state or the queues.
        /// </summary>
        internal void readPSTFolders(string p_PSTpath)
        {
            try
            {
                if (m_ReadManager == null)
                    m_ReadManager = new O365ReadingManager();
                m_ReadManager.InitializePstReader(p_PSTpath);               
            }
            catch (Exception Ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "readPSTFolders", Ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "readPSTFolders:: StackTrace", Ex.StackTrace);
            }
        }

        /// <summary>
        /// This function starts a thread to writer item from Queue like PST or EML
        /// </summary>
        private void StartWriterThread()
        {

            try
            {
                // The thread is marked background so it does not keep the process alive at exit.
                // The field is kept so the mailbox completion handler can join it.
                m_WriterThread = new Thread(DeQueItems);
                m_WriterThread.IsBackground = true;
                m_WriterThread.Start();
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "StartWriterThread", ex);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "StartWriterThread:: StackTrace", ex.StackTrace);
            }
        }

        /// <summary>
        /// This function gets the item from queue and exports it to EML or PST
        /// </summary>
        internal void DeQueItems()
        {
            // Runs on the writer thread. It takes items from the current mailbox's queue and
            // passes them to the writing manager until the mailbox is complete and its queue is
            // empty, a demo limit is reached, or the thread ends.
            string strPath = string.Empty;
            Queue Q = null;
            object l_O = null;
            // The event is never set, so WaitOne(500) acts as a 500 ms pause between checks of an
            // empty queue.
            ManualResetEvent mr = new System.Threading.ManualResetEvent(false);
            try
            {
                // Items are written with the base destination path, not the per-mailbox path built
                // in bgWorkerWriter_DoWork.
                strPath = m_ObjBackParam.destinationPath;

                // The queue is chosen once, when the thread starts. Later changes to
                // m_StrMailboxID do not redirect this loop.
                if (m_HTQueueItems.ContainsKey(m_StrMailboxID))
                    Q = (Queue)m_HTQueueItems[m_StrMailboxID];

                while (true)
                {
                    try
                    {
                        //if demo 
                        if (MessageClass.DemoVersion)
                        {
                            // In PST demo mode, the loop stops only when all three counts reach
                            // their caps: 25 calendar items, 100 mails and 25 contacts. For
                            // example, 100 mails, 25 contacts and 10 calendar items keep it
                            // running. Other formats stop at 100 mails.
                            if (m_ObjBackParam.BackupOption == BackupParam.BackupOptionEnum.PST)
                            {
                                if (m_WriteManager.m_CalCount >= 25 && m_WriteManager.m_MailCnt >= 100 && m_WriteManager.m_ContCount >= 25)
                                {
                                    break;
                                }
                            }
                            else
                            {
                                if (m_WriteManager.m_MailCnt >= 100)
                                {
                                    break;
                                }
                            }
                        }

                        // Waits in 500 ms steps while the queue is empty. Completion breaks the
                        // wait only when not paused, so a completed but paused mailbox keeps
                        // waiting.
                        while (Q != null && Q.Count == 0 && !(m_IsMailboxComplete && !MessageClass.IsPause))
                        {
                            mr.WaitOne(500);
                        }
                        // Uses the same lock as EnqueItems, so a dequeue never overlaps an
                        // enqueue.
                        lock (m_HTQueueItems)
                        {
                            if (Q.Count > 0)
                                l_O = Q.Dequeue();
                        }
                        // Nothing is written on a pass where the queue was empty.
                        if (l_O != null)
                            m_WriteManager.AddItem(l_O, strPath);

                        // Exits only after the queue is empty. Items queued before completion are
                        // written first, and a pause keeps the loop alive.
                        if (m_IsMailboxComplete && Q.Count == 0 && !MessageClass.IsPause)
                        {
                            break;
                        }
                        // Only Mail items are disposed. Contacts, calendar items and null fail the
                        // cast, and the empty catch ignores that.
                        try
                        {
                            ((Mail)l_O).Dispose();
                        }
                        catch (Exception) { }
                        // Cleared so that a later pass that dequeues nothing does not hand the
                        // same item to AddItem again.
                        if (l_O != null)
                            l_O = null;
                    }
                    catch (Exception e1)
                    {
                        // A failure on one item is logged, and the loop carries on with the next.
                        MessageConst.m_ExceptionLogger.LogError("O365Manager", "DeQueItems", e1.Message);
                    }
                }


            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "DeQueItems", ex.Message);
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "DeQueItems", ex.StackTrace);
            }
            finally
            {
                if (l_O != null)
                    l_O = null;
                // Exit is recorded through the error logger as a marker line.
                MessageConst.m_ExceptionLogger.LogError("O365Manager", "DeQueItems", "=========Out Deque");
                // The flag is reset on exit, so the writer for the next mailbox starts from false.
                m_IsMailboxComplete = false;
            }
        }
    }
}
