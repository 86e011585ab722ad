namespace Zisui
{
    partial class ParamForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblOrgFolder;
        private System.Windows.Forms.TextBox txtOrgFolder;
        private System.Windows.Forms.Button btnOrgFolder;
        private System.Windows.Forms.Button btnDestFolder;
        private System.Windows.Forms.TextBox txtDestFolder;
        private System.Windows.Forms.Label lblDestFolder;
        private System.Windows.Forms.GroupBox grpFolder;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel pnlReduct;
        private System.Windows.Forms.Label lblPerScale;
        private System.Windows.Forms.NumericUpDown numPercent;
        private System.Windows.Forms.RadioButton rdoPercent;
        private System.Windows.Forms.RadioButton rdoVertical;
        private System.Windows.Forms.RadioButton rdoHorizon;
        private System.Windows.Forms.NumericUpDown numContrast;
        private System.Windows.Forms.NumericUpDown numSharp;
        private System.Windows.Forms.TrackBar sldContrast;
        private System.Windows.Forms.TrackBar sldSharpness;
        private System.Windows.Forms.Label lblContrast;
        private System.Windows.Forms.Label lblReduction;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Panel pnlAlgo;
        private System.Windows.Forms.RadioButton rdoHiResample;
        private System.Windows.Forms.RadioButton rdoBilinear;
        private System.Windows.Forms.RadioButton rdoNearest;
        private System.Windows.Forms.Label lblAlgorithm;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numHorzVal;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numVertVal;
        private System.Windows.Forms.Panel pnlGray;
        private System.Windows.Forms.RadioButton rdoGrayAlways;
        private System.Windows.Forms.RadioButton rdoGrayOnly;
        private System.Windows.Forms.RadioButton rdoGrayNone;
        private System.Windows.Forms.Label lblGray;
        private System.Windows.Forms.Label lblRotate;
        private System.Windows.Forms.Panel pnlRotate;
        private System.Windows.Forms.RadioButton rdoRotate270;
        private System.Windows.Forms.RadioButton rdoRotate180;
        private System.Windows.Forms.RadioButton rdoRotate90;
        private System.Windows.Forms.RadioButton rdoRotate0;
        private System.Windows.Forms.GroupBox grpFile;
        private System.Windows.Forms.CheckBox chkTime;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Label lblFormat;
        private System.Windows.Forms.ComboBox cmbFormat;
        private System.Windows.Forms.CheckBox chkNumber;
        private System.Windows.Forms.Label lblNumber;

        private bool vchangelock = false;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParamForm));
            this.lblOrgFolder = new System.Windows.Forms.Label();
            this.txtOrgFolder = new System.Windows.Forms.TextBox();
            this.btnOrgFolder = new System.Windows.Forms.Button();
            this.btnDestFolder = new System.Windows.Forms.Button();
            this.txtDestFolder = new System.Windows.Forms.TextBox();
            this.lblDestFolder = new System.Windows.Forms.Label();
            this.grpFolder = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblRotate = new System.Windows.Forms.Label();
            this.pnlRotate = new System.Windows.Forms.Panel();
            this.rdoRotate270 = new System.Windows.Forms.RadioButton();
            this.rdoRotate180 = new System.Windows.Forms.RadioButton();
            this.rdoRotate90 = new System.Windows.Forms.RadioButton();
            this.rdoRotate0 = new System.Windows.Forms.RadioButton();
            this.pnlGray = new System.Windows.Forms.Panel();
            this.rdoGrayAlways = new System.Windows.Forms.RadioButton();
            this.rdoGrayOnly = new System.Windows.Forms.RadioButton();
            this.rdoGrayNone = new System.Windows.Forms.RadioButton();
            this.lblGray = new System.Windows.Forms.Label();
            this.pnlAlgo = new System.Windows.Forms.Panel();
            this.rdoHiResample = new System.Windows.Forms.RadioButton();
            this.rdoBilinear = new System.Windows.Forms.RadioButton();
            this.rdoNearest = new System.Windows.Forms.RadioButton();
            this.lblAlgorithm = new System.Windows.Forms.Label();
            this.pnlReduct = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.numHorzVal = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.numVertVal = new System.Windows.Forms.NumericUpDown();
            this.lblPerScale = new System.Windows.Forms.Label();
            this.numPercent = new System.Windows.Forms.NumericUpDown();
            this.rdoPercent = new System.Windows.Forms.RadioButton();
            this.rdoVertical = new System.Windows.Forms.RadioButton();
            this.rdoHorizon = new System.Windows.Forms.RadioButton();
            this.numContrast = new System.Windows.Forms.NumericUpDown();
            this.numSharp = new System.Windows.Forms.NumericUpDown();
            this.sldContrast = new System.Windows.Forms.TrackBar();
            this.sldSharpness = new System.Windows.Forms.TrackBar();
            this.lblContrast = new System.Windows.Forms.Label();
            this.lblReduction = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCreate = new System.Windows.Forms.Button();
            this.grpFile = new System.Windows.Forms.GroupBox();
            this.chkNumber = new System.Windows.Forms.CheckBox();
            this.lblNumber = new System.Windows.Forms.Label();
            this.chkTime = new System.Windows.Forms.CheckBox();
            this.lblTime = new System.Windows.Forms.Label();
            this.lblFormat = new System.Windows.Forms.Label();
            this.cmbFormat = new System.Windows.Forms.ComboBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.grpFolder.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnlRotate.SuspendLayout();
            this.pnlGray.SuspendLayout();
            this.pnlAlgo.SuspendLayout();
            this.pnlReduct.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numHorzVal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numVertVal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numContrast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSharp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sldContrast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sldSharpness)).BeginInit();
            this.grpFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblOrgFolder
            // 
            resources.ApplyResources(this.lblOrgFolder, "lblOrgFolder");
            this.lblOrgFolder.Name = "lblOrgFolder";
            // 
            // txtOrgFolder
            // 
            resources.ApplyResources(this.txtOrgFolder, "txtOrgFolder");
            this.txtOrgFolder.AllowDrop = true;
            this.txtOrgFolder.Name = "txtOrgFolder";
            this.txtOrgFolder.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnFolderDragDrop);
            this.txtOrgFolder.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnFolderDragEnter);
            // 
            // btnOrgFolder
            // 
            resources.ApplyResources(this.btnOrgFolder, "btnOrgFolder");
            this.btnOrgFolder.Name = "btnOrgFolder";
            this.btnOrgFolder.UseVisualStyleBackColor = true;
            this.btnOrgFolder.Click += new System.EventHandler(this.OnFolderClick);
            // 
            // btnDestFolder
            // 
            resources.ApplyResources(this.btnDestFolder, "btnDestFolder");
            this.btnDestFolder.Name = "btnDestFolder";
            this.btnDestFolder.UseVisualStyleBackColor = true;
            this.btnDestFolder.Click += new System.EventHandler(this.OnFolderClick);
            // 
            // txtDestFolder
            // 
            resources.ApplyResources(this.txtDestFolder, "txtDestFolder");
            this.txtDestFolder.AllowDrop = true;
            this.txtDestFolder.Name = "txtDestFolder";
            this.txtDestFolder.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnFolderDragDrop);
            this.txtDestFolder.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnFolderDragEnter);
            // 
            // lblDestFolder
            // 
            resources.ApplyResources(this.lblDestFolder, "lblDestFolder");
            this.lblDestFolder.Name = "lblDestFolder";
            // 
            // grpFolder
            // 
            resources.ApplyResources(this.grpFolder, "grpFolder");
            this.grpFolder.Controls.Add(this.lblOrgFolder);
            this.grpFolder.Controls.Add(this.btnDestFolder);
            this.grpFolder.Controls.Add(this.lblDestFolder);
            this.grpFolder.Controls.Add(this.btnOrgFolder);
            this.grpFolder.Controls.Add(this.txtDestFolder);
            this.grpFolder.Controls.Add(this.txtOrgFolder);
            this.grpFolder.Name = "grpFolder";
            this.grpFolder.TabStop = false;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.lblRotate);
            this.groupBox1.Controls.Add(this.pnlRotate);
            this.groupBox1.Controls.Add(this.pnlGray);
            this.groupBox1.Controls.Add(this.lblGray);
            this.groupBox1.Controls.Add(this.pnlAlgo);
            this.groupBox1.Controls.Add(this.lblAlgorithm);
            this.groupBox1.Controls.Add(this.pnlReduct);
            this.groupBox1.Controls.Add(this.numContrast);
            this.groupBox1.Controls.Add(this.numSharp);
            this.groupBox1.Controls.Add(this.sldContrast);
            this.groupBox1.Controls.Add(this.sldSharpness);
            this.groupBox1.Controls.Add(this.lblContrast);
            this.groupBox1.Controls.Add(this.lblReduction);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lblRotate
            // 
            resources.ApplyResources(this.lblRotate, "lblRotate");
            this.lblRotate.Name = "lblRotate";
            // 
            // pnlRotate
            // 
            resources.ApplyResources(this.pnlRotate, "pnlRotate");
            this.pnlRotate.Controls.Add(this.rdoRotate270);
            this.pnlRotate.Controls.Add(this.rdoRotate180);
            this.pnlRotate.Controls.Add(this.rdoRotate90);
            this.pnlRotate.Controls.Add(this.rdoRotate0);
            this.pnlRotate.Name = "pnlRotate";
            // 
            // rdoRotate270
            // 
            resources.ApplyResources(this.rdoRotate270, "rdoRotate270");
            this.rdoRotate270.Name = "rdoRotate270";
            this.rdoRotate270.UseVisualStyleBackColor = true;
            this.rdoRotate270.CheckedChanged += new System.EventHandler(this.OnRotateCheckChanged);
            // 
            // rdoRotate180
            // 
            resources.ApplyResources(this.rdoRotate180, "rdoRotate180");
            this.rdoRotate180.Name = "rdoRotate180";
            this.rdoRotate180.UseVisualStyleBackColor = true;
            this.rdoRotate180.CheckedChanged += new System.EventHandler(this.OnRotateCheckChanged);
            // 
            // rdoRotate90
            // 
            resources.ApplyResources(this.rdoRotate90, "rdoRotate90");
            this.rdoRotate90.Name = "rdoRotate90";
            this.rdoRotate90.UseVisualStyleBackColor = true;
            this.rdoRotate90.CheckedChanged += new System.EventHandler(this.OnRotateCheckChanged);
            // 
            // rdoRotate0
            // 
            resources.ApplyResources(this.rdoRotate0, "rdoRotate0");
            this.rdoRotate0.Checked = true;
            this.rdoRotate0.Name = "rdoRotate0";
            this.rdoRotate0.TabStop = true;
            this.rdoRotate0.UseVisualStyleBackColor = true;
            this.rdoRotate0.CheckedChanged += new System.EventHandler(this.OnRotateCheckChanged);
            // 
            // pnlGray
            // 
            resources.ApplyResources(this.pnlGray, "pnlGray");
            this.pnlGray.Controls.Add(this.rdoGrayAlways);
            this.pnlGray.Controls.Add(this.rdoGrayOnly);
            this.pnlGray.Controls.Add(this.rdoGrayNone);
            this.pnlGray.Name = "pnlGray";
            // 
            // rdoGrayAlways
            // 
            resources.ApplyResources(this.rdoGrayAlways, "rdoGrayAlways");
            this.rdoGrayAlways.Name = "rdoGrayAlways";
            this.rdoGrayAlways.UseVisualStyleBackColor = true;
            this.rdoGrayAlways.CheckedChanged += new System.EventHandler(this.OnGrayCheckChanged);
            // 
            // rdoGrayOnly
            // 
            resources.ApplyResources(this.rdoGrayOnly, "rdoGrayOnly");
            this.rdoGrayOnly.Checked = true;
            this.rdoGrayOnly.Name = "rdoGrayOnly";
            this.rdoGrayOnly.TabStop = true;
            this.rdoGrayOnly.UseVisualStyleBackColor = true;
            this.rdoGrayOnly.CheckedChanged += new System.EventHandler(this.OnGrayCheckChanged);
            // 
            // rdoGrayNone
            // 
            resources.ApplyResources(this.rdoGrayNone, "rdoGrayNone");
            this.rdoGrayNone.Name = "rdoGrayNone";
            this.rdoGrayNone.UseVisualStyleBackColor = true;
            this.rdoGrayNone.CheckedChanged += new System.EventHandler(this.OnGrayCheckChanged);
            // 
            // lblGray
            // 
            resources.ApplyResources(this.lblGray, "lblGray");
            this.lblGray.Name = "lblGray";
            // 
            // pnlAlgo
            // 
            resources.ApplyResources(this.pnlAlgo, "pnlAlgo");
            this.pnlAlgo.Controls.Add(this.rdoHiResample);
            this.pnlAlgo.Controls.Add(this.rdoBilinear);
            this.pnlAlgo.Controls.Add(this.rdoNearest);
            this.pnlAlgo.Name = "pnlAlgo";
            // 
            // rdoHiResample
            // 
            resources.ApplyResources(this.rdoHiResample, "rdoHiResample");
            this.rdoHiResample.Checked = true;
            this.rdoHiResample.Name = "rdoHiResample";
            this.rdoHiResample.TabStop = true;
            this.rdoHiResample.UseVisualStyleBackColor = true;
            this.rdoHiResample.CheckedChanged += new System.EventHandler(this.OnAlgoCheckChanged);
            // 
            // rdoBilinear
            // 
            resources.ApplyResources(this.rdoBilinear, "rdoBilinear");
            this.rdoBilinear.Name = "rdoBilinear";
            this.rdoBilinear.UseVisualStyleBackColor = true;
            this.rdoBilinear.CheckedChanged += new System.EventHandler(this.OnAlgoCheckChanged);
            // 
            // rdoNearest
            // 
            resources.ApplyResources(this.rdoNearest, "rdoNearest");
            this.rdoNearest.Name = "rdoNearest";
            this.rdoNearest.UseVisualStyleBackColor = true;
            this.rdoNearest.CheckedChanged += new System.EventHandler(this.OnAlgoCheckChanged);
            // 
            // lblAlgorithm
            // 
            resources.ApplyResources(this.lblAlgorithm, "lblAlgorithm");
            this.lblAlgorithm.Name = "lblAlgorithm";
            // 
            // pnlReduct
            // 
            resources.ApplyResources(this.pnlReduct, "pnlReduct");
            this.pnlReduct.Controls.Add(this.label3);
            this.pnlReduct.Controls.Add(this.numHorzVal);
            this.pnlReduct.Controls.Add(this.label2);
            this.pnlReduct.Controls.Add(this.numVertVal);
            this.pnlReduct.Controls.Add(this.lblPerScale);
            this.pnlReduct.Controls.Add(this.numPercent);
            this.pnlReduct.Controls.Add(this.rdoPercent);
            this.pnlReduct.Controls.Add(this.rdoVertical);
            this.pnlReduct.Controls.Add(this.rdoHorizon);
            this.pnlReduct.Name = "pnlReduct";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // numHorzVal
            // 
            resources.ApplyResources(this.numHorzVal, "numHorzVal");
            this.numHorzVal.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numHorzVal.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numHorzVal.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numHorzVal.Name = "numHorzVal";
            this.numHorzVal.Value = new decimal(new int[] {
            640,
            0,
            0,
            0});
            this.numHorzVal.ValueChanged += new System.EventHandler(this.OnRedValChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // numVertVal
            // 
            resources.ApplyResources(this.numVertVal, "numVertVal");
            this.numVertVal.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numVertVal.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numVertVal.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numVertVal.Name = "numVertVal";
            this.numVertVal.Value = new decimal(new int[] {
            480,
            0,
            0,
            0});
            this.numVertVal.ValueChanged += new System.EventHandler(this.OnRedValChanged);
            // 
            // lblPerScale
            // 
            resources.ApplyResources(this.lblPerScale, "lblPerScale");
            this.lblPerScale.Name = "lblPerScale";
            // 
            // numPercent
            // 
            resources.ApplyResources(this.numPercent, "numPercent");
            this.numPercent.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPercent.Name = "numPercent";
            this.numPercent.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numPercent.ValueChanged += new System.EventHandler(this.OnRedValChanged);
            // 
            // rdoPercent
            // 
            resources.ApplyResources(this.rdoPercent, "rdoPercent");
            this.rdoPercent.Name = "rdoPercent";
            this.rdoPercent.UseVisualStyleBackColor = true;
            this.rdoPercent.CheckedChanged += new System.EventHandler(this.OnReductionCheckChanged);
            // 
            // rdoVertical
            // 
            resources.ApplyResources(this.rdoVertical, "rdoVertical");
            this.rdoVertical.Checked = true;
            this.rdoVertical.Name = "rdoVertical";
            this.rdoVertical.TabStop = true;
            this.rdoVertical.UseVisualStyleBackColor = true;
            this.rdoVertical.CheckedChanged += new System.EventHandler(this.OnReductionCheckChanged);
            // 
            // rdoHorizon
            // 
            resources.ApplyResources(this.rdoHorizon, "rdoHorizon");
            this.rdoHorizon.Name = "rdoHorizon";
            this.rdoHorizon.UseVisualStyleBackColor = true;
            this.rdoHorizon.CheckedChanged += new System.EventHandler(this.OnReductionCheckChanged);
            // 
            // numContrast
            // 
            resources.ApplyResources(this.numContrast, "numContrast");
            this.numContrast.Maximum = new decimal(new int[] {
            127,
            0,
            0,
            0});
            this.numContrast.Name = "numContrast";
            this.numContrast.ValueChanged += new System.EventHandler(this.OnNumValueChanged);
            // 
            // numSharp
            // 
            resources.ApplyResources(this.numSharp, "numSharp");
            this.numSharp.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numSharp.Name = "numSharp";
            this.numSharp.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numSharp.ValueChanged += new System.EventHandler(this.OnNumValueChanged);
            // 
            // sldContrast
            // 
            resources.ApplyResources(this.sldContrast, "sldContrast");
            this.sldContrast.Maximum = 127;
            this.sldContrast.Name = "sldContrast";
            this.sldContrast.TickStyle = System.Windows.Forms.TickStyle.None;
            this.sldContrast.ValueChanged += new System.EventHandler(this.OnTrackValueChanged);
            // 
            // sldSharpness
            // 
            resources.ApplyResources(this.sldSharpness, "sldSharpness");
            this.sldSharpness.Maximum = 500;
            this.sldSharpness.Name = "sldSharpness";
            this.sldSharpness.TickStyle = System.Windows.Forms.TickStyle.None;
            this.sldSharpness.Value = 100;
            this.sldSharpness.ValueChanged += new System.EventHandler(this.OnTrackValueChanged);
            // 
            // lblContrast
            // 
            resources.ApplyResources(this.lblContrast, "lblContrast");
            this.lblContrast.Name = "lblContrast";
            // 
            // lblReduction
            // 
            resources.ApplyResources(this.lblReduction, "lblReduction");
            this.lblReduction.Name = "lblReduction";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnCreate
            // 
            resources.ApplyResources(this.btnCreate, "btnCreate");
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // grpFile
            // 
            resources.ApplyResources(this.grpFile, "grpFile");
            this.grpFile.Controls.Add(this.chkNumber);
            this.grpFile.Controls.Add(this.lblNumber);
            this.grpFile.Controls.Add(this.chkTime);
            this.grpFile.Controls.Add(this.lblTime);
            this.grpFile.Controls.Add(this.lblFormat);
            this.grpFile.Controls.Add(this.cmbFormat);
            this.grpFile.Name = "grpFile";
            this.grpFile.TabStop = false;
            // 
            // chkNumber
            // 
            resources.ApplyResources(this.chkNumber, "chkNumber");
            this.chkNumber.Name = "chkNumber";
            this.chkNumber.UseVisualStyleBackColor = true;
            // 
            // lblNumber
            // 
            resources.ApplyResources(this.lblNumber, "lblNumber");
            this.lblNumber.Name = "lblNumber";
            // 
            // chkTime
            // 
            resources.ApplyResources(this.chkTime, "chkTime");
            this.chkTime.Name = "chkTime";
            this.chkTime.UseVisualStyleBackColor = true;
            // 
            // lblTime
            // 
            resources.ApplyResources(this.lblTime, "lblTime");
            this.lblTime.Name = "lblTime";
            // 
            // lblFormat
            // 
            resources.ApplyResources(this.lblFormat, "lblFormat");
            this.lblFormat.Name = "lblFormat";
            // 
            // cmbFormat
            // 
            resources.ApplyResources(this.cmbFormat, "cmbFormat");
            this.cmbFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFormat.FormattingEnabled = true;
            this.cmbFormat.Items.AddRange(new object[] {
            resources.GetString("cmbFormat.Items"),
            resources.GetString("cmbFormat.Items1"),
            resources.GetString("cmbFormat.Items2"),
            resources.GetString("cmbFormat.Items3"),
            resources.GetString("cmbFormat.Items4"),
            resources.GetString("cmbFormat.Items5"),
            resources.GetString("cmbFormat.Items6"),
            resources.GetString("cmbFormat.Items7"),
            resources.GetString("cmbFormat.Items8"),
            resources.GetString("cmbFormat.Items9"),
            resources.GetString("cmbFormat.Items10"),
            resources.GetString("cmbFormat.Items11")});
            this.cmbFormat.Name = "cmbFormat";
            this.cmbFormat.SelectedIndexChanged += new System.EventHandler(this.OnFormatSelIndexChanged);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackgroundImage = global::Zisui.Properties.Resources.donate;
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.OnClickFanbox);
            // 
            // ParamForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.grpFile);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpFolder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ParamForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.grpFolder.ResumeLayout(false);
            this.grpFolder.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.pnlRotate.ResumeLayout(false);
            this.pnlGray.ResumeLayout(false);
            this.pnlAlgo.ResumeLayout(false);
            this.pnlReduct.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numHorzVal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numVertVal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numContrast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSharp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sldContrast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sldSharpness)).EndInit();
            this.grpFile.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
