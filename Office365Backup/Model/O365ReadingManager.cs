/*
 * Wraps a dynamically loaded Office 365 cloud reader: it builds the reader, subscribes to its
 * events, runs one scan configured from a backup parameter, and relays found mailboxes, folders,
 * mails, contacts, calendar entries and mailbox completion through its own events. The constructor
 * first fills a reader-name to DLL/class map from an encrypted XML file beside the executing
 * assembly. InitializeReader then loads the reader named in that map through CreateReaderObject,
 * wires handlers through RegisterReaderEvents and caches the reader per user name. scan stores the
 * reader in m_ICloudReader, which StopBackup and Pauseprocess use afterwards, so scan must run
 * before them. Most failures are logged and swallowed, so callers see null or false returns or
 * m_StrLastErrorCode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using Office365Backup.Common;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.ReaderManager;
using TORTEZA.Logger;
using PrinoVex.Recovery.Email;
using System.Xml;
using TORTEZA.Reader.Reader2.ICloudReader;


namespace Office365Backup.Model
{

    /// <summary>
    /// Holds the reader of the latest scan in m_ICloudReader plus a per-user reader cache; every
    /// event declared here is raised synchronously from inside a reader callback, so a slow
    /// subscriber slows the reader.
    /// </summary>
    internal class O365ReadingManager
    {
        #region Public variable definition
        /// <summary>
        /// Used as the source label in every log call of this class.
        /// </summary>
        private static string CLASS_NAME = "O365ReadingManager";

        /// <summary>
        /// Raised with the reader's mail object passed through unchanged as object.
        /// </summary>
        internal event ReaderMailFound eve_ReaderMailFound;
        internal event ReaderCalendarFound eve_ReaderCalendarFound;
        /// <summary>
        /// Carries both ContactItem and DistListItem objects, because distribution lists are
        /// relayed here too, so subscribers must check the payload type.
        /// </summary>
        internal event ReaderContactFound eve_ReaderContactFound;
        /// <summary>
        /// Raised with the mailbox name string taken from the reader's Mailbox object, not with the
        /// object itself.
        /// </summary>
        internal event ReaderMailBoxFound eve_ReaderMailBoxFound;
        internal event Folderfound eve_Folderfound;
        /// <summary>
        /// Raised with the reader's completion data for one mailbox; this relay has no try/catch,
        /// so a subscriber exception reaches the reader.
        /// </summary>
        internal event ReaderMailboxComplete eveMailBoxComplete;

        /// <summary>
        /// Assigned only by scan; StopBackup and Pauseprocess act on it, so they need a prior scan
        /// call.
        /// </summary>
        internal ICloudReader m_ICloudReader;
        internal DownloadParams m_ObjDownloadParam;
        /// <summary>
        /// Maps the user name given to InitializeReader to the reader built for it; a repeat call
        /// for the same name replaces the entry.
        /// </summary>
        internal Hashtable m_HTUserNameNReaderObj;

        /// <summary>
        /// Maps a reader name to an object[2] holding the DLL file name (relative to the assembly
        /// folder) and the class name, as read by LoadDLLFromXML.
        /// </summary>
        internal Hashtable m_objReaderDLLList;
        internal Dictionary<string, string> m_PstFolderDict;
        /// <summary>
        /// A .dat file with a fresh GUID name, reassigned on every InitializeReader or
        /// InitializePstReader call; pause and resume both use whatever path is current.
        /// </summary>
        internal string m_StrSerializePath;

        /// <summary>
        /// Name of the mailbox most recently reported by the reader; each new mailbox overwrites
        /// it.
        /// </summary>
        internal string m_StrMailboxName;
        /// <summary>
        /// Filled only in impersonation mode; otherwise the user name goes to m_StrUserid instead.
        /// </summary>
        internal string m_StrAdminID;
        internal string m_StrPassword;
        internal string m_StrUserid;
        /// <summary>
        /// Filled from the reader after a scan or resume, or with the exception message when scan
        /// throws.
        /// </summary>
        internal string m_StrLastErrorCode;
        /// <summary>
        /// Forwarded to the reader in impersonation mode; InitializeReader only reads it, so the
        /// caller must set it before that call.
        /// </summary>
        internal List<string> m_O365UserList;


        #endregion

        #region Public Delegate Function Definition
        /// <summary>
        /// Signatures of the relayed events; the object payloads are the reader's own item objects,
        /// passed on without conversion.
        /// </summary>
        internal delegate void ReaderMailFound(object p_Obj);
        internal delegate void ReaderCalendarFound(object p_Obj);
        internal delegate void ReaderContactFound(object p_Obj);
        internal delegate void ReaderMailBoxFound(string p_mailboxID);
        internal delegate void Folderfound(object p_Obj);
        internal delegate void ReaderMailboxComplete(ClsMailboxCompletion pMailboxComplete);

        #endregion

        /// <summary>
        /// Nulls every field, then creates the three collections, then loads the reader map; if
        /// that load fails the map stays empty and CreateReaderObject later finds no entry and
        /// returns null.
        /// </summary>
        internal O365ReadingManager()
        {
            m_ICloudReader = null;
            m_ObjDownloadParam = null;
            m_HTUserNameNReaderObj = null;
            m_objReaderDLLList = null;
            m_PstFolderDict = null;
            m_StrSerializePath = null;
            m_StrMailboxName = null;
            m_StrAdminID = null;
            m_StrPassword = null;
            m_StrUserid = null;
            m_StrLastErrorCode = null;
            m_O365UserList = null;
            m_HTUserNameNReaderObj = new Hashtable();
            m_objReaderDLLList = new Hashtable();
            m_PstFolderDict = new Dictionary<string, string>();
            LoadDLLFromXML();
            



        }

        /// <summary>
        /// Load the Reader dll list from XML file
        /// </summary>
        private bool LoadDLLFromXML()
        {
            // Returns false when the file is missing or when decryption or parsing throws; entries
            // added before an exception stay in the map.
            string strErrCode = string.Empty;

            XmlDocument xmlDoc = null;
            string XMLFilePath = string.Empty;
            object[] arr = null;
            TORTEZA.MailExaminerCommon.FileProtection objFP = null;
            try
            {
                // Built as the assembly folder plus a fixed relative path with backslashes, so the
                // file must ship in an XML subfolder next to the assembly.
                XMLFilePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\XML\\SYSReaderDLLPaths.xml";
                if (!File.Exists(XMLFilePath))
                {
                    MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "LoadTheReaderDLLFromXML", "--->File Not Present");
                    return false;
                }

                // The file on disk is encrypted; it is decrypted to text first, and LoadXml then
                // parses that text rather than a path.
                objFP = new TORTEZA.MailExaminerCommon.FileProtection();
                string DecryptContent = objFP.DecryptXMLFile(XMLFilePath);
                
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(DecryptContent);

                // The "//Reader" query matches Reader elements at any depth of the document.
                XmlNodeList nodeList = xmlDoc.SelectNodes("//Reader");

                foreach (XmlNode node in nodeList)
                {
                    // Each Reader element needs Name, Dll and ClassName attributes; a missing one
                    // throws a NullReferenceException, which the catch below logs, ending the
                    // loop. For example, Name="A" Dll="a.dll" ClassName="N.C" becomes the entry
                    // "A" -> {"a.dll", "N.C"}.
                    string readerName = node.Attributes["Name"].Value;
                    string dllValue = node.Attributes["Dll"].Value;
                    string classValue = node.Attributes["ClassName"].Value;
                    arr = new object[2];
                    arr[0] = dllValue;
                    arr[1] = classValue;

                    // For duplicate names the first element wins and later ones are ignored.
                    if (!m_objReaderDLLList.Contains(readerName))
                    {
                        m_objReaderDLLList.Add(readerName, arr);
                    }

                }
            }
            catch (Exception err)
            {

                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "LoadTheReaderDLLFromXML", err.Message);
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "LoadTheReaderDLLFromXML", err.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Initialize the Reader interface object.
        /// </summary>
        internal IReader InitializePstReader(string p_PSTPath)
        {
            // Builds a reader for a local OST/PST file through OSTReaderFactory and returns null
            // if any step throws; as a side effect it creates two temp folders beside the assembly
            // and points m_StrSerializePath at a new .dat file.
            IReader ObjReaderInterface = null;

            OSTReaderFactory objOSTFactory = null; ;
            try
            {


                {
                    CheckItemType objFileInfo = new CheckItemType();
                    objFileInfo.bChkAll = true;
                    objFileInfo.bCkhMail = true;


                    string strDestinationPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\TORTEZATemp";
                    if (!Directory.Exists(strDestinationPath))
                    {
                        Directory.CreateDirectory(strDestinationPath);
                    }

                    string strCreDLLPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\OSTCRE.dll";


                    #region Assign PARAMS
                    string strGuid = @"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
                    string strOSTAsPST = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\CDTPLTemp";
                    if (!Directory.Exists(strOSTAsPST))
                    {
                        Directory.CreateDirectory(strOSTAsPST);
                    }
                    // A new GUID each call, so every initialization gets its own state file and
                    // replaces the path used by Pauseprocess.
                    m_StrSerializePath = strOSTAsPST + "\\" + System.Guid.NewGuid().ToString() + ".dat";
                    CreateParam objCreateParam = new CreateParam();
                    objCreateParam.m_strSourcePath = p_PSTPath;
                    objCreateParam.m_strDeSerialiseFilePath = m_StrSerializePath;
                    objCreateParam.m_strDestinationPath = strDestinationPath;

                    objOSTFactory = new OSTReaderFactory();
                    // The factory gets the source file, the temp destination folder and the fixed
                    // GUID string.
                    ObjReaderInterface = ((IReaderFactory)objOSTFactory).CreateInstance(p_PSTPath, strDestinationPath, strGuid);


                    #endregion
                }
            }
            catch (System.Reflection.ReflectionTypeLoadException notLoaded)
            {
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "InitializePstReader ReflectionTypeLoadException", notLoaded.Message);
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "InitializePstReader ReflectionTypeLoadException", notLoaded.StackTrace);

            }
            catch (System.Exception err)
            {
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "InitializePstReader", err.Message);
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "InitializePstReader", err.StackTrace);
            }
            return ObjReaderInterface;
        }


        /// <summary>
        /// Builds create-parameters from the credentials and global flags, loads the reader, wires
        /// its events and caches it by user name; returns null when loading or wiring fails.
        /// </summary>
        internal ICloudReader InitializeReader(string p_strUserName, string p_strPassWord)
        {
            string strFilePath = string.Empty;
            string ReaderGuid = string.Empty;
            ICloudReader ObjReaderInterface = null;
            string strDestinationPath = string.Empty;
            O365CreateParams objCreateParam = new O365CreateParams();
            // This folder setup runs outside the try block, so an IO failure here reaches the
            // caller instead of being logged.
            strDestinationPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\TORTEZATemp";
            if (!Directory.Exists(strDestinationPath))
            {
                Directory.CreateDirectory(strDestinationPath);
            }
            // Both branches send the user name as o365AdminID; impersonation mode also records it
            // in m_StrAdminID and forwards m_O365UserList, while the other mode records it in
            // m_StrUserid.
            if (MessageClass.AppImpersonation)
            {
                this.m_StrAdminID = objCreateParam.o365AdminID = p_strUserName;
                this.m_StrPassword = objCreateParam.O365AdminPassword = p_strPassWord;
                this.m_O365UserList = objCreateParam.o365UserList = m_O365UserList;
                objCreateParam.userImpersonation = true;
            }
            else
            {

                this.m_StrUserid = objCreateParam.o365AdminID = p_strUserName;
                this.m_StrPassword = objCreateParam.O365AdminPassword = p_strPassWord;
                objCreateParam.userImpersonation = false;
            }
            // The reader's deserialise path is set to the temp folder, separate from the .dat path
            // kept in m_StrSerializePath.
            objCreateParam.m_strDeSerialiseFilePath = strDestinationPath;
            objCreateParam.m_IsDemoVersion = MessageClass.DemoVersion;
            objCreateParam.m_strDestinationPath = strDestinationPath;


            ReaderGuid = @"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
            // Passed to the reader's construction in this order: the parameter object, then the
            // GUID string.
            Object[] parm = new Object[] { objCreateParam, ReaderGuid };

            try
            {
                // CreateReaderObject builds the DLL path it loads from the reader map, not from
                // this strFilePath argument.
                strFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + "ReaderOffice365.dll";
                string strOSTAsPSTPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\CDTPLTemp";
                if (!Directory.Exists(strOSTAsPSTPath))
                {
                    Directory.CreateDirectory(strOSTAsPSTPath);
                }
                m_StrSerializePath = strOSTAsPSTPath + "\\" + System.Guid.NewGuid().ToString() + ".dat";
                // If CreateReaderObject returns null, RegisterReaderEvents logs its own failure
                // and GetReaderGuid then throws; the catch below logs that, so null is returned
                // and nothing is cached.
                ObjReaderInterface = CreateReaderObject(strFilePath, parm);
                RegisterReaderEvents(ref ObjReaderInterface);

                System.Guid rid = ObjReaderInterface.GetReaderGuid();
                ReaderGuid = rid.ToString();

                // Removing first lets a repeat login for the same user replace the reader, where
                // Hashtable.Add alone would throw on the duplicate key.
                if (m_HTUserNameNReaderObj.ContainsKey(p_strUserName))
                    m_HTUserNameNReaderObj.Remove(p_strUserName);
                m_HTUserNameNReaderObj.Add(p_strUserName, ObjReaderInterface);



            }
            catch (System.Reflection.ReflectionTypeLoadException notLoaded)
            {
                
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "IntializeReader ReflectionTypeLoadException", notLoaded.Message);
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "IntializeReader ReflectionTypeLoadException", notLoaded.StackTrace);

            }
            catch (System.Exception err)
            {
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "IntializeReader", err.Message);
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "IntializeReader", err.StackTrace);
            }
            return ObjReaderInterface;
        }

        /// <summary>
        /// Picks the map entry "ReaderOffice365" when MessageClass.BackupMailBox is true and
        /// "OSTCRE" otherwise, joins its DLL name to the assembly folder and asks ReaderManager to
        /// instantiate its class with p_parms. Returns null when the entry is missing, and also
        /// when loading or the cast to ICloudReader throws, because the catch only logs.
        /// </summary>
        private ICloudReader CreateReaderObject(string p_strDLLPath, object[] p_parms)
        {
            ICloudReader p_Reader2Obj = null;

            try
            {
                ReaderManager objReaderManager = new ReaderManager();
                string FinalDLLPath = string.Empty;
                string ClassName = string.Empty;
                object[] arr = null;
                if(MessageClass.BackupMailBox)
                arr = (object[])m_objReaderDLLList["ReaderOffice365"];
                else
                    arr = (object[])m_objReaderDLLList["OSTCRE"];
                if (arr != null)
                {
                    FinalDLLPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + arr[0];
                    p_Reader2Obj = (ICloudReader)objReaderManager.GetReader(FinalDLLPath, arr[1].ToString(), p_parms);
                }
            }
            catch (Exception err)
            {
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "CreateReaderObject", err.Message);
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "CreateReaderObject", err.StackTrace);
            }
            return p_Reader2Obj;
        }

        private void RegisterReaderEvents(ref ICloudReader f_Reader2Obj)
        {
            // Each handler is removed before it is added, so calling this twice on the same reader
            // still leaves one subscription per event rather than duplicate deliveries; removing a
            // delegate that was never added does nothing for standard events. The "as" casts yield
            // null if the reader lacks IReader or IReader2, and the resulting exception skips all
            // remaining subscriptions.
            try
            {

                // Handle Folder Items Completion Event
                (f_Reader2Obj as IReader).eFolderItemsCompletion -= new FolderItemsCompletion(f_Reader2Obj_eFolderItemsCompletion);
                // Handle Attachment Found Event
                (f_Reader2Obj as IReader).eGetAttachment -= new AttachmentFound(f_Reader2Obj_eGetAttachment);
                // Handle Folder Found Event
                (f_Reader2Obj as IReader).eGetFolder -= new FolderFound(f_Reader2Obj_eGetFolder);
                // Handle Mail Found Event
                (f_Reader2Obj as IReader).eGetMail -= new MailFound(f_Reader2Obj_eGetMail);
                // Handle Mail Box Found Event
                (f_Reader2Obj as IReader).eGetMailbox -= new MailboxFound(f_Reader2Obj_eGetMailbox);
                // Handle Percentage Event
                (f_Reader2Obj as IReader).eGetPercentage -= new UpdatePercentage(f_Reader2Obj_eGetPercentage);
                // Handle Appoinment found Event
                f_Reader2Obj.eveCalendarEntry -= new CalendarEntry(f_Reader2Obj_eveCalendarEntry);
                // Handle Contact Entry Found Event
                f_Reader2Obj.eveContactEntry -= new ContactEntry(f_Reader2Obj_eveContactEntry);
                f_Reader2Obj.eveNetworkFailure -= new NetworkFailure(f_Reader2Obj_eveNetworkFailure);


                (f_Reader2Obj as TORTEZA.Reader.Reader2.IReader2).eventCalendarFound -= new CalendarFound(f_Reader2Obj_eventCalendarFound);
                (f_Reader2Obj as TORTEZA.Reader.Reader2.IReader2).eventContactFound -= new ContactFound(f_Reader2Obj_eventContactFound);
                f_Reader2Obj.eventItemDownloadError -= new ItemDownloadError(f_Reader2Obj_eventItemDownloadError);
                f_Reader2Obj.eventMailboxCompletion -= new MailboxCompletion(f_Reader2Obj_eventMailboxCompletion);
                f_Reader2Obj.eveSetLastErrorCode -= new SetLastErrorCode(f_Reader2Obj_eveSetLastErrorCode);
                // Handle Distribution List Entry 
                (f_Reader2Obj as TORTEZA.Reader.Reader2.IReader2).eventDistListFound -= new DistributionListFound(f_Reader2Obj_eventDistListFound);



                //////////////////////////////////Adding functionality/////////////////////////////////////////

                // Handle Folder Items Completion Event
                (f_Reader2Obj as IReader).eFolderItemsCompletion += new FolderItemsCompletion(f_Reader2Obj_eFolderItemsCompletion);
                // Handle Attachment Found Event
                (f_Reader2Obj as IReader).eGetAttachment += new AttachmentFound(f_Reader2Obj_eGetAttachment);
                // Handle Folder Found Event
                (f_Reader2Obj as IReader).eGetFolder += new FolderFound(f_Reader2Obj_eGetFolder);
                // Handle Mail Found Event
                (f_Reader2Obj as IReader).eGetMail += new MailFound(f_Reader2Obj_eGetMail);
                // Handle Mail Box Found Event
                (f_Reader2Obj as IReader).eGetMailbox += new MailboxFound(f_Reader2Obj_eGetMailbox);
                // Handle Percentage Event
                (f_Reader2Obj as IReader).eGetPercentage += new UpdatePercentage(f_Reader2Obj_eGetPercentage);
                // Handle Appoinment found Event
                f_Reader2Obj.eveCalendarEntry += new CalendarEntry(f_Reader2Obj_eveCalendarEntry);
                // Handle Contact Entry Found Event
                f_Reader2Obj.eveContactEntry += new ContactEntry(f_Reader2Obj_eveContactEntry);
                f_Reader2Obj.eveNetworkFailure += new NetworkFailure(f_Reader2Obj_eveNetworkFailure);



                (f_Reader2Obj as TORTEZA.Reader.Reader2.IReader2).eventCalendarFound += new CalendarFound(f_Reader2Obj_eventCalendarFound);
                (f_Reader2Obj as TORTEZA.Reader.Reader2.IReader2).eventContactFound += new ContactFound(f_Reader2Obj_eventContactFound);
                (f_Reader2Obj as TORTEZA.Reader.Reader2.IReader2).eventDistListFound += new DistributionListFound(f_Reader2Obj_eventDistListFound);
                f_Reader2Obj.eventItemDownloadError += new ItemDownloadError(f_Reader2Obj_eventItemDownloadError);
                f_Reader2Obj.eventMailboxCompletion += new MailboxCompletion(f_Reader2Obj_eventMailboxCompletion);
                f_Reader2Obj.eveSetLastErrorCode += new SetLastErrorCode(f_Reader2Obj_eveSetLastErrorCode);
            }
            catch (Exception err)
            {
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "RegisterReaderEvents", err.Message);
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "RegisterReaderEvents", err.StackTrace);
            }

        }

        /// <summary>
        /// Distribution lists are sent through the contact event; subscriber exceptions are caught
        /// and logged here so they do not reach the reader.
        /// </summary>
        private void f_Reader2Obj_eventDistListFound(DistListItem p_objDistList)
        {
            try
            {
                if (eve_ReaderContactFound != null)
                    eve_ReaderContactFound(p_objDistList);
            }
            catch (Exception err)
            {
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "f_Reader2Obj_eventContactFound", err);
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "f_Reader2Obj_eventContactFound :: StackTrace::", err);
            }
        }

        /// <summary>
        /// Configures a full scan that downloads whole items one at a time on a single thread, then
        /// runs it on the given reader and records the reader's last error code. Item types and the
        /// date range come from p_ObjBackupParam.
        /// </summary>
        internal void scan(ICloudReader p_ReaderObj, BackupParam p_ObjBackupParam)
        {
            try
            {

                CheckItemType objFileInfo = new CheckItemType();
                // bChkAll stays true, while bCkhMail set here is overwritten below by the mails
                // flag.
                objFileInfo.bChkAll = true;
                objFileInfo.bCkhMail = true;
                DownloadParams objSD = new DownloadParams();
                objSD.m_objScanType = ScanType.All;
                objSD.m_objMode = Mode.OneMailByOne;
                objSD.m_iNumOfThreadsInPool = 1;

                objSD.m_ObjScanObjectList = objFileInfo;
                objSD.DownloadOnlyHeaders = false;
                objSD.IsDownloadAll_MAIL = true;


                objSD.m_ObjScanObjectList.bCkhCalendar = p_ObjBackupParam.calendar;
                objSD.m_ObjScanObjectList.bCkhContact = p_ObjBackupParam.contacts;
                objSD.m_ObjScanObjectList.bCkhMail = p_ObjBackupParam.mails;


                // Dates are passed as text from ToString(), so their format is whatever that type
                // produces by default.
                objSD.ToFilterDate = p_ObjBackupParam.todate.ToString();
                objSD.FromFilterDate = p_ObjBackupParam.fromDate.ToString();

                // Demo builds cap a scan at 25 contacts and 100 mails.
                if (MessageClass.DemoVersion)
                {
                    objSD.demolimit = new ItemDownloadlimit();
                    objSD.demolimit.Contactdemolimit = 25;
                    objSD.demolimit.Maildemolimit = 100;
                }

                // Without impersonation, the scan is limited to the keys of
                // CommonCollection.SelectedFolders, copied into a new list at this moment, so
                // later changes to the selection do not affect this scan.
                if (!MessageClass.AppImpersonation)
                {
                    objSD.IncludeFoldrList = new ArrayList(CommonCollection.SelectedFolders.Keys);
                    objSD.IsIncludeFolders = true;
                }
            

                // Stored before Scan so that StopBackup and Pauseprocess act on this reader.
                m_ICloudReader = p_ReaderObj;
                m_ICloudReader.Scan(objSD);

                // Read after Scan returns and logged through LogError whether or not an error
                // occurred.
                m_ICloudReader.GetLastErrorCode(out m_StrLastErrorCode);
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "=======Scan LastErrorCode  = ", m_StrLastErrorCode);



            }
            catch (Exception err)
            {
                // The exception message takes the place of the reader's error code.
                m_StrLastErrorCode = err.Message;
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "scan", err.Message);
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "scan", err.StackTrace);

            }
            finally
            { p_ReaderObj = null; }

        }


        #region EventHandler functions

        private void f_Reader2Obj_eveSetLastErrorCode(int p_errorCode)
        {
        }
        private void f_Reader2Obj_eventMailboxCompletion(ClsMailboxCompletion p_MailboxComplParams)
        {
            if (eveMailBoxComplete != null)
                eveMailBoxComplete(p_MailboxComplParams);
           
        }
        private void f_Reader2Obj_eventItemDownloadError(POCParam f_objPOCParam, string reason)
        {
        }


        /// <summary>
        /// Relays contacts unchanged; subscriber exceptions are logged and not passed back to the
        /// reader.
        /// </summary>
        private void f_Reader2Obj_eventContactFound(ContactItem p_objContact)
        {
            try
            {
                if (eve_ReaderContactFound != null)
                    eve_ReaderContactFound(p_objContact);
            }
            catch (Exception err)
            {
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "f_Reader2Obj_eventContactFound", err);
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "f_Reader2Obj_eventContactFound :: StackTrace::", err);
            }
        }
        private void f_Reader2Obj_eventCalendarFound(AppointmentItem p_objAppointment)
        {
        }

        private void f_Reader2Obj_eveNetworkFailure(string p_UserName, string p_ErrorMess)
        {
        }
        private void f_Reader2Obj_eveContactEntry(string p_strFileName, string p_strUserName, DataTable p_objContactDataTable)
        {
        }

        /// <summary>
        /// Only the calendar object is forwarded; the calendar name and user name are dropped.
        /// </summary>
        private void f_Reader2Obj_eveCalendarEntry(object p_objCalendar, string p_strCalendarName, string p_Username)
        {
            try
            {

                if (eve_ReaderCalendarFound != null)
                    eve_ReaderCalendarFound(p_objCalendar);
            }
            catch (Exception err)
            {
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "f_Reader2Obj_eveCalendarEntry", err.Message);
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "f_Reader2Obj_eveCalendarEntry::StackTrace", err.StackTrace);
            }
        }
        private void f_Reader2Obj_eGetPercentage(int p_iPercentage)
        {

        }
        /// <summary>
        /// Casts the payload to Mailbox; any other type throws InvalidCastException, which is
        /// logged, and no event is raised.
        /// </summary>
        private void f_Reader2Obj_eGetMailbox(object p_obj)
        {
            try
            {
                m_StrMailboxName = ((Mailbox)p_obj).m_strMailboxName;

                if (eve_ReaderMailBoxFound != null)
                    eve_ReaderMailBoxFound(m_StrMailboxName);
            }
            catch (Exception err)
            {
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "f_Reader2Obj_eGetMailbox", err.Message);
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "f_Reader2Obj_eGetMailbox::StackTrace", err.StackTrace);
            }
        }
        /// <summary>
        /// Relays the mail object unchanged; subscriber exceptions stop here.
        /// </summary>
        private void f_Reader2Obj_eGetMail(object p_obj)
        {
            try
            {

                if (eve_ReaderMailFound != null)
                    eve_ReaderMailFound(p_obj);
            }
            catch (Exception err)
            {
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "f_Reader2Obj_eGetMail", err.Message);
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "f_Reader2Obj_eGetMail::StackTrace", err.StackTrace);
            }
        }
        /// <summary>
        /// Relays the folder object unchanged; subscriber exceptions stop here.
        /// </summary>
        private void f_Reader2Obj_eGetFolder(object p_obj)
        {
            try
            {
                if (eve_Folderfound != null)
                    eve_Folderfound(p_obj);
            }
            catch (Exception err)
            {
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "f_Reader2Obj_eGetFolder", err.Message);
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "f_Reader2Obj_eGetFolder::StackTrace", err.StackTrace);
            }

        }
        private void f_Reader2Obj_eGetAttachment(object p_obj)
        {
        }

        private void f_Reader2Obj_eFolderItemsCompletion(ClsFolderCompletion p_ClsFolderCompletion)
        {
        }


        #endregion

        /// <summary>
        /// Asks the reader of the latest scan to stop; any exception, including one from calling
        /// this before scan, is logged, not thrown.
        /// </summary>
        internal void StopBackup()
        {

            try
            {
                m_ICloudReader.StopProcess();
            }
            catch (Exception err)
            {
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "StopBackup", err.Message);
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "StopBackup::StackTrace", err.StackTrace);
            }
        }

        /// <summary>
        /// true pauses: stop, then save reader state to m_StrSerializePath. false resumes: Reset,
        /// then load that file, then Resume, an order that clears the reader before restoring the
        /// saved position. Returns true only when every step completes without throwing. For
        /// example, Pauseprocess(true) followed by Pauseprocess(false) on one instance round-trips
        /// through the same .dat file, but an InitializeReader call between them changes the path,
        /// so resume reads a file that was never written.
        /// </summary>
        internal bool Pauseprocess(bool p_Ispause)
        {
            bool retFlag = false;
           
            try
            {

                if (p_Ispause)
                {
                    // StopBackup swallows its own errors, so Serialize still runs even when
                    // stopping failed.
                    StopBackup();
                    m_ICloudReader.Serialize(this.m_StrSerializePath);
                }
                else
                {
                    m_ICloudReader.Reset();
                    m_ICloudReader.DeSerialize(this.m_StrSerializePath);
                    m_ICloudReader.Resume();
                  


                    // The error code after resuming is read and logged, whatever its value.
                    m_ICloudReader.GetLastErrorCode(out m_StrLastErrorCode);
                    MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "=======Resume LastErrorCode ::  " + m_StrLastErrorCode, " ");
                }
                retFlag = true;

            }
            catch (Exception err)
            {
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "Pauseprocess", err.Message);
                MessageConst.m_ExceptionLogger.LogError(O365ReadingManager.CLASS_NAME, "Pauseprocess::StackTrace", err.StackTrace);
            }
            return retFlag;
        }
    }
}
