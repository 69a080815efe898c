/*
 * xUnit theories run each plug-in class from both plug-in assemblies against a real SmartContent
 * in a fresh temp folder. They check what inserting stores, that cancelling stores nothing, how
 * the side panel shows and writes properties, and the link HTML that publishing yields. The
 * constructor writes a text file that the other tests pick or add. Inserting goes through Insert,
 * which answers the file dialog from the idle loop, because CreateContent does not return while
 * that dialog is shown.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using OpenLiveWriter.Api;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives both parts' plug-ins as the host does; the open-file dialog is real and is answered
    /// from Application.Idle while it is shown.
    /// </summary>
    public class PluginTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own copy of this file.
        /// </summary>
        private readonly string _picked;

        public PluginTests()
        {
            string folder = NewFolder();
            Directory.CreateDirectory(folder);
            _picked = Path.Combine(folder, "report.txt");
            // 500 lines of 22 characters each make an 11000-byte file.
            File.WriteAllText(_picked, String.Concat(Enumerable.Repeat("quarterly report line\n", 500)));
        }

        /// <summary>
        /// Returns only a path; the SmartContent constructor or the caller creates the folder.
        /// </summary>
        private static string NewFolder()
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }

        /// <summary>
        /// Calls CreateContent and answers its dialog: with path, typed into the file-name box and
        /// opened; with null, cancelled.
        /// </summary>
        private static DialogResult Insert(SmartContentSource source, ISmartContent content, string path)
        {
            // Set to null first so the delegate can refer to itself when it unsubscribes.
            EventHandler answer = null;
            answer = delegate
            {
                // Idle can fire before the dialog is open; until then the handler just waits for
                // the next call.
                if (Application.OpenForms.Count == 0)
                    return;
                // Unsubscribes so the dialog is answered only once.
                Application.Idle -= answer;
                Form dialog = Application.OpenForms[0];
                if (path != null)
                    dialog.Controls.OfType<ComboBox>().Single(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                // The button is found by its caption; Single throws unless exactly one button
                // matches.
                dialog.Controls.OfType<Button>().Single(button => button.Text == (path != null ? "Open" : "Cancel")).PerformClick();
            };
            Application.Idle += answer;
            // The dialog runs inside this call, and that is where the idle handler fires.
            return source.CreateContent(null, content);
        }

        /// <summary>
        /// Turns a stored name into its local path in the content's folder, going through GetUri.
        /// </summary>
        private static string StoredPath(ISmartContent content, string name)
        {
            return content.Files.GetUri(name).LocalPath;
        }

        [Theory]
        [InlineData(typeof(FilesForWLW.FilePlugin))]
        [InlineData(typeof(FilesForOLW.FilePlugin))]
        public void InsertStoresThePickedFileUnderItsName(Type pluginType)
        {
            SmartContent content = new SmartContent(NewFolder());

            Assert.Equal(DialogResult.OK, Insert((SmartContentSource)Activator.CreateInstance(pluginType), content, _picked));

            // Only the bare file name is recorded, not the path it was picked from.
            Assert.Equal(new[] { "report.txt" }, content.Files.Filenames);
            Assert.Equal(File.ReadAllBytes(_picked), File.ReadAllBytes(StoredPath(content, "report.txt")));
            Assert.Equal("report.txt", content.Properties.GetString("fileName", null));
            // The default of true makes this fail unless the plug-in explicitly stored compress as
            // false.
            Assert.False(content.Properties.GetBoolean("compress", true));
        }

        [Theory]
        [InlineData(typeof(FilesForWLW.CompressedFilePlugin))]
        [InlineData(typeof(FilesForOLW.CompressedFilePlugin))]
        public void CompressedInsertStoresOnlyTheGzippedFile(Type pluginType)
        {
            SmartContent content = new SmartContent(NewFolder());

            Assert.Equal(DialogResult.OK, Insert((SmartContentSource)Activator.CreateInstance(pluginType), content, _picked));

            // The uncompressed original must not be stored next to the .gz file.
            Assert.Equal(new[] { "report.txt.gz" }, content.Files.Filenames);
            string stored = StoredPath(content, "report.txt.gz");
            using (GZipStream gzip = new GZipStream(File.OpenRead(stored), CompressionMode.Decompress))
            using (MemoryStream unzipped = new MemoryStream())
            {
                gzip.CopyTo(unzipped);
                Assert.Equal(File.ReadAllBytes(_picked), unzipped.ToArray());
            }
            Assert.Equal("report.txt.gz", content.Properties.GetString("fileName", null));
            Assert.True(content.Properties.GetBoolean("compress", false));
            // compressedSize must match the stored file's byte length, written as a decimal
            // string.
            Assert.Equal(new FileInfo(stored).Length.ToString(), content.Properties.GetString("compressedSize", null));
        }

        [Theory]
        [InlineData(typeof(FilesForWLW.FilePlugin))]
        [InlineData(typeof(FilesForOLW.FilePlugin))]
        public void CancelledDialogStoresNothing(Type pluginType)
        {
            SmartContent content = new SmartContent(NewFolder());

            Assert.Equal(DialogResult.Cancel, Insert((SmartContentSource)Activator.CreateInstance(pluginType), content, null));

            // A cancelled dialog leaves no file in the content.
            Assert.Empty(content.Files.Filenames);
        }

        [Theory]
        [InlineData(typeof(FilesForWLW.FilePlugin))]
        [InlineData(typeof(FilesForOLW.FilePlugin))]
        public void SidePanelShowsAndEditsTheSelectedContent(Type pluginType)
        {
            SmartContent content = new SmartContent(NewFolder());
            // These lines set up the content as an insert would, but with link text "Report" that
            // differs from the stored file name.
            content.Files.Add("report.txt", _picked);
            content.Properties.SetString("fileName", "Report");
            content.Properties.SetString("className", "download");
            // Null is passed as the site, so the editor must not need it; its text boxes are
            // looked up by control name.
            SmartContentEditor editor = ((SmartContentSource)Activator.CreateInstance(pluginType)).CreateEditor(null);
            int edits = 0;
            editor.ContentEdited += delegate { edits++; };
            Control linkText = editor.Controls["txtFileName"];
            Control linkClass = editor.Controls["txtClass"];

            // Filling the boxes from the selected content must not raise ContentEdited, so edits
            // stays 0.
            editor.SelectedContent = content;

            Assert.Equal("Report", linkText.Text);
            Assert.Equal("download", linkClass.Text);
            Assert.Equal(0, edits);

            // Each text change is written straight back to its property and raises ContentEdited
            // exactly once.
            linkText.Text = "Annual report";
            Assert.Equal("Annual report", content.Properties.GetString("fileName", null));
            Assert.Equal(1, edits);

            linkClass.Text = "attachment";
            Assert.Equal("attachment", content.Properties.GetString("className", null));
            Assert.Equal(2, edits);
        }

        [Theory]
        [InlineData(typeof(FilesForWLW.FilePlugin))]
        [InlineData(typeof(FilesForOLW.FilePlugin))]
        public void PublishedLinkPointsAtTheFirstStoredFile(Type pluginType)
        {
            SmartContentSource source = (SmartContentSource)Activator.CreateInstance(pluginType);
            SmartContent content = new SmartContent(NewFolder());
            // Two files are stored; Filenames keeps the order they were added in, so report.txt
            // comes first and its URI is the expected href.
            content.Files.Add("report.txt", _picked);
            content.Files.Add("notes.txt", _picked);
            content.Properties.SetString("fileName", "Report");
            string href = content.Files.GetUri("report.txt").ToString();

            // With no className set, no class attribute appears.
            Assert.Equal("<a href=\"" + href + "\">Report</a>", source.GeneratePublishHtml(content, null));

            content.Properties.SetString("className", "download");
            Assert.Equal("<a href=\"" + href + "\" class=\"download\">Report</a>", source.GeneratePublishHtml(content, null));

            content.Properties.SetString("fileName", "");
            // With empty link text, the first stored file's name is used as the text.
            Assert.Equal("<a href=\"" + href + "\" class=\"download\">report.txt</a>", source.GeneratePublishHtml(content, null));
        }
    }
}
