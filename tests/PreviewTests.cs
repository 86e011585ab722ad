/*
 * Exercises the preview and the parameter window of a shown MainForm. Files are dropped by
 * invoking the protected OnDragDrop with FileDrop data, and the tests pump messages until the
 * preview's Image reference changes before checking its size and pixels. Other tests set ParamForm
 * controls by name and check ConvertParam, ParamChanged and the folder fields. Each test gets its
 * own MainForm and temporary folder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Zisui.Tests
{
    public class PreviewTests : IDisposable
    {
        /// <summary>
        /// Each test instance builds its own MainForm, which Dispose releases after the test.
        /// </summary>
        readonly MainForm main = new MainForm();
        readonly ParamForm param;
        readonly PictureBox preview;
        readonly string dir = TestImages.NewFolder();

        public PreviewTests()
        {
            main.Show();
            // DoEvents lets the form finish showing, so that its owned ParamForm can be found.
            Application.DoEvents();
            param = main.OwnedForms.OfType<ParamForm>().Single();
            // The preview is the only PictureBox inside the only Panel of the only ParamCtrl; a
            // second match anywhere makes Single throw.
            preview = main.Controls.OfType<ParamCtrl>().Single().Controls.OfType<Panel>().Single().Controls.OfType<PictureBox>().Single();
        }

        public void Dispose()
        {
            main.Dispose();
        }

        T Control<T>(string name) where T : Control
        {
            // Searches the ParamForm's controls recursively by name, and Single throws when none
            // or more than one match.
            return (T)param.Controls.Find(name, true).Single();
        }

        /// <summary>Raises the control's DragDrop event as a file drop of the path.</summary>
        static void Drop(Control target, string path)
        {
            var args = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
            // The protected OnDragDrop handler is invoked directly with a FileDrop data object
            // holding the path.
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { args });
        }

        Image DropAndWait(string path)
        {
            Image before = preview.Image;
            // The drop goes to the picture box's parent, and the wait ends only when Image is a
            // different object, so a preview that never changes times out after 30 seconds.
            Drop(preview.Parent, path);
            TestImages.PumpUntil(() => preview.Image != before);
            return preview.Image;
        }

        string Picture(int w, int h)
        {
            // Every call overwrites the same page.png, with the left half red and the right half
            // blue.
            return TestImages.Save(Path.Combine(dir, "page.png"), w, h, (x, y) => x < w / 2 ? Color.Red : Color.Blue, ImageFormat.Png);
        }

        static ConvertParam Png()
        {
            var pm = ConvertParam.Default;
            pm.format = SaveFormat.Png;
            return pm;
        }

        [Fact]
        public void ADroppedImageIsShownConvertedWithTheCurrentParameters()
        {
            var pm = Png();
            pm.redtype = ReductionType.Percent;
            pm.redvalue = 50;
            param.ConvertParam = pm;

            var shown = (Bitmap)DropAndWait(Picture(80, 40));

            // 50 percent of 80×40 is 40×20, and PNG output keeps both halves exact.
            Assert.Equal(new Size(40, 20), shown.Size);
            Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(5, 10).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), shown.GetPixel(35, 10).ToArgb());
        }

        [Fact]
        public void AParameterChangeRendersThePreviewAgain()
        {
            param.ConvertParam = Png();
            Image first = DropAndWait(Picture(80, 40));

            // The combo box index is taken to equal the SaveFormat value.
            Control<ComboBox>("cmbFormat").SelectedIndex = (int)SaveFormat.Jpeg50;
            TestImages.PumpUntil(() => preview.Image != first);
            // JPEG quality 50 shifts the colours at the red and blue edge, and the result stays usable.
            Assert.NotEqual(((Bitmap)first).GetPixel(39, 20), ((Bitmap)preview.Image).GetPixel(39, 20));

            Image second = preview.Image;
            Control<RadioButton>("rdoRotate90").Checked = true;
            // A quarter turn swaps the 80×40 page to 40×80.
            TestImages.PumpUntil(() => preview.Image != second && preview.Image.Size == new Size(40, 80));
        }

        [Fact]
        public void AnImageThatNeedsNoChangeIsShownAsItIs()
        {
            param.ConvertParam = TestImages.Plain();

            var shown = (Bitmap)DropAndWait(Picture(30, 20));

            Assert.Equal(new Size(30, 20), shown.Size);
            Assert.Equal(Color.Blue.ToArgb(), shown.GetPixel(25, 5).ToArgb());
        }

        [Fact]
        public void AnUnreadableFileIsReportedAndThePreviewGoesOn()
        {
            param.ConvertParam = Png();
            string text = Path.Combine(dir, "notes.png");
            File.WriteAllText(text, "not an image");
            string reported = null;
            // The report appears in another form. A WinForms timer ticking every 50 ms records the
            // caption of any form other than MainForm and ParamForm, then closes it so the wait
            // can finish.
            var timer = new Timer() { Interval = 50 };
            timer.Tick += (s, e) => {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => !(f is MainForm || f is ParamForm)).ToList()) {
                    reported = box.Text;
                    box.Close();
                }
            };
            timer.Start();

            Drop(preview.Parent, text);
            TestImages.PumpUntil(() => reported != null);
            timer.Stop();

            Assert.Equal("お知らせ", reported);
            // A later drop still renders, so the failure did not stop the preview.
            Assert.Equal(new Size(40, 20), DropAndWait(Picture(40, 20)).Size);
        }

        [Theory]
        [InlineData(ReductionType.Horizon, 640, Rotate.R90, ReductAlgorithm.Nearest, GrayScale.None, SaveFormat.Png)]
        [InlineData(ReductionType.Percent, 30, Rotate.R180, ReductAlgorithm.Bilinear, GrayScale.Always, SaveFormat.Tiff)]
        [InlineData(ReductionType.Vertical, 900, Rotate.R270, ReductAlgorithm.HiResample, GrayScale.GrayOnly, SaveFormat.Jpeg10)]
        public void TheParameterWindowGivesBackWhatItWasSet(ReductionType type, int value, Rotate rotate,
            ReductAlgorithm algorithm, GrayScale gray, SaveFormat format)
        {
            var pm = new ConvertParam() {
                sharpness = 250, contrast = 40, redtype = type, redvalue = value, rotate = rotate,
                algorithm = algorithm, gray = gray, format = format, timestamp = true, number = true
            };
            param.ConvertParam = pm;
            // Every field set here, including timestamp and number, is expected to survive the
            // round trip through the window's controls, and Equal compares the whole ConvertParam.
            Assert.Equal(pm, param.ConvertParam);
            Assert.True(param.ConvertParam.number);
        }

        [Fact]
        public void SliderAndBoxKeepInStepWithOneChange()
        {
            var changes = new System.Collections.Generic.List<ConvertParam>();
            param.ParamChanged += changes.Add;

            Control<TrackBar>("sldSharpness").Value = 250;
            // Setting either side updates its partner and raises ParamChanged once per change, so
            // there are two events, and the first still carries contrast 0.
            Control<NumericUpDown>("numContrast").Value = 30;

            Assert.Equal(250, Control<NumericUpDown>("numSharp").Value);
            Assert.Equal(30, Control<TrackBar>("sldContrast").Value);
            Assert.Equal(new[] { 250, 250 }, changes.Select(c => c.sharpness));
            Assert.Equal(new[] { 0, 30 }, changes.Select(c => c.contrast));
        }

        [Fact]
        public void OnlyTheSelectedReductionBoxRaisesAChange()
        {
            var changes = new System.Collections.Generic.List<ConvertParam>();
            param.ParamChanged += changes.Add;

            Control<NumericUpDown>("numHorzVal").Value = 300;
            Control<NumericUpDown>("numPercent").Value = 40;
            Control<NumericUpDown>("numVertVal").Value = 200;

            // Of the three box changes, only numVertVal's value of 200 reaches ParamChanged.
            Assert.Equal(new[] { 200 }, changes.Select(c => c.redvalue));
        }

        [Fact]
        public void ADroppedSourceFolderSetsACopyDestination()
        {
            string source = Path.Combine(dir, "book");
            Directory.CreateDirectory(source);

            Drop(Control<TextBox>("txtOrgFolder"), source);

            Assert.Equal(source, param.OrgFolder);
            // The destination is the source's parent, then _copy, then the source folder's name.
            Assert.Equal(Path.Combine(dir, "_copy", "book"), param.DestFolder);

            string root = Path.GetPathRoot(dir);
            Drop(Control<TextBox>("txtOrgFolder"), root);
            // For a drive root, the destination is the root plus _copy with a trailing separator.
            Assert.Equal(Path.Combine(root, "_copy") + Path.DirectorySeparatorChar, param.DestFolder);
        }
    }
}
