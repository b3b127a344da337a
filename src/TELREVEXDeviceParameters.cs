/*
 * Describes per-device display settings and a list of them saved as XML. TELREVEXDeviceParameters
 * carries shared fields plus optional Android and Windows sub-objects, and its compare detects any
 * difference between two settings. TELREVEXDevicesParameters wraps the list with the same file and
 * string XmlSerializer helpers as the other settings classes. Loads print errors and return null,
 * string saves return "" on failure, and file writes print and rethrow.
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
    [System.Reflection.Obfuscation(Exclude = true)]
    public class TELREVEXDeviceParametersForWindows
    {
        public int modePortrait;
        public int scrx;
        public int scry;

        public TELREVEXDeviceParametersForWindows()
        {
        }
    }
    [System.Reflection.Obfuscation(Exclude = true)]
    public class TELREVEXDeviceParametersForAndroid
    {
        public int screenOrientation;

        public TELREVEXDeviceParametersForAndroid()
        {
        }
    }
    /// <summary>
    /// One device's settings; androidParams and windowsParams stay null unless assigned.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true)]
    public class TELREVEXDeviceParameters
    {
        public bool setParam;
        public int levelID;
        public string fullName;
        public string var0;
        public string var1;
        public string var2;
        public int setVar0;
        public int setVar1;
        public int setVar2;
        public TELREVEXDeviceParametersForAndroid androidParams;
        public TELREVEXDeviceParametersForWindows windowsParams;

        /// <summary>
        /// Only the var strings get ""; fullName stays null, which compare handles because string
        /// != accepts null on either side.
        /// </summary>
        public TELREVEXDeviceParameters()
        {
            var0 = "";
            var1 = "";
            var2 = "";
        }

        /// <summary>
        /// Returns true when the two differ, despite the name: a field differs, or androidParams or
        /// windowsParams is set on one side and null on the other.
        /// </summary>
        public bool compare(TELREVEXDeviceParameters p)
        {
            // Scalar fields are checked first, then whether each sub-object is present on both
            // sides, and only then their values, so the presence checks keep the member reads from
            // hitting null. E.g. with both windowsParams set, scrx 1080 against 720 returns true
            // at the scrx check. A null p throws.
            if (p.setParam != this.setParam) return true;
            if (p.var0 != this.var0) return true;
            if (p.var1 != this.var1) return true;
            if (p.var2 != this.var2) return true;
            if (p.setVar0 != this.setVar0) return true;
            if (p.setVar1 != this.setVar1) return true;
            if (p.setVar2 != this.setVar2) return true;
            if (p.levelID != this.levelID) return true;
            if (p.fullName != this.fullName) return true;
            if (p.androidParams != null && this.androidParams == null) return true;
            if (p.windowsParams != null && this.windowsParams == null) return true;
            if (p.androidParams == null && this.androidParams != null) return true;
            if (p.windowsParams == null && this.windowsParams != null) return true;
            // Reached only when each sub-object is null on both sides or set on both; two null
            // sub-objects count as equal.
            if (p.windowsParams != null && this.windowsParams != null)
            {
                if (p.windowsParams.modePortrait != this.windowsParams.modePortrait) return true;
                if (p.windowsParams.scrx != this.windowsParams.scrx) return true;
                if (p.windowsParams.scry != this.windowsParams.scry) return true;
            }
            if (p.androidParams != null && this.androidParams != null)
            {
                if (p.androidParams.screenOrientation != this.androidParams.screenOrientation) return true;
            }

            return false;
        }
    }

    /// <summary>
    /// The root element is named TELREVEXDevicesParameters, so files and strings must use that tag.
    /// </summary>
    [XmlRoot("TELREVEXDevicesParameters"), System.Reflection.ObfuscationAttribute(Exclude = true)]
    public class TELREVEXDevicesParameters
    {
        /// <summary>
        /// Starts empty; loading from XML fills it in document order.
        /// </summary>
        public List<QuaviZo.sources.TELREVEXDeviceParameters> parameters = new List<TELREVEXDeviceParameters>();

        public TELREVEXDevicesParameters()
        {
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
        /// Serializes to memory before File.CreateText replaces the file, so a serializer failure
        /// leaves an existing file untouched; the error is printed and rethrown.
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
                // The whole buffer is decoded, including any UTF-8 preamble written by the
                // XmlTextWriter.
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
        /// Returns "" without printing when serialization fails.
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
        /// Null or "" returns null immediately, and malformed text prints and returns null. Unlike
        /// load, no xsi patching is done here, and the current instance is not filled.
        /// </summary>
        public TELREVEXDevicesParameters loadFromString(string s)
        {
            if (s == null || s == "") return null;
            TELREVEXDevicesParameters gc = null;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(TELREVEXDevicesParameters));

                MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(s));
                gc = (TELREVEXDevicesParameters)serializer.Deserialize(memoryStream);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("error: " + e.Message.ToString());
            }
            return gc;
        }
        #endregion Serializer / DeSerializer Helper
        /// <summary>
        /// Null on failure; the xsi namespace is added only to a bare
        /// "&lt;TELREVEXDevicesParameters&gt;" root.
        /// </summary>
        public TELREVEXDevicesParameters load(string fname)
        {
            TELREVEXDevicesParameters gc = null;
            try
            {
                using StreamReader sr = new StreamReader(fname);
                string xmlString = sr.ReadToEnd();
                // The search is case-insensitive; the root is rewritten only if the namespace
                // occurs nowhere in the text.
                if (xmlString.IndexOf("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"", System.StringComparison.OrdinalIgnoreCase) == -1)
                {
                    xmlString = xmlString.Replace("<TELREVEXDevicesParameters>", "<TELREVEXDevicesParameters xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">");
                }
                XmlSerializer serializer = new XmlSerializer(this.GetType());
                MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(xmlString));
                gc = (TELREVEXDevicesParameters)serializer.Deserialize(memoryStream);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("error: " + e.Message.ToString());
            }
            return gc;
        }

        /// <summary>
        /// The error is printed by SerializeObject and again here before being rethrown.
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
