/*
 * Defines the contract for writer plug-ins. A plug-in derives a factory from IWriterFactory, whose
 * CreateInstance takes a CreateWriterParams holding the mode, the path and the size limit and
 * returns an IWriter. The caller then passes folders to AddFolder and items to AddItem, each item
 * wrapped in a CreateParams with its destination names, and the writer reports success, failure, a
 * full drive or a renamed file through its events.
 */
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer.SysWriterCommon;

namespace TORTEZA.Writer
{
    public delegate void ExportDriveFull();
    public delegate void ExportFailure(ItemInfo p_objItemInfo);
    public delegate void ExportFileNameChanged(ExportFileInfo p_objEptFileInfo);
    public delegate void ExportSuccess(ItemInfo p_objItemInfo);

    public class ItemInfo
    {
        public ItemType Type;
    }

    public class ExportFileInfo
    {
        public string OriginalFileName;
        public string ChangedFileName;
    }

    /// <summary>
    /// A writer that exports folders and items to a file
    /// </summary>
    public interface IWriter
    {
        event ExportDriveFull OnExportDriveFull;
        event ExportFailure OnExportFailure;
        event ExportFileNameChanged onExportFileNameChanged;
        event ExportSuccess OnExportSuccess;

        bool DiskFullContinue { get; set; }
        bool AddItem(Folder p_objFolder, CreateParams p_objParams);
        void AddFolder(Folder p_objFolder);
    }

    /// <summary>
    /// Base of the factory class that a writer plug-in holds
    /// </summary>
    public abstract class IWriterFactory
    {
        /// <summary>
        /// IWriterFactory is an abstract class, so a plug-in derives from it and overrides
        /// CreateInstance rather than implementing an interface.
        /// </summary>
        public abstract IWriter CreateInstance(CreateWriterParams p_objParams);
    }
}

namespace TORTEZA.Writer.SysWriterCommon
{
    /// <summary>
    /// This Mode is a different type from TORTEZA.Reader.Mode; a file that imports both namespaces
    /// has to qualify the name.
    /// </summary>
    public enum Mode
    {
        Refresh,
        Resume
    }

    public enum ItemType
    {
        Mail,
        Calendar,
        Contact,
        DistList
    }

    public class CreateWriterParams
    {
        public Mode objMode;
        public string p_strPath;
        public long SizeLimit;
    }

    public class CreateParams
    {
        public GenericMessageItem objGenericMsgItem;
        public string DestinationFileNameWithoutExtension;
        public string DestinationFolderPath;
        public string ShortFolderPath;
    }
}
