// Stand-in for the EWS Managed API (Microsoft.Exchange.WebServices) and Exchange Online together:
// no registry serves the EWS client. It holds only the members that Office365Backup and
// ReaderOffice365 call, and serves the mailboxes of the folder named by the environment variable
// O365_STORE: one folder a mailbox, named by its address, holding "Top of Information Store" and
// its folders; items as files: .eml mail, .ics events, .vcf contacts (KIND:group for a group).
// A missing store is a lost connection (ServiceRequestException); sign-in is not rebuilt: any
// password is taken, an account with no mailbox in the store is refused.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum WellKnownFolderName { MsgFolderRoot, Root }
    public enum ConnectingIdType { SmtpAddress }

    public class ServiceRequestException : Exception
    {
        public ServiceRequestException(string p_Message) : base(p_Message) { }
    }

    public class ServiceResponseException : Exception
    {
        public ServiceResponseException(string p_Message) : base(p_Message) { }
    }

    public class ServiceVersionException : Exception
    {
    }

    public abstract class ExchangeCredentials
    {
        internal string m_UserName;
    }

    public class WebCredentials : ExchangeCredentials
    {
        /// <summary>
        /// The password is ignored in this stub, which admits any account that has a mailbox
        /// folder, unlike EWS, which sends the password to the server to sign in.
        /// </summary>
        public WebCredentials(string p_UserName, string p_Password)
        {
            m_UserName = p_UserName;
        }
    }

    public class ImpersonatedUserId
    {
        internal string m_Address;

        public ImpersonatedUserId(ConnectingIdType p_IdType, string p_Address)
        {
            m_Address = p_Address;
        }
    }

    public class ExchangeService
    {
        public ExchangeCredentials Credentials { get; set; }
        /// <summary>
        /// Url is never read in this stub, whereas EWS sends every request to this address.
        /// </summary>
        public Uri Url { get; set; }
        public ImpersonatedUserId ImpersonatedUserId { get; set; }

        /// <summary>
        /// The folder of the mailbox that a request reaches, after the checks Exchange makes
        /// </summary>
        internal string MailboxPath()
        {
            string l_Store = Environment.GetEnvironmentVariable("O365_STORE");
            if (string.IsNullOrEmpty(l_Store) || !Directory.Exists(l_Store))
                throw new ServiceRequestException("The request failed. Unable to connect to the remote server");
            if (Credentials == null || !Directory.Exists(Path.Combine(l_Store, Credentials.m_UserName)))
                throw new ServiceRequestException("The request failed. The remote server returned an error: (401) Unauthorized.");
            if (ImpersonatedUserId == null)
                return Path.Combine(l_Store, Credentials.m_UserName);
            if (!Directory.Exists(Path.Combine(l_Store, ImpersonatedUserId.m_Address)))
                throw new ServiceResponseException("The impersonation principal name is invalid.");
            return Path.Combine(l_Store, ImpersonatedUserId.m_Address);
        }
    }

    public class PropertyDefinitionBase
    {
    }

    public static class ItemSchema
    {
        public static readonly PropertyDefinitionBase MimeContent = new PropertyDefinitionBase();
    }

    public class PropertySet
    {
        /// <summary>
        /// The listed properties are ignored in this stub, unlike EWS, where they choose what Load
        /// fetches.
        /// </summary>
        public PropertySet(params PropertyDefinitionBase[] p_Properties) { }
    }

    public abstract class PagedView
    {
        public int PageSize { get; set; }
        public int Offset { get; set; }

        protected PagedView(int p_PageSize, int p_Offset)
        {
            PageSize = p_PageSize;
            Offset = p_Offset;
        }
    }

    public class FolderView : PagedView
    {
        public FolderView(int p_PageSize, int p_Offset) : base(p_PageSize, p_Offset) { }
    }

    public class ItemView : PagedView
    {
        public ItemView(int p_PageSize, int p_Offset) : base(p_PageSize, p_Offset) { }
    }

    /// <summary>
    /// One page of a search, and whether more pages follow
    /// </summary>
    public class FindResults<T> : IEnumerable<T>
    {
        private readonly List<T> m_Items;
        public bool MoreAvailable { get; private set; }

        internal FindResults(IEnumerable<T> p_All, PagedView p_View)
        {
            List<T> l_All = p_All.ToList();
            m_Items = l_All.Skip(p_View.Offset).Take(p_View.PageSize).ToList();
            MoreAvailable = p_View.Offset + m_Items.Count < l_All.Count;
        }

        public IEnumerator<T> GetEnumerator() { return m_Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return m_Items.GetEnumerator(); }
    }

    public class FindFoldersResults : FindResults<Folder>
    {
        internal FindFoldersResults(IEnumerable<Folder> p_All, PagedView p_View) : base(p_All, p_View) { }
    }

    public class FindItemsResults<T> : FindResults<T>
    {
        internal FindItemsResults(IEnumerable<T> p_All, PagedView p_View) : base(p_All, p_View) { }
    }

    public class FolderId
    {
        public string UniqueId { get; internal set; }
    }

    /// <summary>
    /// A mailbox folder: a directory of the store
    /// </summary>
    public class Folder
    {
        private readonly ExchangeService m_Service;
        private readonly string m_Path;

        internal Folder(ExchangeService p_Service, string p_Path)
        {
            m_Service = p_Service;
            m_Path = p_Path;
        }

        public static Folder Bind(ExchangeService p_Service, WellKnownFolderName p_Name)
        {
            // The folder name is ignored in this stub: Root and MsgFolderRoot both give Top of
            // Information Store, while in EWS Root is a different folder above it.
            return new Folder(p_Service, Path.Combine(p_Service.MailboxPath(), "Top of Information Store"));
        }

        /// <summary>
        /// UniqueId is the folder's full path in this stub, not an opaque id issued by Exchange.
        /// </summary>
        public FolderId Id { get { return new FolderId { UniqueId = Path.GetFullPath(m_Path) }; } }
        public string DisplayName { get { return Path.GetFileName(m_Path); } }
        public int ChildFolderCount { get { return Directory.GetDirectories(Reach()).Length; } }

        public string FolderClass
        {
            get
            {
                string[] l_Files = Directory.GetFiles(Reach());
                if (l_Files.Any(f => f.EndsWith(".ics", StringComparison.OrdinalIgnoreCase)))
                    return "IPF.Appointment";
                if (l_Files.Any(f => f.EndsWith(".vcf", StringComparison.OrdinalIgnoreCase)))
                    return "IPF.Contact";
                return "IPF.Note";
            }
        }

        public FindFoldersResults FindFolders(FolderView p_View)
        {
            return new FindFoldersResults(Directory.GetDirectories(Reach()).OrderBy(d => d, StringComparer.Ordinal)
                .Select(d => new Folder(m_Service, d)), p_View);
        }

        public FindItemsResults<Item> FindItems(ItemView p_View)
        {
            return new FindItemsResults<Item>(Directory.GetFiles(Reach()).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Item.FromFile(m_Service, f)).Where(i => i != null), p_View);
        }

        /// <summary>
        /// Checks the connection again, as each request to the server does
        /// </summary>
        private string Reach()
        {
            m_Service.MailboxPath();
            if (!Directory.Exists(m_Path))
                throw new ServiceResponseException("The specified folder could not be found in the store.");
            return m_Path;
        }
    }

    public class MimeContent
    {
        public byte[] Content { get; internal set; }
    }

    public class EmailAddress
    {
        public string Name { get; internal set; }
        public string Address { get; internal set; }
    }

    /// <summary>
    /// An item: a file of the store, whose header lines give its properties
    /// </summary>
    public class Item
    {
        protected ExchangeService m_Service;
        protected string m_Path;
        protected Dictionary<string, string> m_Fields;

        public string Subject { get; protected set; }
        public MimeContent MimeContent { get; private set; }

        internal static Item FromFile(ExchangeService p_Service, string p_Path)
        {
            string l_Ext = Path.GetExtension(p_Path).ToLowerInvariant();
            Dictionary<string, string> l_Fields = ReadFields(p_Path, l_Ext == ".eml" ? ':' : ';');
            Item l_Item;
            if (l_Ext == ".eml")
                l_Item = new EmailMessage(l_Fields);
            else if (l_Ext == ".ics")
                l_Item = new Appointment(l_Fields);
            else if (l_Ext == ".vcf" && Field(l_Fields, "KIND").ToLowerInvariant() == "group")
                l_Item = new ContactGroup(l_Fields);
            else if (l_Ext == ".vcf")
                l_Item = new Contact(l_Fields);
            else
                return null;
            l_Item.m_Service = p_Service;
            l_Item.m_Path = p_Path;
            return l_Item;
        }

        /// <summary>
        /// Loads the MIME content of the item
        /// </summary>
        public void Load(PropertySet p_PropertySet)
        {
            m_Service.MailboxPath();
            // The whole file is always read as MIME content, whatever the PropertySet names,
            // unlike EWS, which loads the properties it is given.
            MimeContent = new MimeContent { Content = File.ReadAllBytes(m_Path) };
        }

        /// <summary>
        /// Reads "NAME: value" header lines (mail) or "NAME;params:value" lines (iCalendar, vCard)
        /// </summary>
        private static Dictionary<string, string> ReadFields(string p_Path, char p_ParamSeparator)
        {
            Dictionary<string, string> l_Fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string l_Line in File.ReadLines(p_Path, Encoding.UTF8))
            {
                if (p_ParamSeparator == ':' && l_Line.Length == 0)
                    break;
                int l_Colon = l_Line.IndexOf(':');
                if (l_Colon <= 0)
                    continue;
                string l_Name = l_Line.Substring(0, l_Colon).Split(p_ParamSeparator)[0].Trim();
                if (!l_Fields.ContainsKey(l_Name))
                    l_Fields[l_Name] = l_Line.Substring(l_Colon + 1).Trim();
            }
            return l_Fields;
        }

        protected static string Field(Dictionary<string, string> p_Fields, string p_Name)
        {
            string l_Value;
            return p_Fields.TryGetValue(p_Name, out l_Value) ? l_Value : string.Empty;
        }

        protected static DateTime Date(string p_Value)
        {
            DateTime l_Date;
            string[] l_Formats = { "yyyyMMdd'T'HHmmss'Z'", "yyyyMMdd'T'HHmmss", "yyyyMMdd" };
            if (DateTime.TryParseExact(p_Value, l_Formats, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out l_Date))
                return l_Date;
            DateTimeOffset l_Offset;
            if (DateTimeOffset.TryParse(p_Value.Split('(')[0].Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out l_Offset))
                return l_Offset.UtcDateTime;
            return DateTime.MinValue;
        }
    }

    public class EmailMessage : Item
    {
        public EmailAddress From { get; private set; }
        public DateTime DateTimeReceived { get; private set; }
        public DateTime DateTimeSent { get; private set; }

        internal EmailMessage(Dictionary<string, string> p_Fields)
        {
            Subject = Field(p_Fields, "Subject");
            string l_From = Field(p_Fields, "From");
            int l_Open = l_From.IndexOf('<');
            From = l_From.Length == 0 ? null : l_Open < 0 ? new EmailAddress { Address = l_From }
                : new EmailAddress { Name = l_From.Substring(0, l_Open).Trim().Trim('"'), Address = l_From.Substring(l_Open + 1).TrimEnd('>') };
            // Both times come from the Date header in this stub, so they are always equal, whereas
            // Exchange keeps the sent and received times as separate properties.
            DateTimeSent = DateTimeReceived = Date(Field(p_Fields, "Date"));
        }
    }

    public class Appointment : Item
    {
        public DateTime Start { get; private set; }

        internal Appointment(Dictionary<string, string> p_Fields)
        {
            Subject = Field(p_Fields, "SUMMARY");
            Start = Date(Field(p_Fields, "DTSTART"));
        }
    }

    public class Contact : Item
    {
        internal Contact(Dictionary<string, string> p_Fields)
        {
            Subject = Field(p_Fields, "FN");
        }
    }

    public class ContactGroup : Item
    {
        internal ContactGroup(Dictionary<string, string> p_Fields)
        {
            Subject = Field(p_Fields, "FN");
        }
    }
}
