/*
 * Saves an IntegrationMapping as XML to one fixed file path and loads it back from the same path.
 * Each write replaces the previous file, and a read returns the last mapping written.
 */
using System;
using System.IO;
using TalraRio.Entities.Sync;
using System.Xml.Serialization;

namespace TalraRio
{
    public class XMLIntegrationMapper
    {
        public void writeIntegrationXML(IntegrationMapping mapping)
        {
            try
            {
                // The serializer is built from the runtime type, so a null mapping throws
                // NullReferenceException before any file is opened.
                XmlSerializer ser = new XmlSerializer(mapping.GetType());
                StreamWriter xmlWriter = new StreamWriter(@"C:\Test.xml");
                ser.Serialize(xmlWriter, mapping);
                xmlWriter.Close();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public IntegrationMapping readIntegrationXML()
        {
            try
            {
                // Reads back the fixed file that writeIntegrationXML writes.
                XmlSerializer ser = new XmlSerializer(typeof(IntegrationMapping));
                using (StreamReader xmlReader = new StreamReader(@"C:\Test.xml"))
                {
                    return (IntegrationMapping)ser.Deserialize(xmlReader);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
