/*
 * Drives the console entry point on prepared folders and checks the object count, the files
 * written to Objetos, the console log and the colours set by parameter.
 */
using System;
using System.Drawing;
using System.IO;
using ObbeTec;
using Xunit;

namespace VALRIDOR.Tests
{
    public class ConsoleTests : VALRIDORTest
    {
        [Fact]
        public void RunWithoutArgumentsSavesEachSpotAsAnObject()
        {
            TwoSpots();
            Assert.Equal(0, Main());
            Assert.Equal(2, Options.numberObj);
            String output = Path.Combine(dir, "Objetos");
            Assert.True(File.Exists(Path.Combine(output, "two.png")));
            Assert.Equal(3, File.ReadAllLines(Path.Combine(output, "two_peaks.txt")).Length);
            Assert.Contains("VALRIDOR found 2 objects", File.ReadAllLines(Path.Combine(output, "VALRIDOR_console.txt")));
        }

        [Fact]
        public void FolderWithoutImageGivesNoObject()
        {
            // With no image written to the folder, the scan finds nothing and the count stays 0.
            Assert.Equal(0, Main());
            Assert.Equal(0, Options.numberObj);
            Assert.Contains("No image found in " + dir, Options.outputMsg);
        }

        [Fact]
        public void ColoursSetByParameterMarkTheOutputAndUnknownOnesAreRefused()
        {
            TwoSpots();
            Assert.Equal(0, Main("-p", "contourColor=Red", "maximumColor=Yellow"));
            using (Bitmap result = new Bitmap(Path.Combine(dir, "Objetos", "two.png")))
            {
                // The peak marker is drawn last, so (20, 30) must read the maximum colour, while
                // (20, 18) is expected to lie on a contour.
                Assert.Equal(Color.Yellow.ToArgb(), result.GetPixel(20, 30).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), result.GetPixel(20, 18).ToArgb());
            }
            // An unknown colour name makes Main return -1.
            Assert.Equal(-1, Main("-p", "contourColor=NoSuchColour"));
        }
    }
}
