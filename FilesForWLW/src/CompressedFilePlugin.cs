/*
 * Registers a second insert source that runs the same file-insertion flow as FilePlugin, but with
 * compression switched on.
 */
using System.Windows.Forms;
using OpenLiveWriter.Api;
using System.IO;

namespace FilesForWLW
{
    [WriterPlugin("319f1f53-542f-444f-ae89-0eac3a6adcc8", "Compressed File Plugin",
      Description = "This plugin helps with adding files to blogs/pages.",
      HasEditableOptions = false,
      Name = "File Plugin",
      PublisherUrl = "http://www.publisher.example",
      ImagePath = "page_add.png")]

    [InsertableContentSource("a File to be compressed")]
    public class CompressedFilePlugin : FilePlugin
    {
        /// <summary>
        /// Passing true makes the base gzip the chosen file and store it with .gz appended.
        /// </summary>
        public CompressedFilePlugin()
            : base(true)
        { 
        }
    }
}
