/*
 * Feeds one Redemption RDOMail into the CeMLib analysis engine and reports the outcome through
 * events. AnalyzeBuild converts the mail with RdoMailManager into a RelatedEmail and records the
 * sender and recipients in the engine's address book. It then fills the engine's envelope,
 * attachment and image data, and runs SbmApi_StartBuildSBM, one of two AnalyCem calls and
 * SbmApi_EndBuildSBM, in that order. The email ID left in the by-ref argument is written back to
 * the RelatedEmail and passed to ElmEngineBuildCompleted, while exceptions become
 * ElmEngineBuildingError or ElmEngineAnalyzingError instead of being thrown. A static list of
 * in-progress EntryIDs, shared by all instances, stops the same mail from being analyzed twice at
 * once.
 */
using CeMLib;
using GarneVo.ComLib;
using GarneVo.DataSource;
using GarneVo.Utils;
using log4net;
using Redemption;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvveNex.AnalyzeMail
{
    /// <summary>
    /// 对RdoMail进行综合分析
    /// </summary>
    public class RdoMailSynthesizer
    {
        /// <summary>
        /// The logger is named after the executing assembly, so all instances write to the same
        /// logger.
        /// </summary>
        private static ILog _log = LogManager.GetLogger(Assembly.GetExecutingAssembly().GetName().Name);

        /// <summary>
        /// Times each stage of AnalyzeBuild and is reset and restarted after every debug log line.
        /// It runs only when debug logging is on. As an instance field, it is shared by every call
        /// made on this synthesizer.
        /// </summary>
        private Stopwatch _stopwatch = new Stopwatch();
        /// <summary>
        /// Times the whole AnalyzeBuild call, from the first check to the finally block, and
        /// likewise runs only when debug logging is on.
        /// </summary>
        private Stopwatch _stopwatchEngine = new Stopwatch();

        #region 构造函数

        /// <summary>
        /// Both engine objects can be replaced later through the properties, and AnalyzeBuild reads
        /// them at call time.
        /// </summary>
        public RdoMailSynthesizer(CCeMApi elmEngine, CAddressBookClass elmEngineContactBook)
        {
            _elmEngine = elmEngine;
            _elmEngineContactBook = elmEngineContactBook;
        }

        #endregion

        /// <summary>
        /// EntryIDs of mails whose analysis is in progress. It is static, so all synthesizer
        /// instances share it, and every access locks the list itself.
        /// </summary>
        public static List<string> AnalyzingEmailEntrys = new List<string>();

        /// <summary>
        /// 侦测邮件分析完成事件
        /// </summary>
        public event EventElmEngineBuildCompleted ElmEngineBuildCompleted;

        /// <summary>
        /// 侦测到分析邮件错误时事件
        /// </summary>
        public event EventElmEngineAnalyzingError ElmEngineAnalyzingError;

        /// <summary>
        /// 侦测到重建邮件错误时事件
        /// 在重建邮件在调用elm引擎的API发生错误
        /// </summary>
        public event EventElmEngineBuildingError ElmEngineBuildingError;

        #region ELM分析邮件引擎
        private CCeMApi _elmEngine;

        public CCeMApi ElmEngine
        {
            get { return _elmEngine; }
            set { _elmEngine = value; }
        }

        private CAddressBookClass _elmEngineContactBook;

        public CAddressBookClass ElmEngineContactBook
        {
            get { return _elmEngineContactBook; }
            set { _elmEngineContactBook = value; }
        }
        #endregion

        #region Elm Service -> Analyze 指定的邮件

        /// <summary>
        /// 分析指定ID号的邮件
        /// </summary>
        /// <param name="rdoMail"></param>
        /// <param name="emailID"></param>
        /// <param name="isRebuild"></param>
        /// <param name="deleteRegister">是否删掉注册表的环境</param>
        /// <param name="isSimpleAnalyCem">是否进行简易分析邮客</param>
        public void AnalyzeBuild(RDOMail rdoMail, int emailID, bool isRebuild, bool deleteRegister, bool isSimpleAnalyCem)
        {
            if (_log.IsDebugEnabled)
            {
                _stopwatch.Reset();
                _stopwatch.Start();

                _stopwatchEngine.Reset();
                _stopwatchEngine.Start();
            }
            // A missing mail, engine or address book ends the call silently: no event is raised
            // and no entry is added to the in-progress list.
            if (rdoMail == null || ElmEngine == null || ElmEngineContactBook == null)
            {
                return;
            }

            // A second request for a mail still in progress exits without raising any event.
            // The add must stay directly before the try block, so the finally block removes the
            // entry on every later path, including the early return on a missing StoreID.
            lock (AnalyzingEmailEntrys)
            {
                if (AnalyzingEmailEntrys.Contains(rdoMail.EntryID))
                {
                    _log.Info("如果邮件正在分析的话，将被强行退出 exit AnalyzeBuild");
                    return;
                }
                AnalyzingEmailEntrys.Add(rdoMail.EntryID);//每次出发开始加入  然后在finally移除
            }
            if (_log.IsDebugEnabled)
            {
                _stopwatch.Stop();
                _log.Debug("Ready Time-consuming \t" + _stopwatch.ElapsedMilliseconds);
                _stopwatch.Reset();
                _stopwatch.Start();
            }

            try
            {
                #region 将Rdo格式的文件转换为Entity的结构
                RelatedEmail relatedEmail = RdoMailManager.TransformRdoMailToRelatedEmail(rdoMail);

                if (_log.IsDebugEnabled)
                {
                    _stopwatch.Stop();
                    _log.Debug("TransformRdoMail Time-consuming \t" + _stopwatch.ElapsedMilliseconds);
                    _stopwatch.Reset();
                    _stopwatch.Start();
                }

                // The call ends here without raising any event when the converted mail has no
                // EntryID or StoreID.
                if (string.IsNullOrEmpty(relatedEmail.EntryID) || string.IsNullOrEmpty(relatedEmail.StoreID))
                {
                    if (_log.IsDebugEnabled)
                    {
                        _log.Debug("exitAnalyzingEmailEntrys");
                        _log.Debug("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx");
                    }
                    return;
                }

                // The sender is written to the address book when at least one of its name or
                // address is non-empty, and the book is updated right away.
                if (!(string.IsNullOrEmpty(relatedEmail.SendName) && string.IsNullOrEmpty(relatedEmail.SendEmailAddress)))
                {
                    ElmEngineContactBook.SetNameEmail(relatedEmail.SendName, "-1", relatedEmail.SendEmailAddress);
                    ElmEngineContactBook.UpdateToBook();
                }

                ElmEngine.CeMAnysis.Envelope.StoreID = relatedEmail.StoreID;

                if (!string.IsNullOrEmpty(relatedEmail.SendEmailAddress) && relatedEmail.SendEmailAddress.IndexOf("@") >= 0)
                {
                    ElmEngine.CeMAnysis.Envelope.From = relatedEmail.SendEmailAddress;
                }
                else
                {
                    ElmEngine.CeMAnysis.Envelope.From = relatedEmail.SendName;
                }
                ElmEngine.CeMAnysis.Envelope.SenderName = relatedEmail.SendName;
                ElmEngine.CeMAnysis.Envelope.SendTime = ProjectUtils.CalculateUTCSeconds(relatedEmail.SendOnTime);
                ElmEngine.CeMAnysis.Envelope.ReceiveTime = ProjectUtils.CalculateUTCSeconds(relatedEmail.ReceivedTime);
                // The engine takes the unread flag as an int: true becomes 1 and false becomes 0.
                ElmEngine.CeMAnysis.Envelope.IsUnread = relatedEmail.IsUnRead ? 1 : 0;
                ElmEngine.CeMAnysis.Envelope.ConverIndex = relatedEmail.ConversationIndex;
                ElmEngine.CeMAnysis.Envelope.EmailType = (int)relatedEmail.relatedEmailType;
                ElmEngine.CeMAnysis.Envelope.EmailSize = relatedEmail.Size;
                ElmEngine.CeMAnysis.Envelope.ReplyOrFw = (int)relatedEmail.Status;
                // Each recipient goes into the address book under the same non-empty rule as the
                // sender. It is added to the To, CC or SC list by its RpType, and a recipient of
                // any other type reaches only the address book.
                if (relatedEmail.Recipents != null)
                {
                    foreach (Recipient rp in relatedEmail.Recipents)
                    {
                        var rpName = rp.RpName;
                        var rpEmail = rp.EmailAddress;
                        if (!(string.IsNullOrEmpty(rpName) && string.IsNullOrEmpty(rpEmail)))
                        {
                            ElmEngineContactBook.SetNameEmail(rpName, "-1", rpEmail);
                            ElmEngineContactBook.UpdateToBook();
                        }
                        switch (rp.RpType)
                        {
                            case Recipient.RecipientTypes.toRp:
                                ElmEngine.CeMAnysis.Envelope.AddToNameEmail(rpName, rpEmail); //MultipleTo
                                break;
                            case Recipient.RecipientTypes.ccRp:
                                ElmEngine.CeMAnysis.Envelope.AddCCNameEmail(rpName, rpEmail); //MultipleCC
                                break;
                            case Recipient.RecipientTypes.scRp:
                                ElmEngine.CeMAnysis.Envelope.AddSCNameEmail(rpName, rpEmail); //MultipleSC
                                break;
                        }
                    }
                }

                // Attachments are passed with their list position as the index, from 0 to Count-1.
                // Convert.ToInt32 throws if a time value falls outside the Int32 range, and that
                // exception ends in the general catch block.
                if (relatedEmail.Attachments != null && relatedEmail.Attachments.Count > 0)
                {
                    for (int i = 0; i <= relatedEmail.Attachments.Count - 1; i++)
                    {
                        var itemAttachment = relatedEmail.Attachments[i];
                        var createdTimeConvert = Convert.ToInt32(ProjectUtils.CalculateUTCSeconds(itemAttachment.FileCreatedTime));
                        var modifiedTimeConvert = Convert.ToInt32(ProjectUtils.CalculateUTCSeconds(itemAttachment.FileModifiedTime));

                        ElmEngine.CeMAnysis.AddAttachment(i, itemAttachment.FileName, (int)itemAttachment.FileSize, itemAttachment.FileMD5,
                            createdTimeConvert, modifiedTimeConvert);
                        if (_log.IsDebugEnabled)
                        {
                            _log.Debug("set attachment to elmEngine(" + itemAttachment.FileName + " " + itemAttachment.FileMD5 + ")");
                        }
                    }
                }
                ElmEngine.CeMAnysis.Envelope.StrSent = relatedEmail.SendOnTime.ToString("yyyy-MM-dd HH:mm:ss");
                ElmEngine.CeMAnysis.Envelope.StrReceive = relatedEmail.ReceivedTime.ToString("yyyy-MM-dd HH:mm:ss");
                // To and CC are taken as the raw strings from the RDOMail, with null replaced by
                // an empty string, beside the per-recipient lists added above.
                ElmEngine.CeMAnysis.Envelope.To = string.IsNullOrEmpty(rdoMail.To) ? string.Empty : rdoMail.To;
                ElmEngine.CeMAnysis.Envelope.CC = string.IsNullOrEmpty(rdoMail.CC) ? string.Empty : rdoMail.CC;
                ElmEngine.CeMAnysis.Envelope.Subject = relatedEmail.Subject;
                ElmEngine.CeMAnysis.Envelope.Mso = relatedEmail.EntryID;



                // Embedded images are indexed by list position, like the attachments.
                if (relatedEmail.EmbedImages != null && relatedEmail.EmbedImages.Count > 0)
                {
                    for (int i = 0; i <= relatedEmail.EmbedImages.Count - 1; i++)
                    {
                        var itemEmbedImage = relatedEmail.EmbedImages[i];
                        ElmEngine.CeMAnysis.AddImage(i, itemEmbedImage.ImageName, itemEmbedImage.ImageKey, itemEmbedImage.ImageMD5);
                        if (_log.IsDebugEnabled)
                        {
                            _log.Debug("set EmbedImage to elmEngine(" + itemEmbedImage.ImageName + " " + itemEmbedImage.ImageMD5 + ")");
                        }
                    }
                }

                #endregion

                #region 启动C++组件，开始分析

                if (_log.IsDebugEnabled)
                {
                    _stopwatch.Stop();
                    _log.Debug("Set Value To elmEnginel Time-consuming \t" + _stopwatch.ElapsedMilliseconds);
                    _stopwatch.Reset();
                    _stopwatch.Start();
                }

                ElmEngine.CeMAnysis.SbmApi_StartBuildSBM();

                if (_log.IsDebugEnabled)
                {
                    _stopwatch.Stop();
                    _log.Debug("SbmApi_StartBuildSBM Time-consuming \t" + _stopwatch.ElapsedMilliseconds);
                    _stopwatch.Reset();
                    _stopwatch.Start();
                }

                #region AnalyCem

                //参数为引用的 为邮件ID
                int rebuild = 1;//重建,1为新建,建立索引文件的方式改为追加
                // Simple mode sends the plain-text Body to SbmApi_TxtAnalyCem, and full mode sends
                // HTMLBody to SbmApi_AnalyCem. Both calls take emailID and rebuild by reference.
                if (isSimpleAnalyCem)
                {
                    string emailText = rdoMail.Body;
                    ElmEngine.CeMAnysis.SbmApi_TxtAnalyCem(emailText, ref emailID, ref rebuild);
                    if (_log.IsDebugEnabled)
                    {
                        _log.Debug("Call SbmApi_SimpleAnalyCem");
                    }
                }
                else
                {

                    string emailText = rdoMail.HTMLBody;
                    ElmEngine.CeMAnysis.SbmApi_AnalyCem(emailText, ref emailID, ref rebuild);
                    if (_log.IsDebugEnabled)
                    {
                        _log.Debug("Call SbmApi_AnalyCem");
                    }
                }

                #endregion

                ElmEngine.CeMAnysis.SbmApi_EndBuildSBM();

                if (_log.IsDebugEnabled)
                {
                    _stopwatch.Stop();
                    _log.Debug("SbmApi_AnalyCem Time-consuming \t" + _stopwatch.ElapsedMilliseconds);
                }

                #endregion

                #region 分析邮件成功

                // emailID now holds the value the AnalyCem call left in its by-ref argument, not
                // necessarily the value the caller passed in.
                relatedEmail.EmailID = emailID;
                if (_log.IsDebugEnabled)
                {
                    _log.Debug("Analyze create EmailID is " + emailID);
                }
                // The completion event is raised only on this success path, after the engine build
                // has ended.
                if (ElmEngineBuildCompleted != null)
                {
                    ElmEngineBuildCompleted(relatedEmail);
                }
                #endregion
            }
            catch (COMException ComExceptionBuild)
            {
                // A COM exception raises the building-error event only when its Source is
                // "Interop.CeMLib". Any other COM exception is logged and raises the analyzing-error event.
                if (ElmEngineBuildingError != null && ComExceptionBuild.Source.Equals("Interop.CeMLib"))
                {
                    ElmEngineBuildingError(rdoMail.Subject, rdoMail.EntryID, ComExceptionBuild);
                }
                else
                {
                    _log.Error("AnalyzeBuild COM exception", ComExceptionBuild);
                    if (ElmEngineAnalyzingError != null)
                    {
                        ElmEngineAnalyzingError(ComExceptionBuild);
                    }
                }
            }
            catch (Exception exAnalyze)//重建的时候引擎分析异常
            {
                #region 报异常写日志
                if (ElmEngineAnalyzingError != null)
                {
                    ElmEngineAnalyzingError(exAnalyze);
                }
                #endregion
            }
            finally
            {
                // The lock is the same one the add uses, so another thread never sees the list in
                // the middle of a change.
                lock (AnalyzingEmailEntrys)
                {
                    AnalyzingEmailEntrys.Remove(rdoMail.EntryID);
                }
                if (_log.IsDebugEnabled)
                {
                    _stopwatchEngine.Stop();
                    _log.Debug("Analyze Email Time-consuming \t" + _stopwatchEngine.ElapsedMilliseconds);
                }
            }
        }
        #endregion

        /// <summary>
        /// 邮件分析完成
        /// </summary>
        public delegate void EventElmEngineBuildCompleted(RelatedEmail relatedEmail);

        /// <summary>
        /// 分析邮件异常
        /// </summary>
        /// <param name="exAnalyze"></param>
        public delegate void EventElmEngineAnalyzingError(Exception exAnalyze);


        /// <summary>
        /// The building-error event carries the mail's subject and EntryID with the exception, so a
        /// subscriber can tell which mail failed.
        /// </summary>
        public delegate void EventElmEngineBuildingError(string rdoMailSubject, string rdoMailEntryID, Exception exBuild);
    }
}
