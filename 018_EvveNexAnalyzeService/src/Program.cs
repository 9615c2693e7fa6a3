/*
 * Runs a console program that either makes one-off mail analysis passes picked by command-line
 * switches or, when given no arguments, starts a long-running analysis service. Program's public
 * properties carry CommandLineSwitch and CommandLineAlias attributes, and Run hands the raw
 * command line and the Program instance to a Parser before acting on the backing fields. Run must
 * configure log4net and assign the static logger first, because the Do methods and the
 * unhandled-exception handler all write through _log. Each Do method checks its own flag and
 * builds a fresh Analyze object, so several modes can run in one invocation, in a fixed order.
 */
using System;
using System.Reflection;
using System.Timers;
using System.Threading;
using log4net;
using GarneVo.Business;
using GarneVo.Utils;
using GarneVo.ComLib;
using GarneVo.DataOperator;
using GarneVo.Utils.Profile;
using System.Windows.Forms;

namespace EvveNex.AnalyzeService
{
  /// <summary>
  /// Placed once per property to give the switch name and help text for that property; both stay
  /// empty strings until the constructor sets them.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
  public class CommandLineSwitchAttribute : Attribute
  {
    public string Name { get { return m_name; } }
    public string Description { get { return m_description; } }

    private string m_name = ""; private string m_description = "";

    public CommandLineSwitchAttribute(string name, string description)
    {
      m_name = name; m_description = description;  // store the values in member variables
    }

  }

  /// <summary>
  /// Gives a property a short alternative switch name; AllowMultiple keeps its default of false, so
  /// a property carries at most one alias.
  /// </summary>
  [AttributeUsage( AttributeTargets.Property )]
  public class CommandLineAliasAttribute : Attribute
  {
    public string Alias
    {
      get
      {
        return m_Alias;
      }
    }

    protected string m_Alias = "";

    public CommandLineAliasAttribute( string alias )
    {
      m_Alias = alias;
    }
  }
  public class Program
  {
    /// <summary>
    /// Static so that the static AppThreadException handler can use it; it stays null until Run
    /// assigns it.
    /// </summary>
    private static ILog _log = null;
    
    private bool bshowhelp = false;
    private bool bHideConsoleWindows = false;
    private bool bSimpleAnalyze = false;
    /// <summary>
    /// Zero means no limit was given, and DoSimpleAnalyze then uses 100 for the inbox and 50 for
    /// sent mail.
    /// </summary>
    private int nMaxEmails = 0;
    /// <summary>
    /// When this and nEndEmails are both zero the whole simple analysis runs; any nonzero value
    /// selects the ranged overload.
    /// </summary>
    private int nStartEmails = 0;
    private int nEndEmails = 0;
    private bool bAnalyzeDefaultStore = false;
    private bool bFullAnalyze = false;
    private bool bSimpleAnalyzeCem = false;
    private bool bChooseAnalyze = false;

    private bool bOnlyOneAnalyze = false;

    /// <summary>
    /// Read only by DoOnlyOneAnalyze; left null when the SID or EID switch is absent.
    /// </summary>
    private string strStorId;
    private string strEntryId;

    private bool bStartService = false;

    [CommandLineSwitchAttribute("help", "Show the help")]
    public bool ShowHelp
    {
      get { return bshowhelp; }
      set { bshowhelp = value; }
    }

    [CommandLineSwitchAttribute("HideConsoleWindows", "Hide Console Windows")]
    [CommandLineAlias("H")]
    public bool HideConsoleWindows
    {
      get { return bHideConsoleWindows; }
      set { bHideConsoleWindows = value; }
    }

    [CommandLineSwitchAttribute("SimpleAnalyze", "Simple Analyze")]
    [CommandLineAlias("S")]
    public bool SimpleAnalyze
    {
      get { return bSimpleAnalyze; }
      set { bSimpleAnalyze = value; }
    }
    /// <summary>
    /// The parsed number feeds both mailbox limits in DoSimpleAnalyze.
    /// </summary>
    [CommandLineSwitchAttribute("Top", "Simple Analyze")]
    [CommandLineAlias("Top")]
    public int MaxEmails
    {
      get
      {
        return nMaxEmails;
      }
      set { nMaxEmails = value; }
    }

