// Stand-in for the blog editor's plug-in API, which the host program hands its plug-ins; the host
// is not rebuilt here. Only the members that the plug-ins and the example call are present.
using System;
using System.Collections.Generic;
using System.IO;

namespace OpenLiveWriter.Api
{
    public interface ISmartContent
    {
        IProperties Properties { get; }
        ISupportingFiles Files { get; }
    }

    public interface IProperties
    {
        string GetString(string name, string defaultValue);
        void SetString(string name, string value);
        bool GetBoolean(string name, bool defaultValue);
        void SetBoolean(string name, bool value);
    }

    public interface ISupportingFiles
    {
        Stream Open(string fileName, bool create);
        void Add(string fileName, string sourceFilePath);
        Uri GetUri(string fileName);
        string[] Filenames { get; }
    }

    /// <summary>
    /// The host's side of one inserted item: its properties are kept by name, and its supporting
    /// files are stored in a folder of its own, listed in the order they came.
    /// </summary>
    public class SmartContent : ISmartContent, IProperties, ISupportingFiles
    {
        private readonly Dictionary<string, string> _properties = new Dictionary<string, string>();
        private readonly List<string> _filenames = new List<string>();
        private readonly string _folder;

        public SmartContent(string folder)
        {
            _folder = folder;
            Directory.CreateDirectory(folder);
        }

        public IProperties Properties
        {
            get { return this; }
        }

        public ISupportingFiles Files
        {
            get { return this; }
        }

        public string GetString(string name, string defaultValue)
        {
            string value;
            return _properties.TryGetValue(name, out value) ? value : defaultValue;
        }

        public void SetString(string name, string value)
        {
            _properties[name] = value;
        }

        public bool GetBoolean(string name, bool defaultValue)
        {
            return Boolean.Parse(GetString(name, defaultValue.ToString()));
        }

        public void SetBoolean(string name, bool value)
        {
            SetString(name, value.ToString());
        }

        public Stream Open(string fileName, bool create)
        {
            Stream stream = File.Open(Path.Combine(_folder, fileName), create ? FileMode.Create : FileMode.Open);
            Store(fileName);
            return stream;
        }

        public void Add(string fileName, string sourceFilePath)
        {
            File.Copy(sourceFilePath, Path.Combine(_folder, fileName), true);
            Store(fileName);
        }

        public Uri GetUri(string fileName)
        {
            return new Uri(Path.GetFullPath(Path.Combine(_folder, fileName)));
        }

        public string[] Filenames
        {
            get { return _filenames.ToArray(); }
        }

        private void Store(string fileName)
        {
            if (!_filenames.Contains(fileName))
                _filenames.Add(fileName);
        }
    }
}
