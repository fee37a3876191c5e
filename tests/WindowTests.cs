/*
 * Checks that the form's run button analyses again with changed options and that its save button
 * writes them to the options file.
 */
using System.Windows.Forms;
using ObbeTec;
using Xunit;

namespace VALRIDOR.Tests
{
    public class WindowTests : VALRIDORTest
    {
        [Fact]
        public void RunButtonAnalysesAgainAndShowsTheCount()
        {
            Image("touch.png", (30, 30, 6, System.Drawing.Color.White), (50, 30, 6, System.Drawing.Color.White));
            ObbeTec.ObbeTec gRes = new ObbeTec.ObbeTec(true);
            string shown = null, first = null;
            // The tick runs after the form is shown. It sets BackEdit to 40, runs again, saves and
            // closes the form, and the test expects the constructor below to return only after
            // that.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                first = Options.form.numberObjsTB.Text;
                Options.BackEdit = 40;
                Options.form.runButton.PerformClick();
                shown = Options.form.numberObjsTB.Text;
                Options.form.saveButton.PerformClick();
                Options.form.Close();
            };
            timer.Start();
            new VALRIDORConfigForm(gRes);
            Assert.Null(Options.form);
            Assert.Equal("1", first);
            Assert.Equal("2", shown);
            // BackEdit is reset first, so the 40 read back must come from the saved file.
            Options.BackEdit = 0;
            Assert.True(Options.LoadConfig("VALRIDOR_options.xml"));
            Assert.Equal(40, Options.BackEdit);
        }
    }
}
