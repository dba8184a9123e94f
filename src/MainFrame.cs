/*
 * Drives a two-page window over two shared workers: the Capture page talks to the camera board
 * through communicator, and the Detection page measures vibration on a loaded folder of frames
 * through detection.imgWorker. On the Capture page, board commands run awaited on the UI thread
 * with the port, sensor and capture groups disabled until they finish. Captured frames land in
 * communicator.imgWork and are shown with its ROI overlay. On the Detection page, each button
 * depends on the one before it: Load, then Gauss and Canny on the working frames, then Find edges,
 * an edge choice, Area, Compute, and finally Magnify or Export. The fields selectedFrame,
 * selectedEdge, showHighlights and computed record how far along that chain the user has got.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DetectionApp
{
    /// <summary>
    /// The main window: a Capture page driving the camera board through communicator, and a
    /// Detection page measuring vibrations on a folder of frames through detection.
    /// </summary>
    public partial class MainFrame : Form
    {
        /// <summary>
        /// The constructor does not set this field or detection, so both must be assigned before
        /// any handler runs, because every handler dereferences them.
        /// </summary>
        public Communicator communicator;
        public Detection detection;
        // The frame the Capture page shows, redrawn with the ROI overlay when the ROI changes.
        private Bitmap captureShown;
        /// <summary>
        /// Index into the Detection page's workedOn and Edges arrays. It is set by the frame list
        /// and by showFrame.
        /// </summary>
        private int selectedFrame;
        /// <summary>
        /// A value of -1 means no edge is chosen, and buttonArea refuses to run while it is
        /// negative. Load resets it to -1 and Find edges sets it to 0.
        /// </summary>
        private int selectedEdge = -1;
        // Off after Magnify and Reset, so the highlights do not hide the frames' own pixels.
        private bool showHighlights;
        /// <summary>
        /// True only after Compute has run for the current detection area. Magnify and Export
        /// require it, and both Load and a new Area clear it.
        /// </summary>
        private bool computed;

        public MainFrame()
        {
            InitializeComponent();
            // Ports are listed once, at startup. Connect uses the combo box's text, so a port name
            // typed in by hand also works.
            comboBoxPort.Items.AddRange(SerialPort.GetPortNames());
            // Selects the first entries so that Canny never receives empty operator or edge-track
            // text.
            comboBoxOperator.SelectedIndex = 0;
            comboBoxEdgeTrack.SelectedIndex = 0;
        }

        private void report(string message)
        {
            // The window's title serves as the caption of every message box.
            MessageBox.Show(this, message, Text);
        }

        private void browseFolder(TextBox box)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // The dialog opens at the folder already typed in the box.
                dialog.SelectedPath = box.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    box.Text = dialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// One item per frame of the list's images.
        /// </summary>
        private void fillFrameList(ListView view, ImageList images)
        {
            view.Items.Clear();
            view.SmallImageList = images;
            for (int i = 0; i < images.Images.Count; i++)
            {
                // Item i uses image i of the list, and captions count from 1.
                view.Items.Add("Frame " + (i + 1), i);
            }
        }

        // Capture page

        private bool checkConnected()
        {
            // The error is reported here, and the open state is returned so callers can return
            // early.
            if (!communicator.port.IsOpen)
            {
                report("Connect to the camera board first.");
            }
            return communicator.port.IsOpen;
        }

        /// <summary>
        /// Keeps a second board command from starting while one is under way.
        /// </summary>
        private void setBusy(bool busy)
        {
            // Disables all three groups together, so no other board command can be clicked while
            // an await is pending. Each caller re-enables them before reporting any failure.
            groupBoxPort.Enabled = !busy;
            groupBoxSensor.Enabled = !busy;
            groupBoxCapture.Enabled = !busy;
        }

        /// <summary>
        /// Reads one frame of the sensor's size into imgWork.image.
        /// </summary>
        private Task<bool> captureFrame()
        {
            // The frame size is one byte per pixel. For example, the full 752 x 480 sensor gives
            // 360960 bytes. The size is 0 until the sensor settings have been read.
            int size = communicator.cmos.width * communicator.cmos.height;
            return communicator.ReadImage(new byte[size], size);
        }

        private void showCapture(Bitmap frame)
        {
            captureShown = frame;
            // changeShowed builds toShow from the frame, drawing the ROI on that copy when preview
            // is on. The frame itself stays free of the overlay.
            communicator.imgWork.changeShowed(frame);
            pictureBoxCapture.Image = communicator.imgWork.toShow;
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            string port = comboBoxPort.Text.Trim();
            if (port.Length == 0)
            {
                report("Choose or type a port first.");
                return;
            }
            if (communicator.port.IsOpen)
            {
                communicator.Disconnect();
            }
            if (communicator.Connect(port))
            {
                labelPortState.Text = "Connected";
            }
            else
            {
                labelPortState.Text = "Disconnected";
                report("The port " + port + " cannot be opened.");
            }
        }

        private void buttonDisconnect_Click(object sender, EventArgs e)
        {
            if (communicator.port.IsOpen)
            {
                communicator.Disconnect();
            }
            labelPortState.Text = "Disconnected";
        }

        private async void buttonReadSett_Click(object sender, EventArgs e)
        {
            if (!checkConnected())
            {
                return;
            }
            setBusy(true);
            // reloadSett returns false when the board gives no usable reply, and it fills
            // communicator.cmos otherwise.
            bool read = await communicator.reloadSett();
            setBusy(false);
            if (!read)
            {
                report("The board did not answer.");
                return;
            }
            CMOS cmos = communicator.cmos;
            labelExposure.Text = "Exposure: " + cmos.exposure + " us";
            labelGain.Text = "Gain: " + cmos.gain;
            labelSize.Text = "Size: " + cmos.width + " x " + cmos.height;
            labelRoiPos.Text = "ROI X/Y: " + cmos.roiX + " / " + cmos.roiY;
            labelRoi.Text = "ROI set: " + (cmos.roi ? "yes" : "no");
            // Each box's change handler rebuilds ROI from all four boxes, so it is copied first.
            Rectangle roi = communicator.imgWork.ROI;
            // Setting a Value outside the box's Minimum and Maximum throws
            // ArgumentOutOfRangeException, so the board's ROI must fit the boxes' ranges.
            numericUpDownRoiX.Value = roi.X;
            numericUpDownRoiY.Value = roi.Y;
            numericUpDownRoiWidth.Value = roi.Width;
            numericUpDownRoiHeight.Value = roi.Height;
        }

        private async void buttonCapture_Click(object sender, EventArgs e)
        {
            if (!checkConnected())
            {
                return;
            }
            setBusy(true);
            bool captured = await captureFrame();
            setBusy(false);
            if (!captured)
            {
                report("No frame was captured; read the sensor settings first.");
                return;
            }
            // This shows imgWork.image itself rather than a copy, and the next capture replaces
            // it.
            showCapture(communicator.imgWork.image);
        }

        private async void buttonCaptureSeq_Click(object sender, EventArgs e)
        {
            if (!checkConnected())
            {
                return;
            }
            ImageWorkerCapture imgWork = communicator.imgWork;
            // The sequence is sized from the frame-count box when the button is clicked.
            Bitmap[] sequence = new Bitmap[(int)numericUpDownFrames.Value];
            ImageList images = new ImageList();
            // ImageList stores its own copies scaled to ImageSize, so each list entry is one pixel
            // while the full frames stay in sequence.
            images.ImageSize = new Size(1, 1);
            setBusy(true);
            for (int i = 0; i < sequence.Length; i++)
            {
                labelCaptureState.Text = "Frame " + (i + 1) + " of " + sequence.Length;
                // If a frame fails partway through, the frames captured so far are dropped, and
                // imgWork.sequence and imgList keep their previous values.
                if (!await captureFrame())
                {
                    setBusy(false);
                    labelCaptureState.Text = "";
                    report("No frame was captured; read the sensor settings first.");
                    return;
                }
                // Cloned so each stored frame is a separate bitmap from imgWork.image, whatever
                // the next captureFrame does to that image.
                sequence[i] = (Bitmap)imgWork.image.Clone();
                images.Images.Add(sequence[i]);
            }
            setBusy(false);
            labelCaptureState.Text = sequence.Length + " frames";
            // The sequence and list are published only after every frame has arrived.
            imgWork.sequence = sequence;
            imgWork.imgList = images;
            fillFrameList(listViewCapture, images);
            showCapture(sequence[0]);
        }

        private void listViewCapture_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewCapture.SelectedIndices.Count > 0)
            {
                // List item indices match sequence indices because fillFrameList added one item
                // per image, in capture order.
                showCapture(communicator.imgWork.sequence[listViewCapture.SelectedIndices[0]]);
            }
        }

        /// <summary>
        /// Reads the preview check box and all four ROI boxes on every call, so any of these
        /// controls can fire it.
        /// </summary>
        private void roiChanged(object sender, EventArgs e)
        {
            ImageWorkerCapture imgWork = communicator.imgWork;
            imgWork.preview = checkBoxPreview.Checked;
            imgWork.ROI = new Rectangle((int)numericUpDownRoiX.Value, (int)numericUpDownRoiY.Value,
                (int)numericUpDownRoiWidth.Value, (int)numericUpDownRoiHeight.Value);
            // Before the first capture there is nothing to redraw. Afterwards, the frame shown is
            // rebuilt so the overlay follows the new ROI.
            if (captureShown != null)
            {
                showCapture(captureShown);
            }
        }

        private void buttonBrowseSave_Click(object sender, EventArgs e)
        {
            browseFolder(textBoxSaveFolder);
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            ImageWorkerCapture imgWork = communicator.imgWork;
            // The check box decides both which capture must exist and which one SaveImg writes.
            bool seq = checkBoxSequence.Checked;
            if (seq ? imgWork.sequence == null : imgWork.image == null)
            {
                report(seq ? "No sequence has been captured." : "No frame has been captured.");
                return;
            }
            if (textBoxSaveFolder.Text.Length == 0)
            {
                report("Choose a folder first.");
                return;
            }
            // The Hz text is passed exactly as typed, and the exposure as a number, for SaveImg to
            // use in file and folder names.
            imgWork.SaveImg(textBoxSaveFolder.Text, seq, textBoxHz.Text, communicator.cmos.exposure.ToString());
            labelSaveState.Text = seq ? "Sequence saved" : "Frame saved";
        }

        // Detection page

        private bool checkLoaded()
        {
            // workedOn stays null until a Load succeeds.
            if (detection.imgWorker.workedOn == null)
            {
                report("Load a folder of frames first.");
            }
            return detection.imgWorker.workedOn != null;
        }

        /// <summary>
        /// Shows a working frame with the chosen edge in red and the detection area in green.
        /// </summary>
        private void showFrame(int frame)
        {
            ImageWorkerDetection imgWorker = detection.imgWorker;
            selectedFrame = frame;
            // Works on a clone so the highlights are drawn on toShow and never on the working
            // frame.
            imgWorker.toShow = (Bitmap)imgWorker.workedOn[frame].Clone();
            Edge[] edges = imgWorker.Edges[frame];
            // Edges for this frame may be null before Find edges runs, or may hold fewer edges
            // than the chosen index on other frames.
            if (showHighlights && edges != null && selectedEdge >= 0 && selectedEdge < edges.Length)
            {
                imgWorker.highlightEdges(selectedEdge, frame);
            }
            if (showHighlights && imgWorker.detectionArea != null)
            {
                imgWorker.highlightArea();
            }
            pictureBoxDetection.Image = imgWorker.toShow;
        }

        /// <summary>
        /// Lists the selected frame's edges, keeping the chosen one where it still exists.
        /// </summary>
        private void fillEdgeSelector()
        {
            Edge[] edges = detection.imgWorker.Edges[selectedFrame];
            // Both values are saved because clearing the items and setting SelectedIndex fire
            // comboBoxEdge_SelectedIndexChanged. That handler overwrites selectedEdge for any
            // index of 0 or more and turns highlights on.
            int edge = selectedEdge;
            bool highlights = showHighlights;
            comboBoxEdge.Items.Clear();
            for (int i = 0; edges != null && i < edges.Length; i++)
            {
                comboBoxEdge.Items.Add("Edge " + (i + 1) + " (" + edges[i].getSize() + " px)");
            }
            // The index is clamped to this frame's edges. For example, edge 4 on a frame with 2
            // edges gives min(4, 1) = 1, and the handler then stores 1. With no items the result
            // is -1, which the handler ignores.
            comboBoxEdge.SelectedIndex = Math.Min(edge, comboBoxEdge.Items.Count - 1);
            // Restored so that switching frames after Magnify or Reset does not bring the
            // highlights back.
            showHighlights = highlights;
        }

        private void buttonBrowseFolder_Click(object sender, EventArgs e)
        {
            browseFolder(textBoxFolder);
        }

        private void buttonLoad_Click(object sender, EventArgs e)
        {
            ImageWorkerDetection imgWorker = detection.imgWorker;
            // getImgs returns false when the folder holds no .bmp frames, and the earlier folder's
            // state then stays untouched.
            if (!imgWorker.getImgs(textBoxFolder.Text))
            {
                report("The folder holds no .bmp frames.");
                return;
            }
            // Clears every result that belonged to the previous folder.
            imgWorker.detectionArea = null;
            selectedEdge = -1;
            computed = false;
            comboBoxEdge.Items.Clear();
            labelAmplitude.Text = "Amplitude: -";
            fillFrameList(listViewDetection, imgWorker.imgList);
            showFrame(0);
        }

        private void listViewDetection_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewDetection.SelectedIndices.Count > 0)
            {
                selectedFrame = listViewDetection.SelectedIndices[0];
                fillEdgeSelector();
                showFrame(selectedFrame);
            }
        }

        private void buttonGauss_Click(object sender, EventArgs e)
        {
            if (!checkLoaded())
            {
                return;
            }
            // The blur is applied in place to each working frame, so repeated clicks blur again on
            // top of the previous result.
            foreach (Bitmap frame in detection.imgWorker.workedOn)
            {
                detection.imgWorker.filter.apply(frame, (int)numericUpDownKernel.Value, (double)numericUpDownSigma.Value);
            }
            showFrame(selectedFrame);
        }

        private void buttonCanny_Click(object sender, EventArgs e)
        {
            if (!checkLoaded())
            {
                return;
            }
            foreach (Bitmap frame in detection.imgWorker.workedOn)
            {
                detection.imgWorker.cannyDetector.applyCanny(comboBoxOperator.Text, comboBoxEdgeTrack.Text, frame,
                    checkBoxNonMax.Checked, (int)numericUpDownLower.Value, (int)numericUpDownUpper.Value, checkBoxOtsu.Checked);
            }
            // Find edges checks this flag, and resetWork clears it.
            detection.imgWorker.cannyApplied = true;
            showFrame(selectedFrame);
        }

        private void buttonFindEdges_Click(object sender, EventArgs e)
        {
            if (!checkLoaded())
            {
                return;
            }
            ImageWorkerDetection imgWorker = detection.imgWorker;
            if (!imgWorker.cannyApplied)
            {
                report("Apply Canny first.");
                return;
            }
            // Cluster fills imgWorker.Edges, one array per frame, from the working frames.
            imgWorker.edgeFind.Cluster(imgWorker.workedOn, imgWorker.Edges);
            // Set to 0 before fillEdgeSelector so the first edge is chosen.
            selectedEdge = 0;
            fillEdgeSelector();
            // Set after fillEdgeSelector, because that method restores the earlier flag.
            showHighlights = true;
            showFrame(selectedFrame);
            // The frame is still shown before an empty result is reported.
            if (comboBoxEdge.Items.Count == 0)
            {
                report("No edges were found.");
            }
        }

        private void comboBoxEdge_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is -1 when the items are cleared, and that case is skipped.
            if (comboBoxEdge.SelectedIndex >= 0)
            {
                selectedEdge = comboBoxEdge.SelectedIndex;
                showHighlights = true;
                showFrame(selectedFrame);
            }
        }

        private void buttonArea_Click(object sender, EventArgs e)
        {
            ImageWorkerDetection imgWorker = detection.imgWorker;
            if (selectedEdge < 0)
            {
                report("Find edges and choose one first.");
                return;
            }
            // The size comes from the loaded frames in sequence, not from workedOn.
            Bitmap first = imgWorker.sequence[0];
            // The area is built from the chosen edge index across every frame's edge list.
            Edge area = imgWorker.edgeFind.getDetectionArea(imgWorker.Edges, selectedEdge, first.Width, first.Height);
            if (area.getSize() == 0)
            {
                report("The chosen edge gives an empty detection area.");
                return;
            }
            imgWorker.detectionArea = area;
            // A new area invalidates any earlier Compute result.
            computed = false;
            showHighlights = true;
            showFrame(selectedFrame);
        }

        private void buttonCompute_Click(object sender, EventArgs e)
        {
            ImageWorkerDetection imgWorker = detection.imgWorker;
            if (imgWorker.detectionArea == null)
            {
                report("Choose a detection area first.");
                return;
            }
            // Differences are taken on the loaded frames in sequence, so Gauss, Canny and Magnify
            // on workedOn do not change the measurement.
            imgWorker.vibrDet.computeDiffs(imgWorker.detectionArea, imgWorker.sequence, (int)numericUpDownFreq.Value);
            imgWorker.vibrDet.computeRealDistance((int)numericUpDownDistance.Value);
            computed = true;
            labelAmplitude.Text = "Amplitude: " + imgWorker.vibrDet.amplitude + " um";
        }

        private void buttonMagnify_Click(object sender, EventArgs e)
        {
            ImageWorkerDetection imgWorker = detection.imgWorker;
            if (!computed)
            {
                report("Compute the vibrations first.");
                return;
            }
            // Magnify starts from the loaded frames rather than from a Canny result or an earlier
            // magnification, and it also turns the highlights off.
            resetWork();
            imgWorker.vibrDet.magnifyMovement(imgWorker.detectionArea, imgWorker.workedOn, (int)numericUpDownFactor.Value);
            showFrame(selectedFrame);
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            if (!computed)
            {
                report("Compute the vibrations first.");
                return;
            }
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Excel workbook (*.xlsx)|*.xlsx";
                dialog.DefaultExt = "xlsx";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    detection.imgWorker.vibrDet.exportData(dialog.FileName);
                }
            }
        }

        private void buttonBrowseImg_Click(object sender, EventArgs e)
        {
            browseFolder(textBoxImgFolder);
        }

        private void buttonSaveImg_Click(object sender, EventArgs e)
        {
            if (!checkLoaded())
            {
                return;
            }
            if (textBoxImgFolder.Text.Length == 0)
            {
                report("Choose a folder first.");
                return;
            }
            detection.imgWorker.SaveImg(textBoxImgFolder.Text);
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            if (!checkLoaded())
            {
                return;
            }
            resetWork();
            showFrame(selectedFrame);
        }

        /// <summary>
        /// Working frames back to the loaded ones, which carry no Canny result and are shown
        /// without highlights.
        /// </summary>
        private void resetWork()
        {
            // The working frames go back to copies of the loaded ones, so Find edges again
            // requires Canny.
            detection.imgWorker.copyOrigToWork();
            detection.imgWorker.cannyApplied = false;
            showHighlights = false;
        }
    }
}
