// Stand-in for BarTender's .NET print engine (Seagull.BarTender.Print) and the label printer, with
// only the members DownLoadPrintDll.Print() calls. A template (.btw) is here a UTF-8 text file,
// one named substring a line, "Name=Value". The printer is a text file whose path is PrinterName:
// each printed label appends its substrings as "Name=Value" lines in template order, then one empty
// line. An empty PrinterName prints to standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Seagull.BarTender.Print
{
    public enum SaveOptions
    {
        DoNotSaveChanges
    }

    public class Engine : IDisposable
    {
        private readonly Documents documents = new Documents();

        public Documents Documents
        {
            get { return documents; }
        }

        public void Start()
        {
        }

        public void Stop()
        {
        }

        public void Dispose()
        {
        }
    }

    public class Documents
    {
        /// <summary>
        /// Reads the template's substrings. A missing file throws FileNotFoundException.
        /// </summary>
        public LabelFormatDocument Open(string fileName)
        {
            SubStrings subStrings = new SubStrings();
            foreach (string line in File.ReadAllLines(fileName, Encoding.UTF8))
            {
                if (line.Length == 0)
                {
                    continue;
                }
                int split = line.IndexOf('=');
                subStrings.Add(split < 0 ? new SubString(line, "") : new SubString(line.Substring(0, split), line.Substring(split + 1)));
            }
            return new LabelFormatDocument(subStrings);
        }
    }

    public class LabelFormatDocument
    {
        private readonly PrintSetup printSetup = new PrintSetup();
        private readonly SubStrings subStrings;

        internal LabelFormatDocument(SubStrings subStrings)
        {
            this.subStrings = subStrings;
        }

        public PrintSetup PrintSetup
        {
            get { return printSetup; }
        }

        public SubStrings SubStrings
        {
            get { return subStrings; }
        }

        /// <summary>
        /// Prints one label with the substrings' current values.
        /// </summary>
        public void Print()
        {
            StringBuilder label = new StringBuilder();
            for (int i = 0; i < subStrings.Count; i++)
            {
                label.Append(subStrings[i].Name).Append('=').Append(subStrings[i].Value).Append('\n');
            }
            label.Append('\n');
            if (string.IsNullOrEmpty(printSetup.PrinterName))
            {
                Console.Out.Write(label.ToString());
            }
            else
            {
                File.AppendAllText(printSetup.PrinterName, label.ToString(), new UTF8Encoding(false));
            }
        }

        /// <summary>
        /// The template file is only ever read, so closing without saving leaves it as it was.
        /// </summary>
        public void Close(SaveOptions saveOptions)
        {
        }
    }

    public class PrintSetup
    {
        private string printerName = string.Empty;

        public string PrinterName
        {
            get { return printerName; }
            set { printerName = value; }
        }
    }

    public class SubStrings
    {
        private readonly List<SubString> items = new List<SubString>();

        internal void Add(SubString item)
        {
            items.Add(item);
        }

        public int Count
        {
            get { return items.Count; }
        }

        public SubString this[int index]
        {
            get { return items[index]; }
        }
    }

    public class SubString
    {
        private readonly string name;

        internal SubString(string name, string value)
        {
            this.name = name;
            Value = value;
        }

        public string Name
        {
            get { return name; }
        }

        public string Value { get; set; }
    }
}
