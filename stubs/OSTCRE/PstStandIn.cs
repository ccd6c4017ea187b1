// Stand-in for the PST engine OSTCRE.dll (PrinoVex.Recovery.Email): no registry serves a PST
// library. No PST format is written: the writer records the folders and items that it is given,
// one tab-separated line each, in a plain text file at the .pst path, and the reader lists the
// folders recorded in such a file.
using System;
using System.Collections.Generic;
using System.IO;
using TORTEZA.Reader;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;

namespace PrinoVex.Recovery.Email
{
    public class OSTReaderFactory : IReaderFactory
    {
        public IReader CreateInstance(string p_strSourcePath, string p_strDestinationPath, string p_strGuid)
        {
            return new PSTReader { m_StrPstPath = p_strSourcePath };
        }
    }

    /// <summary>
    /// Lists the mailbox and the folders recorded in a file that PSTWriter wrote
    /// </summary>
    public class PSTReader : IReader
    {
        internal string m_StrPstPath;

        public event FolderItemsCompletion eFolderItemsCompletion;
        public event AttachmentFound eGetAttachment;
        public event FolderFound eGetFolder;
        public event MailFound eGetMail;
        public event MailboxFound eGetMailbox;
        public event UpdatePercentage eGetPercentage;

        public void Scan(ScanParams p_objScanParams)
        {
            eGetMailbox?.Invoke(new Mailbox { m_strMailboxName = Path.GetFileNameWithoutExtension(m_StrPstPath) });
            foreach (string l_Line in File.ReadAllLines(m_StrPstPath))
            {
                string[] l_Fields = l_Line.Split('\t');
                if (l_Fields[0] == "FOLDER")
                    eGetFolder?.Invoke(new Folder { m_folderPath = l_Fields[1], m_strFolderName = l_Fields[2], m_objFolderID = new FolderID { m_strFolderID = l_Fields[1] } });
            }
        }
    }

    public class PSTWriterFactory : IWriterFactory
    {
        public override IWriter CreateInstance(CreateWriterParams p_objParams)
        {
            if (p_objParams.objMode == TORTEZA.Writer.SysWriterCommon.Mode.Refresh || !File.Exists(p_objParams.p_strPath))
                File.WriteAllText(p_objParams.p_strPath, string.Empty);
            return new PSTWriter { m_StrPstPath = p_objParams.p_strPath };
        }
    }

    /// <summary>
    /// Records folders ("FOLDER path name") and items ("ITEM type folder subject") in the file
    /// </summary>
    public class PSTWriter : IWriter
    {
        internal string m_StrPstPath;
        private readonly HashSet<string> m_SetFolders = new HashSet<string>();

        public event ExportDriveFull OnExportDriveFull;
        public event ExportFailure OnExportFailure;
        public event ExportFileNameChanged onExportFileNameChanged;
        public event ExportSuccess OnExportSuccess;

        public bool DiskFullContinue { get; set; }

        public void AddFolder(Folder p_objFolder)
        {
            if (m_SetFolders.Add(p_objFolder.m_folderPath))
                File.AppendAllText(m_StrPstPath, "FOLDER\t" + p_objFolder.m_folderPath + "\t" + p_objFolder.m_strFolderName + Environment.NewLine);
        }

        public bool AddItem(Folder p_objFolder, CreateParams p_objParams)
        {
            GenericMessageItem l_objItem = p_objParams.objGenericMsgItem;
            ItemType l_Type = l_objItem is AppointmentItem ? ItemType.Calendar : l_objItem is ContactItem ? ItemType.Contact
                : l_objItem is DistListItem ? ItemType.DistList : ItemType.Mail;
            File.AppendAllText(m_StrPstPath, "ITEM\t" + l_Type + "\t" + (p_objFolder == null ? string.Empty : p_objFolder.m_folderPath)
                + "\t" + p_objParams.DestinationFileNameWithoutExtension + Environment.NewLine);
            OnExportSuccess?.Invoke(new ItemInfo { Type = l_Type });
            return true;
        }
    }
}
