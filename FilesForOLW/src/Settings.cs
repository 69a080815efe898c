/*
 * Reads and writes the content's property bag by key, with defaults for missing keys. Nothing is
 * cached, so separate Settings objects over one content share the same values.
 */
using System.Text;

namespace FilesForOLW
{
    public class Settings
    {
        private OpenLiveWriter.Api.ISmartContent _content;

        public Settings(OpenLiveWriter.Api.ISmartContent content)
        {
            _content = content;
        }

        public string FileName
        {
            // Returns "New file" until a name has been stored.
            get { return _content.Properties.GetString("fileName", "New file");  }
            set { _content.Properties.SetString("fileName", value); }
        }

        public string ClassName
        {
            get { return _content.Properties.GetString("className", "");  }
            set { _content.Properties.SetString("className", value); }
        }

        public bool Compress
        {
            get { return _content.Properties.GetBoolean("compress", false); }
            set { _content.Properties.SetBoolean("compress", value); }
        }

        public string CompressFileSize
        {
            // Kept as a string, read as "0" when nothing was compressed.
            get { return _content.Properties.GetString("compressedSize", "0"); }
            set { _content.Properties.SetString("compressedSize", value); }
        }

    }
}
