namespace DetectionApp
{
    partial class MainFrame
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageCapture = new System.Windows.Forms.TabPage();
            this.tabPageDetection = new System.Windows.Forms.TabPage();
            this.pictureBoxCapture = new System.Windows.Forms.PictureBox();
            this.listViewCapture = new System.Windows.Forms.ListView();
            this.groupBoxPort = new System.Windows.Forms.GroupBox();
            this.comboBoxPort = new System.Windows.Forms.ComboBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.buttonDisconnect = new System.Windows.Forms.Button();
            this.labelPortState = new System.Windows.Forms.Label();
            this.groupBoxSensor = new System.Windows.Forms.GroupBox();
            this.buttonReadSett = new System.Windows.Forms.Button();
            this.labelExposure = new System.Windows.Forms.Label();
            this.labelGain = new System.Windows.Forms.Label();
            this.labelSize = new System.Windows.Forms.Label();
            this.labelRoiPos = new System.Windows.Forms.Label();
            this.labelRoi = new System.Windows.Forms.Label();
            this.groupBoxCapture = new System.Windows.Forms.GroupBox();
            this.buttonCapture = new System.Windows.Forms.Button();
            this.labelCaptureState = new System.Windows.Forms.Label();
            this.labelFrames = new System.Windows.Forms.Label();
            this.numericUpDownFrames = new System.Windows.Forms.NumericUpDown();
            this.buttonCaptureSeq = new System.Windows.Forms.Button();
            this.groupBoxRoi = new System.Windows.Forms.GroupBox();
            this.checkBoxPreview = new System.Windows.Forms.CheckBox();
            this.labelRoiX = new System.Windows.Forms.Label();
            this.numericUpDownRoiX = new System.Windows.Forms.NumericUpDown();
            this.labelRoiY = new System.Windows.Forms.Label();
            this.numericUpDownRoiY = new System.Windows.Forms.NumericUpDown();
            this.labelRoiWidth = new System.Windows.Forms.Label();
            this.numericUpDownRoiWidth = new System.Windows.Forms.NumericUpDown();
            this.labelRoiHeight = new System.Windows.Forms.Label();
            this.numericUpDownRoiHeight = new System.Windows.Forms.NumericUpDown();
            this.groupBoxSave = new System.Windows.Forms.GroupBox();
            this.labelSaveFolder = new System.Windows.Forms.Label();
            this.textBoxSaveFolder = new System.Windows.Forms.TextBox();
            this.buttonBrowseSave = new System.Windows.Forms.Button();
            this.labelHz = new System.Windows.Forms.Label();
            this.textBoxHz = new System.Windows.Forms.TextBox();
            this.checkBoxSequence = new System.Windows.Forms.CheckBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.labelSaveState = new System.Windows.Forms.Label();
            this.pictureBoxDetection = new System.Windows.Forms.PictureBox();
            this.listViewDetection = new System.Windows.Forms.ListView();
            this.groupBoxLoad = new System.Windows.Forms.GroupBox();
            this.textBoxFolder = new System.Windows.Forms.TextBox();
            this.buttonBrowseFolder = new System.Windows.Forms.Button();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.groupBoxGauss = new System.Windows.Forms.GroupBox();
            this.labelKernel = new System.Windows.Forms.Label();
            this.numericUpDownKernel = new System.Windows.Forms.NumericUpDown();
            this.labelSigma = new System.Windows.Forms.Label();
            this.numericUpDownSigma = new System.Windows.Forms.NumericUpDown();
            this.buttonGauss = new System.Windows.Forms.Button();
            this.groupBoxCanny = new System.Windows.Forms.GroupBox();
            this.comboBoxOperator = new System.Windows.Forms.ComboBox();
            this.comboBoxEdgeTrack = new System.Windows.Forms.ComboBox();
            this.checkBoxNonMax = new System.Windows.Forms.CheckBox();
            this.labelLower = new System.Windows.Forms.Label();
            this.numericUpDownLower = new System.Windows.Forms.NumericUpDown();
            this.labelUpper = new System.Windows.Forms.Label();
            this.numericUpDownUpper = new System.Windows.Forms.NumericUpDown();
            this.checkBoxOtsu = new System.Windows.Forms.CheckBox();
            this.buttonCanny = new System.Windows.Forms.Button();
            this.groupBoxEdges = new System.Windows.Forms.GroupBox();
            this.buttonFindEdges = new System.Windows.Forms.Button();
            this.comboBoxEdge = new System.Windows.Forms.ComboBox();
            this.buttonArea = new System.Windows.Forms.Button();
            this.groupBoxVibrations = new System.Windows.Forms.GroupBox();
            this.labelFreq = new System.Windows.Forms.Label();
            this.numericUpDownFreq = new System.Windows.Forms.NumericUpDown();
            this.labelDistance = new System.Windows.Forms.Label();
            this.numericUpDownDistance = new System.Windows.Forms.NumericUpDown();
            this.buttonCompute = new System.Windows.Forms.Button();
            this.labelAmplitude = new System.Windows.Forms.Label();
            this.groupBoxMagnify = new System.Windows.Forms.GroupBox();
            this.labelFactor = new System.Windows.Forms.Label();
            this.numericUpDownFactor = new System.Windows.Forms.NumericUpDown();
            this.buttonMagnify = new System.Windows.Forms.Button();
            this.groupBoxOutput = new System.Windows.Forms.GroupBox();
            this.labelImgFolder = new System.Windows.Forms.Label();
            this.textBoxImgFolder = new System.Windows.Forms.TextBox();
            this.buttonBrowseImg = new System.Windows.Forms.Button();
            this.buttonSaveImg = new System.Windows.Forms.Button();
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabPageCapture.SuspendLayout();
            this.tabPageDetection.SuspendLayout();
            this.groupBoxPort.SuspendLayout();
            this.groupBoxSensor.SuspendLayout();
            this.groupBoxCapture.SuspendLayout();
            this.groupBoxRoi.SuspendLayout();
            this.groupBoxSave.SuspendLayout();
            this.groupBoxLoad.SuspendLayout();
            this.groupBoxGauss.SuspendLayout();
            this.groupBoxCanny.SuspendLayout();
            this.groupBoxEdges.SuspendLayout();
            this.groupBoxVibrations.SuspendLayout();
            this.groupBoxMagnify.SuspendLayout();
            this.groupBoxOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCapture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrames)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRoiX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRoiY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRoiWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRoiHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDetection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownKernel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSigma)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLower)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUpper)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFreq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFactor)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageCapture);
            this.tabControl.Controls.Add(this.tabPageDetection);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new System.Drawing.Size(1080, 640);
            this.tabControl.TabIndex = 0;
            // 
            // tabPageCapture
            // 
            this.tabPageCapture.Controls.Add(this.pictureBoxCapture);
            this.tabPageCapture.Controls.Add(this.listViewCapture);
            this.tabPageCapture.Controls.Add(this.groupBoxPort);
            this.tabPageCapture.Controls.Add(this.groupBoxSensor);
            this.tabPageCapture.Controls.Add(this.groupBoxCapture);
            this.tabPageCapture.Controls.Add(this.groupBoxRoi);
            this.tabPageCapture.Controls.Add(this.groupBoxSave);
            this.tabPageCapture.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCapture.Location = new System.Drawing.Point(4, 22);
            this.tabPageCapture.Name = "tabPageCapture";
            this.tabPageCapture.Size = new System.Drawing.Size(1072, 614);
            this.tabPageCapture.TabIndex = 0;
            this.tabPageCapture.Text = "Capture";
            this.tabPageCapture.UseVisualStyleBackColor = true;
            // 
            // tabPageDetection
            // 
            this.tabPageDetection.Controls.Add(this.pictureBoxDetection);
            this.tabPageDetection.Controls.Add(this.listViewDetection);
            this.tabPageDetection.Controls.Add(this.groupBoxLoad);
            this.tabPageDetection.Controls.Add(this.groupBoxGauss);
            this.tabPageDetection.Controls.Add(this.groupBoxCanny);
            this.tabPageDetection.Controls.Add(this.groupBoxEdges);
            this.tabPageDetection.Controls.Add(this.groupBoxVibrations);
            this.tabPageDetection.Controls.Add(this.groupBoxMagnify);
            this.tabPageDetection.Controls.Add(this.groupBoxOutput);
            this.tabPageDetection.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDetection.Location = new System.Drawing.Point(4, 22);
            this.tabPageDetection.Name = "tabPageDetection";
            this.tabPageDetection.Size = new System.Drawing.Size(1072, 614);
            this.tabPageDetection.TabIndex = 1;
            this.tabPageDetection.Text = "Detection";
            this.tabPageDetection.UseVisualStyleBackColor = true;
            // 
            // pictureBoxCapture
            // 
            this.pictureBoxCapture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxCapture.Location = new System.Drawing.Point(8, 8);
            this.pictureBoxCapture.Name = "pictureBoxCapture";
            this.pictureBoxCapture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxCapture.TabStop = false;
            this.pictureBoxCapture.Size = new System.Drawing.Size(640, 410);
            this.pictureBoxCapture.TabIndex = 0;
            // 
            // listViewCapture
            // 
            this.listViewCapture.HideSelection = false;
            this.listViewCapture.MultiSelect = false;
            this.listViewCapture.Location = new System.Drawing.Point(654, 8);
            this.listViewCapture.Name = "listViewCapture";
            this.listViewCapture.Size = new System.Drawing.Size(104, 410);
            this.listViewCapture.TabIndex = 1;
            this.listViewCapture.UseCompatibleStateImageBehavior = false;
            this.listViewCapture.View = System.Windows.Forms.View.List;
            this.listViewCapture.SelectedIndexChanged += new System.EventHandler(this.listViewCapture_SelectedIndexChanged);
            // 
            // groupBoxPort
            // 
            this.groupBoxPort.Controls.Add(this.comboBoxPort);
            this.groupBoxPort.Controls.Add(this.labelPort);
            this.groupBoxPort.Controls.Add(this.buttonConnect);
            this.groupBoxPort.Controls.Add(this.buttonDisconnect);
            this.groupBoxPort.Controls.Add(this.labelPortState);
            this.groupBoxPort.Location = new System.Drawing.Point(766, 6);
            this.groupBoxPort.Name = "groupBoxPort";
            this.groupBoxPort.Size = new System.Drawing.Size(300, 80);
            this.groupBoxPort.TabIndex = 2;
            this.groupBoxPort.Text = "Serial port";
            // 
            // comboBoxPort
            // 
            this.comboBoxPort.FormattingEnabled = true;
            this.comboBoxPort.Location = new System.Drawing.Point(50, 19);
            this.comboBoxPort.Name = "comboBoxPort";
            this.comboBoxPort.Size = new System.Drawing.Size(150, 21);
            this.comboBoxPort.TabIndex = 1;
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(8, 22);
            this.labelPort.Name = "labelPort";
            this.labelPort.TabIndex = 0;
            this.labelPort.Text = "Port:";
            // 
            // buttonConnect
            // 
            this.buttonConnect.Location = new System.Drawing.Point(208, 17);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(84, 23);
            this.buttonConnect.TabIndex = 2;
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // buttonDisconnect
            // 
            this.buttonDisconnect.Location = new System.Drawing.Point(208, 46);
            this.buttonDisconnect.Name = "buttonDisconnect";
            this.buttonDisconnect.Size = new System.Drawing.Size(84, 23);
            this.buttonDisconnect.TabIndex = 3;
            this.buttonDisconnect.Text = "Disconnect";
            this.buttonDisconnect.UseVisualStyleBackColor = true;
            this.buttonDisconnect.Click += new System.EventHandler(this.buttonDisconnect_Click);
            // 
            // labelPortState
            // 
            this.labelPortState.AutoSize = true;
            this.labelPortState.Location = new System.Drawing.Point(8, 51);
            this.labelPortState.Name = "labelPortState";
            this.labelPortState.TabIndex = 4;
            this.labelPortState.Text = "Disconnected";
            // 
            // groupBoxSensor
            // 
            this.groupBoxSensor.Controls.Add(this.buttonReadSett);
            this.groupBoxSensor.Controls.Add(this.labelExposure);
            this.groupBoxSensor.Controls.Add(this.labelGain);
            this.groupBoxSensor.Controls.Add(this.labelSize);
            this.groupBoxSensor.Controls.Add(this.labelRoiPos);
            this.groupBoxSensor.Controls.Add(this.labelRoi);
            this.groupBoxSensor.Location = new System.Drawing.Point(766, 90);
            this.groupBoxSensor.Name = "groupBoxSensor";
            this.groupBoxSensor.Size = new System.Drawing.Size(300, 116);
            this.groupBoxSensor.TabIndex = 3;
            this.groupBoxSensor.Text = "Sensor settings";
            // 
            // buttonReadSett
            // 
            this.buttonReadSett.Location = new System.Drawing.Point(8, 17);
            this.buttonReadSett.Name = "buttonReadSett";
            this.buttonReadSett.Size = new System.Drawing.Size(110, 23);
            this.buttonReadSett.TabIndex = 0;
            this.buttonReadSett.Text = "Read settings";
            this.buttonReadSett.UseVisualStyleBackColor = true;
            this.buttonReadSett.Click += new System.EventHandler(this.buttonReadSett_Click);
            // 
            // labelExposure
            // 
            this.labelExposure.AutoSize = true;
            this.labelExposure.Location = new System.Drawing.Point(8, 48);
            this.labelExposure.Name = "labelExposure";
            this.labelExposure.TabIndex = 1;
            this.labelExposure.Text = "Exposure: -";
            // 
            // labelGain
            // 
            this.labelGain.AutoSize = true;
            this.labelGain.Location = new System.Drawing.Point(160, 48);
            this.labelGain.Name = "labelGain";
            this.labelGain.TabIndex = 2;
            this.labelGain.Text = "Gain: -";
            // 
            // labelSize
            // 
            this.labelSize.AutoSize = true;
            this.labelSize.Location = new System.Drawing.Point(8, 70);
            this.labelSize.Name = "labelSize";
            this.labelSize.TabIndex = 3;
            this.labelSize.Text = "Size: -";
            // 
            // labelRoiPos
            // 
            this.labelRoiPos.AutoSize = true;
            this.labelRoiPos.Location = new System.Drawing.Point(160, 70);
            this.labelRoiPos.Name = "labelRoiPos";
            this.labelRoiPos.TabIndex = 4;
            this.labelRoiPos.Text = "ROI X/Y: -";
            // 
            // labelRoi
            // 
            this.labelRoi.AutoSize = true;
            this.labelRoi.Location = new System.Drawing.Point(8, 92);
            this.labelRoi.Name = "labelRoi";
            this.labelRoi.TabIndex = 5;
            this.labelRoi.Text = "ROI set: -";
            // 
            // groupBoxCapture
            // 
            this.groupBoxCapture.Controls.Add(this.buttonCapture);
            this.groupBoxCapture.Controls.Add(this.labelCaptureState);
            this.groupBoxCapture.Controls.Add(this.labelFrames);
            this.groupBoxCapture.Controls.Add(this.numericUpDownFrames);
            this.groupBoxCapture.Controls.Add(this.buttonCaptureSeq);
            this.groupBoxCapture.Location = new System.Drawing.Point(766, 210);
            this.groupBoxCapture.Name = "groupBoxCapture";
            this.groupBoxCapture.Size = new System.Drawing.Size(300, 80);
            this.groupBoxCapture.TabIndex = 4;
            this.groupBoxCapture.Text = "Capture";
            // 
            // buttonCapture
            // 
            this.buttonCapture.Location = new System.Drawing.Point(8, 17);
            this.buttonCapture.Name = "buttonCapture";
            this.buttonCapture.Size = new System.Drawing.Size(110, 23);
            this.buttonCapture.TabIndex = 0;
            this.buttonCapture.Text = "Capture frame";
            this.buttonCapture.UseVisualStyleBackColor = true;
            this.buttonCapture.Click += new System.EventHandler(this.buttonCapture_Click);
            // 
            // labelCaptureState
            // 
            this.labelCaptureState.AutoSize = true;
            this.labelCaptureState.Location = new System.Drawing.Point(130, 22);
            this.labelCaptureState.Name = "labelCaptureState";
            this.labelCaptureState.TabIndex = 1;
            this.labelCaptureState.Text = "";
            // 
            // labelFrames
            // 
            this.labelFrames.AutoSize = true;
            this.labelFrames.Location = new System.Drawing.Point(8, 51);
            this.labelFrames.Name = "labelFrames";
            this.labelFrames.TabIndex = 2;
            this.labelFrames.Text = "Frames:";
            // 
            // numericUpDownFrames
            // 
            this.numericUpDownFrames.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownFrames.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownFrames.Location = new System.Drawing.Point(60, 48);
            this.numericUpDownFrames.Name = "numericUpDownFrames";
            this.numericUpDownFrames.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownFrames.TabIndex = 3;
            this.numericUpDownFrames.Value = new decimal(new int[] {
            40,
            0,
            0,
            0});
            // 
            // buttonCaptureSeq
            // 
            this.buttonCaptureSeq.Location = new System.Drawing.Point(130, 46);
            this.buttonCaptureSeq.Name = "buttonCaptureSeq";
            this.buttonCaptureSeq.Size = new System.Drawing.Size(150, 23);
            this.buttonCaptureSeq.TabIndex = 4;
            this.buttonCaptureSeq.Text = "Capture sequence";
            this.buttonCaptureSeq.UseVisualStyleBackColor = true;
            this.buttonCaptureSeq.Click += new System.EventHandler(this.buttonCaptureSeq_Click);
            // 
            // groupBoxRoi
            // 
            this.groupBoxRoi.Controls.Add(this.checkBoxPreview);
            this.groupBoxRoi.Controls.Add(this.labelRoiX);
            this.groupBoxRoi.Controls.Add(this.numericUpDownRoiX);
            this.groupBoxRoi.Controls.Add(this.labelRoiY);
            this.groupBoxRoi.Controls.Add(this.numericUpDownRoiY);
            this.groupBoxRoi.Controls.Add(this.labelRoiWidth);
            this.groupBoxRoi.Controls.Add(this.numericUpDownRoiWidth);
            this.groupBoxRoi.Controls.Add(this.labelRoiHeight);
            this.groupBoxRoi.Controls.Add(this.numericUpDownRoiHeight);
            this.groupBoxRoi.Location = new System.Drawing.Point(766, 294);
            this.groupBoxRoi.Name = "groupBoxRoi";
            this.groupBoxRoi.Size = new System.Drawing.Size(300, 100);
            this.groupBoxRoi.TabIndex = 5;
            this.groupBoxRoi.Text = "Region of interest";
            // 
            // checkBoxPreview
            // 
            this.checkBoxPreview.AutoSize = true;
            this.checkBoxPreview.Location = new System.Drawing.Point(8, 20);
            this.checkBoxPreview.Name = "checkBoxPreview";
            this.checkBoxPreview.TabIndex = 0;
            this.checkBoxPreview.Text = "Preview ROI";
            this.checkBoxPreview.UseVisualStyleBackColor = true;
            this.checkBoxPreview.CheckedChanged += new System.EventHandler(this.roiChanged);
            // 
            // labelRoiX
            // 
            this.labelRoiX.AutoSize = true;
            this.labelRoiX.Location = new System.Drawing.Point(8, 48);
            this.labelRoiX.Name = "labelRoiX";
            this.labelRoiX.TabIndex = 1;
            this.labelRoiX.Text = "X:";
            // 
            // numericUpDownRoiX
            // 
            this.numericUpDownRoiX.Maximum = new decimal(new int[] {
            751,
            0,
            0,
            0});
            this.numericUpDownRoiX.Location = new System.Drawing.Point(60, 46);
            this.numericUpDownRoiX.Name = "numericUpDownRoiX";
            this.numericUpDownRoiX.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownRoiX.TabIndex = 2;
            this.numericUpDownRoiX.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownRoiX.ValueChanged += new System.EventHandler(this.roiChanged);
            // 
            // labelRoiY
            // 
            this.labelRoiY.AutoSize = true;
            this.labelRoiY.Location = new System.Drawing.Point(150, 48);
            this.labelRoiY.Name = "labelRoiY";
            this.labelRoiY.TabIndex = 3;
            this.labelRoiY.Text = "Y:";
            // 
            // numericUpDownRoiY
            // 
            this.numericUpDownRoiY.Maximum = new decimal(new int[] {
            479,
            0,
            0,
            0});
            this.numericUpDownRoiY.Location = new System.Drawing.Point(200, 46);
            this.numericUpDownRoiY.Name = "numericUpDownRoiY";
            this.numericUpDownRoiY.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownRoiY.TabIndex = 4;
            this.numericUpDownRoiY.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownRoiY.ValueChanged += new System.EventHandler(this.roiChanged);
            // 
            // labelRoiWidth
            // 
            this.labelRoiWidth.AutoSize = true;
            this.labelRoiWidth.Location = new System.Drawing.Point(8, 74);
            this.labelRoiWidth.Name = "labelRoiWidth";
            this.labelRoiWidth.TabIndex = 5;
            this.labelRoiWidth.Text = "Width:";
            // 
            // numericUpDownRoiWidth
            // 
            this.numericUpDownRoiWidth.Maximum = new decimal(new int[] {
            752,
            0,
            0,
            0});
            this.numericUpDownRoiWidth.Location = new System.Drawing.Point(60, 72);
            this.numericUpDownRoiWidth.Name = "numericUpDownRoiWidth";
            this.numericUpDownRoiWidth.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownRoiWidth.TabIndex = 6;
            this.numericUpDownRoiWidth.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownRoiWidth.ValueChanged += new System.EventHandler(this.roiChanged);
            // 
            // labelRoiHeight
            // 
            this.labelRoiHeight.AutoSize = true;
            this.labelRoiHeight.Location = new System.Drawing.Point(150, 74);
            this.labelRoiHeight.Name = "labelRoiHeight";
            this.labelRoiHeight.TabIndex = 7;
            this.labelRoiHeight.Text = "Height:";
            // 
            // numericUpDownRoiHeight
            // 
            this.numericUpDownRoiHeight.Maximum = new decimal(new int[] {
            480,
            0,
            0,
            0});
            this.numericUpDownRoiHeight.Location = new System.Drawing.Point(200, 72);
            this.numericUpDownRoiHeight.Name = "numericUpDownRoiHeight";
            this.numericUpDownRoiHeight.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownRoiHeight.TabIndex = 8;
            this.numericUpDownRoiHeight.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownRoiHeight.ValueChanged += new System.EventHandler(this.roiChanged);
            // 
            // groupBoxSave
            // 
            this.groupBoxSave.Controls.Add(this.labelSaveFolder);
            this.groupBoxSave.Controls.Add(this.textBoxSaveFolder);
            this.groupBoxSave.Controls.Add(this.buttonBrowseSave);
            this.groupBoxSave.Controls.Add(this.labelHz);
            this.groupBoxSave.Controls.Add(this.textBoxHz);
            this.groupBoxSave.Controls.Add(this.checkBoxSequence);
            this.groupBoxSave.Controls.Add(this.buttonSave);
            this.groupBoxSave.Controls.Add(this.labelSaveState);
            this.groupBoxSave.Location = new System.Drawing.Point(766, 398);
            this.groupBoxSave.Name = "groupBoxSave";
            this.groupBoxSave.Size = new System.Drawing.Size(300, 106);
            this.groupBoxSave.TabIndex = 6;
            this.groupBoxSave.Text = "Save";
            // 
            // labelSaveFolder
            // 
            this.labelSaveFolder.AutoSize = true;
            this.labelSaveFolder.Location = new System.Drawing.Point(8, 22);
            this.labelSaveFolder.Name = "labelSaveFolder";
            this.labelSaveFolder.TabIndex = 0;
            this.labelSaveFolder.Text = "Folder:";
            // 
            // textBoxSaveFolder
            // 
            this.textBoxSaveFolder.Location = new System.Drawing.Point(60, 19);
            this.textBoxSaveFolder.Name = "textBoxSaveFolder";
            this.textBoxSaveFolder.Size = new System.Drawing.Size(150, 20);
            this.textBoxSaveFolder.TabIndex = 1;
            // 
            // buttonBrowseSave
            // 
            this.buttonBrowseSave.Location = new System.Drawing.Point(216, 17);
            this.buttonBrowseSave.Name = "buttonBrowseSave";
            this.buttonBrowseSave.Size = new System.Drawing.Size(76, 23);
            this.buttonBrowseSave.TabIndex = 2;
            this.buttonBrowseSave.Text = "Browse...";
            this.buttonBrowseSave.UseVisualStyleBackColor = true;
            this.buttonBrowseSave.Click += new System.EventHandler(this.buttonBrowseSave_Click);
            // 
            // labelHz
            // 
            this.labelHz.AutoSize = true;
            this.labelHz.Location = new System.Drawing.Point(8, 50);
            this.labelHz.Name = "labelHz";
            this.labelHz.TabIndex = 3;
            this.labelHz.Text = "Frequency (Hz):";
            // 
            // textBoxHz
            // 
            this.textBoxHz.Location = new System.Drawing.Point(110, 47);
            this.textBoxHz.Name = "textBoxHz";
            this.textBoxHz.Size = new System.Drawing.Size(60, 20);
            this.textBoxHz.TabIndex = 4;
            this.textBoxHz.Text = "100";
            // 
            // checkBoxSequence
            // 
            this.checkBoxSequence.AutoSize = true;
            this.checkBoxSequence.Location = new System.Drawing.Point(184, 49);
            this.checkBoxSequence.Name = "checkBoxSequence";
            this.checkBoxSequence.TabIndex = 5;
            this.checkBoxSequence.Text = "Sequence";
            this.checkBoxSequence.UseVisualStyleBackColor = true;
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(8, 74);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(110, 23);
            this.buttonSave.TabIndex = 6;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // labelSaveState
            // 
            this.labelSaveState.AutoSize = true;
            this.labelSaveState.Location = new System.Drawing.Point(130, 79);
            this.labelSaveState.Name = "labelSaveState";
            this.labelSaveState.TabIndex = 7;
            this.labelSaveState.Text = "";
            // 
            // pictureBoxDetection
            // 
            this.pictureBoxDetection.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxDetection.Location = new System.Drawing.Point(8, 8);
            this.pictureBoxDetection.Name = "pictureBoxDetection";
            this.pictureBoxDetection.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxDetection.TabStop = false;
            this.pictureBoxDetection.Size = new System.Drawing.Size(640, 410);
            this.pictureBoxDetection.TabIndex = 0;
            // 
            // listViewDetection
            // 
            this.listViewDetection.HideSelection = false;
            this.listViewDetection.MultiSelect = false;
            this.listViewDetection.Location = new System.Drawing.Point(654, 8);
            this.listViewDetection.Name = "listViewDetection";
            this.listViewDetection.Size = new System.Drawing.Size(104, 410);
            this.listViewDetection.TabIndex = 1;
            this.listViewDetection.UseCompatibleStateImageBehavior = false;
            this.listViewDetection.View = System.Windows.Forms.View.List;
            this.listViewDetection.SelectedIndexChanged += new System.EventHandler(this.listViewDetection_SelectedIndexChanged);
            // 
            // groupBoxLoad
            // 
            this.groupBoxLoad.Controls.Add(this.textBoxFolder);
            this.groupBoxLoad.Controls.Add(this.buttonBrowseFolder);
            this.groupBoxLoad.Controls.Add(this.buttonLoad);
            this.groupBoxLoad.Location = new System.Drawing.Point(766, 6);
            this.groupBoxLoad.Name = "groupBoxLoad";
            this.groupBoxLoad.Size = new System.Drawing.Size(300, 52);
            this.groupBoxLoad.TabIndex = 2;
            this.groupBoxLoad.Text = "Frames";
            // 
            // textBoxFolder
            // 
            this.textBoxFolder.Location = new System.Drawing.Point(8, 19);
            this.textBoxFolder.Name = "textBoxFolder";
            this.textBoxFolder.Size = new System.Drawing.Size(130, 20);
            this.textBoxFolder.TabIndex = 0;
            // 
            // buttonBrowseFolder
            // 
            this.buttonBrowseFolder.Location = new System.Drawing.Point(144, 17);
            this.buttonBrowseFolder.Name = "buttonBrowseFolder";
            this.buttonBrowseFolder.Size = new System.Drawing.Size(72, 23);
            this.buttonBrowseFolder.TabIndex = 1;
            this.buttonBrowseFolder.Text = "Browse...";
            this.buttonBrowseFolder.UseVisualStyleBackColor = true;
            this.buttonBrowseFolder.Click += new System.EventHandler(this.buttonBrowseFolder_Click);
            // 
            // buttonLoad
            // 
            this.buttonLoad.Location = new System.Drawing.Point(220, 17);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new System.Drawing.Size(72, 23);
            this.buttonLoad.TabIndex = 2;
            this.buttonLoad.Text = "Load";
            this.buttonLoad.UseVisualStyleBackColor = true;
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // groupBoxGauss
            // 
            this.groupBoxGauss.Controls.Add(this.labelKernel);
            this.groupBoxGauss.Controls.Add(this.numericUpDownKernel);
            this.groupBoxGauss.Controls.Add(this.labelSigma);
            this.groupBoxGauss.Controls.Add(this.numericUpDownSigma);
            this.groupBoxGauss.Controls.Add(this.buttonGauss);
            this.groupBoxGauss.Location = new System.Drawing.Point(766, 62);
            this.groupBoxGauss.Name = "groupBoxGauss";
            this.groupBoxGauss.Size = new System.Drawing.Size(300, 52);
            this.groupBoxGauss.TabIndex = 3;
            this.groupBoxGauss.Text = "Gauss blur";
            // 
            // labelKernel
            // 
            this.labelKernel.AutoSize = true;
            this.labelKernel.Location = new System.Drawing.Point(8, 22);
            this.labelKernel.Name = "labelKernel";
            this.labelKernel.TabIndex = 0;
            this.labelKernel.Text = "Kernel:";
            // 
            // numericUpDownKernel
            // 
            this.numericUpDownKernel.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownKernel.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownKernel.Location = new System.Drawing.Point(56, 19);
            this.numericUpDownKernel.Name = "numericUpDownKernel";
            this.numericUpDownKernel.Size = new System.Drawing.Size(45, 20);
            this.numericUpDownKernel.TabIndex = 1;
            this.numericUpDownKernel.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // labelSigma
            // 
            this.labelSigma.AutoSize = true;
            this.labelSigma.Location = new System.Drawing.Point(108, 22);
            this.labelSigma.Name = "labelSigma";
            this.labelSigma.TabIndex = 2;
            this.labelSigma.Text = "Sigma:";
            // 
            // numericUpDownSigma
            // 
            this.numericUpDownSigma.DecimalPlaces = 1;
            this.numericUpDownSigma.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDownSigma.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownSigma.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDownSigma.Location = new System.Drawing.Point(152, 19);
            this.numericUpDownSigma.Name = "numericUpDownSigma";
            this.numericUpDownSigma.Size = new System.Drawing.Size(55, 20);
            this.numericUpDownSigma.TabIndex = 3;
            this.numericUpDownSigma.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // buttonGauss
            // 
            this.buttonGauss.Location = new System.Drawing.Point(220, 17);
            this.buttonGauss.Name = "buttonGauss";
            this.buttonGauss.Size = new System.Drawing.Size(72, 23);
            this.buttonGauss.TabIndex = 4;
            this.buttonGauss.Text = "Apply";
            this.buttonGauss.UseVisualStyleBackColor = true;
            this.buttonGauss.Click += new System.EventHandler(this.buttonGauss_Click);
            // 
            // groupBoxCanny
            // 
            this.groupBoxCanny.Controls.Add(this.comboBoxOperator);
            this.groupBoxCanny.Controls.Add(this.comboBoxEdgeTrack);
            this.groupBoxCanny.Controls.Add(this.checkBoxNonMax);
            this.groupBoxCanny.Controls.Add(this.labelLower);
            this.groupBoxCanny.Controls.Add(this.numericUpDownLower);
            this.groupBoxCanny.Controls.Add(this.labelUpper);
            this.groupBoxCanny.Controls.Add(this.numericUpDownUpper);
            this.groupBoxCanny.Controls.Add(this.checkBoxOtsu);
            this.groupBoxCanny.Controls.Add(this.buttonCanny);
            this.groupBoxCanny.Location = new System.Drawing.Point(766, 118);
            this.groupBoxCanny.Name = "groupBoxCanny";
            this.groupBoxCanny.Size = new System.Drawing.Size(300, 106);
            this.groupBoxCanny.TabIndex = 4;
            this.groupBoxCanny.Text = "Canny";
            // 
            // comboBoxOperator
            // 
            this.comboBoxOperator.Items.AddRange(new object[] {
            "Sobel",
            "Robins",
            "Prewitt",
            "Scharr"});
            this.comboBoxOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOperator.FormattingEnabled = true;
            this.comboBoxOperator.Location = new System.Drawing.Point(8, 19);
            this.comboBoxOperator.Name = "comboBoxOperator";
            this.comboBoxOperator.Size = new System.Drawing.Size(90, 21);
            this.comboBoxOperator.TabIndex = 0;
            // 
            // comboBoxEdgeTrack
            // 
            this.comboBoxEdgeTrack.Items.AddRange(new object[] {
            "Apply",
            "Keep",
            "Drop"});
            this.comboBoxEdgeTrack.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEdgeTrack.FormattingEnabled = true;
            this.comboBoxEdgeTrack.Location = new System.Drawing.Point(104, 19);
            this.comboBoxEdgeTrack.Name = "comboBoxEdgeTrack";
            this.comboBoxEdgeTrack.Size = new System.Drawing.Size(90, 21);
            this.comboBoxEdgeTrack.TabIndex = 1;
            // 
            // checkBoxNonMax
            // 
            this.checkBoxNonMax.AutoSize = true;
            this.checkBoxNonMax.Checked = true;
            this.checkBoxNonMax.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxNonMax.Location = new System.Drawing.Point(202, 21);
            this.checkBoxNonMax.Name = "checkBoxNonMax";
            this.checkBoxNonMax.TabIndex = 2;
            this.checkBoxNonMax.Text = "Non-max";
            this.checkBoxNonMax.UseVisualStyleBackColor = true;
            // 
            // labelLower
            // 
            this.labelLower.AutoSize = true;
            this.labelLower.Location = new System.Drawing.Point(8, 52);
            this.labelLower.Name = "labelLower";
            this.labelLower.TabIndex = 3;
            this.labelLower.Text = "Lower:";
            // 
            // numericUpDownLower
            // 
            this.numericUpDownLower.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.numericUpDownLower.Location = new System.Drawing.Point(56, 49);
            this.numericUpDownLower.Name = "numericUpDownLower";
            this.numericUpDownLower.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownLower.TabIndex = 4;
            this.numericUpDownLower.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // labelUpper
            // 
            this.labelUpper.AutoSize = true;
            this.labelUpper.Location = new System.Drawing.Point(124, 52);
            this.labelUpper.Name = "labelUpper";
            this.labelUpper.TabIndex = 5;
            this.labelUpper.Text = "Upper:";
            // 
            // numericUpDownUpper
            // 
            this.numericUpDownUpper.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.numericUpDownUpper.Location = new System.Drawing.Point(172, 49);
            this.numericUpDownUpper.Name = "numericUpDownUpper";
            this.numericUpDownUpper.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownUpper.TabIndex = 6;
            this.numericUpDownUpper.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            // 
            // checkBoxOtsu
            // 
            this.checkBoxOtsu.AutoSize = true;
            this.checkBoxOtsu.Location = new System.Drawing.Point(8, 80);
            this.checkBoxOtsu.Name = "checkBoxOtsu";
            this.checkBoxOtsu.TabIndex = 7;
            this.checkBoxOtsu.Text = "Otsu";
            this.checkBoxOtsu.UseVisualStyleBackColor = true;
            // 
            // buttonCanny
            // 
            this.buttonCanny.Location = new System.Drawing.Point(220, 75);
            this.buttonCanny.Name = "buttonCanny";
            this.buttonCanny.Size = new System.Drawing.Size(72, 23);
            this.buttonCanny.TabIndex = 8;
            this.buttonCanny.Text = "Apply";
            this.buttonCanny.UseVisualStyleBackColor = true;
            this.buttonCanny.Click += new System.EventHandler(this.buttonCanny_Click);
            // 
            // groupBoxEdges
            // 
            this.groupBoxEdges.Controls.Add(this.buttonFindEdges);
            this.groupBoxEdges.Controls.Add(this.comboBoxEdge);
            this.groupBoxEdges.Controls.Add(this.buttonArea);
            this.groupBoxEdges.Location = new System.Drawing.Point(766, 228);
            this.groupBoxEdges.Name = "groupBoxEdges";
            this.groupBoxEdges.Size = new System.Drawing.Size(300, 78);
            this.groupBoxEdges.TabIndex = 5;
            this.groupBoxEdges.Text = "Edges";
            // 
            // buttonFindEdges
            // 
            this.buttonFindEdges.Location = new System.Drawing.Point(8, 17);
            this.buttonFindEdges.Name = "buttonFindEdges";
            this.buttonFindEdges.Size = new System.Drawing.Size(100, 23);
            this.buttonFindEdges.TabIndex = 0;
            this.buttonFindEdges.Text = "Find edges";
            this.buttonFindEdges.UseVisualStyleBackColor = true;
            this.buttonFindEdges.Click += new System.EventHandler(this.buttonFindEdges_Click);
            // 
            // comboBoxEdge
            // 
            this.comboBoxEdge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEdge.FormattingEnabled = true;
            this.comboBoxEdge.Location = new System.Drawing.Point(114, 18);
            this.comboBoxEdge.Name = "comboBoxEdge";
            this.comboBoxEdge.Size = new System.Drawing.Size(178, 21);
            this.comboBoxEdge.TabIndex = 1;
            this.comboBoxEdge.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdge_SelectedIndexChanged);
            // 
            // buttonArea
            // 
            this.buttonArea.Location = new System.Drawing.Point(8, 46);
            this.buttonArea.Name = "buttonArea";
            this.buttonArea.Size = new System.Drawing.Size(130, 23);
            this.buttonArea.TabIndex = 2;
            this.buttonArea.Text = "Detection area";
            this.buttonArea.UseVisualStyleBackColor = true;
            this.buttonArea.Click += new System.EventHandler(this.buttonArea_Click);
            // 
            // groupBoxVibrations
            // 
            this.groupBoxVibrations.Controls.Add(this.labelFreq);
            this.groupBoxVibrations.Controls.Add(this.numericUpDownFreq);
            this.groupBoxVibrations.Controls.Add(this.labelDistance);
            this.groupBoxVibrations.Controls.Add(this.numericUpDownDistance);
            this.groupBoxVibrations.Controls.Add(this.buttonCompute);
            this.groupBoxVibrations.Controls.Add(this.labelAmplitude);
            this.groupBoxVibrations.Location = new System.Drawing.Point(766, 310);
            this.groupBoxVibrations.Name = "groupBoxVibrations";
            this.groupBoxVibrations.Size = new System.Drawing.Size(300, 104);
            this.groupBoxVibrations.TabIndex = 6;
            this.groupBoxVibrations.Text = "Vibrations";
            // 
            // labelFreq
            // 
            this.labelFreq.AutoSize = true;
            this.labelFreq.Location = new System.Drawing.Point(8, 22);
            this.labelFreq.Name = "labelFreq";
            this.labelFreq.TabIndex = 0;
            this.labelFreq.Text = "Frequency (Hz):";
            // 
            // numericUpDownFreq
            // 
            this.numericUpDownFreq.Maximum = new decimal(new int[] {
            50000,
            0,
            0,
            0});
            this.numericUpDownFreq.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownFreq.Location = new System.Drawing.Point(150, 19);
            this.numericUpDownFreq.Name = "numericUpDownFreq";
            this.numericUpDownFreq.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownFreq.TabIndex = 1;
            this.numericUpDownFreq.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // labelDistance
            // 
            this.labelDistance.AutoSize = true;
            this.labelDistance.Location = new System.Drawing.Point(8, 48);
            this.labelDistance.Name = "labelDistance";
            this.labelDistance.TabIndex = 2;
            this.labelDistance.Text = "Object distance (um):";
            // 
            // numericUpDownDistance
            // 
            this.numericUpDownDistance.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.numericUpDownDistance.Minimum = new decimal(new int[] {
            50001,
            0,
            0,
            0});
            this.numericUpDownDistance.Location = new System.Drawing.Point(150, 45);
            this.numericUpDownDistance.Name = "numericUpDownDistance";
            this.numericUpDownDistance.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownDistance.TabIndex = 3;
            this.numericUpDownDistance.Value = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            // 
            // buttonCompute
            // 
            this.buttonCompute.Location = new System.Drawing.Point(8, 72);
            this.buttonCompute.Name = "buttonCompute";
            this.buttonCompute.Size = new System.Drawing.Size(80, 23);
            this.buttonCompute.TabIndex = 4;
            this.buttonCompute.Text = "Compute";
            this.buttonCompute.UseVisualStyleBackColor = true;
            this.buttonCompute.Click += new System.EventHandler(this.buttonCompute_Click);
            // 
            // labelAmplitude
            // 
            this.labelAmplitude.AutoSize = true;
            this.labelAmplitude.Location = new System.Drawing.Point(100, 77);
            this.labelAmplitude.Name = "labelAmplitude";
            this.labelAmplitude.TabIndex = 5;
            this.labelAmplitude.Text = "Amplitude: -";
            // 
            // groupBoxMagnify
            // 
            this.groupBoxMagnify.Controls.Add(this.labelFactor);
            this.groupBoxMagnify.Controls.Add(this.numericUpDownFactor);
            this.groupBoxMagnify.Controls.Add(this.buttonMagnify);
            this.groupBoxMagnify.Location = new System.Drawing.Point(766, 418);
            this.groupBoxMagnify.Name = "groupBoxMagnify";
            this.groupBoxMagnify.Size = new System.Drawing.Size(300, 52);
            this.groupBoxMagnify.TabIndex = 7;
            this.groupBoxMagnify.Text = "Magnify";
            // 
            // labelFactor
            // 
            this.labelFactor.AutoSize = true;
            this.labelFactor.Location = new System.Drawing.Point(8, 22);
            this.labelFactor.Name = "labelFactor";
            this.labelFactor.TabIndex = 0;
            this.labelFactor.Text = "Factor:";
            // 
            // numericUpDownFactor
            // 
            this.numericUpDownFactor.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownFactor.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownFactor.Location = new System.Drawing.Point(56, 19);
            this.numericUpDownFactor.Name = "numericUpDownFactor";
            this.numericUpDownFactor.Size = new System.Drawing.Size(50, 20);
            this.numericUpDownFactor.TabIndex = 1;
            this.numericUpDownFactor.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // buttonMagnify
            // 
            this.buttonMagnify.Location = new System.Drawing.Point(220, 17);
            this.buttonMagnify.Name = "buttonMagnify";
            this.buttonMagnify.Size = new System.Drawing.Size(72, 23);
            this.buttonMagnify.TabIndex = 2;
            this.buttonMagnify.Text = "Magnify";
            this.buttonMagnify.UseVisualStyleBackColor = true;
            this.buttonMagnify.Click += new System.EventHandler(this.buttonMagnify_Click);
            // 
            // groupBoxOutput
            // 
            this.groupBoxOutput.Controls.Add(this.labelImgFolder);
            this.groupBoxOutput.Controls.Add(this.textBoxImgFolder);
            this.groupBoxOutput.Controls.Add(this.buttonBrowseImg);
            this.groupBoxOutput.Controls.Add(this.buttonSaveImg);
            this.groupBoxOutput.Controls.Add(this.buttonExport);
            this.groupBoxOutput.Controls.Add(this.buttonReset);
            this.groupBoxOutput.Location = new System.Drawing.Point(766, 474);
            this.groupBoxOutput.Name = "groupBoxOutput";
            this.groupBoxOutput.Size = new System.Drawing.Size(300, 78);
            this.groupBoxOutput.TabIndex = 8;
            this.groupBoxOutput.Text = "Output";
            // 
            // labelImgFolder
            // 
            this.labelImgFolder.AutoSize = true;
            this.labelImgFolder.Location = new System.Drawing.Point(8, 22);
            this.labelImgFolder.Name = "labelImgFolder";
            this.labelImgFolder.TabIndex = 0;
            this.labelImgFolder.Text = "Folder:";
            // 
            // textBoxImgFolder
            // 
            this.textBoxImgFolder.Location = new System.Drawing.Point(60, 19);
            this.textBoxImgFolder.Name = "textBoxImgFolder";
            this.textBoxImgFolder.Size = new System.Drawing.Size(150, 20);
            this.textBoxImgFolder.TabIndex = 1;
            // 
            // buttonBrowseImg
            // 
            this.buttonBrowseImg.Location = new System.Drawing.Point(216, 17);
            this.buttonBrowseImg.Name = "buttonBrowseImg";
            this.buttonBrowseImg.Size = new System.Drawing.Size(76, 23);
            this.buttonBrowseImg.TabIndex = 2;
            this.buttonBrowseImg.Text = "Browse...";
            this.buttonBrowseImg.UseVisualStyleBackColor = true;
            this.buttonBrowseImg.Click += new System.EventHandler(this.buttonBrowseImg_Click);
            // 
            // buttonSaveImg
            // 
            this.buttonSaveImg.Location = new System.Drawing.Point(8, 46);
            this.buttonSaveImg.Name = "buttonSaveImg";
            this.buttonSaveImg.Size = new System.Drawing.Size(90, 23);
            this.buttonSaveImg.TabIndex = 3;
            this.buttonSaveImg.Text = "Save image";
            this.buttonSaveImg.UseVisualStyleBackColor = true;
            this.buttonSaveImg.Click += new System.EventHandler(this.buttonSaveImg_Click);
            // 
            // buttonExport
            // 
            this.buttonExport.Location = new System.Drawing.Point(104, 46);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(90, 23);
            this.buttonExport.TabIndex = 4;
            this.buttonExport.Text = "Export...";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(200, 46);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(92, 23);
            this.buttonReset.TabIndex = 5;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // MainFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1080, 640);
            this.Controls.Add(this.tabControl);
            this.Name = "MainFrame";
            this.Text = "DetectionApp";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFactor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFreq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUpper)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLower)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSigma)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownKernel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDetection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRoiHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRoiWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRoiY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRoiX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrames)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCapture)).EndInit();
            this.groupBoxOutput.ResumeLayout(false);
            this.groupBoxOutput.PerformLayout();
            this.groupBoxMagnify.ResumeLayout(false);
            this.groupBoxMagnify.PerformLayout();
            this.groupBoxVibrations.ResumeLayout(false);
            this.groupBoxVibrations.PerformLayout();
            this.groupBoxEdges.ResumeLayout(false);
            this.groupBoxCanny.ResumeLayout(false);
            this.groupBoxCanny.PerformLayout();
            this.groupBoxGauss.ResumeLayout(false);
            this.groupBoxGauss.PerformLayout();
            this.groupBoxLoad.ResumeLayout(false);
            this.groupBoxLoad.PerformLayout();
            this.groupBoxSave.ResumeLayout(false);
            this.groupBoxSave.PerformLayout();
            this.groupBoxRoi.ResumeLayout(false);
            this.groupBoxRoi.PerformLayout();
            this.groupBoxCapture.ResumeLayout(false);
            this.groupBoxCapture.PerformLayout();
            this.groupBoxSensor.ResumeLayout(false);
            this.groupBoxSensor.PerformLayout();
            this.groupBoxPort.ResumeLayout(false);
            this.groupBoxPort.PerformLayout();
            this.tabPageDetection.ResumeLayout(false);
            this.tabPageCapture.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageCapture;
        private System.Windows.Forms.TabPage tabPageDetection;
        private System.Windows.Forms.PictureBox pictureBoxCapture;
        private System.Windows.Forms.ListView listViewCapture;
        private System.Windows.Forms.GroupBox groupBoxPort;
        private System.Windows.Forms.ComboBox comboBoxPort;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.Button buttonDisconnect;
        private System.Windows.Forms.Label labelPortState;
        private System.Windows.Forms.GroupBox groupBoxSensor;
        private System.Windows.Forms.Button buttonReadSett;
        private System.Windows.Forms.Label labelExposure;
        private System.Windows.Forms.Label labelGain;
        private System.Windows.Forms.Label labelSize;
        private System.Windows.Forms.Label labelRoiPos;
        private System.Windows.Forms.Label labelRoi;
        private System.Windows.Forms.GroupBox groupBoxCapture;
        private System.Windows.Forms.Button buttonCapture;
        private System.Windows.Forms.Label labelCaptureState;
        private System.Windows.Forms.Label labelFrames;
        private System.Windows.Forms.NumericUpDown numericUpDownFrames;
        private System.Windows.Forms.Button buttonCaptureSeq;
        private System.Windows.Forms.GroupBox groupBoxRoi;
        private System.Windows.Forms.CheckBox checkBoxPreview;
        private System.Windows.Forms.Label labelRoiX;
        private System.Windows.Forms.NumericUpDown numericUpDownRoiX;
        private System.Windows.Forms.Label labelRoiY;
        private System.Windows.Forms.NumericUpDown numericUpDownRoiY;
        private System.Windows.Forms.Label labelRoiWidth;
        private System.Windows.Forms.NumericUpDown numericUpDownRoiWidth;
        private System.Windows.Forms.Label labelRoiHeight;
        private System.Windows.Forms.NumericUpDown numericUpDownRoiHeight;
        private System.Windows.Forms.GroupBox groupBoxSave;
        private System.Windows.Forms.Label labelSaveFolder;
        private System.Windows.Forms.TextBox textBoxSaveFolder;
        private System.Windows.Forms.Button buttonBrowseSave;
        private System.Windows.Forms.Label labelHz;
        private System.Windows.Forms.TextBox textBoxHz;
        private System.Windows.Forms.CheckBox checkBoxSequence;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Label labelSaveState;
        private System.Windows.Forms.PictureBox pictureBoxDetection;
        private System.Windows.Forms.ListView listViewDetection;
        private System.Windows.Forms.GroupBox groupBoxLoad;
        private System.Windows.Forms.TextBox textBoxFolder;
        private System.Windows.Forms.Button buttonBrowseFolder;
        private System.Windows.Forms.Button buttonLoad;
        private System.Windows.Forms.GroupBox groupBoxGauss;
        private System.Windows.Forms.Label labelKernel;
        private System.Windows.Forms.NumericUpDown numericUpDownKernel;
        private System.Windows.Forms.Label labelSigma;
        private System.Windows.Forms.NumericUpDown numericUpDownSigma;
        private System.Windows.Forms.Button buttonGauss;
        private System.Windows.Forms.GroupBox groupBoxCanny;
        private System.Windows.Forms.ComboBox comboBoxOperator;
        private System.Windows.Forms.ComboBox comboBoxEdgeTrack;
        private System.Windows.Forms.CheckBox checkBoxNonMax;
        private System.Windows.Forms.Label labelLower;
        private System.Windows.Forms.NumericUpDown numericUpDownLower;
        private System.Windows.Forms.Label labelUpper;
        private System.Windows.Forms.NumericUpDown numericUpDownUpper;
        private System.Windows.Forms.CheckBox checkBoxOtsu;
        private System.Windows.Forms.Button buttonCanny;
        private System.Windows.Forms.GroupBox groupBoxEdges;
        private System.Windows.Forms.Button buttonFindEdges;
        private System.Windows.Forms.ComboBox comboBoxEdge;
        private System.Windows.Forms.Button buttonArea;
        private System.Windows.Forms.GroupBox groupBoxVibrations;
        private System.Windows.Forms.Label labelFreq;
        private System.Windows.Forms.NumericUpDown numericUpDownFreq;
        private System.Windows.Forms.Label labelDistance;
        private System.Windows.Forms.NumericUpDown numericUpDownDistance;
        private System.Windows.Forms.Button buttonCompute;
        private System.Windows.Forms.Label labelAmplitude;
        private System.Windows.Forms.GroupBox groupBoxMagnify;
        private System.Windows.Forms.Label labelFactor;
        private System.Windows.Forms.NumericUpDown numericUpDownFactor;
        private System.Windows.Forms.Button buttonMagnify;
        private System.Windows.Forms.GroupBox groupBoxOutput;
        private System.Windows.Forms.Label labelImgFolder;
        private System.Windows.Forms.TextBox textBoxImgFolder;
        private System.Windows.Forms.Button buttonBrowseImg;
        private System.Windows.Forms.Button buttonSaveImg;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.Button buttonReset;
    }
}
