/*
 * Starts the add-in in a fresh session and checks its toolbar. A normal start shows one
 * initialization message and adds a single command bar whose eight buttons are wired to named
 * click handlers in a fixed order. Deleting any one of the four data files instead yields only
 * that file's error message and no command bar.
 */
using System.IO;
using System.Linq;
using Microsoft.Office.Core;
using Xunit;

namespace RiskTool.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartAddsTheToolbarWithEightWiredButtons()
        {
            Session session = new Session();
            session.Start();

            Assert.Equal(new[] { "RiskTool AddIn Version 8.00 Initialized" }, session.Messages);
            CommandBar bar = session.Host.ProjectApplication.CommandBars.Single();
            string[] handlers = bar.Controls.Cast<CommandBarButton>().Select(b => b.ClickHandlers.Single().Method.Name).ToArray();
            Assert.Equal(new[] { "firstButtony_Click", "ButtonClick1", "ButtonClickx", "firstButtonx2_Click", "firstButtonx3_Click",
                "ButtonClick2", "ButtonClick3", "ButtonClick4" }, handlers);
        }

        [Theory]
        [InlineData("RTV.sys", "RiskTool System File Error")]
        [InlineData("RiskTool.sys", "RiskTool Language File Error")]
        [InlineData("Import_Groups.csv", "Activity Group File Error")]
        [InlineData("Import_Questions.csv", "Parameter Questions File Error")]
        public void MissingDataFileStopsTheToolbarWithItsMessage(string file, string message)
        {
            Session session = new Session();
            // The file is removed before Start, so the add-in meets its absence while loading.
            File.Delete(session.DataFile(file));
            session.Start();

            Assert.Equal(new[] { message }, session.Messages);
            Assert.Empty(session.Host.ProjectApplication.CommandBars);
        }
    }
}
