/*
 * Saves objects as XML and loads them back with XmlSerializer. Saving serializes into a memory
 * stream, loads that into an XmlDocument, then writes the document to the path. Loading reads the
 * file into an XmlDocument with resolving turned off, then deserializes from its text. Save errors
 * reach the caller, but load errors are swallowed and default(T) is returned. ConfigurationDTO has
 * only public get/set properties and the implicit parameterless constructor, which is the shape
 * XmlSerializer and Newtonsoft.Json both work with.
 */
namespace IOFlasher
{
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// serializing and deserializing xml files, To Manage MCU details 
    /// </summary>
    public class XML_Parser
    {
        private XmlWriterSettings settings = new XmlWriterSettings();

        /// <summary>
        /// To save details in xml file format
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="serializableObject"></param>
        /// <param name="fileName">absolute path of xml file</param>

        public void SerializeObject<T>(T serializableObject, string fileName)
        {
            // A null object returns without writing, so any existing file stays unchanged.
            if (serializableObject == null) { return; }

            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                // Uses the runtime type rather than T, so a derived object is written with all of
                // its own public members.
                XmlSerializer serializer = new XmlSerializer(serializableObject.GetType());
                using (MemoryStream stream = new MemoryStream())
                {
                    serializer.Serialize(stream, serializableObject);
                    // Rewinds the stream; without this, Load would start at the end of the
                    // serialized data and find nothing to read.
                    stream.Position = 0;
                    xmlDocument.Load(stream);
                    // Save overwrites any file already at the path.
                    xmlDocument.Save(fileName);
                    stream.Close();
                }
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace, so callers see the real failure.
                throw;
            }
        }

        /// <summary>
        /// To Retive Details from xml file
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="fileName">path of Certain Device Xml</param>
        /// <returns></returns>
        public T DeSerializeObject<T>(string fileName)
        {
            // A null or empty name returns default(T), which is null for reference types, without
            // touching the disk.
            if (string.IsNullOrEmpty(fileName)) { return default(T); }

            T objectOut = default(T);

            try
            {

                XmlDocument xmlDocument = new XmlDocument();
                // With no resolver set, external DTDs and entities are not fetched while the file
                // loads.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(fileName);
                // The parsed document is turned back into text and read again through an
                // XmlTextReader, which also has its resolver turned off.
                string xmlString = xmlDocument.OuterXml;

                using (StringReader xml_read = new StringReader(xmlString))
                {
                    var rettype = typeof(T);
                    XmlSerializer serializer = new XmlSerializer(rettype);
                    using (XmlReader reader = new XmlTextReader(xml_read) { XmlResolver = null })
                    {
                        objectOut = (T)serializer.Deserialize(reader);
                        reader.Close();
                    }

                    xml_read.Close();
                }
            }
            catch (Exception)
            { 
                
            }

            // Still default(T) if any step threw, so a missing file, malformed XML and a type
            // mismatch all give the same result as an empty name.
            return objectOut;
        }
    }

    public class ConfigurationDTO
    {
        public string Manufacturer { get; set; }
        public string DeviceFamily { get; set; }
        public string PartNumber { get; set; }
        public string ProgrammingMode { get; set; }
        public string LimitProgramming { get; set; }
        public string SerialNumberProgramming { get; set; }
        public string PowerSupplySetting { get; set; }
        public string[] ProgrammingOptions { get; set; }
        public string[] ProgrammingPreferences { get; set; }
    }
}
