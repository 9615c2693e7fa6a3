/*
 * Converts between the '|'-separated text commands exchanged with the service and CommondStructure
 * objects. AnalyzeResponseCommand splits a received response such as "RP01|12" into a code and,
 * depending on the code, an int, string, string array or object array parameter; the listener
 * calls it on pool threads for each message it reads. AssembleRequestCommand does the reverse for
 * outgoing requests and produces the text that the transmitter frames and writes to the pipe. Both
 * methods are static and keep no state, so they can be called from any thread.
 */
using System;
using EvveNex.Command;

namespace EvveNex.ClientCommand {
    /// <summary>
    /// 分析Command 文本并还原
    /// （拆分及参数转换）
    /// </summary>
    public class ClientCommandAnalysis {
        /// <summary>
        /// 解析接收的命令
        /// </summary>
        public static CommondStructure AnalyzeResponseCommand(string commondText) {
            // Null or empty text yields null, which callBackProcess treats as nothing to report;
            // any other input, including an unknown code, yields a structure.
            if (string.IsNullOrEmpty(commondText)) {
                return null;
            }

            // Fields are split on every '|', so a text parameter that itself contains '|' adds
            // fields and fails the exact field-count checks below: "RP07|a|b" has three fields and
            // leaves CommondParas unassigned.
            string[] commondArray = commondText.Split('|');
            if (commondArray.Length == 0)
                return null;

            // The first field is the code; any later fields are its parameters.
            string commondCode = commondArray[0];
            CommondStructure structure = new CommondStructure() {
                Code = commondCode,
                CommondType = CommondTypes.Response
            }; //初始化命令结构体

            // Each case checks the exact field count before reading parameters, and on a count
            // mismatch or a failed parse only Description is set. For example "RP01|12" gives the
            // int 12, while "RP01|x" or "RP01" leaves CommondParas unassigned.
            switch (commondCode) {
                case "RP01": { //返回要匹配邮件数量
                        structure.Description = "Response Analyze Emails Count";
                        if (commondArray.Length == 2) { //返回需要药分析的数量
                            int emailsCount;
                            if (int.TryParse(commondArray[1], out emailsCount)) {
                                structure.CommondParas = emailsCount; //转化参数为整数
                            }
                        }
                    }
                    break;
                case "RP02": { //返回开始分析的邮件序号
                        structure.Description = "Response Analyze Serial Number";
                        if (commondArray.Length == 2) {
                            int serialNumber;
                            if (int.TryParse(commondArray[1], out serialNumber)) {
                                structure.CommondParas = serialNumber; //转化参数为整数
                            }
                        }
                    }
                    break;
                // RP03, RP04, RP07 to RP09, RPF01 and RPF02 pass the second field through as the
                // raw string, with no parsing.
                case "RP03": { //返回分析时的主题
                        structure.Description = "Response Analyze Subject";
                        if (commondArray.Length == 2) {
                            structure.CommondParas = commondArray[1];
                        }
                    }
                    break;
                case "RP04": {
                        structure.Description = "Response Analyze Error";
                        if (commondArray.Length == 2) {
                            structure.CommondParas = commondArray[1];
                        }
                    }
                    break;
                case "RP05": {
                        // RP05 carries one numeric email ID stored as an int, whereas RP0500 below
                        // returns its values as strings.
                        structure.Description = "Response Analyze OnlyOneComplated";
                        if (commondArray.Length == 2) {
                            int emailID;
                            if (int.TryParse(commondArray[1], out emailID)) {
                                structure.CommondParas = emailID; //转化参数为整数
                            }
                        }
                    } break;
                case "RP0500": {
                        structure.Description = "Response Analyze OnlyOneIntoDBComplated";
                        // The result is a string array with the email ID in text form.
                        // "RP0500|3|abc" gives {"3","abc"}, but only if the email ID parses.
                        if (commondArray.Length == 3) {
                            int emailID;
                            if (int.TryParse(commondArray[1], out emailID)) {
                                string entryID = commondArray[2];
                                string[] paras = { emailID.ToString(), entryID };
                                structure.CommondParas = paras; //转化参数为整数
                            }
                        }
                    } break;
                case "RP06": { //返回分析结束
                        structure.Description = "Response Analyze Full Complated";
                        // The return values of the TryParse calls below are ignored, so a field
                        // that fails to parse becomes 0 instead of dropping the command.
                        // "RP06|SimpleAnalyze|10|9|x" gives {"SimpleAnalyze",10,9,0.0}.
                        if (commondArray.Length == 5) {
                            string analyzeType = commondArray[1];
                            int totalTimeConsuming,
                                totalEmails;
                            double analysisSpeed;

                            int.TryParse(commondArray[2], out totalTimeConsuming);
                            int.TryParse(commondArray[3], out totalEmails);
                            double.TryParse(commondArray[4], out analysisSpeed);
                            // The service sends {analyze type, seconds, emails, speed}: handlers
                            // take (string, int, int, double).
                            object[] paras = { analyzeType, totalTimeConsuming, totalEmails, analysisSpeed }; //转化参数

                            structure.CommondParas = paras;
                        }
                    }
                    break;
                case "RP07": { //返回Service 向客户端发送消息
                        structure.Description = "Response  Message";
                        if (commondArray.Length == 2) {
                            structure.CommondParas = commondArray[1];
                        }
                    }
                    break;
                case "RP08": { //返回Service 向客户端发送消息
                        structure.Description = "Response  Debug";
                        if (commondArray.Length == 2) {
                            structure.CommondParas = commondArray[1];
                        }
                    }
                    break;
                case "RP09": { //返回Service 向客户端发送消息
                        structure.Description = "Response  Error";
                        if (commondArray.Length == 2) {
                            structure.CommondParas = commondArray[1];
                        }
                    }
                    break;
                // RP10 to RP12 ignore any further fields and always set a fixed state string, so
                // "RP10" alone is enough.
                case "RP10": { //返回Service 处于自由状态
                        structure.Description = "Response  Service state Free";
                        structure.CommondParas = "Free";
                    }
                    break;
                case "RP11": { //返回Service 处于分析状态
                        structure.Description = "Response  Service state Analyzing";
                        structure.CommondParas = "Analyzing";
                    }
                    break;
                case "RP12": { //返回Service 处于暂停状态
                        structure.Description = "Response  Service state Pasue";
                        structure.CommondParas = "Pasue";
                    }
                    break;
                // RP0600 carries no parameter; only Description is set, whatever follows the code.
                case "RP0600": { //返回阻塞
                        structure.Description = "Response Analyze Blocked";
                    }
                    break;
                case "RPF01": { //返回从FolderName开始分析文件夹
                        structure.Description = "Response  Service  Start Analyze Folder ";
                        if (commondArray.Length == 2) {
                            structure.CommondParas = commondArray[1];
                        }
                    }
                    break;
                case "RPF02": { //返回从FolderName分析文件夹完成并开始写入数据库，应停止之前的计数器
                        structure.Description = "Response  Service Folder Analyze Complated";
                        if (commondArray.Length == 2) {
                            structure.CommondParas = commondArray[1];
                        }
                    }
                    break;
                case "RPF0101": { //返回Service 需要分析的文件夹，以及结束时间
                        structure.Description = "Response  Service  need Analyze Folder ";
                        // Exactly four fields are needed. The store ID, folder ID and folder name stay
                        // as the raw strings sent by the service.
                        if (commondArray.Length == 4) {
                            string storeID = commondArray[1];
                            string folderID = commondArray[2];
                            string folderName = commondArray[3];
                            string[] folder = { storeID, folderID, folderName };
                            structure.CommondParas = folder;
                        }
                    }
                    break;

                // The count is wrapped in a one-element string array, so "RPF0102|4" gives {"4"}
                // rather than a string or an int.
                case "RPF0102": { //返回Service 需要分析的文件夹的数量
                        structure.Description = "Response Service need Analyze Folder Count ";
                        if (commondArray.Length == 2) {
                            string folderCount = commondArray[1];
                            string[] folders = { folderCount };
                            structure.CommondParas = folders;
                        }
                    }
                    break;
                // Unlike RP01 and RP02, this count and the serial number in RPF04 stay strings, so
                // handlers receive text such as "25" rather than an int.
                case "RPF03": { //返回Service 需要分析的文件夹的邮件数量
                        structure.Description = "Response  Service  Analyze Folder Emails Count";
                        if (commondArray.Length == 2) {
                            structure.CommondParas = commondArray[1];
                        }
                    }
                    break;
                case "RPF04": { //返回Service 需要分析的文件夹当前处理的序号
                        structure.Description = "Response  Service  Analyze Folder Serial Number";
                        if (commondArray.Length == 2) {
                            structure.CommondParas = commondArray[1];
                        }
                    }
                    break;

                // Unknown codes end up here, and the structure is still returned with only Code
                // and CommondType set.
                default:
                    break;
            }

            return structure;
        }

