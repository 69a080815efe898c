/*
 * Adds a file link to a post. On insert, the user picks a file in an open dialog, and its short
 * name is stored in the content's Settings. The file itself is attached to the content's file
 * store, gzip-compressed when the plugin was constructed with compression. At publish time the
 * stored file's URI, class and link text are turned into a single HTML anchor.
 */
using System;
using OpenLiveWriter.Api;
using System.Windows.Forms;

namespace FilesForOLW
{
    [WriterPlugin("319f1f53-542f-444f-ae89-0eac3a6adcc9", "File Plugin", Description = "This plugin helps with adding files to blogs/pages.", HasEditableOptions = false, Name = "File Plugin", PublisherUrl = "http://www.publisher.example", ImagePath = "page_add.png")]
    [InsertableContentSource("a File")]
    public class FilePlugin : SmartContentSource
    {
        /// <summary>
        /// Fixed at construction; the parameterless constructor turns it off.
        /// </summary>
        private bool _compress;

        public FilePlugin(bool compress)
        {
            _compress = compress;
        }

        public FilePlugin()
            : this(false)
        {}
        

        public override SmartContentEditor CreateEditor(ISmartContentEditorSite editorSite)
        {
            return new FileContentEditor(editorSite);
        }

        /// <summary>
        /// Returns the dialog's result, so any result other than OK or Yes adds nothing to the
        /// content.
        /// </summary>
        public override DialogResult CreateContent(IWin32Window dialogOwner, ISmartContent newContent)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            DialogResult result = dlg.ShowDialog();

            switch (result)
            {
                case DialogResult.OK:
                case DialogResult.Yes:

                    Settings s = new Settings(newContent);
                    s.Compress = _compress;
                    // SafeFileName has no directory, so picking C:\docs\report.pdf stores
                    // "report.pdf", or "report.pdf.gz" once compressed.
                    s.FileName = dlg.SafeFileName;

                    if (_compress)
                    {
                        s.FileName += ".gz";
                        System.IO.FileInfo inf = new System.IO.FileInfo(dlg.FileName);

                        using (System.IO.FileStream inStream = inf.OpenRead())
                        {
                            using (System.IO.Stream outStream = newContent.Files.Open(s.FileName, true))
                            {
                                // leaveOpen is true so that outStream survives disposing gzip,
                                // which flushes the last compressed bytes; Length below is then
                                // the full compressed size.
                                using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(outStream, System.IO.Compression.CompressionMode.Compress, true))
                                {
                                    byte[] buffer = new byte[4096];

                                    int len = 0;
                                    // Copies in 4096-byte chunks until Read returns 0 at end of
                                    // file.
                                    while ((len = inStream.Read(buffer, 0, buffer.Length)) != 0)
                                        gzip.Write(buffer, 0, len);
                                }
                                s.CompressFileSize = outStream.Length.ToString();
                                // Leaves the switch, skipping Files.Add, because the compressed
                                // copy is already in the file store.
                                break;
                            }
                        }
                    }


                    // Copies the chosen file from its full path into the store under the short
                    // name.
                    newContent.Files.Add(s.FileName, dlg.FileName);

                    break;
            }

            


            dlg.Dispose();
            return result;
            
        }




        public override string GeneratePublishHtml(ISmartContent content, IPublishingContext publishingContext)
        {
            Settings s = new Settings(content);

            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            // The href always points at the first stored file, whatever FileName now holds.
            builder.AppendFormat("<a href=\"{0}\"", System.Net.WebUtility.HtmlEncode(content.Files.GetUri(content.Files.Filenames[0]).ToString()));

            string className = s.ClassName;
            if (!String.IsNullOrEmpty(className))
                builder.AppendFormat(" class=\"{0}\"", System.Net.WebUtility.HtmlEncode(className));


            //Link text
            string linkText = s.FileName;
            // FileName defaults to "New file", so this fallback applies only when it was set to
            // empty, for example by clearing the Link Text box.
            if (String.IsNullOrEmpty(linkText))
                linkText = content.Files.Filenames[0];

            builder.Append(">");
            builder.Append(System.Net.WebUtility.HtmlEncode(linkText));
            builder.Append("</a>");

            return builder.ToString();
        }
    }
}
