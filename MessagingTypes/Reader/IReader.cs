/*
 * Defines the contract between the backup program and its reader plug-ins: the delegate types of
 * the events a reader raises, the scan and download parameter types, the reader interfaces and a
 * loader. ReaderManager.GetReader loads a plug-in dll and builds the named class through
 * reflection. The caller then subscribes to the reader's events and calls Scan with a ScanParams,
 * or, on an ICloudReader, with a DownloadParams. ICloudReader also lets the caller stop a scan,
 * save its progress to a file with Serialize, load it back with DeSerialize, and Reset or Resume.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Reader
{
    public delegate void FolderItemsCompletion(ClsFolderCompletion p_ClsFolderCompletion);
    public delegate void AttachmentFound(object p_obj);
    public delegate void FolderFound(object p_obj);
    public delegate void MailFound(object p_obj);
    public delegate void MailboxFound(object p_obj);
    /// <summary>
    /// The percentage is a plain int, and no range is enforced at this level.
    /// </summary>
    public delegate void UpdatePercentage(int p_iPercentage);

    public enum ScanType
    {
        NONE,
        All
    }

    public enum Mode
    {
        OneMailByOne,
        MOUNTING
    }

    /// <summary>
    /// The kinds of items that a scan reads
    /// </summary>
    [Serializable]
    public class CheckItemType
    {
        public bool bChkAll;
        public bool bCkhMail;
        public bool bCkhCalendar;
        public bool bCkhContact;
    }

    /// <summary>
    /// What a reader is asked to scan
    /// </summary>
    [Serializable]
    public class ScanParams
    {
        public ScanType m_objScanType;
        /// <summary>
        /// No check is made here, so zero or a negative thread count reaches the reader unchanged.
        /// </summary>
        public int m_iNumOfThreadsInPool;
        public Mode m_objMode;
        public CheckItemType m_ObjScanObjectList;

        /// <summary>
        /// Leaves every field at its default: ScanType.NONE and Mode.OneMailByOne, because each is
        /// the first enum member and so has the value 0, a thread count of 0 and a null item list.
        /// </summary>
        public ScanParams()
        {
        }

        public ScanParams(ScanType p_objScanType, int p_iNumOfThreadsInPool, Mode p_objMode, CheckItemType p_ObjScanObjectList)
        {
            m_objScanType = p_objScanType;
            m_iNumOfThreadsInPool = p_iNumOfThreadsInPool;
            m_objMode = p_objMode;
            m_ObjScanObjectList = p_ObjScanObjectList;
        }
    }

    public class CreateParam
    {
        public string m_strSourcePath;
        public string m_strDeSerialiseFilePath;
        public string m_strDestinationPath;
    }

    /// <summary>
    /// A reader of a mail store
    /// </summary>
    public interface IReader
    {
        event FolderItemsCompletion eFolderItemsCompletion;
        event AttachmentFound eGetAttachment;
        event FolderFound eGetFolder;
        event MailFound eGetMail;
        event MailboxFound eGetMailbox;
        event UpdatePercentage eGetPercentage;

        void Scan(ScanParams p_objScanParams);
    }

    public interface IReaderFactory
    {
        IReader CreateInstance(string p_strSourcePath, string p_strDestinationPath, string p_strGuid);
    }
}

namespace TORTEZA.Reader.Reader2
{
    public delegate void CalendarFound(AppointmentItem p_objAppointment);
    public delegate void ContactFound(ContactItem p_objContact);
    public delegate void DistributionListFound(DistListItem p_objDistList);

    [Serializable]
    public class ItemDownloadlimit
    {
        public int Maildemolimit;
        public int Contactdemolimit;
    }

    /// <summary>
    /// What a cloud reader is asked to download
    /// </summary>
    [Serializable]
    public class DownloadParams : ScanParams
    {
        /// <summary>
        /// DownloadParams derives from ScanParams, so the thread count, mode and item kinds set
        /// through ScanParams travel with the download options.
        /// </summary>
        public bool DownloadOnlyHeaders;
        public bool IsDownloadAll_MAIL;
        /// <summary>
        /// The filter dates are kept as strings; nothing here parses them or fixes their format.
        /// </summary>
        public string ToFilterDate;
        public string FromFilterDate;
        public ItemDownloadlimit demolimit;
        /// <summary>
        /// The ArrayList is untyped, so the type of each entry is left to the reader that consumes
        /// it.
        /// </summary>
        public ArrayList IncludeFoldrList;
        public bool IsIncludeFolders;
    }

    public interface IReader2
    {
        event CalendarFound eventCalendarFound;
        event ContactFound eventContactFound;
        event DistributionListFound eventDistListFound;
    }
}

namespace TORTEZA.Reader.Reader2.ICloudReader
{
    public delegate void CalendarEntry(object p_objCalendar, string p_strCalendarName, string p_Username);
    public delegate void ContactEntry(string p_strFileName, string p_strUserName, DataTable p_objContactDataTable);
    public delegate void NetworkFailure(string p_UserName, string p_ErrorMess);
    public delegate void ItemDownloadError(POCParam f_objPOCParam, string reason);
    public delegate void MailboxCompletion(ClsMailboxCompletion p_MailboxComplParams);
    public delegate void SetLastErrorCode(int p_errorCode);

    public class O365CreateParams : CreateParam
    {
        public string o365AdminID;
        public string O365AdminPassword;
        public List<string> o365UserList;
        public bool userImpersonation;
        public bool m_IsDemoVersion;
    }

    /// <summary>
    /// A reader of cloud mailboxes that can stop, save its progress and resume
    /// </summary>
    public interface ICloudReader
    {
        event CalendarEntry eveCalendarEntry;
        event ContactEntry eveContactEntry;
        event NetworkFailure eveNetworkFailure;
        event ItemDownloadError eventItemDownloadError;
        event MailboxCompletion eventMailboxCompletion;
        event SetLastErrorCode eveSetLastErrorCode;

        Guid GetReaderGuid();
        /// <summary>
        /// This takes a DownloadParams, whereas IReader.Scan takes the base ScanParams.
        /// </summary>
        void Scan(DownloadParams p_objDownloadParams);
        void GetLastErrorCode(out string p_strLastErrorCode);
        void StopProcess();
        /// <summary>
        /// Serialize and DeSerialize both take a file path; CreateParam carries a path for the file
        /// to load again in m_strDeSerialiseFilePath.
        /// </summary>
        void Serialize(string p_strFilePath);
        void DeSerialize(string p_strFilePath);
        void Reset();
        void Resume();
    }
}

namespace TORTEZA.ReaderManager
{
    /// <summary>
    /// Loads a reader plug-in from its dll
    /// </summary>
    public class ReaderManager
    {
        /// <summary>
        /// Creates the class p_strClassName of the dll p_strDllPath with the constructor that takes p_objParams
        /// </summary>
        public object GetReader(string p_strDllPath, string p_strClassName, object[] p_objParams)
        {
            // Nothing is caught here: a missing or unloadable dll throws out of Assembly.LoadFrom
            // to the caller.
            Assembly l_objAssembly = Assembly.LoadFrom(p_strDllPath);
            // GetType is called with throwOnError true, so an unknown class name raises
            // TypeLoadException instead of returning null. Activator picks the public constructor
            // whose parameters match p_objParams, so three string arguments select a three-string
            // constructor; if none matches, MissingMethodException is raised.
            return Activator.CreateInstance(l_objAssembly.GetType(p_strClassName, true), p_objParams);
        }
    }
}
