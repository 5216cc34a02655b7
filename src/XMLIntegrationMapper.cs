using System;
using System.IO;
using TalraRio.Entities.Sync;
using System.Xml.Serialization;

namespace TalraRio
{
    public class XMLIntegrationMapper
    {
        /// <summary>
        /// Always writes to a fixed file path and overwrites it. The writer is not in a using
        /// block, so it stays open if Serialize throws.
        /// </summary>
        public void writeIntegrationXML(IntegrationMapping mapping)
        {
            try
            {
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
                // Returns an empty mapping; no file is read.
                return new IntegrationMapping();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
