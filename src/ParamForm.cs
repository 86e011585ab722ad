/*
 * Edits image-conversion settings in a tool window and reports them through two events. The change
 * handlers of the controls feed into NotifyValueChanged, which rebuilds a ConvertParam from the
 * current control states and raises ParamChanged. The create button checks the folder text and
 * raises BeginCreate. The shared vchangelock flag keeps handlers quiet while code writes controls,
 * either in the ConvertParam setter or when a slider and its number box are kept in step. Both
 * events are invoked directly, so subscribers should be attached before the user changes a setting
 * or presses create.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

namespace Zisui
{
    public partial class ParamForm : Form
    {
        /// <summary>
        /// Loads the default settings under the lock, then trims the window height so it ends 10
        /// pixels below the create button.
        /// </summary>
        public ParamForm()
        {
            InitializeComponent();
            this.ConvertParam = ConvertParam.Default;
            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, btnCreate.Bottom + 10);
        }

        /// <summary>
        /// Accepts a drop with the Copy effect only when the first dropped path is an existing
        /// directory. Otherwise the effect is left unchanged and the drop is refused.
        /// </summary>
        private void OnFolderDragEnter(object sender, DragEventArgs e)
        {
            if(e.Data.GetDataPresent(DataFormats.FileDrop)) {
                string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
                if(files.Length>0 && Directory.Exists(files[0])) {
                    e.Effect = DragDropEffects.Copy;
                }
            }
        }

        /// <summary>
        /// Only the first dropped path is used. The receiving text box takes it, and a drop on the
        /// source box also proposes a target path.
        /// </summary>
        private void OnFolderDragDrop(object sender, DragEventArgs e)
        {
            if(e.Data.GetDataPresent(DataFormats.FileDrop)) {
                string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
                if(files.Length == 0)   return;
                if(Directory.Exists(files[0])) {
                    TextBox ctl = sender as TextBox;
                    ctl.Text = files[0];
                    if(sender == txtOrgFolder) {
                        // Dropping a source sets the target to a "_copy" sibling, e.g.
                        // C:\scans\book gives C:\scans\_copy\book.
                        // A drive root has no parent, so "_copy" goes inside it, e.g. D:\ gives D:\_copy\.
                        txtDestFolder.Text = (Path.GetDirectoryName(files[0]) ?? files[0]).TrimEnd(Path.DirectorySeparatorChar) +
                                                Path.DirectorySeparatorChar + "_copy" + Path.DirectorySeparatorChar +
                                                Path.GetFileName(files[0]);
                    }
                }
            }
        }

        /// <summary>
        /// The picked path always ends with exactly one separator. Picking C:\scans\book as the
        /// source gives C:\scans\book\ and a target of C:\scans\book\_copy\, inside the source. A
        /// picked target is stored as chosen.
        /// </summary>
        private void OnFolderClick(object sender, EventArgs e)
        {
            using(FolderBrowserDialog dlg = new FolderBrowserDialog()) {
                if(dlg.ShowDialog() == DialogResult.Cancel) { return; }
                string yen = Path.DirectorySeparatorChar.ToString();
                string base_dir = dlg.SelectedPath.TrimEnd(Path.DirectorySeparatorChar) + yen;
                if(sender==btnOrgFolder) {
                    txtOrgFolder.Text = base_dir;
                    base_dir = base_dir + "_copy" + yen;
                    txtDestFolder.Text = base_dir;
                } else
                    txtDestFolder.Text = base_dir;
            }
        }

        /// <summary>
        /// Copies the slider value into its paired number box. The lock stops the box's own
        /// ValueChanged from echoing back, and one ParamChanged is raised per user move.
        /// </summary>
        private void OnTrackValueChanged(object sender, EventArgs e)
        {
            if(vchangelock)     { return; }
            vchangelock = true;
            TrackBar tb = (TrackBar)sender;
            NumericUpDown ctl = (tb == sldSharpness)? numSharp: numContrast;
            ctl.Value = tb.Value;
            NotifyValueChanged();
            vchangelock = false;
        }

        /// <summary>
        /// Mirror of OnTrackValueChanged. The int cast fits because the designer gives each pair
        /// the same range, 0 to 127 for contrast and 0 to 500 for sharpness.
        /// </summary>
        private void OnNumValueChanged(object sender, EventArgs e)
        {
            if(vchangelock)     { return; }
            vchangelock = true;
            NumericUpDown num = (NumericUpDown)sender;
            TrackBar ctl = (num == numSharp)? sldSharpness: sldContrast;
            ctl.Value = (int)num.Value;
            NotifyValueChanged();
            vchangelock = false;
        }

        /// <summary>
        /// A radio switch raises CheckedChanged on both the old and the new button, so one user
        /// switch notifies twice.
        /// </summary>
        private void OnReductionCheckChanged(object sender, EventArgs e)
        {
            if(vchangelock)    { return; }
            NotifyValueChanged();
        }

        private void OnAlgoCheckChanged(object sender, EventArgs e)
        {
            if(vchangelock)     { return; }
            NotifyValueChanged();
        }

        private void OnRotateCheckChanged(object sender, EventArgs e)
        {
            if(vchangelock)     { return; }
            NotifyValueChanged();
        }

        /// <summary>
        /// A size box only notifies when it belongs to the checked reduction mode. For example,
        /// editing numHorzVal while Vertical is checked changes nothing reported.
        /// </summary>
        private void OnRedValChanged(object sender, EventArgs e)
        {
            if((sender==numPercent && rdoPercent.Checked)
                    || (sender==numHorzVal && rdoHorizon.Checked)
                    || (sender==numVertVal && rdoVertical.Checked)) {
                NotifyValueChanged();
            }
        }

        private void OnGrayCheckChanged(object sender, EventArgs e)
        {
            if(vchangelock)     { return; }
            NotifyValueChanged();
        }

        private void OnFormatSelIndexChanged(object sender, EventArgs e)
        {
            if(vchangelock)     { return; }
            NotifyValueChanged();
        }


        /// <summary>
        /// Each read builds a new ConvertParam from the controls. Sharpness and contrast come from
        /// the sliders, not the number boxes.
        /// </summary>
        public ConvertParam ConvertParam {
            get {
                ConvertParam p = new ConvertParam();
                p.sharpness = sldSharpness.Value;
                p.contrast = sldContrast.Value;
                if(rdoHorizon.Checked) {
                    p.redtype = ReductionType.Horizon;
                    p.redvalue = (int)numHorzVal.Value;
                } else if(rdoPercent.Checked) {
                    p.redtype = ReductionType.Percent;
                    p.redvalue = (int)numPercent.Value;
                } else {
                    p.redtype = ReductionType.Vertical;
                    p.redvalue = (int)numVertVal.Value;
                }
                if(rdoRotate90.Checked)         p.rotate = Rotate.R90;
                else if(rdoRotate180.Checked)   p.rotate = Rotate.R180;
                else if(rdoRotate270.Checked)   p.rotate = Rotate.R270;
                else                            p.rotate = Rotate.R0;
                if(rdoNearest.Checked) {
                    p.algorithm = ReductAlgorithm.Nearest;
                } else if(rdoHiResample.Checked) {
                    p.algorithm = ReductAlgorithm.HiResample;
                } else {
                    p.algorithm = ReductAlgorithm.Bilinear;
                }
                if(rdoGrayNone.Checked)         p.gray = GrayScale.None;
                else if(rdoGrayAlways.Checked)  p.gray = GrayScale.Always;
                else                            p.gray = GrayScale.GrayOnly;
                // The format is the combo index cast to SaveFormat, so item order must match the
                // enum order. With nothing selected the index is -1.
                p.format = (SaveFormat)cmbFormat.SelectedIndex;
                p.timestamp = chkTime.Checked;
                p.number = chkNumber.Checked;
                return p;
            }
            // Writes every control under the lock, so the check-changed and slider handlers return
            // early instead of raising ParamChanged for each control. Enum values not named in a
            // switch fall back to Vertical, R0, Bilinear and GrayOnly.
            set {
                vchangelock = true;
                // Each slider and its number box are written in turn, so the pair matches without
                // relying on the sync handlers.
                sldSharpness.Value = value.sharpness; numSharp.Value = value.sharpness;
                sldContrast.Value = value.contrast; numContrast.Value = value.contrast;
                switch(value.redtype) {
                case ReductionType.Horizon:
                    rdoHorizon.Checked = true; numHorzVal.Value = value.redvalue; break;
                case ReductionType.Percent:
                    rdoPercent.Checked = true; numPercent.Value = value.redvalue; break;
                default:
                    rdoVertical.Checked = true; numVertVal.Value = value.redvalue; break;
                }
                switch(value.rotate) {
                case Rotate.R90:    rdoRotate90.Checked = true; break;
                case Rotate.R180:   rdoRotate180.Checked = true; break;
                case Rotate.R270:   rdoRotate270.Checked = true; break;
                default:            rdoRotate0.Checked = true; break;
                }
                switch(value.algorithm) {
                case ReductAlgorithm.Nearest:       rdoNearest.Checked = true; break;
                case ReductAlgorithm.HiResample:    rdoHiResample.Checked = true; break;
                default:                            rdoBilinear.Checked = true; break;
                }
                switch(value.gray) {
                case GrayScale.None:    rdoGrayNone.Checked = true; break;
                case GrayScale.Always:  rdoGrayAlways.Checked = true; break;
                default:                rdoGrayOnly.Checked = true; break;
                }
                // A format value outside the combo's item range makes SelectedIndex throw.
                cmbFormat.SelectedIndex = (int)value.format;
                chkTime.Checked = value.timestamp;
                this.vchangelock = false;
                chkNumber.Checked = value.number;
            }
        }

        /// <summary>
        /// Sends a fresh snapshot of all settings, rather than the single control that changed, to
        /// ParamChanged subscribers.
        /// </summary>
        private void NotifyValueChanged()
        {
            this.ParamChanged(this.ConvertParam);
        }


        //プロパティ
        public string OrgFolder {
            // Returns the raw box text, which may be typed, dropped or picked, and is not
            // normalized.
            get { return txtOrgFolder.Text; }
        }
        public string DestFolder {
            get { return txtDestFolder.Text; }
        }



        /// <summary>
        /// Checks in order that the source exists, that a target is given, and that the two differ.
        /// The comparison ignores case but uses the text as written, so C:\a and C:\a\ count as
        /// different.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            string errmsg = null;
            if(Directory.Exists(this.OrgFolder)==false)
                errmsg = string.Format(Properties.Resources.str_NoFolder, OrgFolder);
            else if(String.IsNullOrEmpty(this.DestFolder))
                errmsg = Properties.Resources.str_DestFolder;
            else if(String.Compare(OrgFolder, DestFolder, true) == 0)
                errmsg = Properties.Resources.str_SameFolder;
            // A failed check shows a warning and raises nothing. Otherwise BeginCreate gets the
            // current settings.
            if(errmsg!=null) 
                MessageBox.Show(errmsg, Properties.Resources.str_Information,
                                 MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
                BeginCreate(this.ConvertParam);
        }

        public event ConvertParamHandler ParamChanged;
        public event ConvertParamHandler BeginCreate;

        /// <summary>
        /// Opens the link stored in the resource string through the shell's default handler.
        /// </summary>
        private void btnBuy_Click(object sender, EventArgs e)
        {
            Process.Start(Properties.Resources.str_BuyUrl);
        }

        /// <summary>
        /// Opens a fixed web address through the shell's default handler when the image is clicked.
        /// </summary>
        private void OnClickFanbox(object sender, EventArgs e)
        {
            Process.Start("https://fanbox.example/creator/000000");
        }
    }
}
