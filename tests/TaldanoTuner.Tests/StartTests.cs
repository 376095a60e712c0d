using System.Linq;
using System.Windows.Forms;
using PelveFen;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheMainWindowHoldsItsEightTabsAndThreeMenus()
    {
        using (GUI gui = new GUI())
        {
            TabControl tabs = gui.Controls.OfType<TabControl>().Single();
            Assert.Equal(new[] { "GForce", "Brake", "Accel", "Speed", "Steering", "Shock Calibration", "Velocity", "Settings" },
                         tabs.TabPages.Cast<TabPage>().Select(tab => tab.Text));
            Assert.Equal(new[] { "File", "Tools", "Help" }, gui.Menu.MenuItems.Cast<MenuItem>().Select(menu => menu.Text));
        }
    }

    [Fact]
    public void HelpOpensForTheSelectedTabAndOpensAgainAfterClosing()
    {
        using (GUI gui = new GUI())
        {
            gui.helpMenuClick(null, null);
            Form help = Application.OpenForms.Cast<Form>().Single(form => form.Text == "Help - GForce");
            help.Close();
            gui.helpMenuClick(null, null);
            help = Application.OpenForms.Cast<Form>().Single(form => form.Text.StartsWith("Help - "));
            Assert.Contains("G Comfort Parameters", help.Controls.OfType<TextBox>().Single().Text);
            help.Close();
        }
    }
}
