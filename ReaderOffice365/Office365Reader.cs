/*
 * Reads Office 365 mailboxes over EWS and reports what it finds through events: each mailbox, each
 * folder read, each mail (also saved as an .eml file), each appointment, each contact and each
 * distribution list. Scan clears the position and calls Resume. Resume walks the users, and
 * ReadMailbox, ReadFolders and ReadItems walk each user's folder tree from the message root in
 * pages. The position lives in fields that Serialize and DeSerialize save and load: the mailbox
 * index, the item index inside the current folder, the per-folder done flags and the counts.
 * StopProcess sets a flag that ReadItems checks before each item, so a later Resume continues from
 * there.
 */
using System;
using System.Collections.Generic;
using identity = System.Security.Principal.WindowsIdentity;
using principle = System.Security.Principal.WindowsPrincipal;
using TORTEZA.SysMessagingItems;
using System.IO.Compression;
using System.Xml.Serialization;
using log4net;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Microsoft.Exchange.WebServices.Data;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.Reader.Reader2.ICloudReader;
using Folder = TORTEZA.SysMessagingItems.Folder;
namespace TORTEZA.Office365Reader
{
   [Serializable]
    public class AttachmentEntry
    {
        public string Attachment_Path;
        public Attachment attachment;
        public AttachmentEntry()
        {
            Attachment_Path = string.Empty;
            attachment = null;
        }
    }
    /// <summary>
    /// Holds one mailbox's progress. FolderList is keyed by the folder path that ReadFolders
    /// builds, and it is kept across a stop so the folders already finished can be skipped on
    /// Resume.
    /// </summary>
    [Serializable]
    public class MailBoxrEntry
    {
        public Mailbox mailbox;
        public Dictionary<string,FolderEntry> FolderList;
        public MailBoxrEntry()
        {
            FolderList = new Dictionary<string, FolderEntry>();
        }
    }

    /// <summary>
    /// Folder_id and Folder_ID both carry the EWS UniqueId of the folder, one as a plain string and
    /// one wrapped for the events.
    /// </summary>
    [Serializable]
    public class FolderEntry
    {
        public string FolderPath;
        public string Folder_id;
        /// <summary>
        /// Set by ReadFolders once the folder is passed, whether or not its items were read; a
        /// folder left unfinished by a stop keeps false.
        /// </summary>
        public bool IsFolderDownloadCompleted;
        public FolderID Folder_ID;
        public FolderEntry()
        {
            FolderPath = null;
            Folder_id = null;
            IsFolderDownloadCompleted = false;
            Folder_ID = null;
        }
    }

    /// <summary>
    /// Reads Office 365 mailboxes through the EWS API: the signed-in user's, or, by impersonation,
    /// each user's of a list; keeps its progress in MailBoxrEntry / FolderEntry to stop and resume
    /// </summary>
    public class Office365Reader : ICloudReader, IReader, IReader2
    {
        #region Member Variables

        private static readonly ILog m_Logger = LogManager.GetLogger(typeof(Office365Reader));
        private const string EWS_URL = "https://outlook.office365.com/EWS/Exchange.asmx";
        /// <summary>
        /// Number of folders or items asked for per EWS request; the offset moves by this amount
        /// until MoreAvailable is false.
        /// </summary>
        private const int PAGE_SIZE = 100;

        private O365CreateParams m_ObjCreateParams;
        private Guid m_ReaderGuid;
        private DownloadParams m_ObjDownloadParams;
        /// <summary>
        /// Null between mailboxes. ReadMailbox creates it for a new mailbox and clears it when the
        /// mailbox finishes, so a non-null value means a mailbox is partly read.
        /// </summary>
        private MailBoxrEntry m_ObjMailboxEntry;
        private int m_IntMailboxIndex;
        /// <summary>
        /// Position of the next item to raise in the folder being read, counted from 0 across
        /// pages; reset to 0 when a folder or a failed mailbox ends.
        /// </summary>
        private int m_IntItemIndex;
        /// <summary>
        /// Counts are per mailbox and are compared with the demo limits; the contact count also
        /// includes distribution lists.
        /// </summary>
        private int m_IntMailCount;
        private int m_IntContactCount;
        /// <summary>
        /// Both flags are volatile because StopProcess runs on another thread from the scan loop
        /// that reads and writes them.
        /// </summary>
        private volatile bool m_IsStop;
        private volatile bool m_IsScanning;
        private string m_StrLastErrorCode;

