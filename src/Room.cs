/*
 * Describes one bookable room: its calendar link, equipment, capacity, display settings and
 * runtime occupancy state. Fields marked XmlIgnore live in memory only and are lost on an XML
 * round trip. copie clones the configured settings into a fresh room, copieRI projects the room
 * into a TELREVEXRoomInfo, and update merges selected fields from another room. update also raises
 * modifs, the flag that TELREVEXBookingElt.regardeModifs scans.
 */
using System;
using System.Collections.Generic;

namespace QuaviZo.sources
{
    [System.Reflection.Obfuscation(Exclude = true)]
    public class Room
    {
        public string calendarId;
        public string calendarName;
        public int id;
        public string name;
        public string user;
        public string password;
        public string cryptedPassword;
        public int capacity;
        public bool visio;
        public bool projector;
        public bool IWhiteboard;
        public bool Screen;
        public bool Computer;
        public string nearRooms;
        public bool parfs;
        public bool parfsNot;
        public string description;
        public int logoID;
        public string logo;
        public int flags;
        public bool mustDetect;
        public string nomCleode;
        /// <summary>
        /// Not serialized, so after loading from XML this list is the empty one created by the
        /// initializer and constructor.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<QuaviZo.sources.TELREVEXRoomEvent> tvtr = new List<QuaviZo.sources.TELREVEXRoomEvent>();
        public int site;
        public int type;
        public int Flags1;
        public int Flags2;
        public string Param1;
        public string Param2;
        public string Param3;
        public string Param4;
        public string Param5;
        [System.Xml.Serialization.XmlIgnore]
        public string url;
        public int mid;
        public int order;
        public bool modifs;
        public System.DateTime? lastMoveDt;
        public System.DateTime? lastNoMoveDt;
        public System.DateTime? lastVoltage;
        public bool occupied;
        public string idResa;
        [System.Xml.Serialization.XmlIgnore]
        public bool exchange2007Mode;
        [System.Xml.Serialization.XmlIgnore]
        public bool trouve;
        [System.Xml.Serialization.XmlIgnore]
        public QuaviZo.sources.roomBookinPolicy bp;
        [System.Xml.Serialization.XmlIgnore]
        public bool bookinPolicy;
        [System.Xml.Serialization.XmlIgnore]
        public bool parfsMonCul;
        [System.Xml.Serialization.XmlIgnore]
        public int nbreJour;
        [System.Xml.Serialization.XmlIgnore]
        public System.DateTime lastModified;
        [System.Xml.Serialization.XmlIgnore]
        public int nbreJour1;

