/*
 * Turns pipe text into command objects and builds reply text, using '|' as the field separator.
 * AnalyzeRequestCommand splits an incoming request and keeps the first field as the command code.
 * It then fills in a description, and for three request codes it also stores two parameters;
 * ServiceCommandListener calls it on every message it reads. AssembleResponseCommand works the
 * other way for outgoing replies: it writes the code, a '|' and then parameter text whose shape
 * depends on the code, and ServiceCommandTransmitter sends that string. Neither method keeps
 * state; each works only on its arguments.
 */
using System;

using EvveNex.Command;

namespace EvveNex.ServiceCommand
{
    public static class ServiceCommandAnalysis
    {
        /// <summary>
        /// Returns null only for null or empty text. Any other text gives a Request-typed structure
        /// whose Code is the first field, even when that code is not recognised; for such codes
        /// Description and CommondParas are not assigned here.
        /// </summary>
        public static CommondStructure AnalyzeRequestCommand(string commondText)
        {
            if (string.IsNullOrEmpty(commondText))
                return null;

            CommondStructure result = null;

            // For example, "RQ05|12|3" splits into "RQ05", "12" and "3"; text with no '|' gives a
            // single field holding the whole text.
            var commondPacket = commondText.Split('|');

            if (commondPacket.Length == 0)
                return null;

            var commondCode = commondPacket[0];
            result = new CommondStructure();
            result.Code = commondCode;
            result.CommondType = CommondTypes.Request;

            // Matching is exact and case-sensitive, so "rq01" or a code with trailing spaces falls
            // through to default.
            switch (commondCode)
            {
                case "RQ01":
                    result.Description = "Reuquest Sample Analyze";
                    break;
                case "RQ02":
                    result.Description = "Analyze Default Store";
                    break;
                case "RQ03":
                    result.Description = "Full Analyze";
                    break;
                case "RQ04":
                    result.Description = "Selection Analyze";
                    break;
                case "RQ05":
                    result.Description = "OnlyOne Analyze";

                    // Parameters are set only when exactly three fields arrive, stored as entry ID
                    // then store ID; "RQ05|12" or "RQ05|12|3|x" keeps the code but leaves
                    // CommondParas unassigned.
                    if (commondPacket.Length == 3)
                    {
                        string entryID = commondPacket[1];
                        string storeID = commondPacket[2];

                        string[] commondParas = { entryID, storeID };

                        result.CommondParas = commondParas;
                    }
                    break;
                case "RQ0500":
                    result.Description = "Auto Received Analyze";

                    // Same three-field rule as RQ05; the second and third fields are kept in order
                    // as entry ID then store ID.
                    if (commondPacket.Length == 3)
                    {
                        string entryID = commondPacket[1];
                        string storeID = commondPacket[2];

                        string[] commondParas = { entryID, storeID };

                        result.CommondParas = commondParas;
                    }

                    break;
                case "RQ0501":
                    result.Description = "Auto Send Analyze";

                    // Same three-field rule again; empty fields still count, so "RQ0501||" stores
                    // two empty strings.
                    if (commondPacket.Length == 3)
                    {
                        string entryID = commondPacket[1];
                        string storeID = commondPacket[2];

                        string[] commondParas = { entryID, storeID };

                        result.CommondParas = commondParas;
                    }

                    break;
                case "RQ06":
                    result.Description = "Request Pause";
                    break;
                case "RQ07":
                    result.Description = "Request Continue";
                    break;
                case "RQ08":
                    result.Description = "Request End";
                    break;
                case "RQ09":
                    result.Description = "Request Disply Analyze Progress";
                    break;
                case "RQ10":
                    result.Description = "Request End Service";
                    break;
                // Unknown codes still return a non-null structure carrying only Code and
                // CommondType.
                default:
                    break;
            }

            return result;
        }


