/*
 * Keeps a most-recent-first list of opened file paths and stores it as XML at
 * App.RecentFilesInfoPath. Add(string) moves or inserts a path at the front, trims the list and
 * writes the file. Load appends entries read back from that file, and Save overwrites it with the
 * current list in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;

namespace CyraTec.PyDesk.Data
{
    public struct RecentFile
    {
        string fileName;
        string filePath;

        public string FileName {
            set {
                fileName = value;
            }
            get {
                return fileName;
            }
        }
        public string FilePath {
            set {
                filePath = value;
            }
            get {
                return filePath;
            }
        }
    }

    public class RecentFileHandler : List<RecentFile>
    {
        public event EventHandler ItemAdded;

        public RecentFileHandler()
            : base()
        {
        }

        /// <summary>
        /// Re-adding a known path removes every copy and reinserts it at index 0. Otherwise, when
        /// Count is already 16, the last entry is dropped first, so a run of new paths keeps the
        /// list at 16.
        /// </summary>
        public void Add(string path)
        {
            if (this.Contains(path))
            {
                this.RemoveAll(f => f.FilePath == path);
            }
            else if (this.Count > 15)
            {
                this.RemoveAt(this.Count - 1);
            }
            
            RecentFile file = new RecentFile();
            file.FilePath = path;

            // FileName is the text after the last backslash, e.g. C:\src\main.py gives main.py.
            // With no backslash, or one only at index 0, FileName stays null.
            int filenamePos = path.LastIndexOf('\\');

            if (filenamePos > 0)
            {
                file.FileName = path.Substring(filenamePos + 1);
            }

            this.Insert(0, file);
            this.Save();

            // Handlers get a null sender and null args. The second Save also writes any list
            // changes they make.
            if (ItemAdded != null)
            {
                ItemAdded(null, null);
            }

            this.Save();
            
        }


        private bool Contains(string path)
        {
            foreach (RecentFile f in this)
            {
                if (f.FilePath == path)
                    return true;
            }
            return false;
        }

        public void Load()
        {
            XmlTextReader reader = null;
            try
            {
                // Any failure while reading, including a missing file, is swallowed and leaves
                // whatever entries were read so far; the reader is closed either way.
                reader = new XmlTextReader(App.RecentFilesInfoPath);
                reader.XmlResolver = null;

                while (reader.Read())
                {
                    XmlNodeType nType = reader.NodeType;

                    if (nType == XmlNodeType.Element)
                    {
                        if (reader.AttributeCount > 0)
                        {
                            // Passing a RecentFile selects List.Add rather than Add(string), so
                            // loaded entries are not capped, deduplicated or saved, and they
                            // follow any items already present. Every element with attributes is
                            // read, while the attribute-less "files" root is skipped.
                            this.Add(new RecentFile {FileName=reader.GetAttribute("name"), FilePath=reader.GetAttribute("path")});
                        }
                    }
                }
            }
            catch (Exception) { }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        public void Save()
        {

            XmlWriterSettings settings = new XmlWriterSettings();

            settings.Indent = true;
            settings.CloseOutput = true;
            settings.CheckCharacters = true;

            XmlWriter writer = XmlWriter.Create(App.RecentFilesInfoPath, settings);

            writer.WriteStartElement("files");

            foreach (RecentFile file in this)
            {
                writer.WriteStartElement("file");
                writer.WriteAttributeString("name", file.FileName);
                writer.WriteAttributeString("path", file.FilePath);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.Close();
        }
    }
}