        /// <summary>
        /// Gives every string field a non-null "" so a fresh room survives calls such as
        /// calendarName.StartsWith in copieRI; nbreJour starts at 2 and lastModified at a fixed
        /// early date. XmlSerializer runs this constructor before filling the serialized fields, so
        /// XmlIgnore fields keep these defaults after loading.
        /// </summary>
        public Room()
        {
            this.calendarId = "";
            this.calendarName = "";
            this.name = "";
            this.user = "";
            this.password = "";
            this.cryptedPassword = "";
            this.nearRooms = "";
            this.description = "";
            this.logo = "";
            this.nomCleode = "";
            this.site = 0;
            this.type = 0;
            this.Flags1 = 0;
            this.Flags2 = 0;
            this.Param1 = "";
            this.Param2 = "";
            this.Param3 = "";
            this.Param4 = "";
            this.Param5 = "";
            this.url = "";
            this.mid = 0;
            this.order = 0;
            this.modifs = false;
            this.lastMoveDt = null;
            this.lastNoMoveDt = null;
            this.lastVoltage = null;
            this.occupied = false;
            this.idResa = "";
            this.exchange2007Mode = false;
            this.tvtr = new List<TELREVEXRoomEvent>();
            this.trouve = false;
            this.url = "";
            this.nbreJour = 2;
            this.bp = null;
            this.bookinPolicy = false;
            this.parfsMonCul = false;
            this.lastModified = new DateTime(1900, 1, 1);
            this.nbreJour1 = 0;
        }
        /// <summary>
        /// Returns a new room with id reset to 0, carrying only the configured fields. Runtime
        /// state keeps the constructor defaults: occupancy, the move and voltage timestamps,
        /// idResa, url, bp and the event list.
        /// </summary>
        public Room copie()
        {
            Room r = new Room();
            try
            {
                r.id = 0;
                r.calendarId = this.calendarId;
                r.calendarName = this.calendarName;
                r.name = this.name;
                r.user = this.user;
                r.password = this.password;
                r.cryptedPassword = this.cryptedPassword;
                r.capacity = this.capacity;
                r.visio = this.visio;
                r.projector = this.projector;
                r.IWhiteboard = this.IWhiteboard;
                r.Screen = this.Screen;
                r.Computer = this.Computer;
                r.nearRooms = this.nearRooms;
                r.parfs = this.parfs;
                r.parfsNot = this.parfsNot;
                r.description = this.description;
                r.logoID = this.logoID;
                r.logo = this.logo;
                r.flags = this.flags;
                r.mustDetect = this.mustDetect;
                r.nomCleode = this.nomCleode;
                r.site = this.site;
                r.type = this.type;
                r.Flags1 = this.Flags1;
                r.Flags2 = this.Flags2;
                r.mid = this.mid;
                r.order = this.order;
                r.Param1 = this.Param1;
                r.Param2 = this.Param2;
                r.Param3 = this.Param3;
                r.Param4 = this.Param4;
                r.Param5 = this.Param5;
                // The clone starts unflagged even if this room has pending edits.
                r.modifs = false;
            }
            catch
            {
            }
            return r;
        }
        /// <summary>
        /// mode 1 uses calendarName instead of name for the display name when calendarName is not
        /// empty; any other mode keeps name. E.g. name "R1" and calendarName "mail:cal1" with mode
        /// 1 give ri.name "mail:cal1".
        /// </summary>
        public QuaviZo.sources.TELREVEXRoomInfo copieRI(int mode)
        {
            QuaviZo.sources.TELREVEXRoomInfo ri = new QuaviZo.sources.TELREVEXRoomInfo();
            ri.calendarId = calendarId;
            ri.id = id;
            ri.name = name;
            if (mode == 1 && calendarName != "")
            {
                ri.name = calendarName;
            }
            ri.capacity = capacity;
            ri.nearRooms = nearRooms;
            ri.IWhiteboard = IWhiteboard;
            ri.projector = projector;
            ri.Screen = Screen;
            ri.visio = visio;
            ri.Computer = Computer;
            ri.parfs = parfs;
            ri.parfsNot = parfsNot;
            ri.description = description;
            ri.logoID = logoID;
            ri.logo = logo;
            ri.flags = flags;
            // calendarName must be non-null here, as it is after the constructor. A "mail:" prefix
            // is stripped, so "mail:cal1" gives roomEmail "cal1"; without the prefix the whole
            // calendarName is used.
            if (calendarName.StartsWith("mail:"))
            {
                ri.roomEmail = calendarName.Substring(5);
            }
            else
            {
                ri.roomEmail = calendarName;
            }
            // The group list is set only when a booking policy has at least one group; otherwise
            // bookinPolicyGroupList is left at its default ("").
            if (this.bp != null && this.bp.groups != null && this.bp.groups.Count > 0)
            {
                ri.bookinPolicyGroupList = string.Join(",", this.bp.groups.ToArray());
            }
            return ri;
        }
        /// <summary>
        /// Merges only calendarId, capacity, Flags1 and description from source, and sets modifs
        /// only when one of them actually changes. It never clears modifs, so an earlier change
        /// stays flagged until clearModifs runs. Other fields, such as name, are not merged.
        /// </summary>
        public void update(Room source)
        {
            if (this.calendarId != source.calendarId)
            {
                this.calendarId = source.calendarId;
                this.modifs = true;
            }
            if (this.capacity != source.capacity)
            {
                this.capacity = source.capacity;
                this.modifs = true;
            }
            if (this.Flags1 != source.Flags1)
            {
                this.Flags1 = source.Flags1;
                this.modifs = true;
            }
            if (this.description != source.description)
            {
                this.description = source.description;
                this.modifs = true;
            }
        }
    }
}
