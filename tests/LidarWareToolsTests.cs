/*
 * Checks the tool library with xUnit. GPSToMars is tested with a point inside the rectangle and
 * one in Paris, and GeoHelper with the London–Paris distance. ToInt32Array is checked against
 * hand-packed bytes. Serializer writes a list to a temporary file and reads it back. Each test
 * builds its own input and shares no state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LidarWare.Tools;
using PMTAnalysLib;
using Xunit;

namespace LidarWare.Tools.Tests
{
    public class GPSToMarsTests
    {
        [Fact]
        public void PointInChinaMovesSomeHundredsOfMetresAndKeepsAltitude()
        {
            var mars = GPSToMars.ToMars(new GeoLocation(116.3975f, 39.9087f, 50f));

            // Degree differences become metres at about 111320 m per degree, with longitude shrunk
            // by the cosine of the latitude. The shift must come out between 100 and 1000 m.
            double north = (mars.Latitude - 39.9087) * 111320;
            double east = (mars.Longitude - 116.3975) * 111320 * Math.Cos(39.9087 * Math.PI / 180);
            double moved = Math.Sqrt(north * north + east * east);
            Assert.InRange(moved, 100, 1000);
            Assert.Equal(50f, mars.Altitude);
        }

        [Fact]
        public void PointOutsideChinaStays()
        {
            double lat, lng;
            GPSToMars.Transform(48.8566, 2.3522, out lat, out lng);

            // Exact equality holds because Transform copies the inputs when the point lies outside
            // the rectangle.
            Assert.Equal(48.8566, lat);
            Assert.Equal(2.3522, lng);
        }
    }

    public class GeoHelperTests
    {
        [Fact]
        public void LondonToParisIsAbout344Kilometres()
        {
            var london = new GeoLocation(-0.1278f, 51.5074f, 0);
            var paris = new GeoLocation(2.3522f, 48.8566f, 0);

            // The range allows ±1 km around 343.5 km for the spherical model.
            Assert.InRange(GeoHelper.GetDistance(london, paris), 342.5, 344.5);
        }
    }

    public class ByteArrayExtensionsTests
    {
        [Fact]
        public void ReadsFourBytesAValueLittleEndian()
        {
            // Four values plus one trailing byte. 0xFF four times reads as −1 and 0,1,0,0 as 256.
            // The leftover 9 is dropped, leaving four ints.
            var bytes = new byte[] { 1, 0, 0, 0, 0xFF, 0xFF, 0xFF, 0xFF, 0, 1, 0, 0, 0x78, 0x56, 0x34, 0x12, 9 };

            Assert.Equal(new[] { 1, -1, 256, 0x12345678 }, bytes.ToInt32Array());
        }
    }

    public class SerializerTests
    {
        /// <summary>
        /// XmlSerializer needs a public type with a parameterless constructor and public read-write
        /// properties, which Station provides.
        /// </summary>
        public class Station
        {
            public int Index { get; set; }
            public string SiteName { get; set; }
            public float Lat { get; set; }
        }

        [Fact]
        public void RoundTripsAListThroughAFile()
        {
            // GetTempFileName creates an empty file, which File.Create in ToXMLFile truncates. The
            // finally block removes it even when an assertion fails.
            var path = Path.GetTempFileName();
            try
            {
                var list = new List<Station> { new Station { Index = 1, SiteName = "站点", Lat = 39.9f }, new Station { Index = 2, SiteName = "B" } };
                Serializer.ToXMLFile(list, path);

                var read = Serializer.FromXMLFile<List<Station>>(path);

                Assert.Equal(2, read.Count);
                Assert.Equal("站点", read[0].SiteName);
                Assert.Equal(39.9f, read[0].Lat);
                Assert.Equal(2, read[1].Index);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
