/*
 * Holds one building's settings and its rooms for XML serialization. The constructor sets every
 * string field to "", and modifs plus deletedRooms record pending changes that
 * TELREVEXBookingElt.regardeModifs checks and clearModifs resets.
 */
using System.Collections.Generic;

namespace QuaviZo.sources
{
    [System.Reflection.Obfuscation(Exclude = true)]
    public class Batiment
    {
        public int id;
        public string name;
        public string description;
        public int bookingElt;
        public string Param1;
        public string Param2;
        public string Param3;
        public string Param4;
        public string Param5;
        public int Flags1;
        public int Flags2;
        public bool modifs;
        public List<QuaviZo.sources.Room> Rooms = new List<QuaviZo.sources.Room>();
        /// <summary>
        /// Ids of rooms removed from this building; a non-empty list alone makes regardeModifs
        /// report a change.
        /// </summary>
        public List<int> deletedRooms = new List<int>();
        public Batiment()
        {
            this.name = "";
            this.description = "";
            this.Param1 = "";
            this.Param2 = "";
            this.Param3 = "";
            this.Param4 = "";
            this.Param5 = "";
        }
    }
}
