// Stand-in for the blog editor's plug-in API, which the host program hands its plug-ins; the host
// is not rebuilt here. Only the members that the plug-ins and the example call are present.
using System.Windows.Forms;

namespace OpenLiveWriter.Api
{
    /// <summary>
    /// Handed in by the host; the plug-ins call none of its members.
    /// </summary>
    public interface ISmartContentEditorSite
    {
    }

    /// <summary>
    /// Handed in by the host; the plug-ins call none of its members.
    /// </summary>
    public interface IPublishingContext
    {
    }

    public abstract class SmartContentSource
    {
        public abstract DialogResult CreateContent(IWin32Window dialogOwner, ISmartContent newContent);

        public abstract SmartContentEditor CreateEditor(ISmartContentEditorSite editorSite);

        public abstract string GeneratePublishHtml(ISmartContent content, IPublishingContext publishingContext);
    }
}
