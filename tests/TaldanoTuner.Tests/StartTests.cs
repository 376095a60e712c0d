/*
 * Checks how the main window is built: its tab and menu titles in order, a Help window for the
 * selected tab that can be reopened after closing, vehicle type choices that retitle the window
 * and are kept in settings, and table-set radio buttons that switch GUI.EditIndex and the title.
 */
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
            // GForce is the first tab, so the first help window is titled for it.
            gui.helpMenuClick(null, null);
            Form help = Application.OpenForms.Cast<Form>().Single(form => form.Text == "Help - GForce");
            help.Close();
            gui.helpMenuClick(null, null);
            // Single demands exactly one help form, so the closed one must not still be listed.
            help = Application.OpenForms.Cast<Form>().Single(form => form.Text.StartsWith("Help - "));
            Assert.Contains("G Comfort Parameters", help.Controls.OfType<TextBox>().Single().Text);
            help.Close();
        }
    }

    [Fact]
    public void ChoosingAVehicleRetitlesTheWindowAndKeepsTheChoice()
    {
        using (GUI gui = new GUI())
        {
            gui.menuVehicleTypeClick(gui.vehicleTypeMenus[1], null);
            Assert.StartsWith("TALDANO Suspension Tuner(VW 3m) - New - ", gui.Text);
            // The choice is kept in the application settings as VehType, not only in the menu.
            Assert.Equal("VW [3 modes]", GalveTra.Properties.Settings.Default.VehType);
            gui.menuVehicleTypeClick(gui.vehicleTypeMenus[0], null);
            Assert.True(gui.vehicleTypeMenus[0].Checked);
        }
    }

    [Fact]
    public void ChoosingATableSetShowsItsTablesUnderItsName()
    {
        using (GUI gui = new GUI())
        {
            // Set 1 is changed before it is selected, so the threshold group showing 30 proves
            // switching reloads the tab from data[EditIndex].
            gui.gforceTab.data[1].Values.LngRate = 30;
            RadioButton[] sets = Dialogs.Get<RadioButton[]>(Dialogs.Get<SettingsTabPage>(gui, "setTab"), "radioEdit");
            sets[1].Checked = true;
            Assert.Equal(1, GUI.EditIndex);
            Assert.EndsWith(" - New - Chassis Sport", gui.Text);
            Assert.Equal(30, Dialogs.Get<GForceThresGroup>(gui.gforceTab, "groupThres").LngRate);
            // EditIndex is static and outlives this GUI, so it is set back to set 0.
            sets[0].Checked = true;
            Assert.Equal(0, GUI.EditIndex);
        }
    }
}
