/*
 * Registers an Open Live Writer plugin whose insert menu entry reuses FilePlugin's behaviour
 * unchanged, differing only in passing true to the base constructor.
 */
using OpenLiveWriter.Api;

namespace FilesForOLW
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
		public CompressedFilePlugin()
		: base(true) {}
	}
}
