/*
 * Reads the booking parameters file named on the command line and turns each of its entries into a
 * booking file. For each entry it gathers the rooms, adding the rooms of its buildings when
 * modeBatiment is set, and converts them with copieRI in the entry's mode. It then copies rlu, the
 * calendar number, logo and flags into the new booking. The file is written only when no readable
 * copy exists or compare finds a difference. The exit code is 1 for a missing argument or
 * unreadable parameters, otherwise 0.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace QuaviZo.sources
{
    /// <summary>
    /// Loads a booking parameters file and writes one booking file per source beside it, when there
    /// is none yet or the published rooms have changed.
    /// </summary>
    class BookingExample
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: BookingExample <booking parameters file>");
                return 1;
            }
            TELREVEXBookingParam param = new TELREVEXBookingParam().load(args[0]);
            if (param == null)
            {
                Console.WriteLine("cannot load the booking parameters file " + args[0]);
                return 1;
            }
            // putParams must run before the loop: it fills each entry's rlu from its key list, and
            // rlu is copied into the booking below.
            param.putParams();
            string dir = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            foreach (TELREVEXBookingElt elt in param.TELREVEXBookingElts)
            {
                // A copy, so adding the building rooms leaves elt.Rooms unchanged.
                List<Room> rooms = new List<Room>(elt.Rooms);
                if (elt.modeBatiment)
                {
                    foreach (Batiment batiment in elt.Batiments)
                    {
                        rooms.AddRange(batiment.Rooms);
                    }
                }
                TELREVEXBooking b = new TELREVEXBooking();
                foreach (Room r in rooms)
                {
                    b.TELREVEXRoomInfos.Add(r.copieRI(elt.mode));
                }
                b.rlu = elt.rlu;
                b.calendarNum = elt.calendarNum;
                b.logo = elt.logo;
                b.logoID = elt.logoID;
                b.flags = elt.flags;

                string fname = Path.Combine(dir, elt.filename);
                // load gives null for a file that does not parse, so a damaged file is rewritten
                // just like a missing one.
                TELREVEXBooking old = File.Exists(fname) ? b.load(fname) : null;
                string debug = "";
                if (old == null || !b.compare(old, ref debug))
                {
                    b.write(fname);
                    Console.WriteLine(elt.filename + ": written " + debug);
                }
                else
                {
                    Console.WriteLine(elt.filename + ": unchanged");
                }
            }
            return 0;
        }
    }
}