        #endregion

        #region Events

        public event FolderItemsCompletion eFolderItemsCompletion;
        public event AttachmentFound eGetAttachment;
        public event FolderFound eGetFolder;
        public event MailFound eGetMail;
        public event MailboxFound eGetMailbox;
        public event UpdatePercentage eGetPercentage;
        public event CalendarFound eventCalendarFound;
        public event ContactFound eventContactFound;
        public event DistributionListFound eventDistListFound;
        public event CalendarEntry eveCalendarEntry;
        public event ContactEntry eveContactEntry;
        public event NetworkFailure eveNetworkFailure;
        public event ItemDownloadError eventItemDownloadError;
        public event MailboxCompletion eventMailboxCompletion;
        public event SetLastErrorCode eveSetLastErrorCode;

        #endregion

        #region Constructor

        public Office365Reader(O365CreateParams p_ObjCreateParams, string p_StrGuid)
        {
            m_ObjCreateParams = p_ObjCreateParams;
            // new Guid throws if p_StrGuid is not a valid GUID string, so the reader cannot be
            // built with a bad id.
            m_ReaderGuid = new Guid(p_StrGuid);
        }

        #endregion

        #region ICloudReader

        public Guid GetReaderGuid()
        {
            return m_ReaderGuid;
        }

        void IReader.Scan(ScanParams p_objScanParams)
        {
            // The cast throws unless the scan parameters are really DownloadParams.
            Scan((DownloadParams)p_objScanParams);
        }

        /// <summary>
        /// Reads the mailboxes from their start
        /// </summary>
        public void Scan(DownloadParams p_objDownloadParams)
        {
            m_ObjDownloadParams = p_objDownloadParams;
            m_ObjMailboxEntry = null;
            m_IntMailboxIndex = 0;
            m_IntItemIndex = 0;
            Resume();
        }

        /// <summary>
        /// Reads the mailboxes from where the progress stands, past the folders already done
        /// </summary>
        public void Resume()
        {
            // With impersonation each listed user's mailbox is read; otherwise only the admin's
            // own mailbox is read.
            List<string> l_LstUsers = m_ObjCreateParams.userImpersonation ? m_ObjCreateParams.o365UserList : new List<string> { m_ObjCreateParams.o365AdminID };
            m_IsScanning = true;
            try
            {
                // The index is a field, not a local, so a return or an exception leaves it on the
                // current user and the next Resume starts that mailbox again.
                for (; m_IntMailboxIndex < l_LstUsers.Count; m_IntMailboxIndex++)
                {
                    // ReadMailbox returns false only when the stop flag was seen, so this branch
                    // ends the walk without moving to the next user.
                    if (m_IsStop || !ReadMailbox(l_LstUsers[m_IntMailboxIndex]))
                    {
                        m_StrLastErrorCode = " Unknown error.";
                        return;
                    }
                }
                m_StrLastErrorCode = " Download completed successfully.";
            }
            catch (ServiceRequestException ex)
            {
                m_Logger.Error("Resume", ex);
                m_StrLastErrorCode = "Network not available.";
                // A ServiceRequestException from any level below ends the whole run here and
                // reports the user whose mailbox was being read.
                eveNetworkFailure?.Invoke(l_LstUsers[m_IntMailboxIndex], ex.Message);
            }
            catch (Exception ex)
            {
                m_Logger.Error("Resume", ex);
                m_StrLastErrorCode = ex.Message;
            }
            finally
            {
                // StopProcess waits on this flag, so it must be cleared on every way out,
                // including exceptions.
                m_IsScanning = false;
            }
        }

        public void GetLastErrorCode(out string p_strLastErrorCode)
        {
            p_strLastErrorCode = m_StrLastErrorCode;
        }

