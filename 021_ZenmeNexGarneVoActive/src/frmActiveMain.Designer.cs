namespace ZenmeNex.GarneVo.Active
{
    partial class frmActiveMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActiveMain));
            this.btnSkip = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.Step2 = new System.Windows.Forms.Panel();
            this.Label11 = new System.Windows.Forms.Label();
            this.Label10 = new System.Windows.Forms.Label();
            this.Label9 = new System.Windows.Forms.Label();
            this.Label8 = new System.Windows.Forms.Label();
            this.Label7 = new System.Windows.Forms.Label();
            this.Label6 = new System.Windows.Forms.Label();
            this.Step1 = new System.Windows.Forms.Panel();
            this.Label35 = new System.Windows.Forms.Label();
            this.txtSerialNo5 = new System.Windows.Forms.TextBox();
            this.txtSerialNo4 = new System.Windows.Forms.TextBox();
            this.txtSerialNo3 = new System.Windows.Forms.TextBox();
            this.txtSerialNo2 = new System.Windows.Forms.TextBox();
            this.txtSerialNo1 = new System.Windows.Forms.TextBox();
            this.lblProductKey = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.Label5 = new System.Windows.Forms.Label();
            this.Step3 = new System.Windows.Forms.Panel();
            this.Label19 = new System.Windows.Forms.Label();
            this.Link = new System.Windows.Forms.LinkLabel();
            this.Label18 = new System.Windows.Forms.Label();
            this.radioButtonNo = new System.Windows.Forms.RadioButton();
            this.radioButtonYes = new System.Windows.Forms.RadioButton();
            this.Label17 = new System.Windows.Forms.Label();
            this.Label16 = new System.Windows.Forms.Label();
            this.Label15 = new System.Windows.Forms.Label();
            this.Label14 = new System.Windows.Forms.Label();
            this.Label13 = new System.Windows.Forms.Label();
            this.Label12 = new System.Windows.Forms.Label();
            this.Step4 = new System.Windows.Forms.Panel();
            this.Label21 = new System.Windows.Forms.Label();
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.txtTelelphone = new System.Windows.Forms.TextBox();
            this.txtOrganization = new System.Windows.Forms.TextBox();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.Label28 = new System.Windows.Forms.Label();
            this.Label27 = new System.Windows.Forms.Label();
            this.Label26 = new System.Windows.Forms.Label();
            this.Label23 = new System.Windows.Forms.Label();
            this.Label22 = new System.Windows.Forms.Label();
            this.Label20 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.Step5 = new System.Windows.Forms.Panel();
            this.Label34 = new System.Windows.Forms.Label();
            this.CancelFormButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Step2.SuspendLayout();
            this.Step1.SuspendLayout();
            this.Step3.SuspendLayout();
            this.Step4.SuspendLayout();
            this.Step5.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSkip
            // 
            resources.ApplyResources(this.btnSkip, "btnSkip");
            this.btnSkip.Name = "btnSkip";
            this.btnSkip.UseVisualStyleBackColor = true;
            this.btnSkip.Click += new System.EventHandler(this.btnSkip_Click);
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // Step2
            // 
            this.Step2.Controls.Add(this.Label11);
            this.Step2.Controls.Add(this.Label10);
            this.Step2.Controls.Add(this.Label9);
            this.Step2.Controls.Add(this.Label8);
            this.Step2.Controls.Add(this.Label7);
            this.Step2.Controls.Add(this.Label6);
            resources.ApplyResources(this.Step2, "Step2");
            this.Step2.Name = "Step2";
            // 
            // Label11
            // 
            resources.ApplyResources(this.Label11, "Label11");
            this.Label11.Name = "Label11";
            // 
            // Label10
            // 
            resources.ApplyResources(this.Label10, "Label10");
            this.Label10.Name = "Label10";
            // 
            // Label9
            // 
            resources.ApplyResources(this.Label9, "Label9");
            this.Label9.Name = "Label9";
            // 
            // Label8
            // 
            resources.ApplyResources(this.Label8, "Label8");
            this.Label8.Name = "Label8";
            // 
            // Label7
            // 
            resources.ApplyResources(this.Label7, "Label7");
            this.Label7.Name = "Label7";
            // 
            // Label6
            // 
            resources.ApplyResources(this.Label6, "Label6");
            this.Label6.Name = "Label6";
            // 
            // Step1
            // 
            this.Step1.Controls.Add(this.Label35);
            this.Step1.Controls.Add(this.txtSerialNo5);
            this.Step1.Controls.Add(this.txtSerialNo4);
            this.Step1.Controls.Add(this.txtSerialNo3);
            this.Step1.Controls.Add(this.txtSerialNo2);
            this.Step1.Controls.Add(this.txtSerialNo1);
            this.Step1.Controls.Add(this.lblProductKey);
            this.Step1.Controls.Add(this.Label1);
            this.Step1.Controls.Add(this.Label2);
            this.Step1.Controls.Add(this.Label3);
            this.Step1.Controls.Add(this.Label4);
            this.Step1.Controls.Add(this.Label5);
            resources.ApplyResources(this.Step1, "Step1");
            this.Step1.Name = "Step1";
            // 
            // Label35
            // 
            resources.ApplyResources(this.Label35, "Label35");
            this.Label35.Name = "Label35";
            // 
            // txtSerialNo5
            // 
            this.txtSerialNo5.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.txtSerialNo5, "txtSerialNo5");
            this.txtSerialNo5.Name = "txtSerialNo5";
            this.txtSerialNo5.DoubleClick += new System.EventHandler(this.txtSerialNo_Click);
            this.txtSerialNo5.TextChanged += new System.EventHandler(this.txtSerialNo_TextChanged);
            this.txtSerialNo5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSerialNo_KeyDown);
            // 
            // txtSerialNo4
            // 
            this.txtSerialNo4.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.txtSerialNo4, "txtSerialNo4");
            this.txtSerialNo4.Name = "txtSerialNo4";
            this.txtSerialNo4.DoubleClick += new System.EventHandler(this.txtSerialNo_Click);
            this.txtSerialNo4.TextChanged += new System.EventHandler(this.txtSerialNo_TextChanged);
            this.txtSerialNo4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSerialNo_KeyDown);
            // 
            // txtSerialNo3
            // 
            this.txtSerialNo3.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.txtSerialNo3, "txtSerialNo3");
            this.txtSerialNo3.Name = "txtSerialNo3";
            this.txtSerialNo3.DoubleClick += new System.EventHandler(this.txtSerialNo_Click);
            this.txtSerialNo3.TextChanged += new System.EventHandler(this.txtSerialNo_TextChanged);
            this.txtSerialNo3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSerialNo_KeyDown);
            // 
            // txtSerialNo2
            // 
            this.txtSerialNo2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.txtSerialNo2, "txtSerialNo2");
            this.txtSerialNo2.Name = "txtSerialNo2";
            this.txtSerialNo2.DoubleClick += new System.EventHandler(this.txtSerialNo_Click);
            this.txtSerialNo2.TextChanged += new System.EventHandler(this.txtSerialNo_TextChanged);
            this.txtSerialNo2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSerialNo_KeyDown);
            // 
            // txtSerialNo1
            // 
            this.txtSerialNo1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.txtSerialNo1, "txtSerialNo1");
            this.txtSerialNo1.Name = "txtSerialNo1";
            this.txtSerialNo1.DoubleClick += new System.EventHandler(this.txtSerialNo_Click);
            this.txtSerialNo1.TextChanged += new System.EventHandler(this.txtSerialNo_TextChanged);
            this.txtSerialNo1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSerialNo_KeyDown);
            // 
            // lblProductKey
            // 
            resources.ApplyResources(this.lblProductKey, "lblProductKey");
            this.lblProductKey.Name = "lblProductKey";
            // 
            // Label1
            // 
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // Label2
            // 
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            // 
            // Label3
            // 
            resources.ApplyResources(this.Label3, "Label3");
            this.Label3.Name = "Label3";
            // 
            // Label4
            // 
            resources.ApplyResources(this.Label4, "Label4");
            this.Label4.Name = "Label4";
            // 
            // Label5
            // 
            resources.ApplyResources(this.Label5, "Label5");
            this.Label5.Name = "Label5";
            // 
            // Step3
            // 
            this.Step3.Controls.Add(this.Label19);
            this.Step3.Controls.Add(this.Link);
            this.Step3.Controls.Add(this.Label18);
            this.Step3.Controls.Add(this.radioButtonNo);
            this.Step3.Controls.Add(this.radioButtonYes);
            this.Step3.Controls.Add(this.Label17);
            this.Step3.Controls.Add(this.Label16);
            this.Step3.Controls.Add(this.Label15);
            this.Step3.Controls.Add(this.Label14);
            this.Step3.Controls.Add(this.Label13);
            this.Step3.Controls.Add(this.Label12);
            resources.ApplyResources(this.Step3, "Step3");
            this.Step3.Name = "Step3";
            // 
            // Label19
            // 
            resources.ApplyResources(this.Label19, "Label19");
            this.Label19.Name = "Label19";
            // 
            // Link
            // 
            resources.ApplyResources(this.Link, "Link");
            this.Link.LinkColor = System.Drawing.SystemColors.Highlight;
            this.Link.Name = "Link";
            this.Link.TabStop = true;
            this.Link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Link_LinkClicked);
            // 
            // Label18
            // 
            resources.ApplyResources(this.Label18, "Label18");
            this.Label18.Name = "Label18";
            // 
            // radioButtonNo
            // 
            resources.ApplyResources(this.radioButtonNo, "radioButtonNo");
            this.radioButtonNo.Name = "radioButtonNo";
            this.radioButtonNo.UseVisualStyleBackColor = true;
            // 
            // radioButtonYes
            // 
            resources.ApplyResources(this.radioButtonYes, "radioButtonYes");
            this.radioButtonYes.Checked = true;
            this.radioButtonYes.Name = "radioButtonYes";
            this.radioButtonYes.TabStop = true;
            this.radioButtonYes.UseVisualStyleBackColor = true;
            // 
            // Label17
            // 
            resources.ApplyResources(this.Label17, "Label17");
            this.Label17.Name = "Label17";
            // 
            // Label16
            // 
            resources.ApplyResources(this.Label16, "Label16");
            this.Label16.Name = "Label16";
            // 
            // Label15
            // 
            resources.ApplyResources(this.Label15, "Label15");
            this.Label15.Name = "Label15";
            // 
            // Label14
            // 
            resources.ApplyResources(this.Label14, "Label14");
            this.Label14.Name = "Label14";
            // 
            // Label13
            // 
            resources.ApplyResources(this.Label13, "Label13");
            this.Label13.Name = "Label13";
            // 
            // Label12
            // 
            resources.ApplyResources(this.Label12, "Label12");
            this.Label12.Name = "Label12";
            // 
            // Step4
            // 
            this.Step4.Controls.Add(this.Label21);
            this.Step4.Controls.Add(this.txtUrl);
            this.Step4.Controls.Add(this.txtEmail);
            this.Step4.Controls.Add(this.txtTelelphone);
            this.Step4.Controls.Add(this.txtOrganization);
            this.Step4.Controls.Add(this.txtLastName);
            this.Step4.Controls.Add(this.txtFirstName);
            this.Step4.Controls.Add(this.Label28);
            this.Step4.Controls.Add(this.Label27);
            this.Step4.Controls.Add(this.Label26);
            this.Step4.Controls.Add(this.Label23);
            this.Step4.Controls.Add(this.Label22);
            this.Step4.Controls.Add(this.Label20);
            this.Step4.Controls.Add(this.label24);
            this.Step4.Controls.Add(this.label25);
            this.Step4.Controls.Add(this.label29);
            resources.ApplyResources(this.Step4, "Step4");
            this.Step4.Name = "Step4";
            // 
            // Label21
            // 
            resources.ApplyResources(this.Label21, "Label21");
            this.Label21.Name = "Label21";
            // 
            // txtUrl
            // 
            resources.ApplyResources(this.txtUrl, "txtUrl");
            this.txtUrl.Name = "txtUrl";
            // 
            // txtEmail
            // 
            resources.ApplyResources(this.txtEmail, "txtEmail");
            this.txtEmail.Name = "txtEmail";
            // 
            // txtTelelphone
            // 
            resources.ApplyResources(this.txtTelelphone, "txtTelelphone");
            this.txtTelelphone.Name = "txtTelelphone";
            // 
            // txtOrganization
            // 
            resources.ApplyResources(this.txtOrganization, "txtOrganization");
            this.txtOrganization.Name = "txtOrganization";
            // 
            // txtLastName
            // 
            resources.ApplyResources(this.txtLastName, "txtLastName");
            this.txtLastName.Name = "txtLastName";
            // 
            // txtFirstName
            // 
            resources.ApplyResources(this.txtFirstName, "txtFirstName");
            this.txtFirstName.Name = "txtFirstName";
            // 
            // Label28
            // 
            resources.ApplyResources(this.Label28, "Label28");
            this.Label28.Name = "Label28";
            // 
            // Label27
            // 
            resources.ApplyResources(this.Label27, "Label27");
            this.Label27.Name = "Label27";
            // 
            // Label26
            // 
            resources.ApplyResources(this.Label26, "Label26");
            this.Label26.Name = "Label26";
            // 
            // Label23
            // 
            resources.ApplyResources(this.Label23, "Label23");
            this.Label23.Name = "Label23";
            // 
            // Label22
            // 
            resources.ApplyResources(this.Label22, "Label22");
            this.Label22.Name = "Label22";
            // 
            // Label20
            // 
            resources.ApplyResources(this.Label20, "Label20");
            this.Label20.Name = "Label20";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.BackColor = System.Drawing.Color.Transparent;
            this.label24.ForeColor = System.Drawing.Color.Red;
            this.label24.Name = "label24";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.BackColor = System.Drawing.Color.Transparent;
            this.label25.ForeColor = System.Drawing.Color.Red;
            this.label25.Name = "label25";
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.BackColor = System.Drawing.Color.Transparent;
            this.label29.ForeColor = System.Drawing.Color.Red;
            this.label29.Name = "label29";
            // 
            // Step5
            // 
            this.Step5.Controls.Add(this.Label34);
            resources.ApplyResources(this.Step5, "Step5");
            this.Step5.Name = "Step5";
            // 
            // Label34
            // 
            resources.ApplyResources(this.Label34, "Label34");
            this.Label34.Name = "Label34";
            // 
            // CancelFormButton
            // 
            this.CancelFormButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.CancelFormButton, "CancelFormButton");
            this.CancelFormButton.Name = "CancelFormButton";
            this.CancelFormButton.UseVisualStyleBackColor = true;
            this.CancelFormButton.Click += new System.EventHandler(this.CancelFormButton_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Step4);
            this.panel1.Controls.Add(this.Step3);
            this.panel1.Controls.Add(this.Step1);
            this.panel1.Controls.Add(this.Step2);
            this.panel1.Controls.Add(this.Step5);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // frmActiveMain
            // 
            this.AcceptButton = this.btnNext;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelFormButton;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.CancelFormButton);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnSkip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmActiveMain";
            this.Load += new System.EventHandler(this.frmActiveMain_Load);
            this.Shown += new System.EventHandler(this.frmActiveMain_Shown);
            this.Step2.ResumeLayout(false);
            this.Step2.PerformLayout();
            this.Step1.ResumeLayout(false);
            this.Step1.PerformLayout();
            this.Step3.ResumeLayout(false);
            this.Step3.PerformLayout();
            this.Step4.ResumeLayout(false);
            this.Step4.PerformLayout();
            this.Step5.ResumeLayout(false);
            this.Step5.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnSkip;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Panel Step2;
        private System.Windows.Forms.Label Label6;
        private System.Windows.Forms.Label Label7;
        private System.Windows.Forms.Label Label9;
        private System.Windows.Forms.Label Label8;
        private System.Windows.Forms.Label Label10;
        private System.Windows.Forms.Label Label11;
        private System.Windows.Forms.Panel Step1;
        private System.Windows.Forms.TextBox txtSerialNo5;
        private System.Windows.Forms.TextBox txtSerialNo4;
        private System.Windows.Forms.TextBox txtSerialNo3;
        private System.Windows.Forms.TextBox txtSerialNo2;
        private System.Windows.Forms.TextBox txtSerialNo1;
        private System.Windows.Forms.Label lblProductKey;
        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.Label Label2;
        private System.Windows.Forms.Label Label3;
        private System.Windows.Forms.Label Label4;
        private System.Windows.Forms.Label Label5;
        private System.Windows.Forms.Panel Step3;
        private System.Windows.Forms.Label Label12;
        private System.Windows.Forms.Label Label13;
        private System.Windows.Forms.Label Label14;
        private System.Windows.Forms.Label Label15;
        private System.Windows.Forms.Label Label16;
        private System.Windows.Forms.LinkLabel Link;
        private System.Windows.Forms.Label Label18;
        private System.Windows.Forms.RadioButton radioButtonNo;
        private System.Windows.Forms.RadioButton radioButtonYes;
        private System.Windows.Forms.Label Label17;
        private System.Windows.Forms.Label Label19;
        private System.Windows.Forms.Panel Step4;
        private System.Windows.Forms.Label Label20;
        private System.Windows.Forms.Label Label28;
        private System.Windows.Forms.Label Label27;
        private System.Windows.Forms.Label Label26;
        private System.Windows.Forms.Label Label23;
        private System.Windows.Forms.Label Label22;
        private System.Windows.Forms.Label Label21;
        private System.Windows.Forms.TextBox txtUrl;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.TextBox txtTelelphone;
        private System.Windows.Forms.TextBox txtOrganization;
        private System.Windows.Forms.TextBox txtLastName;
        private System.Windows.Forms.TextBox txtFirstName;
        private System.Windows.Forms.Panel Step5;
        private System.Windows.Forms.Label Label34;
        private System.Windows.Forms.Label Label35;
        private System.Windows.Forms.Button CancelFormButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label24;
    }
}
