/*
 * Holds the top-level configuration: media folder settings, an event cap, debug switches and the
 * list of booking sources. It saves to and loads from an XML file or string with XmlSerializer.
 * Each source's rlu is XmlIgnore, so it is empty after every load until putParams rebuilds it from
 * TELREVEXKeyRoomListG. Load paths print errors and return null; file writes print and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;

namespace QuaviZo.sources
{
    [XmlRoot("TELREVEXBookingParam"), System.Reflection.ObfuscationAttribute(Exclude = true)]
    public class TELREVEXBookingParam
    {
        public string mediasDir;
        public string mediasDirURL;
        public int maxEvents;
        public bool modeDebug;
        public bool modeSpecialPost;
        public List<QuaviZo.sources.TELREVEXBookingElt> TELREVEXBookingElts = new List<QuaviZo.sources.TELREVEXBookingElt>();
        public List<int> deletedBookingElts = new List<int>();

        /// <summary>
        /// maxEvents defaults to 100; the lists start empty and the booleans false.
        /// </summary>
        public TELREVEXBookingParam()
        {
            this.mediasDir = "";
            this.mediasDirURL = "";
            this.maxEvents = 100;
        }

        #region Serializer / DeSerializer Helper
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
        /// Serializes to memory first and writes only after that succeeds; File.CreateText then
        /// replaces any existing file.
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
        /// Returns "" on any serialization failure without printing, unlike loadFromString, which
        /// prints its error.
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
        /// Builds a new object from XML text and leaves this instance untouched. Null or "" returns
        /// null at once, and malformed XML prints and returns null. Unlike load, the root tag is
        /// not patched with the xsi namespace, and typeof rather than GetType fixes the target
        /// type.
        /// </summary>
        public TELREVEXBookingParam loadFromString(string s)
        {
            if (s == null || s == "") return null;
            TELREVEXBookingParam gc = null;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(TELREVEXBookingParam));

                MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(s));
                gc = (TELREVEXBookingParam)serializer.Deserialize(memoryStream);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("error: " + e.Message.ToString());
            }
            return gc;
        }
        #endregion Serializer / DeSerializer Helper
        /// <summary>
        /// Null on failure. The xsi namespace is added only to a bare
        /// "&lt;TELREVEXBookingParam&gt;" root.
        /// </summary>
        public TELREVEXBookingParam load(string fname)
        {
            TELREVEXBookingParam gc = null;
            try
            {
                using StreamReader sr = new StreamReader(fname);
                string xmlString = sr.ReadToEnd();
                // The check is case-insensitive; if the namespace appears anywhere in the text,
                // even below the root, no patch is made.
                if (xmlString.IndexOf("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"", System.StringComparison.OrdinalIgnoreCase) == -1)
                {
                    xmlString = xmlString.Replace("<TELREVEXBookingParam>", "<TELREVEXBookingParam xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">");
                }
                // The instance only selects the type; its own fields are not filled.
                XmlSerializer serializer = new XmlSerializer(this.GetType());
                MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(xmlString));
                gc = (TELREVEXBookingParam)serializer.Deserialize(memoryStream);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("error: " + e.Message.ToString());
            }
            return gc;
        }

        /// <summary>
        /// Errors are printed by SerializeObject and again here, then rethrown to the caller.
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

        /// <summary>
        /// Fills each source's rlu from TELREVEXKeyRoomListG. Entries are separated by ';', and
        /// each is "roomList,group" using its first two comma fields. E.g. "a,g1;b,g2;a,g3" adds
        /// a/g1 and b/g2; the second "a" is skipped because rl already exists. Entries with no
        /// comma are ignored.
        /// </summary>
        public void putParams()
        {
            if (this.TELREVEXBookingElts != null && this.TELREVEXBookingElts.Count > 0)
            {
                for (int i = 0; i < this.TELREVEXBookingElts.Count; i++)
                {
                    QuaviZo.sources.TELREVEXBookingElt elt = this.TELREVEXBookingElts[i];
                    if (elt != null)
                    {
                        // Running putParams twice adds no duplicates because an existing rl is
                        // skipped, but it never removes entries that have left the string.
                        if (elt.TELREVEXKeyRoomListG != "")
                        {
                            List<string> entries = elt.TELREVEXKeyRoomListG.Split(';').ToList();
                            if (entries != null && entries.Count > 0)
                            {
                                for (int j = 0; j < entries.Count; j++)
                                {
                                    // Fields after the second are ignored, e.g. "a,g1,x" gives rl
                                    // "a" and ug "g1". An empty entry from a trailing ';' has one
                                    // field and is skipped.
                                    List<string> fields = entries[j].Split(',').ToList();
                                    if (fields != null && fields.Count > 1)
                                    {
                                        bool isNew = true;
                                        // rlu is created lazily, so a source with no valid entry
                                        // keeps rlu null.
                                        if (elt.rlu == null)
                                        {
                                            elt.rlu = new List<RoomLU>();
                                        }
                                        else
                                        {
                                            for (int k = 0; k < elt.rlu.Count; k++)
                                            {
                                                // The match is case-sensitive, so "A" and "a" become
                                                // separate entries.
                                                if (elt.rlu[k].rl == fields[0])
                                                {
                                                    isNew = false;
                                                }
                                            }
                                        }
                                        if (isNew)
                                        {
                                            QuaviZo.sources.RoomLU rlu = new QuaviZo.sources.RoomLU();
                                            rlu.rl = fields[0];
                                            rlu.ug = fields[1];
                                            // The new entry's rooms list stays empty; only rl and
                                            // ug come from the string.
                                            elt.rlu.Add(rlu);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
