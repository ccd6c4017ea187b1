using System;
using System.IO;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Base of every item that a reader raises and a writer exports
    /// </summary>
    [Serializable]
    public class GenericMessageItem : IDisposable
    {
        /// <summary>
        /// Releases what the item holds on the disk
        /// </summary>
        public virtual void Dispose()
        {
        }
    }

    /// <summary>
    /// Identifier of an item and of the folder that holds it
    /// </summary>
    [Serializable]
    public class MailID
    {
        /// <summary>
        /// Links an item back to the folder that holds it through the folder's identifier.
        /// </summary>
        public FolderID m_objFolderID;
    }

    /// <summary>
    /// Identifier of a folder
    /// </summary>
    [Serializable]
    public class FolderID
    {
        public string m_strFolderID;
    }

    /// <summary>
    /// A mail; its MIME content is kept in the file m_strEMLFilePath
    /// </summary>
    [Serializable]
    public class Mail : GenericMessageItem
    {
        public string Subject;
        public string SenderName;
        public string SenderEmailAddress;
        public DateTime ReceivedDateTime;
        public DateTime SentOn;
        public string m_strFolderPath;
        public MailID m_objMailID;
        public string m_strEMLFilePath;

        /// <summary>
        /// Deletes the temporary EML file of the mail
        /// </summary>
        public override void Dispose()
        {
            // After this runs the mail's content is gone, and convertEmailItemToEml can no longer
            // copy it. A second call finds no file and does nothing.
            if (!string.IsNullOrEmpty(m_strEMLFilePath) && File.Exists(m_strEMLFilePath))
                File.Delete(m_strEMLFilePath);
        }
    }

    /// <summary>
    /// A folder as raised by a reader. Handlers receive it as object and cast it back.
    /// </summary>
    [Serializable]
    public class Folder
    {
        public string m_folderPath;
        public string m_strFolderName;
        public FolderID m_objFolderID;
    }

    [Serializable]
    public class Mailbox
    {
        public string m_strMailboxName;
    }

    [Serializable]
    public class AppointmentItem : GenericMessageItem
    {
        public string Subject;
        public string FolderPath;
        public MailID Appointment_ID;
    }

    [Serializable]
    public class ContactItem : GenericMessageItem
    {
        public string Subject;
        public string FoldePath;
        public MailID Contact_ID;
    }

    [Serializable]
    public class DistListItem : GenericMessageItem
    {
        public string Subject;
        public string FolderPath;
        public MailID DistList_ID;
    }

    /// <summary>
    /// Holds no data. eGetAttachment passes its items as object.
    /// </summary>
    [Serializable]
    public class Attachment
    {
    }

    /// <summary>
    /// Raised when every folder of a mailbox is read
    /// </summary>
    public class ClsMailboxCompletion
    {
        public string m_strMailboxName;
    }

    public class ClsFolderCompletion
    {
    }

    public class POCParam
    {
    }
}
