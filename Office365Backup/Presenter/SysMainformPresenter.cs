/*
 * Presenter logic behind the main form: it gathers a mailbox folder hierarchy through Exchange Web
 * Services into the shared CommonCollection.folderPathCollection, or gathers PST folders into
 * m_PstFolderDict through reader events, and then FillupTreeview turns either set of paths into a
 * checked TreeView. It also loads user lists from PowerShell result objects into a DataTable, and
 * from a CSV file into a grid. The folder-gathering call has to run before FillupTreeview, because
 * the tree is built from whatever those collections hold at that moment.
 * MessageClass.BackupMailBox decides which user control is searched and which collection is used.
 * Every public entry point logs its exceptions through MessageConst.m_ExceptionLogger and does not
 * rethrow them.
 */
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader;
using SYSLocalLibrary;
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Microsoft.Exchange.WebServices.Data;
using System.Reflection;
using System.Collections.Generic;
using Office365Backup.Common;
using Office365Backup.View;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Security;
using System.Security.Cryptography;
using System.Management.Automation;
using System.Collections.ObjectModel;
using Office365Backup.Model;
using Office365Backup.Properties;
using System.Diagnostics;
using Office365Backup;
using TORTEZA.SysMessagingItems;
using System.Net;
using TORTEZA.Reader.Reader2;
using Folder = Microsoft.Exchange.WebServices.Data.Folder;

namespace Office365Backup.Presenter
{
    class SysMainformPresenter
    {
        #region Global Variables
        /// <summary>
        /// Source name passed to every LogError call in this class.
        /// </summary>
        string ClassName;
        /// <summary>
        /// Set by IsConnectionDisconnectedException and reset at the start of GetMailboxFolders;
        /// GetSubfolders reads it to stop walking the folder tree once the connection has failed.
        /// </summary>
        private bool m_ConnectionError;
        /// <summary>
        /// Mailbox user captured by GetMailboxFolders; GetSubfolders and FillupTreeview put it at
        /// the front of every mailbox folder path.
        /// </summary>
        private string m_UserName;

        private string m_Password;   
        private SysManager m_ObjSysManager;
        private SysMainForm m_SysMainForm;       
        /// <summary>
        /// Grid source built by GetUserCollection; it is replaced only when the user query returns
        /// at least one object, otherwise it keeps its previous value.
        /// </summary>
        internal DataTable m_UserDtTable;
        /// <summary>
        /// PST folder path to folder name map, filled by the reader's folder events; it is created
        /// lazily and never cleared, so folders from successive scans accumulate.
        /// </summary>
        internal Dictionary<string, string> m_PstFolderDict;
        #endregion Global Variables

        #region Constructor
        public SysMainformPresenter(SysMainForm p_MainForm)
        {
            // Fields are reset explicitly before the form reference is stored; only the form is
            // supplied by the caller.
            ClassName = "SysMainformPresenter";
            m_ConnectionError = false;
            m_UserName = null;
            m_Password = null;
            m_ObjSysManager = null;
            m_SysMainForm = null;            
            m_UserDtTable=null;
            m_PstFolderDict = null;
            m_SysMainForm = p_MainForm;
        }
        #endregion Constructor
        #region Methods

        internal void Init()
        {
            try
            {
                // The resource manager is shared through CommonClass, so it is created only once,
                // on the first Init call of any presenter.
                if (CommonClass.m_objClassResourceManager == null)
                {
                    // The base name is the form's namespace followed by ".Office365Backup", and
                    // resources are looked up in the form's assembly.
                    CommonClass.m_objClassResourceManager = new SYSLocalLibrary.ClassResourceManager(m_SysMainForm.GetType().Namespace + ".Office365Backup", typeof(SysMainForm).Assembly);
                }
            }

            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError(ClassName, "Init", ex);
            }
        }
        /// <summary>
        /// Checks the exception for connection error
        /// </summary>
        private bool IsConnectionDisconnectedException(Exception p)
        {
            // Matches on the runtime type's full name, so a subclass with a different name does
            // not count as a disconnect. As a side effect the method also raises
            // m_ConnectionError.
            if (p.GetType().ToString().Contains("Microsoft.Exchange.WebServices.Data.ServiceRequestException"))
            {
                m_ConnectionError = true;
                return true;
            }
            return false;

        }

