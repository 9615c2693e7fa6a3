namespace GarneVo.DataOperator.Properties {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GarneVo.DataOperator.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string CreateDB {
            get {
                return ResourceManager.GetString("CreateDB", resourceCulture);
            }
        }

        internal static string T_AEM_Contact {
            get {
                return ResourceManager.GetString("T_AEM_Contact", resourceCulture);
            }
        }

        internal static string T_AemContactLog {
            get {
                return ResourceManager.GetString("T_AemContactLog", resourceCulture);
            }
        }

        internal static string T_AEMEntity {
            get {
                return ResourceManager.GetString("T_AEMEntity", resourceCulture);
            }
        }
        
        internal static string T_AemHtmContent {
            get {
                return ResourceManager.GetString("T_AemHtmContent", resourceCulture);
            }
        }
        
        internal static string T_Attachment {
            get {
                return ResourceManager.GetString("T_Attachment", resourceCulture);
            }
        }

        internal static string T_CemCustMode {
            get {
                return ResourceManager.GetString("T_CemCustMode", resourceCulture);
            }
        }
        
        internal static string T_CEMStyle {
            get {
                return ResourceManager.GetString("T_CEMStyle", resourceCulture);
            }
        }

        internal static string T_Contact {
            get {
                return ResourceManager.GetString("T_Contact", resourceCulture);
            }
        }
        
        internal static string T_ContactAddr {
            get {
                return ResourceManager.GetString("T_ContactAddr", resourceCulture);
            }
        }
        
        internal static string T_ContactBlack {
            get {
                return ResourceManager.GetString("T_ContactBlack", resourceCulture);
            }
        }
        
        internal static string T_ContactEmail {
            get {
                return ResourceManager.GetString("T_ContactEmail", resourceCulture);
            }
        }
        
        internal static string T_ContactNickName {
            get {
                return ResourceManager.GetString("T_ContactNickName", resourceCulture);
            }
        }
        
        internal static string T_ContactTel {
            get {
                return ResourceManager.GetString("T_ContactTel", resourceCulture);
            }
        }
        
        internal static string T_Content_AemHtmContent {
            get {
                return ResourceManager.GetString("T_Content_AemHtmContent", resourceCulture);
            }
        }

        internal static string T_Content_CEMStyle {
            get {
                return ResourceManager.GetString("T_Content_CEMStyle", resourceCulture);
            }
        }
        
        internal static string T_CustomQueue {
            get {
                return ResourceManager.GetString("T_CustomQueue", resourceCulture);
            }
        }

        internal static string T_CustomQueueMember {
            get {
                return ResourceManager.GetString("T_CustomQueueMember", resourceCulture);
            }
        }
        
        internal static string T_Email {
            get {
                return ResourceManager.GetString("T_Email", resourceCulture);
            }
        }
        
        internal static string T_EmailAddrPoint {
            get {
                return ResourceManager.GetString("T_EmailAddrPoint", resourceCulture);
            }
        }
        
        internal static string T_EmailAddrPointDef {
            get {
                return ResourceManager.GetString("T_EmailAddrPointDef", resourceCulture);
            }
        }

        internal static string T_EmailRepliedDictionary {
            get {
                return ResourceManager.GetString("T_EmailRepliedDictionary", resourceCulture);
            }
        }

        internal static string T_EmailReplyLog {
            get {
                return ResourceManager.GetString("T_EmailReplyLog", resourceCulture);
            }
        }

        internal static string T_EmbedImage {
            get {
                return ResourceManager.GetString("T_EmbedImage", resourceCulture);
            }
        }
        
        internal static string T_Recipient {
            get {
                return ResourceManager.GetString("T_Recipient", resourceCulture);
            }
        }

        internal static string T_EmailTemp {
            get {
                return ResourceManager.GetString("T_EmailTemp", resourceCulture);
            }
        }
    }
}
