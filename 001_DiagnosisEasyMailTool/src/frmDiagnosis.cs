/*
 * Runs a diagnosis for the product code in Settings.Default.Product and shows the results on a
 * form, which it can then put into an Outlook mail as HTML. The Diagnose button builds the
 * matching EasyMail subclass, subscribes to its start, progress and completed events and calls
 * Diagnosis(). Those events drive the progress bar, the grouped list view and five status labels.
 * The report button reads the list view groups back into the mail body, so the mail shows whatever
 * the last run left there. The constructor sets Utils.culture before it builds any controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DiagnosisEasyMailTool.Properties;
using Microsoft.Win32;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace DiagnosisEasyMailTool
{
	public class frmDiagnosis : Form
	{
		private IContainer components = null;

		private Label lblDetails;

		private Label lblProgress;

		private ImageList imageList;

		private Label lblEnviroment;

		private Label lblAddin;

		private Label lblFiles;

		private Label lblDiagnosisInfo;

		private ProgressBar progressBar;

		private ListView lvInfomation;

		private Button btnDiagnose;

		private Button btnReport;

		private Button btnCancel;

		private ColumnHeader chInfo;

		private Label lblCheckOutlook;

		public frmDiagnosis()
		{
			this.SetCulture();
			this.InitializeComponent();
			// Sets the smallest size the form can be resized to.
			base.MinimumSize = new Size(527, 376);
		}

		/// <summary>
		/// Clears the last results and turns off both buttons while a run is in progress; the
		/// finally block in btnDiagnose_Click turns them back on.
		/// </summary>
		private void InitForm()
		{
			this.lvInfomation.Items.Clear();
			this.InitLableStatus();
			this.lblDiagnosisInfo.Text = "";
			this.btnDiagnose.Enabled = false;
			this.btnReport.Enabled = false;
			this.progressBar.Value = 0;
		}

		/// <summary>
		/// Reads the UI language for the configured product from a per-product key under
		/// HKEY_CURRENT_USER, with "en-us" as the default; "EMA" and any unknown code leave
		/// Utils.culture unchanged.
		/// </summary>
		private void SetCulture()
		{
			if (Settings.Default.Product == "ECM")
			{
				Utils.culture = Utils.GetRegVal(Registry.CurrentUser, "Software\\ZenmeNex\\ELMCombinePro\\", "Language", "en-us");
				return;
			}
			if (Settings.Default.Product == "EEM")
			{
				Utils.culture = Utils.GetRegVal(Registry.CurrentUser, "Software\\ZenmeNex\\ELMExportPro\\", "Language", "en-us");
				return;
			}
			if (Settings.Default.Product == "ELM")
			{
				Utils.culture = Utils.GetRegVal(Registry.CurrentUser, "Software\\ZenmeNex\\GarneVo\\", "Language", "en-us");
				return;
			}
			if (Settings.Default.Product == "EMA")
			{
				return;
			}
			if (Settings.Default.Product == "ELMPro")
			{
				Utils.culture = Utils.GetRegVal(Registry.CurrentUser, "Software\\ZenmeNex\\GarneVo Pro\\", "Language", "en-us");
				return;
			}
			if (Settings.Default.Product == "EMT")
			{
				Utils.culture = Utils.GetRegVal(Registry.CurrentUser, "Software\\ZenmeNex\\EasyMailTrimmer\\", "Language", "en-us");
			}
		}

		/// <summary>
		/// Maps the product code to an EasyMail subclass; "EMA" or an unknown code leaves em null
		/// and shows Message_0003 without diagnosing. Message_0001 appears only when Diagnosis()
		/// returns true, and exceptions show a message box. The finally block turns both buttons
		/// back on in every case, including the early return.
		/// </summary>
		private void btnDiagnose_Click(object sender, EventArgs e)
		{
			try
			{
				this.InitForm();
				EasyMail em = null;
				if (Settings.Default.Product == "ECM")
				{
					em = new ECM();
				}
				else if (Settings.Default.Product == "EEM")
				{
					em = new EEM();
				}
				else if (Settings.Default.Product == "ELM")
				{
					em = new ELM();
				}
				else if (!(Settings.Default.Product == "EMA"))
				{
					if (Settings.Default.Product == "ELMPro")
					{
						em = new ELMPro();
					}
					else if (Settings.Default.Product == "EMT")
					{
						em = new EMT();
					}
				}
				if (em == null)
				{
					this.lblDiagnosisInfo.Text = Utils.GetMessage("Message_0003");
					return;
				}
				// Handlers are attached before Diagnosis() runs so that any events raised during
				// it reach the form.
				em.DiagnosisStartEventHandler += new EventHandler<DiagnosisStartEventArgs>(this.em_DiagnosisStartEventHandler);
				em.DiagnosisProgressEventHandler += new EventHandler<DiagnosisProgressEventArgs>(this.em_DiagnosisProgressEventHandler);
				em.DiagnosisCompletedEventHandler += new EventHandler<DiagnosisCompletedEventArgs>(this.em_DiagnosisCompletedEventHandler);
				if (em.Diagnosis())
				{
					this.lblDiagnosisInfo.Text = Utils.GetMessage("Message_0001");
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Utils.GetMessage("Message_0002"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				this.btnDiagnose.Enabled = true;
				this.btnReport.Enabled = true;
			}
		}

		/// <summary>
		/// On completion a success line is added to the group at e.GroupIndex, the bar is filled to
		/// Maximum whatever the outcome, and that group's label gets its pass or fail icon.
		/// </summary>
		private void em_DiagnosisCompletedEventHandler(object sender, DiagnosisCompletedEventArgs e)
		{
			// Handles pending window messages so the form can repaint between diagnosis steps.
			Application.DoEvents();
			if (e.Successful)
			{
				ListViewItem listViewItem = this.lvInfomation.Items.Add(Utils.GetMessage("Message_0004"));
				listViewItem.Group = this.lvInfomation.Groups[e.GroupIndex];
			}
			this.progressBar.Value = this.progressBar.Maximum;
			this.SetLableStatus(e.Successful, e.GroupIndex);
		}

		/// <summary>
		/// Image index 2 is the neutral icon keyed "Diagnosis.png"; 0 and 1 are the icons keyed as
		/// success and failure in InitializeComponent.
		/// </summary>
		private void InitLableStatus()
		{
			this.lblProgress.ImageIndex = 2;
			this.lblAddin.ImageIndex = 2;
			this.lblEnviroment.ImageIndex = 2;
			this.lblFiles.ImageIndex = 2;
			this.lblCheckOutlook.ImageIndex = 2;
		}

		/// <summary>
		/// Indices 0 to 3 each select their own label, and any other index, such as 4, sets
		/// lblCheckOutlook. Example: status false with index 2 sets lblEnviroment to icon 1.
		/// </summary>
		private void SetLableStatus(bool status, int index)
		{
			if (index == 0)
			{
				this.lblProgress.ImageIndex = (status ? 0 : 1);
				return;
			}
			if (index == 1)
			{
				this.lblAddin.ImageIndex = (status ? 0 : 1);
				return;
			}
			if (index == 2)
			{
				this.lblEnviroment.ImageIndex = (status ? 0 : 1);
				return;
			}
			if (index == 3)
			{
				this.lblFiles.ImageIndex = (status ? 0 : 1);
				return;
			}
			this.lblCheckOutlook.ImageIndex = (status ? 0 : 1);
		}

		/// <summary>
		/// An empty Inofmation adds no row but still moves the bar. Values above Maximum are
		/// capped, so Value 120 with Maximum 100 sets 100. BeginUpdate and EndUpdate batch the list
		/// redraw.
		/// </summary>
		private void em_DiagnosisProgressEventHandler(object sender, DiagnosisProgressEventArgs e)
		{
			Application.DoEvents();
			this.lvInfomation.BeginUpdate();
			if (e.Inofmation.Length > 0)
			{
				ListViewItem listViewItem = this.lvInfomation.Items.Add(e.Inofmation);
				listViewItem.Group = this.lvInfomation.Groups[e.GroupIndex];
			}
			if (e.Value <= this.progressBar.Maximum)
			{
				this.progressBar.Value = e.Value;
			}
			else
			{
				this.progressBar.Value = this.progressBar.Maximum;
			}
			this.lvInfomation.EndUpdate();
		}

		/// <summary>
		/// Takes Maximum from e.Max and resets the bar to zero, so later progress values are
		/// measured against it.
		/// </summary>
		private void em_DiagnosisStartEventHandler(object sender, DiagnosisStartEventArgs e)
		{
			Application.DoEvents();
			this.lblDiagnosisInfo.Text = e.Inofmation;
			this.progressBar.Maximum = e.Max;
			this.progressBar.Minimum = 0;
			this.progressBar.Value = 0;
		}

		/// <summary>
		/// Keeps the single column 30 pixels narrower than the list view so it spans the visible
		/// width.
		/// </summary>
		private void lvInfomation_Resize(object sender, EventArgs e)
		{
			this.lvInfomation.Columns[0].Width = this.lvInfomation.Width - 30;
		}

		private void frmDiagnosis_Resize(object sender, EventArgs e)
		{
			if (base.Width < 521)
			{
				base.Width = 512;
			}
			// Holds the height at a minimum of 348.
			if (base.Height < 348)
			{
				base.Height = 348;
			}
		}

		/// <summary>
		/// Disposes the form, which closes it.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.Dispose();
		}

		/// <summary>
		/// Gives the name used in the report subject; "ELM", "EMA" and unknown codes return an
		/// empty string.
		/// </summary>
		private string GetEasyMailProductName()
		{
			string result = "";
			if (Settings.Default.Product == "ECM")
			{
				result = "EasyCombineMail";
			}
			else if (Settings.Default.Product == "EEM")
			{
				result = "EasyExportMail";
			}
			else if (!(Settings.Default.Product == "ELM"))
			{
				if (Settings.Default.Product == "ELMPro")
				{
					result = "GarneVo";
				}
				else if (Settings.Default.Product == "EMT")
				{
					result = "EasyMailTrimmer";
				}
			}
			return result;
		}

		/// <summary>
		/// Starts Outlook through COM interop, fills a new mail with the diagnosis as HTML and
		/// opens it unsent, bringing its inspector window to the front. Errors after Outlook has
		/// started are ignored; only a failure to create the application shows Message_0005.
		/// </summary>
		private void btnReport_Click(object sender, EventArgs e)
		{
			Outlook.Application application = null;
			try
			{
				application = new Outlook.ApplicationClass();
				if (application != null)
				{
					Outlook.MailItem mailItem = application.CreateItem(Outlook.OlItemType.olMailItem) as Outlook.MailItem;
					if (mailItem != null)
					{
						mailItem.Subject = "Error report - " + this.GetEasyMailProductName();
						mailItem.To = "techsupport@vendor.example";
						mailItem.CC = "contact@partner.example";
						mailItem.HTMLBody = this.GetHtmlBody();
						mailItem.BodyFormat = Outlook.OlBodyFormat.olFormatHTML;
						mailItem.Display(false);
						mailItem.GetInspector.Activate();
					}
				}
			}
			catch (Exception)
			{
				if (application == null)
				{
					MessageBox.Show(Utils.GetMessage("Message_0005"), Utils.GetMessage("Message_0002"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			finally
			{
				application = null;
			}
		}

		/// <summary>
		/// Walks every group in list order, writing its header and then each item indented with
		/// non-breaking spaces, with a &lt;br&gt; between lines.
		/// </summary>
		private string GetHtmlBody()
		{
			string text = "Diagnosis Results:<br> ";
			foreach (ListViewGroup listViewGroup in this.lvInfomation.Groups)
			{
				text = text + listViewGroup.Header + "<br> ";
				foreach (ListViewItem listViewItem in listViewGroup.Items)
				{
					text = text + " &nbsp&nbsp&nbsp " + listViewItem.Text + " <br> ";
				}
			}
			return text;
		}

		private void frmDiagnosis_Load(object sender, EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The order of the five resource groups added to lvInfomation sets the GroupIndex values 0
		/// to 4 that the diagnosis events use and SetLableStatus maps to labels.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmDiagnosis));
			this.lblDetails = new Label();
			this.lblProgress = new Label();
			this.imageList = new ImageList(this.components);
			this.lblEnviroment = new Label();
			this.lblAddin = new Label();
			this.lblFiles = new Label();
			this.lblDiagnosisInfo = new Label();
			this.progressBar = new ProgressBar();
			this.lvInfomation = new ListView();
			this.chInfo = new ColumnHeader();
			this.btnDiagnose = new Button();
			this.btnReport = new Button();
			this.btnCancel = new Button();
			this.lblCheckOutlook = new Label();
			base.SuspendLayout();
			this.lblDetails.AccessibleDescription = null;
			this.lblDetails.AccessibleName = null;
			resources.ApplyResources(this.lblDetails, "lblDetails");
			this.lblDetails.Font = null;
			this.lblDetails.Name = "lblDetails";
			this.lblProgress.AccessibleDescription = null;
			this.lblProgress.AccessibleName = null;
			resources.ApplyResources(this.lblProgress, "lblProgress");
			this.lblProgress.Font = null;
			this.lblProgress.ImageList = this.imageList;
			this.lblProgress.Name = "lblProgress";
			this.imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
			this.imageList.TransparentColor = Color.Transparent;
			this.imageList.Images.SetKeyName(0, "DiagnosisS.png");
			this.imageList.Images.SetKeyName(1, "DiagnosisF.png");
			this.imageList.Images.SetKeyName(2, "Diagnosis.png");
			this.lblEnviroment.AccessibleDescription = null;
			this.lblEnviroment.AccessibleName = null;
			resources.ApplyResources(this.lblEnviroment, "lblEnviroment");
			this.lblEnviroment.Font = null;
			this.lblEnviroment.ImageList = this.imageList;
			this.lblEnviroment.Name = "lblEnviroment";
			this.lblAddin.AccessibleDescription = null;
			this.lblAddin.AccessibleName = null;
			resources.ApplyResources(this.lblAddin, "lblAddin");
			this.lblAddin.Font = null;
			this.lblAddin.ImageList = this.imageList;
			this.lblAddin.Name = "lblAddin";
			this.lblFiles.AccessibleDescription = null;
			this.lblFiles.AccessibleName = null;
			resources.ApplyResources(this.lblFiles, "lblFiles");
			this.lblFiles.Font = null;
			this.lblFiles.ImageList = this.imageList;
			this.lblFiles.Name = "lblFiles";
			this.lblDiagnosisInfo.AccessibleDescription = null;
			this.lblDiagnosisInfo.AccessibleName = null;
			resources.ApplyResources(this.lblDiagnosisInfo, "lblDiagnosisInfo");
			this.lblDiagnosisInfo.Font = null;
			this.lblDiagnosisInfo.Name = "lblDiagnosisInfo";
			this.progressBar.AccessibleDescription = null;
			this.progressBar.AccessibleName = null;
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.BackgroundImage = null;
			this.progressBar.Font = null;
			this.progressBar.Name = "progressBar";
			this.lvInfomation.AccessibleDescription = null;
			this.lvInfomation.AccessibleName = null;
			resources.ApplyResources(this.lvInfomation, "lvInfomation");
			this.lvInfomation.BackgroundImage = null;
			this.lvInfomation.Columns.AddRange(new ColumnHeader[]
			{
				this.chInfo
			});
			this.lvInfomation.Font = null;
			this.lvInfomation.FullRowSelect = true;
			this.lvInfomation.Groups.AddRange(new ListViewGroup[]
			{
				(ListViewGroup)resources.GetObject("lvInfomation.Groups"),
				(ListViewGroup)resources.GetObject("lvInfomation.Groups1"),
				(ListViewGroup)resources.GetObject("lvInfomation.Groups2"),
				(ListViewGroup)resources.GetObject("lvInfomation.Groups3"),
				(ListViewGroup)resources.GetObject("lvInfomation.Groups4")
			});
			this.lvInfomation.HeaderStyle = ColumnHeaderStyle.None;
			this.lvInfomation.Name = "lvInfomation";
			this.lvInfomation.UseCompatibleStateImageBehavior = false;
			this.lvInfomation.View = View.Details;
			this.lvInfomation.Resize += new EventHandler(this.lvInfomation_Resize);
			resources.ApplyResources(this.chInfo, "chInfo");
			this.btnDiagnose.AccessibleDescription = null;
			this.btnDiagnose.AccessibleName = null;
			resources.ApplyResources(this.btnDiagnose, "btnDiagnose");
			this.btnDiagnose.BackgroundImage = null;
			this.btnDiagnose.Font = null;
			this.btnDiagnose.Name = "btnDiagnose";
			this.btnDiagnose.UseVisualStyleBackColor = true;
			this.btnDiagnose.Click += new EventHandler(this.btnDiagnose_Click);
			this.btnReport.AccessibleDescription = null;
			this.btnReport.AccessibleName = null;
			resources.ApplyResources(this.btnReport, "btnReport");
			this.btnReport.BackgroundImage = null;
			this.btnReport.Font = null;
			this.btnReport.Name = "btnReport";
			this.btnReport.UseVisualStyleBackColor = true;
			this.btnReport.Click += new EventHandler(this.btnReport_Click);
			this.btnCancel.AccessibleDescription = null;
			this.btnCancel.AccessibleName = null;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.BackgroundImage = null;
			this.btnCancel.Font = null;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.lblCheckOutlook.AccessibleDescription = null;
			this.lblCheckOutlook.AccessibleName = null;
			resources.ApplyResources(this.lblCheckOutlook, "lblCheckOutlook");
			this.lblCheckOutlook.Font = null;
			this.lblCheckOutlook.ImageList = this.imageList;
			this.lblCheckOutlook.Name = "lblCheckOutlook";
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackgroundImage = null;
			base.Controls.Add(this.lblCheckOutlook);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.btnReport);
			base.Controls.Add(this.btnDiagnose);
			base.Controls.Add(this.lvInfomation);
			base.Controls.Add(this.progressBar);
			base.Controls.Add(this.lblDiagnosisInfo);
			base.Controls.Add(this.lblFiles);
			base.Controls.Add(this.lblAddin);
			base.Controls.Add(this.lblEnviroment);
			base.Controls.Add(this.lblProgress);
			base.Controls.Add(this.lblDetails);
			base.MaximizeBox = false;
			base.Name = "frmDiagnosis";
			base.Load += new EventHandler(this.frmDiagnosis_Load);
			base.Resize += new EventHandler(this.frmDiagnosis_Resize);
			base.ResumeLayout(false);
		}
	}
}