        /// <summary>
        /// Get Mailbox folders logic
        /// </summary>
        internal void GetMailboxFolders(string p_Username, string p_Password, ExchangeService p_objExchangeService,ref AddImpersonatedUsers p_AddImpersonatedUsers)
        {
            Folder rootFolder = null;
            string PathNameWithTilde = null;
            try
            {
                // The user name must be stored before the walk starts, because GetSubfolders
                // builds every path key from it.
                m_UserName = p_Username;
                m_ConnectionError = false;
                try
                {
                    // Binds the message folder root first; only a ServiceVersionException leads to
                    // the fallback, and any other error goes to the outer catch with rootFolder
                    // left null.
                    rootFolder = Folder.Bind(p_objExchangeService, WellKnownFolderName.MsgFolderRoot);
                }
                catch (ServiceVersionException)
                {
                    try
                    {
                        // Fallback to the mailbox Root. If this also fails, the error is logged
                        // and rootFolder stays null, so no folders are collected.
                        rootFolder = Folder.Bind(p_objExchangeService, WellKnownFolderName.Root);
                    }
                    catch (Exception ex)
                    {
                        MessageConst.m_ExceptionLogger.LogError(ClassName, "getMailboxFolders::======ServiceVersionException=====:: ", ex);
                        MessageConst.m_ExceptionLogger.LogError(ClassName, "getMailboxFolders", "Stack Trace :: " + ex.StackTrace);
                        if (IsConnectionDisconnectedException(ex))
                        {
                            m_ConnectionError = true;
                        }
                    }
                }
               
                // A root without child folders leaves the shared collection as it was, which may
                // still hold the previous run's paths.
                if (rootFolder != null && rootFolder.ChildFolderCount > 0)
                {
                    // The root's display name becomes the first path segment. FillupTreeview later
                    // expects the text "Top of Information Store\" in each key and cuts everything
                    // up to and including it.
                    PathNameWithTilde = rootFolder.DisplayName;
                    // A new dictionary replaces a non-empty one so that paths from an earlier
                    // mailbox do not mix with this one.
                    if (CommonCollection.folderPathCollection.Keys.Count > 0)
                        CommonCollection.folderPathCollection = new Dictionary<string, string>();
                    GetSubfolders(rootFolder, PathNameWithTilde);                    
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError(ClassName, "getMailboxFolders ", ex);
                MessageConst.m_ExceptionLogger.LogError(ClassName, "getMailboxFolders", "Stack Trace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// GetSubfolders- Read subfolders of a folders
        /// </summary>
        /// <param name="p_objFolder"></param>
        /// <param name="ParentFolderPath"></param>
        private void GetSubfolders(Folder p_objFolder, string ParentFolderPath)
        {
            FolderView objFolderView = null;
            Folder currentFolder = null;
            List<Folder> objFolders = null;
            string folderName = null;
            string folderNameWithPath = null;
            string folderPath = null;
            try
            {
                // One DNS check per call; when it fails, this folder's children are neither listed
                // nor recursed into.
                if (!CheckInternetConnection())
                {
                    return;
                }
                // Page size for FindFolders. With 2500 children the loop asks for offsets 0, 1000
                // and 2000, and stops when MoreAvailable is false on the third page.
                int FolderNumber = 1000;
                int Offset = 0;
                bool more = true;
                currentFolder = p_objFolder;
                objFolders = new List<Folder>();
                while (more)
                {
                    try
                    {
                        FindFoldersResults myFolderResults = null;
                        objFolderView = new FolderView(FolderNumber, Offset);                      
                        if (objFolderView != null)
                        {
                            // FindFolders returns only direct children; deeper levels are reached
                            // through the recursion below.
                            myFolderResults = currentFolder.FindFolders(objFolderView);
                            //Persist the data
                            if (myFolderResults != null)
                                objFolders.AddRange(myFolderResults);
                            more = myFolderResults.MoreAvailable;

                            if (more)
                                Offset += FolderNumber;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageConst.m_ExceptionLogger.LogError(ClassName, " getsubfolders:while reading folder list ", ex);
                        MessageConst.m_ExceptionLogger.LogError(ClassName, "getsubfolders", "Stack Trace :: " + ex.StackTrace);
                        // On a disconnect the whole call returns and discards the pages already
                        // gathered; any other paging error just ends paging and keeps the pages
                        // read so far.
                        if (IsConnectionDisconnectedException(ex))
                        {
                            m_ConnectionError = true;
                            return;
                        }
                        more = false;
                    }
                }
                objFolderView = null;
                currentFolder = null;

                // All pages are collected before any child is processed, so the recursion never
                // runs while a page request is still open.
                foreach (Folder folder in objFolders)
                {
                    folderName = null;
                    folderNameWithPath = null;
                    folderPath = null;
                    
                    try
                    {
                        if (!CheckInternetConnection())
                        {
                            break;
                        }
                        if (folder != null)
                        {                            
                            // m_ConnectionError can be set by a nested recursive call, and this
                            // check stops the sibling loop in every enclosing frame as well.
                            if (m_ConnectionError)
                            {
                                break;
                            }
                            if (!CheckInternetConnection())
                            {
                                break;
                            }
                            // Folders of these classes are left out of the collection together
                            // with their whole subtree; a folder with a null FolderClass passes
                            // the filter.
                            if (folder.FolderClass != "IPF.Configuration"
                                && folder.FolderClass != "IPF.Journal"
                                && folder.FolderClass != "IPF.Task"
                                && folder.FolderClass != "IPF.StickyNote"
                                && folder.FolderClass != "IPF.Contact.MOC.ImContactList"
                                && folder.FolderClass != "IPF.Contact.GalContacts"
                                && folder.FolderClass != "IPF.Contact.RecipientCache")
                            {                                
                                folderName = folder.DisplayName;
                                folderNameWithPath = ParentFolderPath + "\\" + folderName;
                                folderPath = "\\\\" + m_UserName + "\\" + folderNameWithPath + "\\";                                
                                // Dictionary.Add throws on a repeated key; the per-folder catch
                                // logs it, and that folder's subfolders are then not read.
                                CommonCollection.folderPathCollection.Add(folderPath, folderName);

                                if (folder.ChildFolderCount > 0)
                                    GetSubfolders(folder, folderNameWithPath);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageConst.m_ExceptionLogger.LogError(ClassName, "getsubfolders():: Inside Foreach :: ", ex);
                        MessageConst.m_ExceptionLogger.LogError(ClassName, "getsubfolders", "Stack Trace :: " + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError(ClassName, "getsubfolders()::  ", ex);
                MessageConst.m_ExceptionLogger.LogError(ClassName, "getsubfolders", "Stack Trace :: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// CheckInternetConnection- Checks whether an internet connection is available
        /// </summary>
            internal bool CheckInternetConnection()
        {
            // Returns false both when the lookup fails and when the wrapper itself throws.
            bool ret = false;
            try
            {
                if (InternetConnection())
                    ret = true;                
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError(ClassName, "CheckInternetConnection()::  ", ex);
                MessageConst.m_ExceptionLogger.LogError(ClassName, "CheckInternetConnection", "Stack Trace :: " + ex.StackTrace);
            }  
            return ret;
        }
        /// <summary>
        /// InternetConnection- Check internet connection
        /// </summary>
        private bool InternetConnection()
        {
            try
            {
                // Resolving a fixed public host name is used as the connectivity test; any
                // failure, including no DNS at all, counts as offline. It is a blocking network
                // call on every invocation.
                System.Net.Dns.GetHostEntry("www.google.com");
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }
        /// <summary>
        /// Populating Treeview
        /// </summary>
        internal void FillupTreeview(ref Object p_ObjUserControl)
        {
            string PathName;
            TreeNode searchNode = null;
            System.Windows.Forms.Control[] tvFolders=null;
            TreeView tv_Folders;
            Dictionary<string, string> TempFolderCollection = null;
            try
            {
                searchNode = null;
                tvFolders = null;
                TempFolderCollection = null;
                // The tree control is found by name inside whichever user control matches the
                // mode; if no control is found, indexing [0] throws and the outer catch logs it,
                // so no tree is built.
                if (MessageClass.BackupMailBox)
                    tvFolders = ((AddImpersonatedUsers)p_ObjUserControl).Controls.Find("trView_Folders", true);
                else
                    tvFolders = ((RestorationOption)p_ObjUserControl).Controls.Find("trView_Folders", true);
                tv_Folders = null;
                tv_Folders = (TreeView)tvFolders[0];                
                // In backup mode with no mailbox paths, the PST dictionary is used instead, and so
                // is any non-backup mode.
                if (MessageClass.BackupMailBox &&CommonCollection.folderPathCollection != null && CommonCollection.folderPathCollection.Count > 0)
                {
                    TempFolderCollection = CommonCollection.folderPathCollection;
                }
                else
                {
                    TempFolderCollection = m_PstFolderDict;
                }
                // Selection state is reset before the tree is rebuilt, so earlier selections do
                // not survive a refill.
                if(CommonCollection.SelectedFolders.Count>0)
                    CommonCollection.SelectedFolders = new Dictionary<string, string>();
                if (TempFolderCollection != null && TempFolderCollection.Keys.Count > 0)
                {
                    foreach (String userName in TempFolderCollection.Keys)
                    {                        
                        try
                        {
                            PathName = userName;
                            PathName = PathName.Trim(new[] { '\\' });
                            if (PathName.StartsWith("\\"))
                            {
                                for (; PathName.StartsWith("\\"); PathName = PathName.Trim())
                                {
                                }
                            }
                            var delimiter = '\\';
                            var folderName = string.Empty;
                            string strDelimiter = "Top of Information Store\\";
                            if (MessageClass.BackupMailBox)
                                PathName = PathName.Substring(PathName.IndexOf("Top of Information Store\\") + strDelimiter.Length, PathName.Length - PathName.IndexOf("Top of Information Store\\") - strDelimiter.Length);
                            if(MessageClass.BackupMailBox)
                                PathName = m_UserName + "\\" + PathName;
                            
                            foreach (var name in PathName.Split('\\'))
                            {
                                if (string.IsNullOrEmpty(name))
                                {
                                    continue;
                                }

                                folderName += name + delimiter;
                                //To Check Given Folder Name Exists on not.
                                TreeNode[] node = tv_Folders.Nodes.Find(folderName, true);
                                if (node.Length == 0)
                                {
                                    // A missing segment goes to the tree root only while
                                    // searchNode is still null; after that it is added under
                                    // searchNode, the node last found or created, including across
                                    // successive paths.
                                    if (searchNode == null)
                                    {
                                        //Add if not exists
                                        searchNode = tv_Folders.Nodes.Add(folderName, name);
                                        searchNode.Checked = true;
                                        // FullPath joins node texts with the tree's path
                                        // separator; the default is a backslash, which matches
                                        // PathName here. A node whose full path equals the whole
                                        // path is the folder itself, and its Tag keeps the
                                        // original dictionary key so the selection can be mapped
                                        // back.
                                        if (PathName == searchNode.FullPath)
                                        {
                                            searchNode.Tag = userName;
                                            searchNode.Checked = true;
                                        }
                                        else
                                        {
                                            // A root node that is not itself the target gets only
                                            // its own name as Tag, and its icon index depends on
                                            // the mode: 1 in backup mode, 2 otherwise.
                                            searchNode.Tag = name + "\\";
                                            if (MessageClass.BackupMailBox)
                                            {
                                                searchNode.ImageIndex = 1;
                                                searchNode.SelectedImageIndex = 1;
                                            }
                                            else
                                            {
                                                searchNode.ImageIndex = 2;
                                                searchNode.SelectedImageIndex = 2;
                                            }
                                           
                                        }
                                        searchNode.BackColor = Color.White;
                                        searchNode.ForeColor = Color.FromArgb(92, 92, 92);
                                    }
                                    else
                                    {
                                        //Add if not exists
                                        searchNode = searchNode.Nodes.Add(folderName, name);
                                        if (PathName == searchNode.FullPath)
                                        {
                                            searchNode.Tag = userName;
                                            searchNode.Checked = true;
                                        }
                                        searchNode.BackColor = Color.White;
                                        searchNode.ForeColor = Color.FromArgb(92, 92, 92);
                                    }
                                }
                                else
                                {
                                    // An existing node is reused, and it becomes the target only
                                    // when its full path equals the whole path.
                                    searchNode = node[0];
                                    if (PathName == searchNode.FullPath)
                                    {
                                        searchNode.Tag = userName;
                                        searchNode.Checked = true;
                                    }
                                }
                            }
                        }
                        catch (Exception x)
                        {
                            MessageConst.m_ExceptionLogger.LogError(ClassName, "addusertotreview():: Foreach::  ", x);
                            MessageConst.m_ExceptionLogger.LogError(ClassName, "addusertotreview", "Stack Trace :: " + x.StackTrace);
                        }
                    }
                }
                // Expanding happens once, after every path has been added.
                tv_Folders.ExpandAll();
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError(ClassName, "addusertotreview()::", ex);
                MessageConst.m_ExceptionLogger.LogError(ClassName, "addusertotreview", "Stack Trace :: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Get User collection
        /// </summary>
        internal void GetUserCollection(string p_Username,string p_Password, ref Office365Backup.View.AddImpersonatedUsers p_AddImpersonatedUser)
        {
            Collection<PSObject> colItems = null;
            Image imgdisplayicon;
            MemoryStream mstream;
            byte[] imagedata;
            DataRow UserRow;
            try
            {
                m_ObjSysManager = new SysManager();
                // The returned objects are expected to carry UserPrincipalName and DisplayName
                // properties, which are read below.
                colItems = m_ObjSysManager.getOffice365users(p_Username,p_Password);
                imgdisplayicon = Resources.User_icon;
                mstream = new MemoryStream();
                // The user icon is turned into GIF bytes once, and the same byte array is shared
                // by every row's image column.
                imgdisplayicon.Save(mstream, System.Drawing.Imaging.ImageFormat.Gif);
                imagedata = mstream.ToArray();
                if (colItems != null && colItems.Count > 0)
                {
                    m_UserDtTable = new DataTable();
                    // The image column is named with a single space; the row code below indexes it
                    // by that exact name.
                    m_UserDtTable.Columns.Add(" ", typeof(byte[]));
                    m_UserDtTable.Columns.Add("Select", typeof(Boolean));
                    m_UserDtTable.Columns.Add("User ID", typeof(String));
                    m_UserDtTable.Columns.Add("Display Name", typeof(String));
                    foreach (PSObject element in colItems)
                    {
                        try
                        {
                            UserRow = m_UserDtTable.NewRow();
                            UserRow[" "] = imagedata;
                            UserRow["Select"] = false;
                            // A user without a UserPrincipalName is skipped; a missing DisplayName
                            // leaves that cell as DBNull but still adds the row.
                            if (element.Properties["UserPrincipalName"] != null && element.Properties["UserPrincipalName"].Value != null)
                                UserRow["User ID"] = element.Properties["UserPrincipalName"].Value.ToString();
                            else
                                continue;
                            if (element.Properties["DisplayName"] != null && element.Properties["DisplayName"].Value != null)
                                UserRow["Display Name"] = element.Properties["DisplayName"].Value.ToString();
                            m_UserDtTable.Rows.Add(UserRow);
                        }
                        catch (Exception ex)
                        {
                            MessageConst.m_ExceptionLogger.LogError(ClassName, "getUserCollection():: Foreach::  ", ex);
                            MessageConst.m_ExceptionLogger.LogError(ClassName, "getUserCollection", "Stack Trace :: " + ex.StackTrace);
                        }
                    }                    
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError(ClassName, "getUserCollection()::   ", ex);
                MessageConst.m_ExceptionLogger.LogError(ClassName, "getUserCollection", "Stack Trace :: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// AddSingleUsertogrid-Add a single row to the gridview
        /// </summary>
        internal void AddSingleUsertogrid(string f_UserName,string f_Password)
        {
            try
            {
                Image imgdisplayicon = Resources.User_icon;
                MemoryStream mstream = new MemoryStream();
                imgdisplayicon.Save(mstream, System.Drawing.Imaging.ImageFormat.Gif);
                byte[] imagedata = mstream.ToArray();
                // Builds a fresh two-column table and binds it directly to the grid, replacing
                // whatever source the grid had before.
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add(" ", typeof(byte[]));
                dataTable.Columns.Add("User ID", typeof(String));
                DataRow UserRow = dataTable.NewRow();
                UserRow[" "] = imagedata;
                UserRow["User ID"] = f_UserName;
                dataTable.Rows.Add(UserRow);
                // The grid is found by name anywhere on the main form; if it is not found,
                // indexing [0] throws and the error is logged.
                var dgvControls = m_SysMainForm.Controls.Find("dgView_Users", true);
                DataGridView dgv_SrceUsers = (DataGridView)dgvControls[0];
                dgv_SrceUsers.DataSource = dataTable;
                // Column widths are set by position, image column first and user ID column second,
                // which matches the order the columns were added in.
                dgv_SrceUsers.Columns[0].Width = 50;
                dgv_SrceUsers.Columns[1].Width = 600;
            }
            catch (Exception x)
            {
                MessageConst.m_ExceptionLogger.LogError(ClassName, "addSingleUsertogrid():: ", x);
                MessageConst.m_ExceptionLogger.LogError(ClassName, "addSingleUsertogrid", "Stack Trace :: " + x.StackTrace);
            }
       
        }
        /// <summary>
        /// GetPSTFolderscollection- To get the folders collection of a PST
        /// </summary>
        /// <param name="p_StrPstFilePath"></param>
        internal void GetPSTFolderscollection(string p_StrPstFilePath)
        {
            try
            {

                O365ReadingManager readermanager = new O365ReadingManager();
                // The reader is created for the given file; a null result means nothing is scanned
                // and m_PstFolderDict stays unchanged.
                TORTEZA.Reader.IReader gettingFolder = readermanager.InitializePstReader(p_StrPstFilePath);
                if (gettingFolder != null)
                {
                    ScanParams objScanParams = new ScanParams(ScanType.NONE, 1, Mode.MOUNTING, null);
                    //Wait for Mailbox event reported by reader
                    gettingFolder.eGetMailbox += new MailboxFound(f_ReaderObj_eGetMailbox);
                    //Wait for Folder event reported by reader
                    gettingFolder.eGetFolder += new FolderFound(f_ReaderObj_eGetFolder);
                    //Start scanning
                    gettingFolder.Scan(objScanParams);
                }
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError(ClassName, "getPSTFolderscollection():: ", ex);
                MessageConst.m_ExceptionLogger.LogError(ClassName, "getPSTFolderscollection", "Stack Trace :: " + ex.StackTrace);
            }       
        }
      
        /// <summary>
        /// f_ReaderObj_eGetFolder- Event to get the folder object Differentiation
        /// </summary>
        /// <param name="p_obj"></param>
        private void f_ReaderObj_eGetFolder(object p_obj)
        {
            try
            {
                if (m_PstFolderDict == null)
                    m_PstFolderDict = new Dictionary<string, string>();
                // The key is the reader's folder path and the value is the folder name. A repeated
                // path, for example from scanning the same file twice, makes Add throw; the error
                // is logged and the first entry is kept.
                m_PstFolderDict.Add(((TORTEZA.SysMessagingItems.Folder)p_obj).m_folderPath, ((TORTEZA.SysMessagingItems.Folder)p_obj).m_strFolderName);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError(ClassName, "f_ReaderObj_eGetFolder():: ", ex);
                MessageConst.m_ExceptionLogger.LogError(ClassName, "f_ReaderObj_eGetFolder", "Stack Trace :: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// f_ReaderObj_eGetMailbox- Event to get the mail box object Differentiation
        /// </summary>
        /// <param name="p_obj"></param>
        private void f_ReaderObj_eGetMailbox(object p_obj)
        {

        }
        /// <summary>
        /// Readcsv- To Read a Csv file
        /// </summary>
        /// <param name="p_Object"></param>
        internal void Readcsv(ref Object p_Object)
        {
            System.Windows.Forms.Control[] dgvControls = null;
            string filename = null;
            DataGridView dgvUsers;
            try
            {
                dgvControls = null;
                // The file path and the grid both come from the RestorationOption control passed
                // in; a control of any other type throws an invalid cast, which the outer catch
                // logs.
                filename = ((RestorationOption)p_Object).m_StrFilePath;                
                dgvControls = ((RestorationOption)p_Object).Controls.Find("dgView_PST", true);             
                dgvUsers = (DataGridView)dgvControls[0];             
                FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
                // All lines are read into memory at once, and the grid's rows are cleared only
                // after the read succeeds.
                string[] alllines = System.IO.File.ReadAllLines(filename);
                fs.Close();
                if (dgvUsers.Rows.Count > 0)
                {
                    dgvUsers.Rows.Clear();
                }
                foreach (string user in alllines)
                {
                    try
                    {
                        string userID = string.Empty;
                        string[] columns = user.Split(',');
                        userID = columns[0];
                        string userPstPath = columns[1];
                        if (string.IsNullOrEmpty(userID))
                            continue;
                        //Check for Email id is valid.
                        if (!Regex.IsMatch(userID, "\\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\\Z", RegexOptions.IgnoreCase))
                            continue;
                        if (string.IsNullOrEmpty(userPstPath))
                            continue;
                        if (dgvUsers.Rows.Count > 0)
                        {
                            // A user is a duplicate when cell 1, the user ID column, already holds
                            // the same ID ignoring case; in that case the first occurrence stays
                            // and later lines are ignored.
                            IEnumerable<DataGridViewRow> st = dgvUsers.Rows.Cast<DataGridViewRow>().Where(gridRow => gridRow.Cells[1].Value.ToString().ToLower().Equals(userID.ToLower()));
                            if (st.Count() > 0)
                            {
                                continue;
                            }
                        }
                        // New rows start checked, with the cells in select, user ID, PST path
                        // order.
                        dgvUsers.Rows.Add(true, userID, userPstPath);
                    }
                    catch (Exception ex)
                    {
                        MessageConst.m_ExceptionLogger.LogError(ClassName, "Readcsv()::foreach:: ", ex);
                        MessageConst.m_ExceptionLogger.LogError(ClassName, "Readcsv", "Stack Trace :: " + ex.StackTrace);
                    }
                }

            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError(ClassName, "Readcsv():: ", ex);
                MessageConst.m_ExceptionLogger.LogError(ClassName, "Readcsv", "Stack Trace :: " + ex.StackTrace);
            }
        }

        #endregion Methods
    }
}
