/*
 * Pairs an rl string with a ug string and an ordered list of room names, serialized as XML.
 * compare tests two such entries for equality, and done is a runtime-only flag.
 */
using System.Collections.Generic;

namespace QuaviZo.sources
{
    [System.Reflection.Obfuscation(Exclude = true)]
    public class RoomLU
    {
        public string rl;
        public string ug;
        public List<string> rooms = new List<string>();
        [System.Xml.Serialization.XmlIgnore]
        public bool done;

        public RoomLU()
        {
            this.rl = "";
            this.ug = "";
        }

        /// <summary>
        /// Equal only when rl, ug and every room match in the same order, so ["a","b"] against
        /// ["b","a"] is unequal. Two null lists count as equal and a single null list as unequal; a
        /// null r lands in the catch and returns false.
        /// </summary>
        public bool compare(RoomLU r)
        {
            try
            {
                if (this.rl != r.rl) return false;
                if (this.ug != r.ug) return false;
                if (this.rooms == null && r.rooms != null)
                {
                    return false;
                }
                if (this.rooms != null && r.rooms == null)
                {
                    return false;
                }
                if (this.rooms != null && r.rooms != null)
                {
                    if (this.rooms.Count != r.rooms.Count)
                    {
                        return false;
                    }
                    for (int i = 0; i < this.rooms.Count; i++)
                    {
                        if (this.rooms[i] != r.rooms[i])
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            catch
            {
            }
            return false;
        }
    }
}