    [CommandLineSwitchAttribute("StartEmails", "Start Emails")]
    [CommandLineAlias("Start")]
    public int StartEmails
    {
      get { return nStartEmails; }
      set { nStartEmails = value; }
    }

    [CommandLineSwitchAttribute("EndEmails", "End Emails")]
    [CommandLineAlias("End")]
    public int EndEmails
    {
      get { return nEndEmails; }
      set { nEndEmails = value; }
    }


    [CommandLineSwitchAttribute("AnalyzeDefaultStore", "Analyze Default Store")]
    [CommandLineAlias("DS")]
    public bool AnalyzeDefaultStore
    {
      get { return bAnalyzeDefaultStore; }
      set { bAnalyzeDefaultStore = value; }
    }

    [CommandLineSwitchAttribute("FullAnalyze", "Full Analyze")]
    [CommandLineAlias("FS")]
    public bool FullAnalyze
    {
      get { return bFullAnalyze; }
      set { bFullAnalyze = value; }
    }

    [CommandLineSwitchAttribute("SimpleAnalyzeCem", "Simple Analyze Cem")]
    [CommandLineAlias("SC")]
    public bool SimpleAnalyzeCem
    {
      get { return bSimpleAnalyzeCem; }
      set { bSimpleAnalyzeCem = value; }
    }
    [CommandLineSwitchAttribute("ChooseAnalyze", "Choose  Analyze")]
    [CommandLineAlias("C")]
    public bool ChooseAnalyze
    {
      get { return bChooseAnalyze; }
      set { bChooseAnalyze = value; }
    }
    [CommandLineSwitchAttribute("OnlyOneAnalyze", "OnlyOne Analyze")]
    [CommandLineAlias("O")]
    public bool OnlyOneAnalyze
    {
      get { return bOnlyOneAnalyze; }
      set { bOnlyOneAnalyze = value; }
    }

    [CommandLineSwitchAttribute("SID", "Store Id")]
    public string StorId
    {
      get { return strStorId; }
      set { strStorId = value; }
    }

    [CommandLineSwitchAttribute("EID", "EntryId Id")]
    public string EntryId
    {
      get { return strEntryId; }
      set { strEntryId = value; }
    }

    [CommandLineSwitchAttribute("Start", "Start Service")]
    public bool StartService
    {
      get { return bStartService; }
      set { bStartService = value; }
    }

   

    /// <summary>
    /// Prints the fixed usage text when /help was parsed or when the caller forces it through
    /// bshow; Run passes false, so the text appears only on request.
    /// </summary>
    private void DoHelp(bool bshow)
    {
      if (bshowhelp || bshow)
      {
        Console.WriteLine("  Command line paras:");
        Console.WriteLine("  /help");
        Console.WriteLine("  /Simple Or -S");
        Console.WriteLine("  /SingleSimpleAnalyze Or -SS ");
        Console.WriteLine("  /DefaultStore Or -D");
        Console.WriteLine("  /FullAnalyze Or -F");
        Console.WriteLine("  /OnlyOne Analyze Or -O");
      }
    }

    private void DoSimpleAnalyze()
    {
      if (bSimpleAnalyze)
      {
        // Example: without /Top, nMaxEmails is 0, giving 100 inbox and 50 sent emails; /Top 30
        // sets both limits to 30. These static limits are set before the Analyze object is
        // constructed.
        Analyze.InBoxMaxEmails = nMaxEmails == 0 ? 100 : nMaxEmails;
        Analyze.SendBoxMaxEmails = nMaxEmails == 0 ? 50 : nMaxEmails;
        Analyze service = new Analyze(bSimpleAnalyzeCem);
        _log.Info("Start Do Simple Analyze: " + nMaxEmails.ToString());
        // Start 10 with End 0 still takes the ranged call and passes (10, 0).
        if (nStartEmails == 0 && nEndEmails == 0)
        {
          service.SimpleAnalyze();
        }
        else
        {
          service.SimpleAnalyze(nStartEmails, nEndEmails);
        }
        _log.Info("End Do Simple Analyze");
      }
    }


