/*
 * Loads the plug-in class named by the first argument and runs it the way the host would. It
 * prints the class's insert-menu text, name and icon size, then calls CreateContent on a new item
 * kept in a random temp folder and prints the published HTML. After that it opens the plug-in's
 * side panel in a window that prints the HTML again after each edit.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using OpenLiveWriter.Api;

namespace Example
{
    /// <summary>
    /// Does the host's part for one plug-in class, named as the only argument, e.g.
    /// FilesForOLW.CompressedFilePlugin.
    /// </summary>
    public static class Program
    {
        private class EditorSite : ISmartContentEditorSite
        {
        }

        private class PublishingContext : IPublishingContext
        {
        }

        [STAThread]
        public static int Main(string[] args)
        {
            // GetType without a throw flag returns null when the name is not in the first
            // assembly, so the second assembly is tried; its lookup throws if the name is there
            // too unknown.
            Type pluginType = typeof(FilesForWLW.FilePlugin).Assembly.GetType(args[0])
                ?? typeof(FilesForOLW.FilePlugin).Assembly.GetType(args[0], true);

            WriterPluginAttribute plugin = (WriterPluginAttribute)Attribute.GetCustomAttribute(pluginType, typeof(WriterPluginAttribute));
            InsertableContentSourceAttribute insertable = (InsertableContentSourceAttribute)Attribute.GetCustomAttribute(pluginType, typeof(InsertableContentSourceAttribute));
            Console.WriteLine("Insert menu: {0} ({1})", insertable.MenuText, plugin.Name);
            // This GetManifestResourceStream overload prefixes the resource name with the type's
            // namespace, so ImagePath is relative to the plug-in's namespace.
            using (Image icon = Image.FromStream(pluginType.Assembly.GetManifestResourceStream(pluginType, plugin.ImagePath)))
                Console.WriteLine("Icon: {0}x{1}", icon.Width, icon.Height);

            SmartContentSource source = (SmartContentSource)Activator.CreateInstance(pluginType);
            // The random name gives each run its own folder; the SmartContent constructor creates
            // it.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            SmartContent content = new SmartContent(folder);
            PublishingContext publishingContext = new PublishingContext();

            DialogResult result = source.CreateContent(null, content);
            Console.WriteLine("CreateContent: {0}", result);
            // Any answer but OK or Yes ends the run with exit code 0, before anything is published
            // or edited.
            if (result != DialogResult.OK && result != DialogResult.Yes)
                return 0;
            Console.WriteLine(source.GeneratePublishHtml(content, publishingContext));

            SmartContentEditor editor = source.CreateEditor(new EditorSite());
            editor.SelectedContent = content;
            // Each edit in the side panel prints the newly generated HTML, so the console shows
            // how the output follows the panel.
            editor.ContentEdited += delegate { Console.WriteLine(source.GeneratePublishHtml(content, publishingContext)); };
            Form window = new Form();
            window.Text = plugin.Name;
            editor.Dock = DockStyle.Fill;
            window.Controls.Add(editor);
            // Blocks until the window is closed.
            Application.Run(window);
            return 0;
        }
    }
}
