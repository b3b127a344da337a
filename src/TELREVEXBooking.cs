/*
 * Holds one booking snapshot: the date window, room infos, room events and optional rlu entries,
 * stored as an XML file. load reads a file and write replaces it through the shared XmlSerializer
 * helpers. compare decides whether two snapshots carry the same content and appends the first
 * difference it finds to a debug string. Load failures are printed and give null, while write
 * failures are printed and rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace QuaviZo.sources
{

    [XmlRoot("TELREVEXBooking"), System.Reflection.ObfuscationAttribute(Exclude = true)]
    public class TELREVEXBooking
    {
        public DateTime startDate;
        public DateTime endDate;
        /// <summary>
        /// Starts at a fixed early date rather than DateTime.MinValue; compare does not look at it.
        /// </summary>
        public System.DateTime lastModified = new System.DateTime(1900, 1, 1);
        public int logoID;
        public string logo = "";
        public int flags;
        public List<QuaviZo.sources.TELREVEXRoomInfo> TELREVEXRoomInfos = new List<QuaviZo.sources.TELREVEXRoomInfo>();
        public List<QuaviZo.sources.TELREVEXRoomEvent> TELREVEXRoomEvents = new List<QuaviZo.sources.TELREVEXRoomEvent>();
        public int calendarNum;

        /// <summary>
        /// Null unless set; compare treats null and an empty list as the same.
        /// </summary>
        public List<RoomLU> rlu;

        #region Serializer / DeSerializer Helper
        /// <summary>
        /// Invalid byte sequences are replaced rather than thrown, because this UTF8Encoding is
        /// created without error detection.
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
        /// Returns "" instead of throwing when serialization fails, for example when pObject is
        /// null and GetType throws.
        /// </summary>
        public string SerializeObjectToString(Object pObject)
        {
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                XmlSerializer xs = new XmlSerializer(pObject.GetType());
                XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
                xmlTextWriter.Formatting = Formatting.Indented;
                xs.Serialize(xmlTextWriter, pObject);

                // The whole buffer is read, so the XML text includes any UTF-8 preamble the writer
                // emitted.
                return UTF8ByteArrayToString(memoryStream.ToArray());
            }
            catch (Exception e)
            {
                System.Console.WriteLine("error:" + e.Message.ToString());
            }
            return "";
        }

        /// <summary>
        /// Writes the XML to filename, replacing any existing file; errors go to the console and
        /// are rethrown.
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

        #endregion Serializer / DeSerializer Helper

        /// <summary>
        /// Reads fname, patches the root tag if needed and deserializes into a new object; the
        /// instance it is called on is not changed. Any failure, such as a missing file or
        /// malformed XML, is printed and returns null, so callers must check the result.
        /// </summary>
        public TELREVEXBooking load(string fname)
        {
            TELREVEXBooking gc = null;
            try
            {
                using StreamReader sr = new StreamReader(fname);
                string xmlString = sr.ReadToEnd();
                // When the xsi namespace is missing, it is added to the bare root tag so xsi
                // attributes in the body still resolve. Only an exact "<TELREVEXBooking>" tag is
                // rewritten; a root that already has attributes is left as is.
                if (xmlString.IndexOf("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"", System.StringComparison.OrdinalIgnoreCase) == -1)
                {
                    xmlString = xmlString.Replace("<TELREVEXBooking>", "<TELREVEXBooking xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">");
                }
                // this.GetType() picks the target type, so calling load on a subclass instance
                // deserializes as that subclass.
                XmlSerializer serializer = new XmlSerializer(this.GetType());
                // The patched string is re-encoded to UTF-8 bytes, so the serializer reads the
                // edited text rather than the file.
                MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(xmlString));
                gc = (TELREVEXBooking)serializer.Deserialize(memoryStream);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("error: " + e.Message.ToString());
            }
            return gc;
        }

        /// <summary>
        /// Unlike load, errors are not swallowed: SerializeObject prints them, this method prints
        /// them again and rethrows, so the message appears twice on the console.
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
        /// Returns true when both snapshots hold the same room infos and events in the same order,
        /// with matching rlu entries. startDate, endDate, lastModified, logo, logoID, flags and
        /// calendarNum are not compared. On a mismatch the nested compare may append its own detail
        /// to debug before this method adds its index note. A null b or a null list throws and is
        /// reported through the catch as false.
        /// </summary>
        public bool compare(TELREVEXBooking b, ref string debug)
        {
            try
            {
                if (this.TELREVEXRoomInfos.Count != b.TELREVEXRoomInfos.Count)
                {
                    debug += "TELREVEXRoomInfos.Count != b.TELREVEXRoomInfos.Count";
                    return false;
                }
                if (this.TELREVEXRoomEvents.Count != b.TELREVEXRoomEvents.Count)
                {
                    debug += "TELREVEXRoomEvents.Count != b.TELREVEXRoomEvents.Count";
                    return false;
                }
                for (int i = 0; i < this.TELREVEXRoomInfos.Count; i++)
                {
                    if (!this.TELREVEXRoomInfos[i].compare(b.TELREVEXRoomInfos[i], ref debug))
                    {
                        debug += "TELREVEXRoomInfos[" + i + "].compare(b.TELREVEXRoomInfos[" + i + "]";
                        return false;
                    }
                }
                if (b.TELREVEXRoomEvents.Count != this.TELREVEXRoomEvents.Count)
                {
                    debug += "TELREVEXRoomEvents.Count != b.TELREVEXRoomEvents.Count";
                    return false;
                }
                for (int i = 0; i < this.TELREVEXRoomEvents.Count; i++)
                {
                    if (!this.TELREVEXRoomEvents[i].compare(b.TELREVEXRoomEvents[i], ref debug))
                    {
                        debug += "TELREVEXRoomEvents[" + i + "].compare(b.TELREVEXRoomEvents[" + i + "]";
                        return false;
                    }
                }

                // A null rlu on one side matches an empty list on the other. E.g. this.rlu null
                // and b.rlu with 0 entries: differ becomes false and the check falls through; with
                // 2 entries it reports a mismatch.
                if (this.rlu != null && b.rlu == null || this.rlu == null && b.rlu != null)
                {
                    bool differ = true;
                    if (this.rlu != null && this.rlu.Count == 0)
                    {
                        differ = false;
                    }
                    if (b.rlu != null && b.rlu.Count == 0)
                    {
                        differ = false;
                    }
                    if (differ)
                    {
                        debug += "rlu: one null, other not null";
                        return false;
                    }
                }
                // Entries are compared by position through RoomLU.compare, so the same entries in
                // another order count as different.
                if (this.rlu != null && b.rlu != null)
                {
                    if (this.rlu.Count != b.rlu.Count)
                    {
                        debug += "rlu: count doesn't match";
                        return false;
                    }
                    for (int i = 0; i < this.rlu.Count; i++)
                    {
                        if (!this.rlu[i].compare(b.rlu[i]))
                        {
                            debug += "rlu[" + i + "].compare(b.rlu[" + i + "]";
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                debug += "compare catch error: " + e.Message.ToString();
            }
            return false;
        }
    }
}
