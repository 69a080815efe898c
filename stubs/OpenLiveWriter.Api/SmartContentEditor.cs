// Stand-in for the blog editor's plug-in API, which the host program hands its plug-ins; the host
// is not rebuilt here. Only the members that the plug-ins and the example call are present.
using System;
using System.Windows.Forms;

namespace OpenLiveWriter.Api
{
    /// <summary>
    /// Side panel for the selected content. The host sets SelectedContent and listens to
    /// ContentEdited so it can publish the content again.
    /// </summary>
    public class SmartContentEditor : UserControl
    {
        private ISmartContent _selectedContent;

        public event EventHandler ContentEdited;

        public ISmartContent SelectedContent
        {
            get { return _selectedContent; }
            set
            {
                _selectedContent = value;
                OnSelectedContentChanged();
            }
        }

        protected virtual void OnSelectedContentChanged()
        {
        }

        protected void OnContentEdited()
        {
            if (ContentEdited != null)
                ContentEdited(this, EventArgs.Empty);
        }
    }
}
