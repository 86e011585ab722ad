/*
 * Runs a batch image conversion on a background thread and shows its progress in an owner-drawn
 * list, a progress bar and, when the taskbar object could be created, the taskbar button of the
 * form. BeginZisui normalizes the source and destination folders and starts CreateThread.
 * CreateThread first walks the source tree for image files, then converts them in parallel with
 * ZisuiImage, writing each result under the destination at the same relative path. Each file gets
 * a TaskData row; rows are added and removed through Invoke, while their fields are set from
 * worker threads and only the repaint is marshalled by RefreshLine. Cancelling aborts the
 * coordinating thread, and its abort handler aborts the loop bodies still registered in workers.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading.Tasks;
using Zisui.Properties;

namespace Zisui
{
    public class ConvCtrl : UserControl
    {
        /// <summary>
        /// Window handle of the owning form, used for taskbar progress and flashing; it is set only
        /// once the control has been created.
        /// </summary>
        private IntPtr handle;
        /// <summary>
        /// Stays null when creating the taskbar object or setting its first state throws, and
        /// SetProgressVal checks for that before every taskbar call.
        /// </summary>
        private ITaskbarList3 taskbar = null;
        /// <summary>
        /// The coordinating conversion thread; a new BeginZisui call or the cancel button aborts
        /// and joins it before going on.
        /// </summary>
        private Thread thread = null;
        // Parallel.ForEach の本体を実行中のスレッド。中止のときはこれらも止める
        private List<Thread> workers = new List<Thread>();

        private System.ComponentModel.IContainer components = null;
        private Button btnCancel;
        private ListBoxEx lstTask;
        private ProgressBar pgb;

        public ConvCtrl()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Hooks the taskbar button of the parent form once the control exists; any exception,
        /// including one from FindForm returning no form, leaves taskbar null so progress shows
        /// only in pgb.
        /// </summary>
        protected override void OnCreateControl() {
            base.OnCreateControl();
            try {
                taskbar = new TaskbarListClass();
                handle = FindForm().Handle;
                taskbar.SetProgressState(handle, TBPFLAG.TBPF_NORMAL);
            }catch(Exception) {
                taskbar = null;
            }
        }


        #region メイン処理

        /// <summary>
        /// Starts converting every image under org into dest. A running conversion is aborted and
        /// joined first, so at most one coordinating thread is alive; the list is then cleared and
        /// the button relabelled to cancel.
        /// </summary>
        public void BeginZisui(ConvertParam pm, string org, string dest) {

            if (thread != null) {
                thread.Abort();
                thread.Join();
            }

            lstTask.Items.Clear();
            btnCancel.Text = Resources.str_Cancel;

            // Both paths end in exactly one separator, so data.path.Substring(org.Length) later
            // yields a relative path with no leading separator; on Windows "C:\in" and "C:\in\\"
            // both become "C:\in\".
            org = org.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            dest = dest.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

            thread = new Thread(new ParameterizedThreadStart(CreateThread));
            ConvParamOD o = new ConvParamOD(){
                pm = pm, org = org, dest = dest
            };
            thread.Start(o);
        }


        /// <summary>
        /// Bundles the three arguments of BeginZisui, because a ParameterizedThreadStart passes
        /// only a single object.
        /// </summary>
        private class ConvParamOD
        {
            public ConvertParam pm;
            public string org;
            public string dest;
        }


        // リストの1行分のデータ
        private class TaskData
        {
            public Image icon;
            public string message;
            /// <summary>
            /// OnListDrawItem draws 0 to 1000 as a bar filled in proportion; any negative value
            /// hides the bar so the message starts right after the icon.
            /// </summary>
            public int progress;
            /// <summary>
            /// The list to invalidate for this row, needed by EnumFiles, which gets only the
            /// TaskData.
            /// </summary>
            public ListBox target;
        }


        // ファイルリストに挿入
        private delegate void TaskDataHandler(TaskData data);
        /// <summary>
        /// Re-enters itself on the UI thread, adds the row and sets TopIndex to the last index to
        /// scroll the newest row into view. Exceptions from Invoke are swallowed, and the row is
        /// then not added.
        /// </summary>
        private void AppendList(TaskData data) {
            if (lstTask.InvokeRequired) {
                try {
                    lstTask.Invoke(new TaskDataHandler(AppendList), new object[] { data });
                }catch(Exception) {
                }
                return;
            }
            lstTask.Items.Add(data);
            lstTask.TopIndex = lstTask.Items.Count - 1;
        }


        // ファイルリストに挿入
        private TaskData AppendList(Image icon, string message) {
            // progress starts at 0, so the row shows an empty bar until a state or progress event
            // changes it.
            TaskData d = new TaskData() {
                icon = icon,
                message = message,
                progress = 0,
                target = lstTask
            };
            AppendList(d);
            return d;
        }


        // ファイルリストから削除
        private void RemoveList(TaskData data) {
            // Same marshalling as AppendList; removing a row that is not in the list does nothing,
            // and Invoke failures are swallowed.
            if (lstTask.InvokeRequired) {
                try {
                    lstTask.Invoke(new TaskDataHandler(RemoveList), new object[] { data });
                }
                catch (Exception) {
                }
                return;
            }
            lstTask.Items.Remove(data);
        }



        // ファイル一覧取得
        private class FileData : IComparer<FileData>
        {
            public string path;
            /// <summary>
            /// 1-based position of the file among the images of its own folder; the count restarts
            /// in each folder and is used for numbered output names.
            /// </summary>
            public int num;

            public FileData() {
            }
            public FileData(string path, int num) {
                this.path = path;
                this.num = num;
            }

            /// <summary>
            /// Orders by path with the culture-sensitive string.Compare.
            /// </summary>
            public int Compare(FileData x, FileData y) {
                return string.Compare(x.path, y.path);
            }
        }

        /// <summary>
        /// Collects the image files of dir and then, depth first, of each subfolder into files. It
        /// returns false only when the thread is aborted, and every outer level then stops too. A
        /// folder that denies access ends that folder's scan but returns true, keeping the files
        /// found so far.
        /// </summary>
        private static bool EnumFiles(string dir, List<FileData> files, bool num, TaskData d) {
            try {
                var fs = Directory.GetFiles(dir, "*.*");
                // Sorting only when numbering makes the numbers follow name order; otherwise the
                // order is whatever GetFiles returns.
                if (num)
                {
                    Array.Sort(fs);
                }

                int i = 1;
                foreach (var f in fs) {
                    // ToLower makes the extension test case-insensitive, so "A.JPG" is taken.
                    string ext = Path.GetExtension(f).ToLower();
                    if(   ext == ".jpg"
                       || ext == ".jpeg"
                       || ext == ".bmp"
                       || ext == ".png"
                       || ext == ".gif"
                       || ext == ".tiff"
                       || ext == ".tif"
                    )
                    {
                        files.Add(new FileData(f, i++));
                        // The search message is refreshed only at every fifth match, e.g. at 5, 10
                        // and 15 files, which limits repaints.
                        if (files.Count % 5 == 0) {
                            d.message = string.Format(Resources.str_SearchFiles, dir, files.Count);
                            d.target.Invalidate();
                        }
                    }
                }
                foreach(var f in Directory.GetDirectories(dir)) {
                    if (!EnumFiles(f, files, num, d))
                        return false;
                }
            }catch(ThreadAbortException) {
                return false;
            }catch(UnauthorizedAccessException) {
                return true;
            }

            return true;
        }

        private delegate void PGBValHandler(int n);
        private void SetProgressMax(int m) {
            if(pgb.InvokeRequired) {
                pgb.Invoke(new PGBValHandler(SetProgressMax), new object[] { m });
                return;
            }
            pgb.Maximum = m;
        }
        /// <summary>
        /// At 0 the taskbar progress is removed; otherwise it shows Value of Maximum, e.g. 3 of 12
        /// files.
        /// </summary>
        private void SetProgressVal(int n) {
            if (pgb.InvokeRequired) {
                pgb.Invoke(new PGBValHandler(SetProgressVal), new object[] { n });
                return;
            }
            pgb.Value = n;
            if (taskbar != null) {
                if (pgb.Value == 0)
                    taskbar.SetProgressState(handle, TBPFLAG.TBPF_NOPROGRESS);
                else
                    taskbar.SetProgressValue(handle, (ulong)pgb.Value, (ulong)pgb.Maximum);
            }
        }

        /// <summary>
        /// Body of the coordinating thread: scan, convert in parallel, then signal completion.
        /// Every early return, on abort during the scan or the loop, skips the completion steps, so
        /// the button keeps its cancel text.
        /// </summary>
        private void CreateThread(object o) {

            ConvParamOD cpod = (ConvParamOD)o;

            List<FileData> lst = new List<FileData>();
            // While EnumFiles runs this row shows only the search message; it is removed after a
            // completed scan and stays if the scan is aborted.
            TaskData tl = AppendList(Resources.img_File, string.Empty);
            tl.progress = -1;
            if(!EnumFiles(cpod.org, lst, cpod.pm.number, tl))
                return;
            RemoveList(tl);

            // total counts started files, not finished ones; Interlocked.Increment keeps it exact
            // across threads, and the bar advances as each body begins.
            int total = 0;
            SetProgressMax(lst.Count);

            ParallelOptions po = new ParallelOptions() {
                MaxDegreeOfParallelism = Environment.ProcessorCount,
            };

            // One time stamp for the whole batch, so with pm.timestamp every output gets the same
            // creation, write and access time.
            DateTime tm = DateTime.Now;


            try {
                Parallel.ForEach(lst, po, data => {
                    // Registering the thread lets the abort handler below reach this body; the
                    // body removes it again at its end.
                    lock (workers) workers.Add(Thread.CurrentThread);

                    SetProgressVal(Interlocked.Increment(ref total));

                    // 出力ファイルパスを作る
                    string fp  = data.path.Substring(cpod.org.Length);
                    string dst = cpod.dest + fp;
                    // Numbering replaces the file name by the five-digit index, e.g. num 7 gives
                    // "00007" with the old extension, which the next step replaces.
                    if (cpod.pm.number) {
                        dst = Path.GetDirectoryName(dst)
                            + Path.DirectorySeparatorChar
                            + string.Format("{0:00000}", data.num)
                            + Path.GetExtension(dst);
                    }
                    string outdir = Path.GetDirectoryName(dst);
                    string ext = "";
                    // Any format other than Bmp, Png or Tiff, such as Jpeg90, is written with
                    // ".jpg".
                    switch (cpod.pm.format) {
                        case SaveFormat.Bmp:  ext = ".bmp"; break;
                        case SaveFormat.Png:  ext = ".png"; break;
                        case SaveFormat.Tiff: ext = ".tif"; break;
                        default:              ext = ".jpg"; break;
                    }
                    // Without numbering, "a\b.png" with Tiff becomes dest followed by "a\b.tif".
                    dst = outdir + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(dst) + ext;
                            
                    // 処理開始
                    TaskData td = null;
                    ZisuiImage zi = null;
                    try {
                        try {
                            td = AppendList(Resources.img_Prog, string.Empty);
                            Directory.CreateDirectory(outdir);
                            zi = new ZisuiImage();
                            zi.ConvertParam = cpod.pm;
                            // Tag links the image to its row so both event handlers can find the
                            // row to update.
                            zi.Tag = td;
                            zi.StateChanged += OnZisuiStateChanged;
                            zi.ProgressValueChanged += OnZisuiProgChanged;
                            zi.SetImagePath(data.path);
                            zi.Convert(false);
                            zi.SaveImage(dst);
                            if (cpod.pm.timestamp) {
                                File.SetCreationTime(dst, tm);
                                File.SetLastWriteTime(dst, tm);
                                File.SetLastAccessTime(dst, tm);
                            }
                            // The finish state is reported here after saving and after the
                            // optional time stamps are set.
                            OnZisuiStateChanged(zi, ConvertState.Finish);
                        } catch (NoNeedConvertionException) {

                            // 補正の必要がない場合は拡張子だけをあわせて出力
                            SaveFormat org = SaveFormat.Jpeg90;
                            // Maps the source extension to a SaveFormat; anything other than bmp,
                            // png, tif or tiff, jpg included, counts as Jpeg90.
                            switch(Path.GetExtension(data.path).ToLower()) {
                                case ".bmp":  org = SaveFormat.Bmp;  break;
                                case ".png":  org = SaveFormat.Png;  break;
                                case ".tif":
                                case ".tiff": org = SaveFormat.Tiff; break;
                            }
                            // When the source already has the target format, or zi was never
                            // created, the file is copied unchanged over any existing destination;
                            // otherwise zi saves the unconverted image in the requested format.
                            if (org == cpod.pm.format || zi == null) {
                                td.message = Path.GetFileName(data.path) + " : " + Resources.str_CopyFile;
                                if (File.Exists(dst))
                                    File.Delete(dst);
                                File.Copy(data.path, dst);
                            }
                            else {
                                zi.SaveImage(dst);
                            }
                            OnZisuiStateChanged(zi, ConvertState.Finish);
                        }
                    } catch (ThreadAbortException) {
                        // NOP
                    } catch (Exception e) {
                        // Any other failure turns the row into an error row with the exception
                        // text and no bar; the loop goes on with the remaining files.
                        if (td != null) {
                            td.progress = -1;
                            td.icon = Resources.img_Error;
                            td.message = Path.GetFileName(data.path) + " : " + e.Message;
                        }
                    }
                    // Final repaint of the row after success or failure.
                    lstTask.RefreshLine(td);
                    lock (workers) workers.Remove(Thread.CurrentThread);
                });
            } catch (Exception e) when (e is ThreadAbortException || e.InnerException is ThreadAbortException) {
                // 中止: Mono wraps an abort that lands inside a loop body, which would otherwise end the program.
                // The bodies still running on pool threads are aborted too.
                lock (workers) {
                    // Parallel.ForEach also runs bodies on the calling thread, so the coordinator
                    // itself can be in the list; it is skipped because it is already being
                    // aborted.
                    foreach (Thread t in workers)
                        if (t != Thread.CurrentThread)
                            t.Abort();
                    workers.Clear();
                }
                return;
            }

            // Reached only when every file has been handled: the bar and taskbar progress are
            // cleared, the list repainted, the taskbar flashed and the button relabelled to close.
            SetProgressVal(0);
            lstTask.Invalidate();

            TaskbarFlash.Flash(handle);

            this.btnCancel.Invoke(new MethodInvoker(() => {
                this.btnCancel.Text = Resources.str_Close;
            }));
        }

        /// <summary>
        /// Runs on the converting thread; it stores the value, drawn as a fraction of 1000, and
        /// repaints only this row.
        /// </summary>
        private void OnZisuiProgChanged(ZisuiImage zi, int val ) {
            TaskData td = zi.Tag as TaskData;
            td.progress = val;
            lstTask.RefreshLine(td);
        }

        /// <summary>
        /// Runs on the thread that raised the event or on the loop body that calls it directly.
        /// Sharpness and Reduction restart the bar at 0 for the new stage, Finish and Save hide it;
        /// any other state only repaints the row.
        /// </summary>
        private void OnZisuiStateChanged(ZisuiImage zi, ConvertState state)
        {
            string file = Path.GetFileName(zi.FilePath);
            TaskData td = zi.Tag as TaskData;
            switch (state)
            {
                case ConvertState.Sharpness:
                    td.message = file + " : " + Resources.str_ListSharpness;
                    td.progress = 0;
                    break;
                case ConvertState.Reduction:
                    td.message = file + " : " + Resources.str_ListReduce;
                    td.progress = 0;
                    break;
                case ConvertState.Finish:
                    td.message = file + " : " + Resources.str_Finish;
                    td.icon = Resources.img_Finish;
                    td.progress = -1;
                    break;
                case ConvertState.Save:
                    td.message = file + " : " + String.Format(Resources.str_SaveImage, zi.OutputPath);
                    td.progress = -1;
                    break;
            }

            lstTask.RefreshLine(td);
        }

        #endregion


        /// <summary>
        /// Serves as both Cancel and Close. Join waits until CreateThread's abort handler has
        /// aborted the loop bodies; then MainForm ends the conversion view, so the control must sit
        /// directly in a MainForm.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if(thread != null) {
                thread.Abort();
                thread.Join();
                thread = null;
            }
            ((MainForm)this.Parent).FinishConvert();
        }

        /// <summary>
        /// Aborts the conversion when the control's window goes away, without waiting for it to
        /// end.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            if (thread != null)
                thread.Abort();
        }

        /// <summary>
        /// Draws the row into an offscreen bitmap and copies it in one step: a 16x16 icon, an
        /// 80-pixel bar when progress is 0 or more, then the message without wrapping. For progress
        /// 500 the fill is 80 * 500 / 1000 = 40 pixels, and the text starts at x = 17 + 82 = 99.
        /// </summary>
        private void OnListDrawItem(object sender, DrawItemEventArgs e) {

            Graphics g = e.Graphics;

            TaskData td = lstTask.Items[e.Index] as TaskData;
            if(td != null) {
                Bitmap bmp = new Bitmap(e.Bounds.Width, e.Bounds.Height, PixelFormat.Format32bppRgb);
                Graphics gr = Graphics.FromImage(bmp);
                gr.Clear(SystemColors.Window);

                int x = 0;

                // アイコン
                Rectangle ca = new Rectangle(x, (bmp.Height - 16) / 2, 16, 16);
                // Only the top-left 16x16 pixels of the icon image are drawn.
                gr.DrawImage(td.icon, ca, new Rectangle(0, 0,16, 16), GraphicsUnit.Pixel);
                x += 17;

                // プログレスバー
                if (td.progress >= 0) {
                    int p = 80 * td.progress / 1000;
                    gr.FillRectangle(SystemBrushes.GradientActiveCaption, x, 1, p, bmp.Height - 2);
                    gr.DrawRectangle(SystemPens.WindowText, x, 1, 80, bmp.Height - 2);
                    x += 82;
                }


                // パス付きメッセージ
                StringFormat format = StringFormat.GenericDefault;
                format.LineAlignment = StringAlignment.Center;
                format.Alignment = StringAlignment.Near;
                format.FormatFlags |= StringFormatFlags.NoWrap;
                gr.DrawString(td.message, lstTask.Font, SystemBrushes.WindowText, new Rectangle(x, 0, bmp.Width - x, bmp.Height), format);


                gr.Dispose();

                // メインのグラフィックにコピー
                g.DrawImage(bmp, e.Bounds, new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);

                bmp.Dispose();
            }

        }

        private void OnListSizeChanged(object sender, EventArgs e) {
            // 左寄せしたメッセージがうまくでないのでいっそこうしてしまう
            this.Invalidate();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnCancel = new Button();
            this.lstTask = new ListBoxEx();
            this.pgb = new ProgressBar();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Dock = DockStyle.Bottom;
            this.btnCancel.Location = new Point(0, 268);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(252, 20);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // lstTask
            // 
            this.lstTask.Dock = DockStyle.Fill;
            this.lstTask.DrawMode = DrawMode.OwnerDrawFixed;
            this.lstTask.FormattingEnabled = true;
            this.lstTask.IntegralHeight = false;
            this.lstTask.ItemHeight = 16;
            this.lstTask.Location = new Point(0, 0);
            this.lstTask.Name = "lstTask";
            this.lstTask.SelectionMode = SelectionMode.None;
            this.lstTask.Size = new Size(252, 258);
            this.lstTask.TabIndex = 2;
            this.lstTask.DrawItem += new DrawItemEventHandler(this.OnListDrawItem);
            this.lstTask.SizeChanged += new EventHandler(this.OnListSizeChanged);
            // 
            // pgb
            // 
            this.pgb.Dock = DockStyle.Bottom;
            this.pgb.Location = new Point(0, 258);
            this.pgb.Name = "pgb";
            this.pgb.Size = new Size(252, 10);
            this.pgb.TabIndex = 4;
            // 
            // ConvCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lstTask);
            this.Controls.Add(this.pgb);
            this.Controls.Add(this.btnCancel);
            this.Name = "ConvCtrl";
            this.Size = new Size(252, 288);
            this.ResumeLayout(false);
        }

    }

    #region リストの高速リフレッシュ

    /// <summary>
    /// ListBox that can repaint a single item from any thread.
    /// </summary>
    public class ListBoxEx : ListBox
    {
        // フォーカスを当てていなくても再描画できるように

        private delegate void RefreshLineHandle(object o);

        /// <summary>
        /// Marshals to the UI thread with Invoke, finds the item by IndexOf and invalidates only
        /// its rectangle without erasing, so DrawItem repaints just that row. Items no longer in
        /// the list, such as removed rows, are ignored.
        /// </summary>
        public void RefreshLine(object o) {
            if (this.InvokeRequired) {
                this.Invoke(
                    new RefreshLineHandle(this.RefreshLine),
                    new object[] { o }
                );
                return;
            }
            int i = Items.IndexOf(o);
            if (i != -1) {
                // なんかこの方法でうまくいかないことがあるので Api で直接書き換えにした
                Rectangle r = GetItemRectangle(i);
                RECT rc;
                rc.left = r.Left;
                rc.top = r.Top;
                rc.right = r.Right;
                rc.bottom = r.Bottom;
                InvalidateRect(this.Handle, ref rc, false);
            }
        }

        /// <summary>
        /// Field order left, top, right, bottom matches the Win32 RECT that InvalidateRect reads.
        /// </summary>
        private struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool InvalidateRect(IntPtr hWnd, [System.Runtime.InteropServices.In] ref RECT lpRect, bool bErase);
    }

    #endregion
}
