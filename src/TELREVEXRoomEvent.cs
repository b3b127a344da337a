using System;

namespace QuaviZo.sources
{
    /// <summary>
    /// One booked event in a room; field names are the XML element names.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true)]
    public class TELREVEXRoomEvent
    {
        public int roomId;
        public DateTime startDate;
        public DateTime endDate;
        public string subject;

        public TELREVEXRoomEvent()
        {
            this.subject = "";
        }

        /// <summary>
        /// True when every field is equal; otherwise the name of the first field that differs is
        /// appended to debug.
        /// </summary>
        public bool compare(TELREVEXRoomEvent e, ref string debug)
        {
            try
            {
                if (this.roomId != e.roomId) { debug += "roomId"; return false; }
                if (this.startDate != e.startDate) { debug += "startDate"; return false; }
                if (this.endDate != e.endDate) { debug += "endDate"; return false; }
                if (this.subject != e.subject) { debug += "subject"; return false; }
                return true;
            }
            catch (Exception ex)
            {
                debug += "compare catch error: " + ex.Message.ToString();
            }
            return false;
        }
    }
}
