using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace EMEClassLibrary
{
    /// <summary>
    /// Writes mails as rows of an Excel workbook, one row per mail under a header row, through
    /// Excel's object model: Create makes a new workbook in the save folder, named after the Outlook
    /// folder; Append adds the rows to the workbook written last (or one the user picks).
    /// </summary>
    public class Export
    {
        public static readonly string[] Columns = { "From", "To", "CC", "Subject", "Received", "Body", "EntryID" };

        /// <summary>Marks a workbook as the exporter's (the reply add-in 022 looks for it in Comments).</summary>
        public const string WorkbookMark = "Manual,1";

        /// <summary>The mails of an Outlook folder, named by its path ("" = the explorer's current folder).</summary>
        public static void DoExport(Enums.ExportMode mode, string workingFolder, string storeID, Enums.EmailType emailType)
        {
            DoExport(mode, Utils.GetFolder(workingFolder, storeID), storeID, emailType);
        }

        public static void DoExport(Enums.ExportMode mode, Outlook.MAPIFolder workingFolder, string storeID, Enums.EmailType emailType)
        {
            ArrayList mails = new ArrayList();
            foreach (object item in workingFolder.Items)
            {
                Outlook.MailItem mail = item as Outlook.MailItem;
                if (mail != null && (emailType == Enums.EmailType.Normal || !mail.UnRead))
                {
                    mails.Add(mail);
                }
            }
            DoExport(mails, mode, workingFolder, storeID);
        }

        /// <summary>The given mails; saveFolder is the Outlook folder a new workbook is named after.</summary>
        public static void DoExport(ArrayList mails, Enums.ExportMode mode, Outlook.MAPIFolder saveFolder, string storeID)
        {
            Utils.ExportRunning = true;
            try
            {
                bool create = mode == Enums.ExportMode.Create;
                string file = create ? NewWorkbookPath(saveFolder.Name) : GetAppendWorkbook();
                if (file == null)
                {
                    return;
                }
                Excel.Application excel = new Excel.Application();
                excel.DisplayAlerts = false;
                Excel.Workbook book = create ? excel.Workbooks.Add() : excel.Workbooks.Open(file);
                Excel.Worksheet sheet = (Excel.Worksheet)book.Worksheets[1];
                int row = sheet.UsedRange.Rows.Count + 1;
                if (create)
                {
                    sheet.Name = saveFolder.Name;
                    book.Title = saveFolder.FullFolderPath;
                    book.Keywords = Path.GetFileNameWithoutExtension(file);
                    book.Comments = WorkbookMark;
                    WriteRow(sheet, 1, Columns);
                    row = 2;
                }
                foreach (Outlook.MailItem mail in mails)
                {
                    if (Utils.outlookExit)
                    {
                        break;
                    }
                    string from = string.IsNullOrEmpty(mail.SenderEmailAddress) || mail.SenderEmailAddress == mail.SenderName
                        ? mail.SenderName : mail.SenderName + " <" + mail.SenderEmailAddress + ">";
                    WriteRow(sheet, row++, new object[] { from, mail.To, mail.CC, mail.Subject, mail.ReceivedTime, mail.Body, mail.EntryID });
                }
                if (create)
                {
                    book.SaveAs(file);
                }
                else
                {
                    book.Save();
                }
                Utils.SetRegValue(Utils.RegKey, "LastExcelFile", file);
                excel.Visible = true;
            }
            finally
            {
                Utils.ExportRunning = false;
            }
        }

        private static void WriteRow(Excel.Worksheet sheet, int row, object[] values)
        {
            for (int c = 0; c < values.Length; c++)
            {
                ((Excel.Range)sheet.Cells[row, c + 1]).Value2 = values[c];
            }
        }

        /// <summary>"folder.xls" in the save folder, or "folder (2).xls" and on when that exists.</summary>
        private static string NewWorkbookPath(string folderName)
        {
            string dir = Utils.GetSaveExcelFolder();
            Directory.CreateDirectory(dir);
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                folderName = folderName.Replace(c, '_');
            }
            string file = Path.Combine(dir, folderName + ".xls");
            for (int n = 2; File.Exists(file); n++)
            {
                file = Path.Combine(dir, folderName + " (" + n + ").xls");
            }
            return file;
        }

        private static string GetAppendWorkbook()
        {
            string last = Utils.GetRegValue(Utils.RegKey, "LastExcelFile", "");
            if (File.Exists(last))
            {
                return last;
            }
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.InitialDirectory = Utils.GetSaveExcelFolder();
                dialog.Filter = "Excel (*.xls)|*.xls|*.*|*.*";
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }
    }
}
