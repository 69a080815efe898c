/*
 * Gives typed access to string and boolean values kept in a smart content item's property bag.
 * Nothing is cached: each get and set goes straight to the content, so several Settings built over
 * one item see the same values.
 */
using System.Text;
using OpenLiveWriter.Api;

namespace FilesForWLW
{
    public class Settings
    {
        ISmartContent _content = null;

        public Settings(ISmartContent content)
        {
            _content = content;
        }

        public string FileName
        {
            get
            {
                string fileName = _content.Properties.GetString("fileName", null);
                // An unset name falls back to the first attached file's name; an empty string
                // stored earlier is returned as is.
                return fileName ?? _content.Files.Filenames[0];
            }
            set
            {
                _content.Properties.SetString("fileName", value);
            }
        }

        public string ClassName
        {
            get
            {
                return _content.Properties.GetString("className", "");
            }
            set
            {
                _content.Properties.SetString("className", value);
            }
        }

        public bool Compress
        {
            get
            {
                return _content.Properties.GetBoolean("compress", false);
            }
            set
            {
                _content.Properties.SetBoolean("compress", value);
            }
        }

        public string CompressFileSize
        {
            get
            {
                // Kept as text, reading "0" until CreateContent records a compressed length.
                return _content.Properties.GetString("compressedSize", "0");
            }
            set
            {
                _content.Properties.SetString("compressedSize", value);
            }
        }
    }
}
