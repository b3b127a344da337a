/*
 * Holds site-level settings: TELREVEXKey, an rlu string and a bookinPolicy switch, persisted as
 * XML through the same helpers as the other settings classes. File and string loads return a new
 * object, or null on failure. String saves return "" on failure, and file writes print and
 * rethrow.
 */
using System;
using System.Text;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace QuaviZo.sources
{
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    public class TELREVEXSiteParam
    {
        public string TELREVEXKey;
        /// <summary>
        /// Kept as one string here, unlike the RoomLU list of the same name in TELREVEXBooking.
        /// </summary>
        public string rlu;
        public bool bookinPolicy;
        /// <summary>
        /// Both strings start as ""; bookinPolicy defaults to false.
        /// </summary>
        public TELREVEXSiteParam()
        {
            this.TELREVEXKey = "";
            this.rlu = "";
        }

        #region Serializer / DeSerializer Helper
        /// <summary>
        /// Invalid bytes become replacement characters rather than an exception, since this
        /// encoding has no error detection.
        /// </summary>
        public static string UTF8ByteArrayToString(Byte[] characters)
        {

            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetString(characters);
        }

        public static Byte[] StringToUTF8ByteArray(string pXmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetBytes(pXmlString);
        }

        /// <summary>
        /// Builds the XML in memory, then File.CreateText replaces the file; the using declaration
        /// flushes and closes it when the try block ends.
        /// </summary>
        public static void SerializeObject(Object pObject, string filename)
        {
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                XmlSerializer xs = new XmlSerializer(pObject.GetType());
                XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
                xmlTextWriter.Formatting = Formatting.Indented;
                xs.Serialize(xmlTextWriter, pObject);
                string xmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());

                using StreamWriter sw = File.CreateText(filename);
                sw.Write(xmlizedString);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("error:" + e.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// Serializes this object as indented UTF-8 XML; any failure returns "" with nothing
        /// printed.
        /// </summary>
        public string saveToString()
        {
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                XmlSerializer xs = new XmlSerializer(this.GetType());
                XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
                xmlTextWriter.Formatting = Formatting.Indented;
                xs.Serialize(xmlTextWriter, this);
                return UTF8ByteArrayToString(memoryStream.ToArray());
            }
            catch
            {

            }
            return "";
        }

        /// <summary>
        /// Deserializes with typeof(TELREVEXSiteParam) and no xsi patching. Null or "" returns null
        /// before parsing, and errors print and return null.
        /// </summary>
        public TELREVEXSiteParam loadFromString(string s)
        {
            if (s == null || s == "") return null;
            TELREVEXSiteParam gc = null;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(TELREVEXSiteParam));

                // The string is turned into UTF-8 bytes for the serializer.
                MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(s));
                gc = (TELREVEXSiteParam)serializer.Deserialize(memoryStream);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("error: " + e.Message.ToString());
            }
            return gc;
        }
        #endregion Serializer / DeSerializer Helper
        /// <summary>
        /// Null on failure; the xsi namespace is added only to a bare "&lt;TELREVEXSiteParam&gt;"
        /// root.
        /// </summary>
        public TELREVEXSiteParam load(string fname)
        {
            TELREVEXSiteParam gc = null;
            try
            {
                using StreamReader sr = new StreamReader(fname);
                string xmlString = sr.ReadToEnd();
                // The search is case-insensitive, and a namespace found anywhere in the text skips
                // the rewrite.
                if (xmlString.IndexOf("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"", System.StringComparison.OrdinalIgnoreCase) == -1)
                {
                    xmlString = xmlString.Replace("<TELREVEXSiteParam>", "<TELREVEXSiteParam xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">");
                }
                // The instance is used only for its type; the result is a separate object.
                XmlSerializer serializer = new XmlSerializer(this.GetType());
                MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(xmlString));
                gc = (TELREVEXSiteParam)serializer.Deserialize(memoryStream);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("error: " + e.Message.ToString());
            }
            return gc;
        }

        /// <summary>
        /// The failure is printed twice, by SerializeObject and here, before it propagates.
        /// </summary>
        public void write(string fname)
        {
            try
            {
                SerializeObject(this, fname);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("error: " + e.Message.ToString());
                throw;
            }
        }

    }
}
