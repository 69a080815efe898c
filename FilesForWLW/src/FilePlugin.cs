/*
 * Lets a user pick a local file, attach it to a post and publish it as a link. CreateContent shows
 * the file dialog, records the name and compression flag in Settings, and either attaches the file
 * as is or writes a gzip copy into the content's file store. GeneratePublishHtml later builds an
 * anchor tag from those settings and the first stored file, and the editor from CreateEditor
 * changes the same settings in between.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using OpenLiveWriter.Api;
using System.Text;
using System.IO;
using System.Net;

namespace FilesForWLW
{
    [WriterPlugin("319f1f53-542f-444f-ae89-0eac3a6adcc9", "File Plugin",
      Description = "This plugin helps with adding files to blogs/pages.",
      HasEditableOptions = false,
      Name = "File Plugin",
      PublisherUrl = "http://www.publisher.example",
      ImagePath = "page_add.png")]

    [InsertableContentSource("a File")]
    public class FilePlugin : SmartContentSource
    {
        /// <summary>
        /// Set by the constructors; the parameterless one, used for the plain plugin, passes false.
        /// </summary>
        private bool _compress = false;
        public FilePlugin(bool compress)
        {
            _compress = compress;
        }

        public FilePlugin()
            : this(false)
        {
        }

        public override SmartContentEditor CreateEditor(ISmartContentEditorSite editorSite)
        {
            return new FileContentEditor(editorSite);
        }

        public override DialogResult CreateContent(IWin32Window dialogOwner, ISmartContent newContent)
        {
            OpenFileDialog file = new OpenFileDialog();
            DialogResult result = file.ShowDialog();

            switch (result)
            {
                // Yes and OK both count as acceptance; any other result, such as Cancel, adds
                // nothing and is handed back to the host unchanged.
                case DialogResult.Yes:
                case DialogResult.OK:
                    {
                        Settings settings = new Settings(newContent);
                        settings.Compress = _compress;
                        settings.FileName = file.SafeFileName;

                        //need to do compression here based on setting.
                        if (_compress)
                        {
                            // The stored file name and the default link text both get the suffix,
                            // so report.pdf is kept as report.pdf.gz.
                            settings.FileName += ".gz";
                            var sourceFile = new FileInfo(file.FileName);
                            using (var inFile = sourceFile.OpenRead())
                            {
                                using (var outFile = newContent.Files.Open(settings.FileName, true))
                                {
                                    // leaveOpen is true so outFile survives disposing the gzip
                                    // stream; that disposal flushes the last compressed bytes,
                                    // which must happen before outFile.Length is read below.
                                    using (var stream = new System.IO.Compression.GZipStream(outFile, System.IO.Compression.CompressionMode.Compress, true))
                                    {
                                        byte[] buffer = new byte[4096];
                                        int numRead;
                                        while ((numRead = inFile.Read(buffer, 0, buffer.Length)) != 0)
                                        {
                                            stream.Write(buffer, 0, numRead);
                                        }
                                    }
                                    settings.CompressFileSize = outFile.Length.ToString();
                                }
                            }
                        }
                        else
                            newContent.Files.Add(settings.FileName, file.FileName);
                        break;
                    }
            }
            file.Dispose();
            return result;
        }

        public override string GeneratePublishHtml(ISmartContent content, IPublishingContext publishingContext)
        {
            Settings settings = new Settings(content);

            StringBuilder sb = new StringBuilder();
            // The link points at the first stored file, so the content must hold at least one file
            // when this runs.
            sb.AppendFormat("<a href=\"{0}\"", WebUtility.HtmlEncode(content.Files.GetUri(content.Files.Filenames[0]).ToString()));

            string className = settings.ClassName;
            if (!String.IsNullOrEmpty(className))
                sb.AppendFormat(" class=\"{0}\"", WebUtility.HtmlEncode(className));

            string linkText = settings.FileName;
            // Settings.FileName already falls back to the stored name when unset, but an empty
            // string typed in the editor still needs this fallback.
            if (String.IsNullOrEmpty(linkText))
                linkText = content.Files.Filenames[0];

            // Class and link text are HTML-encoded, so quotes and markup in them stay text.
            sb.Append(">");
            sb.Append(WebUtility.HtmlEncode(linkText));
            sb.Append("</a>");

            return sb.ToString();
        }
    }
}
