/*
 * Shows a live preview of one image converted with the current parameters of a ParamForm. A file
 * dropped on the control or its panel is loaded into a single ZisuiImage, and each parameter
 * change aborts any running preview thread before starting a new one that converts that image.
 * State and progress events arrive on the worker thread and are marshalled with Invoke to a status
 * label, a progress bar and the picture box. The picture can be dragged with the mouse to scroll
 * the panel.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Zisui.Properties;

namespace Zisui
{
    public class ParamCtrl : UserControl
    {
        /// <summary>
        /// The one image shared by all preview runs; its parameters or path change only after the
        /// previous thread has been stopped.
        /// </summary>
        private ZisuiImage pzisui = null;
        private ParamForm pmform = null;
        private Thread thread = null;
        /// <summary>
        /// Mouse position at the last press, in picture coordinates, used as the drag origin.
        /// </summary>
        private Point lastpt;

        private System.ComponentModel.IContainer components = null;
        private StatusStrip status;
        private ToolStripStatusLabel tslblStatus;
        private ToolStripProgressBar tsPrg;
        private Panel pnlPreview;
        private PictureBox pctPreview;


        public ParamCtrl(ParamForm pf)
        {
            pmform = pf;
            InitializeComponent();

            pmform.ParamChanged += OnParamValueChanged;

            pzisui = new ZisuiImage();
            pzisui.StateChanged += OnZisuiStateChanged;
            pzisui.ProgressValueChanged += OnZisuiValueChanged;
        }


        #region ドラッグアンドドロップ

        /// <summary>
        /// Accepts the drag as a copy only when the first dropped path is an existing file; folders
        /// and other data keep the effect None.
        /// </summary>
        private void OnDragEnter(object sender, DragEventArgs e) {
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                var data = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (data.Length > 0 && File.Exists(data[0])) {
                    e.Effect = DragDropEffects.Copy;
                }
            }
        }
        private void OnDragDrop(object sender, DragEventArgs e) {
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                var data = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (data.Length > 0 && File.Exists(data[0])) {
                    // 変換中のプレビューを止めてから開く
                    if (thread != null && thread.IsAlive) {
                        thread.Abort();
                        thread.Join();
                    }
                    pzisui.SetImagePath(data[0]);
                    // Starts a preview at once with the form's current parameters.
                    OnParamValueChanged(pmform.ConvertParam);
                }
            }
        }

        #endregion


        #region 変換処理

        public void OnZisuiStateChanged(ZisuiImage zi, ConvertState state)
        {
            if (this.InvokeRequired) {
                this.Invoke(new ZisuiStateChangedHandler(OnZisuiStateChanged), new object[] { zi, state });
                return;
            }
            switch (state) {
                case ConvertState.Sharpness:
                    tslblStatus.Text = Resources.str_Sharpness;
                    break;
                case ConvertState.Reduction:
                    tslblStatus.Text = Resources.str_Reduction;
                    break;
                case ConvertState.Contrast:
                    tslblStatus.Text = Resources.str_Contrast;
                    break;
                case ConvertState.CompressJpeg:
                    tslblStatus.Text = Resources.str_CompressJpeg;
                    break;
                case ConvertState.Finish:
                    tslblStatus.Text = Resources.str_Finish;
                    // Finish shows ResultImage of pzisui, the single image this control converts.
                    pctPreview.Image = pzisui.ResultImage;
                    break;
                default:
                    tslblStatus.Text = String.Empty;
                    break;
            }
            // The bar is reset on every state change, so each stage starts from empty.
            tsPrg.Value = 0;
        }

        public void OnZisuiValueChanged(ZisuiImage zi, int val)
        {
            if (this.InvokeRequired) {
                this.Invoke(new ZisuiProgressChangedHandler(OnZisuiValueChanged), new object[] { zi, val});
                return;
            }
            // The bar's Maximum is 1000; a value outside 0 to 1000 makes the Value setter throw.
            tsPrg.Value = val;
        }

        private void OnParamValueChanged(ConvertParam pm)
        {

            // Does nothing while hidden or before an image has been loaded.
            if (!this.Visible || !pzisui.Available) {
                return;
            }

            // 一応止める
            if (thread != null && thread.IsAlive) {
                thread.Abort();
                thread.Join();
            }

            thread = new Thread(new ParameterizedThreadStart(BeginCreatePreview));
            // Parameters are set only after the old thread has ended, so a running conversion
            // never sees them change.
            pzisui.ConvertParam = pm;
            thread.Start(pzisui);
        }


        /// <summary>
        /// An image that needs no change is shown as it is; a file that cannot be read is reported
        /// to the user. Either way the program goes on.
        /// </summary>
        private void BeginCreatePreview(Object o)
        {
            ZisuiImage zi = (ZisuiImage)o;
            try {
                zi.Convert(true);
            } catch (NoNeedConvertionException) {
                // BeginInvoke returns at once, so the worker can end without waiting for the UI
                // thread.
                this.BeginInvoke(new MethodInvoker(() => {
                    pctPreview.Image = new Bitmap(zi.FilePath);
                    tslblStatus.Text = Resources.str_Finish;
                }));
            } catch (ThreadAbortException) {
                // NOP
            } catch (Exception e) {
                this.BeginInvoke(new MethodInvoker(() => {
                    MessageBox.Show(e.Message, Resources.str_Information, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }));
            }
        }


        private void OnPctMouseDown(object sender, MouseEventArgs e)
        {
            // Capturing the mouse keeps move events coming while dragging beyond the picture.
            pctPreview.Capture = true;
            lastpt = e.Location;
        }
        private void OnPctMouseMove(object sender, MouseEventArgs e) {
            if(pctPreview.Capture) {
                Point pt = pnlPreview.AutoScrollPosition;
                // AutoScrollPosition reads as negative offsets but is set with positive ones, so
                // the sign is flipped: dragging 10 pixels right from offset 30 gives 30 - 10 = 20,
                // scrolling the view back left.
                pt.X = -pt.X - (e.Location.X - lastpt.X);
                pt.Y = -pt.Y - (e.Location.Y - lastpt.Y);
                pnlPreview.AutoScrollPosition = pt;
            }
        }
        private void OnPctMouseUp(object sender, MouseEventArgs e) {
            pctPreview.Capture = false;
        }

        #endregion


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.status = new StatusStrip();
            this.tslblStatus = new ToolStripStatusLabel();
            this.tsPrg = new ToolStripProgressBar();
            this.pnlPreview = new Panel();
            this.pctPreview = new PictureBox();
            this.status.SuspendLayout();
            this.pnlPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // status
            // 
            this.status.Items.AddRange(new ToolStripItem[] {
                this.tslblStatus,
                this.tsPrg});
            this.status.Location = new Point(0, 263);
            this.status.Name = "status";
            this.status.Size = new Size(327, 23);
            this.status.TabIndex = 3;
            this.status.Text = "statusStrip1";
            // 
            // tslblStatus
            // 
            this.tslblStatus.AutoSize = false;
            this.tslblStatus.Name = "tslblStatus";
            this.tslblStatus.Size = new Size(150, 18);
            this.tslblStatus.Text = "Ready";
            this.tslblStatus.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tsPrg
            // 
            this.tsPrg.Maximum = 1000;
            this.tsPrg.Name = "tsPrg";
            this.tsPrg.Size = new Size(100, 17);
            // 
            // pnlPreview
            // 
            this.pnlPreview.AllowDrop = true;
            this.pnlPreview.AutoScroll = true;
            this.pnlPreview.Controls.Add(this.pctPreview);
            this.pnlPreview.Dock = DockStyle.Fill;
            this.pnlPreview.Location = new Point(0, 0);
            this.pnlPreview.Name = "pnlPreview";
            this.pnlPreview.Size = new Size(327, 263);
            this.pnlPreview.TabIndex = 4;
            this.pnlPreview.DragDrop += new DragEventHandler(this.OnDragDrop);
            this.pnlPreview.DragEnter += new DragEventHandler(this.OnDragEnter);
            // 
            // pctPreview
            // 
            // Mono 6.8 leaves a double-buffered picture as large as its control undrawn; a border avoids it.
            this.pctPreview.BorderStyle = BorderStyle.FixedSingle;
            this.pctPreview.Location = new Point(0, 0);
            this.pctPreview.Name = "pctPreview";
            this.pctPreview.Size = new Size(160, 160);
            this.pctPreview.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pctPreview.TabIndex = 3;
            this.pctPreview.TabStop = false;
            this.pctPreview.MouseDown += new MouseEventHandler(this.OnPctMouseDown);
            this.pctPreview.MouseMove += new MouseEventHandler(this.OnPctMouseMove);
            this.pctPreview.MouseUp += new MouseEventHandler(this.OnPctMouseUp);
            // 
            // ParamCtrl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pnlPreview);
            this.Controls.Add(this.status);
            this.Name = "ParamCtrl";
            this.Size = new Size(327, 286);
            this.DragDrop += new DragEventHandler(this.OnDragDrop);
            this.DragEnter += new DragEventHandler(this.OnDragEnter);
            this.status.ResumeLayout(false);
            this.status.PerformLayout();
            this.pnlPreview.ResumeLayout(false);
            this.pnlPreview.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctPreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