    private void DoAnalyzeDefaultStore()
    {
      if (bAnalyzeDefaultStore)
      {
        Analyze service = new Analyze(bSimpleAnalyzeCem);
        service.AnalyzeDefaultStoreFolders();
      }
    }

    private void DoFullAnalyze()
    {
      if (bFullAnalyze)
      {
        Analyze service = new Analyze(bSimpleAnalyzeCem);
        service.FullAnalyze();
      }
    }
    private void DoOnlyOneAnalyze()
    {
      if (bOnlyOneAnalyze)
      {
        Analyze service = new Analyze(bSimpleAnalyzeCem);
        // The entry id goes before the store id, and either may be null.
        service.OnlyOneAnalyzeEmail(strEntryId, strStorId);
      }
    }

    public Program() { }

    private void Run(string[] args)
    {
      // Logging is configured from ElmLog.config before any logger is fetched, so _log picks up
      // that configuration.
      LogUtils.log4netConfig("ElmLog.config");
      // The control is created and its handle forced here, on the STA main thread, before any
      // analysis code runs.
      ProjectUtils.InvokeMethod = new Control();
      ProjectUtils.InvokeMethod.CreateControl();
      
      _log = LogManager.GetLogger(Assembly.GetExecutingAssembly().GetName().Name);
      AppDomain currentDomain = AppDomain.CurrentDomain; 
      // Subscribed only after _log is set, because the handler logs through it.
      currentDomain.UnhandledException += new UnhandledExceptionEventHandler(currentDomain_UnhandledException);
      // Receives the full raw command line and this object, whose attributed properties define the
      // switches; the args array below only picks the mode.
      Parser parser = new Parser(Environment.CommandLine, this);
      parser.Parse();

      if (args.Length > 0)
      {
        // Each call checks its own flag and returns at once when it is unset, so any combination
        // of modes runs in this order.
        DoHelp(false);
        DoSimpleAnalyze();
        DoAnalyzeDefaultStore();
        DoFullAnalyze();
        DoOnlyOneAnalyze();    
      }
      else
      {
        Console.Title = "ELM Analyze Service";
        Console.WriteLine("Services into the wait state...");
        // No arguments means service mode, and the end message is logged only once StartService
        // returns.
        AnalyzeService service = new AnalyzeService();
        _log.Info("Start Elm Service");
        service.StartService();
        _log.Info("End Elm Service");
      }
    }
    /// <summary>
    /// ExceptionObject.ToString gives the full exception text, stack trace included, for the error
    /// log.
    /// </summary>
    void currentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      string message = string.Format("未处理异常: \n{0}\n", e.ExceptionObject.ToString());
      message += Environment.NewLine;

      _log.Error(message);
    }
    /// <summary>
    /// Uses the same layout as the domain handler but records only the exception message, without a
    /// stack trace.
    /// </summary>
    private static void AppThreadException(object source, System.Threading.ThreadExceptionEventArgs e)
    {
      string message = string.Format("未处理异常: \n{0}\n", e.Exception.Message);
      message += Environment.NewLine;

      _log.Error(message);
    }   
    [STAThread]
    static void Main(string[] args)
    {
      // Any exception thrown out of Run reaches only the console, as its message, including
      // failures that happen before the logger exists.
      try
      {
        Program app = new Program();
        app.Run(args);
      }
      catch (Exception ex)
      {
        Console.WriteLine("Exception:------------------------------------------");
        Console.WriteLine(ex.Message);
        Console.WriteLine("----------------------------------------------------");
      }
      
    }

    /// <summary>
    /// Does nothing when invoked.
    /// </summary>
    private static void currentProcess_Exited(object sender, EventArgs e)
    {
      
    }
   
  }
}