        /// <summary>
        /// Ends the scan before its next item, and waits for it to end
        /// </summary>
        public void StopProcess()
        {
            m_IsStop = true;
            // Polls every 50 ms until Resume leaves. If no scan is running, this returns at once.
            while (m_IsScanning)
                Thread.Sleep(50);
        }

        public void Reset()
        {
            // Until this clears the flag, any Scan or Resume returns at the check for the first
            // mailbox.
            m_IsStop = false;
        }

        /// <summary>
        /// Writes the progress: what was asked, which mailbox, its folders and the items raised
        /// </summary>
        public void Serialize(string p_strFilePath)
        {
            // Writes a gzip-compressed BinaryFormatter stream. The order of the array must match
            // the indexes that DeSerialize reads back.
            using (FileStream l_File = File.Create(p_strFilePath))
            using (GZipStream l_Zip = new GZipStream(l_File, CompressionMode.Compress))
                new BinaryFormatter().Serialize(l_Zip, new object[] { m_ObjDownloadParams, m_ObjMailboxEntry, m_IntMailboxIndex, m_IntItemIndex, m_IntMailCount, m_IntContactCount });
        }

        public void DeSerialize(string p_strFilePath)
        {
            using (FileStream l_File = File.OpenRead(p_strFilePath))
            using (GZipStream l_Zip = new GZipStream(l_File, CompressionMode.Decompress))
            {
                object[] l_State = (object[])new BinaryFormatter().Deserialize(l_Zip);
                m_ObjDownloadParams = (DownloadParams)l_State[0];
                m_ObjMailboxEntry = (MailBoxrEntry)l_State[1];
                // After loading, the restored mailbox entry stays non-null, so ReadMailbox keeps
                // its counts and does not raise eGetMailbox again for that mailbox.
                m_IntMailboxIndex = (int)l_State[2];
                m_IntItemIndex = (int)l_State[3];
                m_IntMailCount = (int)l_State[4];
                m_IntContactCount = (int)l_State[5];
            }
        }

        #endregion

        #region Reading

        /// <summary>
        /// Reads one mailbox; false when the scan was stopped
        /// </summary>
        private bool ReadMailbox(string p_StrUser)
        {
            try
            {
                ExchangeService l_Service = new ExchangeService();
                // The admin credentials are used in every case; with impersonation EWS acts as the
                // user given by SMTP address.
                l_Service.Credentials = new WebCredentials(m_ObjCreateParams.o365AdminID, m_ObjCreateParams.O365AdminPassword);
                l_Service.Url = new Uri(EWS_URL);
                if (m_ObjCreateParams.userImpersonation)
                    l_Service.ImpersonatedUserId = new ImpersonatedUserId(ConnectingIdType.SmtpAddress, p_StrUser);
                Microsoft.Exchange.WebServices.Data.Folder l_Root = Microsoft.Exchange.WebServices.Data.Folder.Bind(l_Service, WellKnownFolderName.MsgFolderRoot);
                // True on a fresh mailbox. After a stop or DeSerialize the existing entry and
                // counts are reused.
                if (m_ObjMailboxEntry == null)
                {
                    m_ObjMailboxEntry = new MailBoxrEntry { mailbox = new Mailbox { m_strMailboxName = p_StrUser } };
                    m_IntMailCount = 0;
                    m_IntContactCount = 0;
                    eGetMailbox?.Invoke(m_ObjMailboxEntry.mailbox);
                }
                if (!ReadFolders(l_Root, "\\\\" + p_StrUser + "\\" + l_Root.DisplayName + "\\"))
                    return false;
            }
            catch (ServiceResponseException ex)
            {
                // An EWS error response for this mailbox is reported and then treated like a
                // finished mailbox, so the scan moves on to the next user instead of stopping.
                m_Logger.Error("ReadMailbox " + p_StrUser, ex);
                eventItemDownloadError?.Invoke(new POCParam(), ex.Message);
                m_IntItemIndex = 0;
            }
            // Clearing the entry here makes the next user's mailbox start fresh with new counts.
            m_ObjMailboxEntry = null;
            eventMailboxCompletion?.Invoke(new ClsMailboxCompletion { m_strMailboxName = p_StrUser });
            return true;
        }

