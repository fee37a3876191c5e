using System.Drawing;
using Xunit;

namespace VALRIDOR.Tests
{
    public class AnalysisTests : VALRIDORTest
    {
        // spots of 197 and 119 at their peaks, of 497 and 517 pixels, the brighter one steeper
        [Theory]
        [InlineData("minAmpEdit=150")]
        [InlineData("minPixelsEdit=510")]
        [InlineData("maxPixelsEdit=505")]
        [InlineData("minGradAmpEdit=20")]
        [InlineData("minGradAmpEdit=8", "minPxVsGAEdit=65")]
        public void EachAcceptanceFilterDropsOneOfTwoSpots(params string[] settings)
        {
            TwoSpots();
            Assert.Equal(1, Run(settings));
        }

        // the saddle between the two peaks is at half their height
        [Theory]
        [InlineData(40, 2)]
        [InlineData(85, 1)]
        public void TouchingSpotsMergeWhenTheirBorderReachesBackEdit(int backEdit, int objects)
        {
            Image("touch.png", (30, 30, 6, Color.FromArgb(200, 200, 200)), (50, 30, 6, Color.FromArgb(200, 200, 200)));
            Assert.Equal(objects, Run("BackEdit=" + backEdit));
        }

        // a yellow, a green and a blue spot
        [Theory]
        [InlineData(0, 1)]
        [InlineData(1, 3)]
        [InlineData(3, 2)]
        [InlineData(4, 1)]
        public void ChannelChoosesTheAmplitude(int channel, int objects)
        {
            Image("rgb.png", (15, 30, 4, Color.FromArgb(200, 200, 0)), (40, 30, 4, Color.FromArgb(0, 200, 0)),
                (65, 30, 4, Color.FromArgb(0, 0, 255)));
            Assert.Equal(objects, Run("channelTypeRG=" + channel));
        }
    }
}
