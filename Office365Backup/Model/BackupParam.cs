/*
 * Holds the settings for one backup run as plain mutable fields: credentials, output folder and
 * format, which item kinds to include, and an optional date range. The constructor only sets
 * defaults and nothing here checks the values.
 */
using System;

namespace Office365Backup.Model
{
    internal class BackupParam
    {
        #region Of Struct 

        internal enum BackupOptionEnum
        {
            PST,
            EML
        }
        
        internal enum NamingConvention
        {
            Subject,
            Subject_From,
            Subject_DateTimeDDMMYYYY,
            Subject_DateTimeMMDDYYYY,
            Subject_DateTimeYYYYMMDD,
            DateTimeDDMMYYYY_Subject,
            DateTimeMMDDYYYY_Subject,
            DateTimeYYYYMMDD_Subject,
            From_Subject,
            From_DateTimeDDMMYYYY_Subject
        }

        #endregion

        #region Member Variables

        internal string adminID;
        internal string userID;
        internal string password;
        internal string destinationPath;
        /// <summary>
        /// This field is not set in the constructor, so it starts at the enum's zero value, PST.
        /// </summary>
        internal BackupOptionEnum BackupOption;
        internal int selectedIndex;
        internal bool useDateFilter;
        internal bool startBackup;
        internal bool mails;
        internal bool contacts;
        internal bool calendar;
        internal DateTime fromDate;
        internal DateTime todate;
         
        #endregion

        #region Constructor

        public BackupParam()
        {
            adminID = null;
            userID = null;
            password = null;
            destinationPath = null;
            // Starts at -1, which matches no zero-based position.
            selectedIndex = -1;
            useDateFilter = false;
            startBackup = false;
            mails = true;
            contacts = true;
            calendar = true;
            // Both dates start at DateTime.MinValue while useDateFilter is false, so the flag, not
            // the dates, shows whether a range was set.
            fromDate = DateTime.MinValue;
            todate = DateTime.MinValue;
        }

        #endregion
    }
}
