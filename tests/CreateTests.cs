/*
 * Drives whole-folder conversions through ConvCtrl on generated trees and checks what reaches the
 * destination and the list. Run hosts the control in a form, starts BeginZisui, and pumps messages
 * until the worker thread, read by reflection, has ended; it then returns each list item's message
 * field. The tests cover the converted tree, per-folder numbering, copying or resaving pages that
 * need no change, and write failures that leave the run going. A cancel test runs in a child
 * process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Zisui.Tests
{
    public class CreateTests
    {
        /// <summary>
        /// Used for a.png's left half: PNG keeps it exactly, while JPEG output is compared within a
        /// tolerance.
        /// </summary>
        static readonly Color Rust = Color.FromArgb(200, 100, 50);

        /// <summary>Makes a small tree: a colour JPEG, a PNG with alpha, a GIF in a subfolder, a
        /// broken PNG and a text file.</summary>
        static string MakeTree()
        {
            string org = TestImages.NewFolder();
            TestImages.Save(Path.Combine(org, "b.jpg"), 40, 30, (x, y) => Color.Blue, ImageFormat.Jpeg);
            TestImages.Save(Path.Combine(org, "a.png"), 8, 8,
                (x, y) => x < 4 ? Rust : Color.FromArgb(0, 0, 0, 0), ImageFormat.Png, PixelFormat.Format32bppArgb);
            TestImages.Save(Path.Combine(org, "sub", "c.gif"), 12, 10, (x, y) => Color.Green, ImageFormat.Gif);
            // broken.png has an image extension but holds text, while notes.txt has no image
            // extension at all.
            File.WriteAllText(Path.Combine(org, "sub", "broken.png"), "not an image");
            File.WriteAllText(Path.Combine(org, "notes.txt"), "not an image either");
            return org;
        }

        /// <summary>Runs a conversion in a form, as MainForm hosts ConvCtrl, and returns the list lines.</summary>
        static List<string> Run(ConvertParam pm, string org, string dest)
        {
            using (var form = new Form())
            {
                var conv = new ConvCtrl() { Dock = DockStyle.Fill };
                form.Controls.Add(conv);
                form.Show();
                conv.BeginZisui(pm, org, dest);
                var button = conv.Controls.OfType<Button>().Single();
                // thread is a private field of ConvCtrl, read through reflection; the wait ends
                // when that thread is no longer alive.
                var thread = (Thread)typeof(ConvCtrl).GetField("thread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(conv);
                TestImages.PumpUntil(() => !thread.IsAlive);
                // Once the run has ended, the control's single button is expected to carry the
                // text 閉じる.
                Assert.Equal("閉じる", button.Text);
                var list = conv.Controls.OfType<ListBox>().Single();
                // Each list item is expected to have a public field named message, which is read
                // through reflection.
                return list.Items.Cast<object>()
                    .Select(o => (string)o.GetType().GetField("message").GetValue(o)).ToList();
            }
        }

        [Fact]
        public void CreateConvertsTheTreeIntoTheDestination()
        {
            string org = MakeTree();
            // out does not exist beforehand, so the run is expected to create the destination
            // folder itself.
            string dest = Path.Combine(TestImages.NewFolder(), "out");

            var lines = Run(ConvertParam.Default, org, dest);

            var written = Directory.GetFiles(dest, "*", SearchOption.AllDirectories)
                .Select(f => f.Substring(dest.Length + 1).Replace('\\', '/')).OrderBy(f => f);
            // Default output is JPEG: each readable image gets a .jpg name in its own relative
            // folder, while neither text file produces output.
            Assert.Equal(new[] { "a.jpg", "b.jpg", "sub/c.jpg" }, written);
            TestImages.Near(Rust, TestImages.Pixel(Path.Combine(dest, "a.jpg"), 1, 1), 4);
            // The transparent right half of a.png comes out white.
            TestImages.Near(Color.White, TestImages.Pixel(Path.Combine(dest, "a.jpg"), 6, 6), 4);
            TestImages.Near(Color.Green, TestImages.Pixel(Path.Combine(dest, "sub", "c.jpg"), 5, 5), 4);
            // The unreadable PNG gets a line made of its name, a colon and a message containing
            // 読込めない.
            Assert.Contains(lines, l => l.StartsWith("broken.png : ") && l.Contains("読込めない"));
        }

        [Fact]
        public void NumberingNamesFilesPerFolderInNameOrder()
        {
            string org = MakeTree();
            string dest = TestImages.NewFolder();
            var pm = ConvertParam.Default;
            pm.number = true;
            pm.format = SaveFormat.Png;

            Run(pm, org, dest);

            // Numbering goes by name order within each folder, so a.png becomes 00001 and b.jpg
            // becomes 00002, while notes.txt yields nothing.
            Assert.Equal(new[] { "00001.png", "00002.png" }, Directory.GetFiles(dest).Select(Path.GetFileName).OrderBy(f => f));
            // The colour matches exactly because the PNG output is lossless.
            Assert.Equal(Rust, TestImages.Pixel(Path.Combine(dest, "00001.png"), 1, 1));
            using (var second = new Bitmap(Path.Combine(dest, "00002.png")))
                Assert.Equal(new Size(40, 30), second.Size);
            // broken.png takes number 1 in sub and writes nothing.
            Assert.Equal(new[] { "00002.png" }, Directory.GetFiles(Path.Combine(dest, "sub")).Select(Path.GetFileName));
        }

        [Fact]
        public void FilesThatNeedNoChangeAreCopiedOrResaved()
        {
            string org = MakeTree();
            string dest = TestImages.NewFolder();
            // With Plain and PNG output, a.png needs no change at all and b.jpg only needs a new
            // format.
            var pm = TestImages.Plain();
            pm.format = SaveFormat.Png;

            Run(pm, org, dest);

            // Identical bytes show that a.png was copied rather than decoded and saved again.
            Assert.Equal(File.ReadAllBytes(Path.Combine(org, "a.png")), File.ReadAllBytes(Path.Combine(dest, "a.png")));
            using (var resaved = new Bitmap(Path.Combine(dest, "b.png")))
            {
                Assert.Equal(ImageFormat.Png, resaved.RawFormat);
                // b.jpg was decoded and saved as PNG, and its JPEG source calls for the wider
                // tolerance of 8.
                TestImages.Near(Color.Blue, resaved.GetPixel(20, 15), 8);
            }
        }

        [Fact]
        public void WriteFailuresGetAnErrorLineAndTheRunGoesOn()
        {
            string org = MakeTree();
            // Converted files go through the JPEG writer, unchanged ones through the copy branch.
            foreach (var pm in new[] { ConvertParam.Default, TestImages.Plain() })
            {
                string dest = TestImages.NewFolder();
                // b.jpg cannot be written over a folder, and the folder sub cannot be made over a file.
                Directory.CreateDirectory(Path.Combine(dest, "b.jpg"));
                // An empty file named sub blocks the creation of the sub folder.
                File.WriteAllText(Path.Combine(dest, "sub"), "");

                var lines = Run(pm, org, dest);

                // In both passes, a.png still completes although b.jpg and c.gif fail.
                Assert.Contains("a.png : すべての処理が終わりました", lines);
                Assert.Contains(lines, l => l.StartsWith("b.jpg : ") && !l.EndsWith("終わりました"));
                Assert.Contains(lines, l => l.StartsWith("c.gif : ") && !l.EndsWith("終わりました"));
            }
        }

        /// <summary>The test host keeps running after an unhandled exception on a thread, where the
        /// program ends, so the cancel runs in a process of its own: this assembly's Main.</summary>
        [Fact]
        public void CancelStopsTheRunAndTheProgramGoesOn()
        {
            // Starts the running executable again with this assembly's path, quoted, as its
            // argument, and expects exit code 0 within 60 seconds.
            var start = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName,
                "\"" + new Uri(typeof(CreateTests).Assembly.CodeBase).LocalPath + "\"") { UseShellExecute = false };
            using (var child = Process.Start(start))
            {
                Assert.True(child.WaitForExit(60000));
                Assert.Equal(0, child.ExitCode);
            }
        }

        /// <summary>Starts a conversion through a MainForm and presses the cancel button while it runs.</summary>
        static void Main()
        {
            string org = TestImages.NewFolder();
            string dest = TestImages.NewFolder();
            // Forty 600×800 JPEGs, p00 to p39, give the run enough work to be stopped midway;
            // later pages are file copies of p00.
            string page = TestImages.Save(Path.Combine(org, "p00.jpg"), 600, 800, (x, y) => Color.FromArgb(x % 256, y % 256, 128), ImageFormat.Jpeg);
            for (int i = 1; i < 40; i++)
                File.Copy(page, Path.Combine(org, "p" + i.ToString("00") + ".jpg"));
            using (var main = new MainForm())
            {
                main.Show();
                // Once shown, MainForm is expected to own exactly one ParamForm.
                var param = main.OwnedForms.OfType<ParamForm>().Single();
                param.Controls.Find("txtOrgFolder", true).Single().Text = org;
                param.Controls.Find("txtDestFolder", true).Single().Text = dest;
                ((Button)param.Controls.Find("btnCreate", true).Single()).PerformClick();
                var conv = main.Controls.OfType<ConvCtrl>().Single();
                // A progress value above 0 shows the run had started before the cancel.
                TestImages.PumpUntil(() => conv.Controls.OfType<ProgressBar>().Single().Value > 0);

                conv.Controls.OfType<Button>().Single().PerformClick();

                // After the cancel, the parameter window is shown again and the conversion control
                // is hidden, with fewer than all 40 pages written.
                Assert.True(param.Visible);
                Assert.False(conv.Visible);
                int written = Directory.GetFiles(dest).Length;
                Assert.True(written < 40);
                // Bodies on pool threads are stopped too, so no file is written after the cancel.
                DateTime end = DateTime.Now.AddSeconds(1);
                while (DateTime.Now < end)
                    Application.DoEvents();
                Assert.Equal(written, Directory.GetFiles(dest).Length);
            }
        }
    }
}
