/*
 * Opens the Parameters form from the toolbar, types into its numbered text boxes and checks both
 * the static values of the add-in's GC class and the RTV.sys data file. One test saves a run count
 * and shows that it is read back at the next start. The other shows that refused input keeps the
 * form open and leaves the file unchanged byte for byte.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace RiskTool.Tests
{
    public class ParameterTests
    {
        static TextBox Box(Form form, int i)
        {
            return Session.Field<TextBox>(form, "TxtBx" + i);
        }

        static void Click(Form form, string button)
        {
            Session.Field<Button>(form, button).PerformClick();
        }

        static object GC(string name)
        {
            // Reads a static property of the add-in's GC class through reflection, so the asserts
            // compare against boxed values.
            return typeof(ThisAddIn).Assembly.GetType("RiskTool.GC").GetProperty(name).GetValue(null);
        }

        [Fact]
        public void SavedRunCountIsReadBackAtTheNextStart()
        {
            Session session = new Session();
            session.Start();
            string shown = null;
            session.Answer = form =>
            {
                if (form.GetType().Name != "ParameterForm") return false;
                shown = Box(form, 0).Text;
                Box(form, 0).Text = "250";
                Click(form, "Bttn0");
                return true;
            };
            session.Button("Parameters").Execute();

            Assert.Equal("1000", shown);
            Assert.Equal(250, GC("mv_max_nrs"));
            // Clearing the value in memory before restarting proves that the 250 seen afterwards
            // comes from the file.
            typeof(ThisAddIn).Assembly.GetType("RiskTool.GC").GetProperty("mv_max_nrs").SetValue(null, 0);
            session.Start();
            Assert.Equal(250, GC("mv_max_nrs"));
            Assert.Equal(1, GC("mv_custnrfield_AG"));
            Assert.Equal(61, File.ReadAllLines(session.DataFile("RTV.sys")).Length);
        }

        [Theory]
        [InlineData(3, "1", "Duplicate fields are not allowed")]
        [InlineData(0, "3000000000", "Input too large")]
        public void RefusedInputLeavesTheFile(int box, string text, string message)
        {
            Session session = new Session();
            session.Start();
            byte[] before = File.ReadAllBytes(session.DataFile("RTV.sys"));
            bool stillOpen = false;
            session.Answer = form =>
            {
                if (form.GetType().Name != "ParameterForm") return false;
                Box(form, box).Text = text;
                Click(form, "Bttn0");
                // This is read before Bttn1 is pressed, so it shows the state that Bttn0 left.
                stillOpen = form.Visible;
                Click(form, "Bttn1");
                return true;
            };
            session.Button("Parameters").Execute();

            Assert.True(stillOpen);
            Assert.Contains(message, session.Messages);
            Assert.Equal(before, File.ReadAllBytes(session.DataFile("RTV.sys")));
        }
    }
}
