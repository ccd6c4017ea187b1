using System;
using System.Collections.Generic;
using identity = System.Security.Principal.WindowsIdentity;
using principle = System.Security.Principal.WindowsPrincipal;
using TORTEZA.SysMessagingItems;
using MessagingHelper.Config;
using System.IO.Compression;
using System.Xml.Serialization;
using log4net;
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

    [Serializable]
    public class FolderEntry
    {
        public string FolderPath;
        public string Folder_id;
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
}