        /// <summary>
        /// 组装命令
        /// </summary>
        public static string AssembleRequestCommand(string commondCode, object commondPara) {
            // An empty code yields an empty string, which SendCommand takes as nothing to send.
            if (string.IsNullOrEmpty(commondCode)) {
                return string.Empty;
            }

            // The separator is always appended, so a code with no parameters is sent with a
            // trailing '|': "RQ01" becomes "RQ01|".
            string commondText = commondCode + "|";

            // Only RQ05, RQ0500 and RQ0501 add parameters; every other code, listed or not, is
            // returned as the code plus '|'.
            switch (commondCode) {
                case "RQ01": { //要求返回要匹配邮件数量
                        break;
                    }
                case "RQ02": { //请求返回开始分析的邮件序号
                        break;
                    }
                case "RQ03": { //请求返回分析时的主题
                        break;
                    }
                case "RQ04": {//请求返回分析时的错误
                        break;
                    }
                case "RQ05": //请求返回服务分析一次完成并开始写入数据
                case "RQ0500": //请求返回服务分析一次成功并且写完数据库
                case "RQ0501": {//请求返回分析邮件的数据库ID
                        // A null parameter passes this cast and is sent without parameters, while
                        // an object of another type makes the cast throw InvalidCastException.
                        // With RQ0500, {"3","abc"} gives "RQ0500|3|abc"; an array of any other
                        // length adds nothing.
                        string[] commondParas = (string[])commondPara;
                        if (commondParas != null && commondParas.Length == 2) { //有参数
                            commondText += commondParas[0] + "|" + commondParas[1];
                        }
                        break;
                    }
                case "RQ06": {//请求返回分析一轮完成
                        break;
                    }
                case "RQ07": { //Service 向客户端发送消息
                        break;
                    }
                case "RQ08": { //Service 向客户端发送消息
                        break;
                    }
                case "RQ09": { //Service 向客户端发送消息
                        break;
                    }

                default:
                    break;
            }

            // The returned text has no length prefix; SendCommand adds the 4-byte length when it
            // writes it.
            return commondText;
        }
    }
}
