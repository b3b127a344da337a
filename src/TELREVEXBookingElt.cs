/*
 * Configures one booking source: connection settings, display options, and the rooms and buildings
 * it serves, serialized inside TELREVEXBookingParam. Change tracking spans three levels: this
 * object, each Batiment and each Room carry a modifs flag, while deleteBatiments and each
 * building's deletedRooms record removals. regardeModifs reports whether any of that is pending
 * and clearModifs resets it all. b and rlu hold runtime data that is not serialized.
 */
using System.Collections.Generic;

namespace QuaviZo.sources
{
    [System.Reflection.Obfuscation(Exclude = true)]
    public class TELREVEXBookingElt
    {
        public int idBElt;
        public string filename;
        public int mode;
        public string googleKey;
        public int nbreJours;
        public int nbreJours1;
        public string exchange2007URL;
        public string exchange2010URL;
        public string requeaURL;
        public string grrURL;
        public string user;
        public string password;
        public string cryptedPassword;
        public string logo;
        public int logoID;
        public int flags;
        public int calendarNum;
        public string TELREVEXKeyID;
        public string TELREVEXKeyRoomListG;
        /// <summary>
        /// Rooms held directly by the source; regardeModifs and clearModifs walk only the rooms
        /// inside Batiments, not this list.
        /// </summary>
        public List<QuaviZo.sources.Room> Rooms = new List<QuaviZo.sources.Room>();
        public bool modeBatiment;
        public int company_ID;
        public string Description;
        public string url;
        public int mode1;
        public string Param1;
        public string Param2;
        public string Param3;
        public string Param4;
        public string Param5;
        public int Flags1;
        public int Flags2;
        public List<QuaviZo.sources.Batiment> Batiments = new List<QuaviZo.sources.Batiment>();
        /// <summary>
        /// Ids of removed buildings; any entry makes regardeModifs return true.
        /// </summary>
        public List<int> deleteBatiments = new List<int>();
        public bool modifs;
        /// <summary>
        /// loaded, b and rlu are XmlIgnore, so a freshly loaded source has loaded false and b null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool loaded;
        [System.Xml.Serialization.XmlIgnore]
        public QuaviZo.sources.TELREVEXBooking b;
        [System.Xml.Serialization.XmlIgnore]
        public List<RoomLU> rlu;

        /// <summary>
        /// mode starts at 1 and nbreJours at 2. Numeric fields not set here default to 0, and the
        /// lists start empty from their initializers.
        /// </summary>
        public TELREVEXBookingElt()
        {
            filename = "";
            mode = 1;
            googleKey = "";
            nbreJours = 2;
            exchange2007URL = "";
            exchange2010URL = "";
            requeaURL = "";
            grrURL = "";
            user = "";
            password = "";
            cryptedPassword = "";
            logo = "";
            TELREVEXKeyID = "";
            TELREVEXKeyRoomListG = "";
            modeBatiment = false;
            Description = "";
            url = "";
            Param1 = "";
            Param2 = "";
            Param3 = "";
            Param4 = "";
            Param5 = "";
        }
        /// <summary>
        /// Resets modifs at every level and replaces the deletion lists with new empty ones; rooms
        /// in the direct Rooms list are left untouched. Until it runs, regardeModifs keeps
        /// reporting the same changes.
        /// </summary>
        public void clearModifs()
        {
            this.modifs = false;
            this.deleteBatiments = new List<int>();
            if (this.Batiments != null && this.Batiments.Count > 0)
            {
                for (int i = 0; i < this.Batiments.Count; i++)
                {
                    var batiment = this.Batiments[i];
                    batiment.modifs = false;
                    batiment.deletedRooms = new List<int>();
                    if (batiment.Rooms != null && batiment.Rooms.Count > 0)
                    {
                        for (int j = 0; j < batiment.Rooms.Count; j++)
                        {
                            batiment.Rooms[j].modifs = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Stops at the first pending change: a deleted building, a flagged building, a flagged
        /// room inside a building, or a deleted room. The source's own modifs flag and its direct
        /// Rooms are not checked, so setting only this.modifs still returns false. deleteBatiments
        /// must not be null, and neither may any building's deletedRooms.
        /// </summary>
        public bool regardeModifs()
        {
            if (this.deleteBatiments.Count > 0)
            {
                return true;
            }
            if (this.Batiments != null && this.Batiments.Count > 0)
            {
                for (int i = 0; i < this.Batiments.Count; i++)
                {
                    var batiment = this.Batiments[i];
                    if (batiment.modifs)
                    {
                        return true;
                    }
                    if (batiment.Rooms != null && batiment.Rooms.Count > 0)
                    {
                        for (int j = 0; j < batiment.Rooms.Count; j++)
                        {
                            if (batiment.Rooms[j].modifs)
                            {
                                return true;
                            }
                        }
                    }
                    if (batiment.deletedRooms.Count > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Copies only the settings. Rooms, Batiments, deletion lists and the runtime b and rlu are
        /// not carried over, and modifs is false.
        /// </summary>
        public TELREVEXBookingElt copie()
        {
            TELREVEXBookingElt a = new TELREVEXBookingElt();
            try
            {
                a.filename = this.filename;
                a.mode = this.mode;
                a.googleKey = this.googleKey;
                a.nbreJours = this.nbreJours;
                a.nbreJours1 = this.nbreJours1;
                a.exchange2007URL = this.exchange2007URL;
                a.exchange2010URL = this.exchange2010URL;
                a.requeaURL = this.requeaURL;
                a.grrURL = this.grrURL;
                a.user = this.user;
                a.password = this.password;
                a.cryptedPassword = this.cryptedPassword;
                a.logo = this.logo;
                a.logoID = this.logoID;
                a.flags = this.flags;
                a.calendarNum = this.calendarNum;
                a.TELREVEXKeyID = this.TELREVEXKeyID;
                a.TELREVEXKeyRoomListG = this.TELREVEXKeyRoomListG;
                a.modeBatiment = this.modeBatiment;
                a.company_ID = this.company_ID;
                a.mode1 = this.mode1;
                a.Description = this.Description;
                a.url = this.url;
                a.Param1 = this.Param1;
                a.Param2 = this.Param2;
                a.Param3 = this.Param3;
                a.Param4 = this.Param4;
                a.Param5 = this.Param5;
                a.Flags1 = this.Flags1;
                a.Flags2 = this.Flags2;
                a.modifs = false;
            }
            catch
            {
            }
            return a;
        }
    }
}
