// Stand-in for the blog editor's plug-in API, which the host program hands its plug-ins; the host
// is not rebuilt here. Only the members that the plug-ins and the example call are present.
using System;

namespace OpenLiveWriter.Api
{
    public class WriterPluginAttribute : Attribute
    {
        public WriterPluginAttribute(string id, string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public bool HasEditableOptions { get; set; }
        public string PublisherUrl { get; set; }
        public string ImagePath { get; set; }
    }

    public class InsertableContentSourceAttribute : Attribute
    {
        public InsertableContentSourceAttribute(string menuText)
        {
            MenuText = menuText;
        }

        public string MenuText { get; private set; }
    }
}