        /// <summary>
        /// Reads the items of each subfolder of p_objParent that was asked for, then its subfolders
        /// </summary>
        private bool ReadFolders(Microsoft.Exchange.WebServices.Data.Folder p_objParent, string p_StrParentPath)
        {
            bool l_More = true;
            for (int l_Offset = 0; l_More; l_Offset += PAGE_SIZE)
            {
                FindFoldersResults l_Folders = p_objParent.FindFolders(new FolderView(PAGE_SIZE, l_Offset));
                l_More = l_Folders.MoreAvailable;
                foreach (Microsoft.Exchange.WebServices.Data.Folder l_Folder in l_Folders)
                {
                    string l_StrPath = p_StrParentPath + l_Folder.DisplayName + "\\";
                    FolderEntry l_Entry;
                    // On Resume the path finds the entry saved before the stop, so its done flag
                    // is kept. A new path gets a new entry.
                    if (!m_ObjMailboxEntry.FolderList.TryGetValue(l_StrPath, out l_Entry))
                    {
                        l_Entry = new FolderEntry { FolderPath = l_StrPath, Folder_id = l_Folder.Id.UniqueId, Folder_ID = new FolderID { m_strFolderID = l_Folder.Id.UniqueId } };
                        m_ObjMailboxEntry.FolderList.Add(l_StrPath, l_Entry);
                    }
                    // Items are read only for folders not yet done, and, when a folder list is
                    // given, only for paths in it. Folders outside the list are still walked for
                    // their subfolders.
                    if (!l_Entry.IsFolderDownloadCompleted && (!m_ObjDownloadParams.IsIncludeFolders || m_ObjDownloadParams.IncludeFoldrList.Contains(l_StrPath)))
                    {
                        if (!ReadItems(l_Folder, l_Entry))
                            return false;
                    }
                    l_Entry.IsFolderDownloadCompleted = true;
                    // Recursion happens after the folder's own items, so the tree is read
                    // depth-first in page order. A false result from any depth returns all the way
                    // up.
                    if (l_Folder.ChildFolderCount > 0 && !ReadFolders(l_Folder, l_StrPath))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Raises the folder, then its items of the kinds asked for, past those raised before a stop
        /// </summary>
        private bool ReadItems(Microsoft.Exchange.WebServices.Data.Folder p_objFolder, FolderEntry p_objEntry)
        {
            // Raised on every entry into the folder, so a resumed folder is reported again before
            // its remaining items.
            eGetFolder?.Invoke(new Folder { m_folderPath = p_objEntry.FolderPath, m_strFolderName = p_objFolder.DisplayName, m_objFolderID = p_objEntry.Folder_ID });
            bool l_More = true;
            for (int l_Offset = 0; l_More; l_Offset += PAGE_SIZE)
            {
                FindItemsResults<Item> l_Items = p_objFolder.FindItems(new ItemView(PAGE_SIZE, l_Offset));
                l_More = l_Items.MoreAvailable;
                // Counts the items by their position in the whole folder, not in the page, so that
                // the saved item index also works across pages.
                int l_Index = l_Offset;
                foreach (Item l_Item in l_Items)
                {
                    // Skips the items raised before a stop. For example, if the stop came before
                    // item 37, the saved index is 37, and on Resume items 0 to 36 are passed over
                    // and item 37 is the first one raised.
                    if (l_Index++ < m_IntItemIndex)
                        continue;
                    // The stop check comes after the skip and before raising, so the item at the
                    // saved index is the next one raised.
                    if (m_IsStop)
                        return false;
                    RaiseItem(l_Item, p_objEntry, p_objFolder.DisplayName);
                    // Saved after each raise as the position of the following item. The first item
                    // of a folder, at position 0, leaves 1.
                    m_IntItemIndex = l_Index;
                }
            }
            // A finished folder resets the position so that the next folder starts at its first
            // item.
            m_IntItemIndex = 0;
            return true;
        }

        private void RaiseItem(Item p_objItem, FolderEntry p_objEntry, string p_StrFolderName)
        {
            CheckItemType l_objKinds = m_ObjDownloadParams.m_ObjScanObjectList;
            MailID l_objId = new MailID { m_objFolderID = p_objEntry.Folder_ID };
            EmailMessage l_objMail = p_objItem as EmailMessage;
            Appointment l_objAppointment = p_objItem as Appointment;
            // Only one branch runs per item. Mail needs its kind flag, a received date in range
            // and a count below the demo limit.
            if (l_objMail != null && l_objKinds.bCkhMail && IsInDateRange(l_objMail.DateTimeReceived)
                && !IsPastDemoLimit(m_IntMailCount, l_Limit => l_Limit.Maildemolimit))
            {
                // Only the MIME content is loaded. It is written to the destination folder under a
                // new GUID name, so the file names do not clash.
                l_objMail.Load(new PropertySet(ItemSchema.MimeContent));
                string l_StrEmlPath = Path.Combine(m_ObjCreateParams.m_strDestinationPath, Guid.NewGuid() + ".eml");
                File.WriteAllBytes(l_StrEmlPath, l_objMail.MimeContent.Content);
                m_IntMailCount++;
                eGetMail?.Invoke(new Mail
                {
                    Subject = l_objMail.Subject,
                    SenderName = l_objMail.From?.Name,
                    SenderEmailAddress = l_objMail.From?.Address,
                    ReceivedDateTime = l_objMail.DateTimeReceived,
                    SentOn = l_objMail.DateTimeSent,
                    m_strFolderPath = p_objEntry.FolderPath,
                    m_objMailID = l_objId,
                    m_strEMLFilePath = l_StrEmlPath
                });
            }
            else if (l_objAppointment != null && l_objKinds.bCkhCalendar && IsInDateRange(l_objAppointment.Start))
            {
                // Appointments are filtered by their start time and have no demo limit or count.
                eveCalendarEntry?.Invoke(new AppointmentItem { Subject = l_objAppointment.Subject, FolderPath = p_objEntry.FolderPath, Appointment_ID = l_objId },
                    p_StrFolderName, m_ObjMailboxEntry.mailbox.m_strMailboxName);
            }
            else if ((p_objItem is Contact || p_objItem is ContactGroup) && l_objKinds.bCkhContact
                && !IsPastDemoLimit(m_IntContactCount, l_Limit => l_Limit.Contactdemolimit))
            {
                // With a demo limit of 50, counts 0 to 49 pass, so at most 50 contacts and
                // distribution lists together are raised per mailbox.
                m_IntContactCount++;
                if (p_objItem is Contact)
                    eventContactFound?.Invoke(new ContactItem { Subject = p_objItem.Subject, FoldePath = p_objEntry.FolderPath, Contact_ID = l_objId });
                else
                    eventDistListFound?.Invoke(new DistListItem { Subject = p_objItem.Subject, FolderPath = p_objEntry.FolderPath, DistList_ID = l_objId });
            }
        }

        /// <summary>
        /// Whether p_Date lies between FromFilterDate and ToFilterDate (DateTime.MinValue: no bound)
        /// </summary>
        private bool IsInDateRange(DateTime p_Date)
        {
            DateTime l_From, l_To;
            // An empty or unparsable bound becomes MinValue, which means that side is open. For
            // example, if only FromFilterDate parses, every later date passes. Both bounds are
            // inclusive.
            if (!DateTime.TryParse(m_ObjDownloadParams.FromFilterDate, out l_From))
                l_From = DateTime.MinValue;
            if (!DateTime.TryParse(m_ObjDownloadParams.ToFilterDate, out l_To))
                l_To = DateTime.MinValue;
            return (l_From == DateTime.MinValue || p_Date >= l_From) && (l_To == DateTime.MinValue || p_Date <= l_To);
        }

        private bool IsPastDemoLimit(int p_Count, Func<ItemDownloadlimit, int> p_Limit)
        {
            // Applies only in the demo version with a limit set. The selector picks the mail or
            // the contact limit from the same object.
            return m_ObjCreateParams.m_IsDemoVersion && m_ObjDownloadParams.demolimit != null && p_Count >= p_Limit(m_ObjDownloadParams.demolimit);
        }

        #endregion
    }
}
