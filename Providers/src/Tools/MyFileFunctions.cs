using System;
using System.IO;
using System.Xml;

namespace Tools
{
    public static class MyFileFunctions
    {
        /// <summary>
        /// Reader for documents from outside: a DOCTYPE is skipped without loading its DTD, and
        /// comments and processing instructions are left out.
        /// </summary>
        public static XmlReader CreateXmlReader(TextReader reader)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            settings.IgnoreComments = true;
            settings.IgnoreProcessingInstructions = true;
            settings.CheckCharacters = false;
            return XmlReader.Create(reader, settings);
        }
    }
}
