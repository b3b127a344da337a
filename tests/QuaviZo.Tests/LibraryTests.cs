/*
 * Exercises the library through xUnit. Tests build objects in memory, save them to a file or a
 * string, read them back and check fields, or check the compare, copy and change-tracking rules
 * and the error paths of load. xUnit makes a new instance for each test, so each test gets its own
 * temporary folder from the constructor, and Dispose deletes it. NewRoom and NewBooking supply
 * fixed data that a test then alters one field at a time, to see which difference compare reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QuaviZo.sources;
using Xunit;

namespace QuaviZo.Tests
{
    /// <summary>
    /// One test for each use of the library, then the rules and error paths they rest on.
    /// Files go to a temporary folder that is removed afterwards.
    /// </summary>
    public class LibraryTests : IDisposable
    {
        /// <summary>
        /// A dashless GUID in the folder name keeps tests that run in parallel from sharing files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "quavizo-" + Guid.NewGuid().ToString("N"));

        public LibraryTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // Recursive, since tests leave files behind; without true, Delete throws on a folder
            // that is not empty.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Capacity is fixed at 6, and the copieRI test checks that this value is carried into the
        /// published room.
        /// </summary>
        private static Room NewRoom(int id, string name, string calendarName)
        {
            Room r = new Room();
            r.id = id;
            r.name = name;
            r.calendarName = calendarName;
            r.capacity = 6;
            return r;
        }

        private static TELREVEXBooking NewBooking()
        {
            TELREVEXBooking b = new TELREVEXBooking();
            // Room 1 has a calendar name with a mail: prefix and room 2 an empty one, so both
            // email cases are covered; both use mode 1.
            b.TELREVEXRoomInfos.Add(NewRoom(1, "Blue", "mail:blue@example.com").copieRI(1));
            b.TELREVEXRoomInfos.Add(NewRoom(2, "Red", "").copieRI(1));
            // i = 0 gives room 1 from 9:00 to 10:00 with subject meeting 0; i = 1 gives room 2
            // from 10:00 to 11:00 with meeting 1.
            for (int i = 0; i < 2; i++)
            {
                TELREVEXRoomEvent e = new TELREVEXRoomEvent();
                e.roomId = i + 1;
                e.startDate = new DateTime(2026, 12, 14, 9 + i, 0, 0);
                e.endDate = e.startDate.AddHours(1);
                e.subject = "meeting " + i;
                b.TELREVEXRoomEvents.Add(e);
            }
            return b;
        }

        [Fact]
        public void BookingParam_round_trips_through_file_and_string()
        {
            TELREVEXBookingParam p = new TELREVEXBookingParam();
            p.maxEvents = 7;
            TELREVEXBookingElt elt = new TELREVEXBookingElt();
            elt.filename = "b1.xml";
            elt.Rooms.Add(NewRoom(3, "Green", "green"));
            p.TELREVEXBookingElts.Add(elt);

            string fname = Path.Combine(dir, "params.xml");
            p.write(fname);
            TELREVEXBookingParam fromFile = new TELREVEXBookingParam().load(fname);
            // The string route goes through saveToString and loadFromString without touching disk,
            // so both load routes are checked against the same data.
            TELREVEXBookingParam fromString = new TELREVEXBookingParam().loadFromString(p.saveToString());

            foreach (TELREVEXBookingParam q in new[] { fromFile, fromString })
            {
                Assert.Equal(7, q.maxEvents);
                Assert.Equal("b1.xml", q.TELREVEXBookingElts[0].filename);
                Assert.Equal("Green", q.TELREVEXBookingElts[0].Rooms[0].name);
            }
            // write does not create a missing folder; ThrowsAny also accepts IOException
            // subclasses such as DirectoryNotFoundException.
            Assert.ThrowsAny<IOException>(() => p.write(Path.Combine(dir, "missing", "params.xml")));
        }

        [Fact]
        public void BookingParam_putParams_fills_rlu_skipping_entries_without_comma_and_repeated_lists()
        {
            TELREVEXBookingParam p = new TELREVEXBookingParam();
            TELREVEXBookingElt elt = new TELREVEXBookingElt();
            // Splitting on semicolons gives four entries. nocomma has no comma and is skipped, and
            // a,g3 repeats list a and is dropped. That leaves a/g1 and b/g2, in that order.
            elt.TELREVEXKeyRoomListG = "a,g1;nocomma;b,g2;a,g3";
            p.TELREVEXBookingElts.Add(elt);
            // An entry with no key string keeps rlu null rather than getting an empty list.
            p.TELREVEXBookingElts.Add(new TELREVEXBookingElt());

            p.putParams();

            Assert.Equal(2, elt.rlu.Count);
            Assert.Equal("a", elt.rlu[0].rl);
            Assert.Equal("g1", elt.rlu[0].ug);
            Assert.Equal("b", elt.rlu[1].rl);
            Assert.Equal("g2", elt.rlu[1].ug);
            Assert.Null(p.TELREVEXBookingElts[1].rlu);
        }

        [Fact]
        public void Booking_round_trips_through_file()
        {
            TELREVEXBooking b = NewBooking();
            b.rlu = new List<RoomLU> { new RoomLU { rl = "a", ug = "g1" } };
            string fname = Path.Combine(dir, "booking.xml");

            b.write(fname);
            TELREVEXBooking loaded = new TELREVEXBooking().load(fname);

            string debug = "";
            Assert.True(b.compare(loaded, ref debug), debug);
            // The email comes back from the file without its prefix, as copieRI produced it.
            Assert.Equal("blue@example.com", loaded.TELREVEXRoomInfos[0].roomEmail);
            // SerializeObjectToString writes field names as element names, so the second event's
            // subject appears as its own element.
            Assert.Contains("<subject>meeting 1</subject>", b.SerializeObjectToString(b));
        }

        [Fact]
        public void Booking_compare_names_the_field_that_changed()
        {
            string debug = "";
            TELREVEXBooking other = NewBooking();
            // Only room 2's capacity differs, so the report must name that field; the second case
            // does the same for an event's subject.
            other.TELREVEXRoomInfos[1].capacity = 20;
            Assert.False(NewBooking().compare(other, ref debug));
            Assert.Contains("capacity", debug);

            debug = "";
            other = NewBooking();
            other.TELREVEXRoomEvents[0].subject = "moved";
            Assert.False(NewBooking().compare(other, ref debug));
            Assert.Contains("subject", debug);
        }

        [Fact]
        public void Booking_compare_rules_for_rlu()
        {
            string debug = "";
            TELREVEXBooking a = NewBooking();
            TELREVEXBooking b = NewBooking();
            // An empty rlu list and a null one count as equal, in both directions.
            b.rlu = new List<RoomLU>();
            Assert.True(a.compare(b, ref debug), debug);
            Assert.True(b.compare(a, ref debug), debug);

            // A single entry against null is a difference.
            b.rlu.Add(new RoomLU { rl = "a", ug = "g1" });
            Assert.False(a.compare(b, ref debug));

            // Both sides have the same rl and ug, yet the extra room name in a's entry still makes
            // them differ, so the rooms of each entry are compared too.
            a.rlu = new List<RoomLU> { new RoomLU { rl = "a", ug = "g1" } };
            a.rlu[0].rooms.Add("Blue");
            Assert.False(a.compare(b, ref debug));
        }

        [Fact]
        public void Room_copieRI_publishes_name_email_and_policy_groups()
        {
            Room r = NewRoom(1, "Blue", "mail:blue@example.com");
            // In mode 1 the groups are joined with commas, the name is the calendar name as given,
            // and the email drops the mail: prefix.
            r.bp = new roomBookinPolicy();
            r.bp.groups.Add("staff");
            r.bp.groups.Add("visitors");

            TELREVEXRoomInfo mode1 = r.copieRI(1);
            Assert.Equal("mail:blue@example.com", mode1.name);
            Assert.Equal("blue@example.com", mode1.roomEmail);
            Assert.Equal("staff,visitors", mode1.bookinPolicyGroupList);
            Assert.Equal(6, mode1.capacity);

            // In mode 0 the name comes from name and the calendar name is used unchanged as the
            // email; with no policy set, the group list stays empty.
            TELREVEXRoomInfo mode0 = NewRoom(2, "Red", "red@example.com").copieRI(0);
            Assert.Equal("Red", mode0.name);
            Assert.Equal("red@example.com", mode0.roomEmail);
            Assert.Equal("", mode0.bookinPolicyGroupList);
        }

        [Fact]
        public void Room_copie_and_update()
        {
            Room r = NewRoom(4, "Blue", "blue");
            r.modifs = true;
            // copie leaves id at 0 and modifs false, whatever the source holds.
            Room c = r.copie();
            Assert.Equal(0, c.id);
            Assert.Equal("Blue", c.name);
            Assert.False(c.modifs);

            Room source = r.copie();
            // A new name alone is not taken by update and does not set modifs.
            source.name = "Renamed";
            c.update(source);
            Assert.False(c.modifs);
            Assert.Equal("Blue", c.name);

            // A capacity change is copied and sets modifs, so update copies some fields and
            // ignores others.
            source.capacity = 30;
            c.update(source);
            Assert.True(c.modifs);
            Assert.Equal(30, c.capacity);
        }

        [Fact]
        public void BookingElt_copie_and_pending_changes()
        {
            TELREVEXBookingElt elt = new TELREVEXBookingElt();
            elt.exchange2007URL = "u2007";
            elt.exchange2010URL = "u2010";
            elt.requeaURL = "urequea";
            elt.grrURL = "ugrr";
            TELREVEXBookingElt a = elt.copie();
            Assert.Equal("u2007", a.exchange2007URL);
            Assert.Equal("u2010", a.exchange2010URL);
            Assert.Equal("urequea", a.requeaURL);
            Assert.Equal("ugrr", a.grrURL);

            // regardeModifs looks into a building's rooms: it is false while no room is flagged
            // and true once one is.
            Batiment bat = new Batiment();
            bat.Rooms.Add(new Room());
            elt.Batiments.Add(bat);
            Assert.False(elt.regardeModifs());
            bat.Rooms[0].modifs = true;
            Assert.True(elt.regardeModifs());
            elt.clearModifs();
            Assert.False(elt.regardeModifs());
            // A deleted room id in a building also counts as a pending change, even with no room
            // flagged.
            bat.deletedRooms.Add(1);
            Assert.True(elt.regardeModifs());
        }

        /// <summary>
        /// The Android and Windows parameter blocks are attached only when asked for, so compare
        /// can be tested with one side missing.
        /// </summary>
        private static TELREVEXDeviceParameters Device(bool android, bool windows)
        {
            TELREVEXDeviceParameters d = new TELREVEXDeviceParameters();
            d.fullName = "screen";
            if (android) d.androidParams = new TELREVEXDeviceParametersForAndroid { screenOrientation = 1 };
            if (windows) d.windowsParams = new TELREVEXDeviceParametersForWindows { scrx = 1920, scry = 1080 };
            return d;
        }

        [Fact]
        public void DevicesParameters_round_trip_and_compare()
        {
            TELREVEXDevicesParameters ps = new TELREVEXDevicesParameters();
            ps.parameters.Add(Device(false, true));
            string fname = Path.Combine(dir, "devices.xml");
            ps.write(fname);
            TELREVEXDevicesParameters fromFile = new TELREVEXDevicesParameters().load(fname);
            TELREVEXDevicesParameters fromString = new TELREVEXDevicesParameters().loadFromString(ps.saveToString());
            // compare returns true when the two differ, so false here means the file and string
            // copies match the original.
            Assert.False(ps.parameters[0].compare(fromFile.parameters[0]));
            Assert.False(ps.parameters[0].compare(fromString.parameters[0]));

            Assert.False(Device(true, false).compare(Device(true, false)));
            Assert.False(Device(false, true).compare(Device(false, true)));
            // A block present on one side and absent on the other is a difference, in either
            // order.
            Assert.True(Device(true, false).compare(Device(false, false)));
            Assert.True(Device(false, false).compare(Device(true, false)));
            Assert.True(Device(false, true).compare(Device(false, false)));
            Assert.True(Device(false, false).compare(Device(false, true)));
            TELREVEXDeviceParameters moved = Device(false, true);
            moved.windowsParams.scrx = 1280;
            // Both sides have the same blocks, but scrx 1920 against 1280 is still a difference.
            Assert.True(Device(false, true).compare(moved));
        }

        [Fact]
        public void SiteParam_round_trips_through_file_and_string()
        {
            TELREVEXSiteParam s = new TELREVEXSiteParam();
            s.TELREVEXKey = "key";
            s.rlu = "a,g1";
            s.bookinPolicy = true;
            string fname = Path.Combine(dir, "site.xml");
            s.write(fname);

            // Both routes must restore the key, the rlu text and the policy flag.
            foreach (TELREVEXSiteParam q in new[] { new TELREVEXSiteParam().load(fname), new TELREVEXSiteParam().loadFromString(s.saveToString()) })
            {
                Assert.Equal("key", q.TELREVEXKey);
                Assert.Equal("a,g1", q.rlu);
                Assert.True(q.bookinPolicy);
            }
        }

        [Fact]
        public void Load_gives_null_for_a_missing_file_a_folder_or_a_file_that_does_not_parse()
        {
            string missing = Path.Combine(dir, "missing.xml");
            string notXml = Path.Combine(dir, "not.xml");
            File.WriteAllText(notXml, "not xml");
            // Passing dir checks that a path naming a folder gives null rather than an exception.
            foreach (string f in new[] { missing, dir, notXml })
            {
                Assert.Null(new TELREVEXBookingParam().load(f));
                Assert.Null(new TELREVEXBooking().load(f));
                Assert.Null(new TELREVEXDevicesParameters().load(f));
                Assert.Null(new TELREVEXSiteParam().load(f));
            }
        }

        [Fact]
        public void LoadFromString_gives_null_for_null_or_empty()
        {
            // Both null and empty text give null instead of throwing.
            foreach (string s in new[] { null, "" })
            {
                Assert.Null(new TELREVEXBookingParam().loadFromString(s));
                Assert.Null(new TELREVEXDevicesParameters().loadFromString(s));
                Assert.Null(new TELREVEXSiteParam().loadFromString(s));
            }
        }

        [Fact]
        public void Load_reads_a_bare_root_with_xsi_nil_and_defaults_maxEvents()
        {
            TELREVEXBookingParam p = new TELREVEXBookingParam();
            TELREVEXBookingElt elt = new TELREVEXBookingElt();
            elt.Rooms.Add(NewRoom(3, "Green", ""));
            p.TELREVEXBookingElts.Add(elt);
            string xml = p.saveToString();
            // Replaces the root start tag with one that has no attributes, keeping everything
            // after its closing >.
            int start = xml.IndexOf("<TELREVEXBookingParam");
            xml = xml.Substring(0, start) + "<TELREVEXBookingParam>" + xml.Substring(xml.IndexOf('>', start) + 1);
            xml = xml.Replace("<maxEvents>100</maxEvents>", "");
            // An element still carries xsi:nil after the root lost its attributes, so load must
            // cope with it there.
            Assert.Contains("xsi:nil=\"true\"", xml);
            string fname = Path.Combine(dir, "bare.xml");
            File.WriteAllText(fname, xml);

            TELREVEXBookingParam loaded = new TELREVEXBookingParam().load(fname);

            Assert.Equal("Green", loaded.TELREVEXBookingElts[0].Rooms[0].name);
            Assert.Null(loaded.TELREVEXBookingElts[0].Rooms[0].lastMoveDt);
            // With the element removed, maxEvents comes back as 100.
            Assert.Equal(100, loaded.maxEvents);
        }
    }
}
