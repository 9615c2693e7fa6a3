using System;
using System.Collections.Generic;

namespace GarneVo.AnalyzeMail
{
    /// <summary>
    /// Only holds the nested enums, so they are referenced as EnumAnalyzes.AnalyzeType and so on.
    /// </summary>
    public class EnumAnalyzes
    {
        public enum AnalyzeType
        {
            /// <summary>
            /// Auto analyze received emails
            /// </summary>
            AutoReceivedEmails,

            /// <summary>
            /// Auto analyze send emails
            /// </summary>
            AutoSendEmails,

            /// <summary>
            /// Analyzes selected, only new emails
            /// </summary>
            ProcessNewEmails,

            /// <summary>
            /// Analyzes selected, replace existing email information if necessary.
            /// </summary>
            SelectedAnalyze,

            /// <summary>
            /// Keep the latest emails
            /// </summary>
            KeepLatestEmails,

            /// <summary>
            /// Process Selected Emails
            /// </summary>
            ProcessSelectedEmails,

            /// <summary>
            /// Process selected Appointment email
            /// </summary>
            ProcessAppointmentEmail
        }

        /// <summary>
        /// Reported to the progress UI through ProgressStatus.AnalyzeState.
        /// </summary>
        public enum AnalyzeStates
        {
            /// <summary>
            /// Ready to Analyze
            /// </summary>
            ReadyAnalyze,

            /// <summary>
            /// Building Html
            /// </summary>
            BuildingHtml,

            /// <summary>
            /// Create Thread Mail
            /// </summary>
            CreateThreadMail,

            /// <summary>
            /// Move Email
            /// </summary>
            MoveEmail,

            /// <summary>
            /// Error
            /// </summary>
            Error,

            /// <summary>
            /// Analyze finished
            /// </summary>
            Finished
        }

        public enum SelectType
        {
            Emails,
            Selection,
            Folders
        }

        public enum ProcessingOption
        {
            OnlyNewEmails,
            RebuildAllEmails
        }

        public enum AnalyzeTimeframe
        {
            Last30Days,
            Last60Days,
            AllEmails
        }

    }
    /// <summary>
    /// These are structs, so assignment copies them. A List field is still shared between copies.
    /// </summary>
    public class StructAnalyzes
    {
        public struct AnalyzeParameters
        {
            public EnumAnalyzes.AnalyzeType CurrentAnalyzeType;
        }

        /// <summary>
        /// Has the same name as the enum EnumAnalyzes.AnalyzeType, and its Type field holds that
        /// enum.
        /// </summary>
        public struct AnalyzeType
        {
            public EnumAnalyzes.AnalyzeType Type;
            //mail entryid
            public string EntryID;
            /// <summary>
            /// Paired with EntryID to identify the mail.
            /// </summary>
            public string StroeID;            
        }

        /// <summary>
        /// FoldersEntryID is only a reference, so copies of these options share and can change one
        /// list.
        /// </summary>
        public struct AnalyzeMailOptions
        {
           
            public EnumAnalyzes.SelectType SelectType;
            public EnumAnalyzes.ProcessingOption ProcessingOption;
            //folder entryid
            public List<string> FoldersEntryID;
            public string FolderStoreID;
            public EnumAnalyzes.AnalyzeTimeframe AnalyzeTimeframe;
        }

        /// <summary>
        /// The error fields match the description and entry ID that frmProgressBar.AppendError
        /// takes.
        /// </summary>
        public struct ProgressStatus
        {
            public string Subject;
            public string Progress;
            public string ErrorDescription;
            public string ErrorMailEntryID;

            public EnumAnalyzes.AnalyzeStates AnalyzeState;
        }
    }
}