        #region Response Command
        /// <summary>
        /// 组合响应类命令
        /// </summary>
        public static string AssembleResponseCommand(string commondCode, object commondPara)
        {
            // A null or empty code returns an empty string, which SendCommand treats as nothing to
            // send.
            if (string.IsNullOrEmpty(commondCode))
                return string.Empty;

            // The separator is added before the switch, so codes without a parameter, unknown
            // codes, and array cases whose length check fails all end in a trailing '|', e.g.
            // "RP10|".
            string message = commondCode + "|";

            switch (commondCode)
            {
                case "RP01":
                    // Convert.ToInt32 turns a null parameter into 0, so RP01 with null gives
                    // "RP01|0". It throws when the text is not a number or is outside the int
                    // range.
                    int emailsCount = Convert.ToInt32(commondPara);
                    message += emailsCount.ToString();
                    break;
                case "RP02":
                    int serialNumber = Convert.ToInt32(commondPara);
                    message += serialNumber.ToString();
                    break;
                case "RP03":
                    // Convert.ToString turns null into an empty string, giving "RP03|". The text
                    // is appended as is, so a '|' inside it shows up as an extra field on the
                    // reading side.
                    string subject = Convert.ToString(commondPara);
                    message += subject;
                    break;
                case "RP04":
                    string errorText = Convert.ToString(commondPara);
                    message += errorText;
                    break;
                case "RP05":
                    int emailID = Convert.ToInt32(commondPara);
                    message += emailID.ToString();
                    break;
                case "RP0500":
                    if (commondPara != null)
                    {
                        // The cast needs a string array; any other non-null type throws
                        // InvalidCastException. Two elements give "RP0500|a|b", and any other
                        // count leaves just "RP0500|".
                        string[] reponseInfo = (string[])commondPara;
                        if (reponseInfo.Length == 2)
                        {
                            message += reponseInfo[0] + "|" + reponseInfo[1];
                        }
                    }
                    break;
                case "RP06":
                    if (commondPara != null)
                    {
                        string[] reponseInfo = (string[])commondPara;
                        // Only a four-element array is written, joined as four '|'-separated
                        // fields after the code.
                        if (reponseInfo.Length == 4)
                        {
                            message += reponseInfo[0] + "|" + reponseInfo[1] + "|" + reponseInfo[2] + "|" + reponseInfo[3];
                        }
                    }
                    break;
                case "RP07":
                    string promptMessage = Convert.ToString(commondPara);
                    message += promptMessage;
                    break;
                case "RP08":
                    string debugText = Convert.ToString(commondPara);
                    message += debugText;
                    break;
                case "RP09":
                    message += Convert.ToString(commondPara);
                    break;
                case "RP0600":
                    //无参数
                    break;
                case "RP10":
                    //无参数
                    break;
                case "RP11":
                    //无参数
                    break;
                case "RP12":
                    //无参数
                    break;
                case "RPF01":
                    string startFolderID = Convert.ToString(commondPara);
                    message += startFolderID;
                    break;
                case "RPF0101":
                    if (commondPara != null)
                    {
                        string[] reponseInfo = (string[])commondPara;
                        // Only a three-element array is written, e.g. "RPF0101|a|b|c".
                        if (reponseInfo.Length == 3)
                        {
                            message += reponseInfo[0] + "|" + reponseInfo[1] + "|" + reponseInfo[2];
                        }
                    }
                    break;
                case "RPF02":
                    string endFolderID = Convert.ToString(commondPara);
                    message += endFolderID;
                    break;
                case "RPF0102":
                    if (commondPara != null)
                    {
                        string[] reponseInfo = (string[])commondPara;
                        // Only a one-element array adds its element; an empty or longer array
                        // leaves "RPF0102|".
                        if (reponseInfo.Length == 1)
                        {
                            message += reponseInfo[0];
                        }
                    }
                    break;
                case "RPF03":
                    // Same integer conversion as RP01: null gives 0, and non-numeric text throws.
                    int folderEmailsCount = Convert.ToInt32(commondPara);
                    message += folderEmailsCount.ToString();
                    break;
                case "RPF04":
                    int folderSerialNumber = Convert.ToInt32(commondPara);
                    message += folderSerialNumber.ToString();
                    break;
                default:
                    break;
            }

            return message;
        }
        #endregion
    }
}
