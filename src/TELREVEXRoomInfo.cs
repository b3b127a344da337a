/*
 * Holds one published room and tells whether two copies match. compare checks the fields in
 * declaration order with the equality operators, so strings must match exactly, case included. It
 * stops at the first mismatch, so later differences go unreported.
 */
using System;

namespace QuaviZo.sources
{
    /// <summary>
    /// A room as published in the booking file, built by Room.copieRI; field names are the XML
    /// element names.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true)]
    public class TELREVEXRoomInfo
    {
        public string calendarId;
        public int id;
        public string name;
        public int capacity;
        public string nearRooms;
        public bool IWhiteboard;
        public bool projector;
        public bool Screen;
        public bool visio;
        public bool Computer;
        public bool parfs;
        public bool parfsNot;
        public string description;
        public int logoID;
        public string logo;
        public int flags;
        /// <summary>
        /// The tests show a calendar name with a mail: prefix published here without that prefix.
        /// </summary>
        public string roomEmail;
        /// <summary>
        /// Comma-joined policy groups, for example staff,visitors for a room whose policy lists
        /// those two; empty when the room has no policy.
        /// </summary>
        public string bookinPolicyGroupList;

        /// <summary>
        /// Every string field starts empty rather than null, so a field never set still matches a
        /// copy where it was set to the empty string.
        /// </summary>
        public TELREVEXRoomInfo()
        {
            this.calendarId = "";
            this.name = "";
            this.nearRooms = "";
            this.description = "";
            this.logo = "";
            this.roomEmail = "";
            this.bookinPolicyGroupList = "";
        }

        /// <summary>
        /// True when every field is equal; otherwise the name of the first field that differs is
        /// appended to debug.
        /// </summary>
        public bool compare(TELREVEXRoomInfo r, ref string debug)
        {
            // A null r throws on the first field read; the catch turns that into false and appends
            // the message to debug instead of letting the exception out.
            try
            {
                // Order decides the report: if both name and capacity differ, only name is
                // appended.
                if (this.calendarId != r.calendarId) { debug += "calendarId"; return false; }
                if (this.id != r.id) { debug += "id"; return false; }
                if (this.name != r.name) { debug += "name"; return false; }
                if (this.capacity != r.capacity) { debug += "capacity"; return false; }
                if (this.nearRooms != r.nearRooms) { debug += "nearRooms"; return false; }
                if (this.IWhiteboard != r.IWhiteboard) { debug += "IWhiteboard"; return false; }
                if (this.projector != r.projector) { debug += "projector"; return false; }
                if (this.Screen != r.Screen) { debug += "Screen"; return false; }
                if (this.visio != r.visio) { debug += "visio"; return false; }
                if (this.Computer != r.Computer) { debug += "Computer"; return false; }
                if (this.parfs != r.parfs) { debug += "parfs"; return false; }
                if (this.parfsNot != r.parfsNot) { debug += "parfsNot"; return false; }
                if (this.description != r.description) { debug += "description"; return false; }
                if (this.logoID != r.logoID) { debug += "logoID"; return false; }
                if (this.logo != r.logo) { debug += "logo"; return false; }
                if (this.flags != r.flags) { debug += "flags"; return false; }
                if (this.roomEmail != r.roomEmail) { debug += "roomEmail"; return false; }
                if (this.bookinPolicyGroupList != r.bookinPolicyGroupList) { debug += "bookinPolicyGroupList"; return false; }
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
