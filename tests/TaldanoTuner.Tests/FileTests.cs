using System;
using System.IO;
using PelveFen;
using Xunit;

public class FileTests
{
    [Fact]
    public void SaveAsToAPathWithoutBackslashesThenOpenBringsTheTablesBack()
    {
        string path = Path.Combine(Path.GetTempPath(), "tuner-" + Guid.NewGuid().ToString("N"), "tables.aprf");
        string[] saved;
        using (GUI gui = new GUI())
        {
            gui.Show();
            gui.gforceTab.data[1].Values[2, 9] = new byte[] { 1, 2, 3, 200 };
            gui.gforceTab.data[1].Values.LatRate = 33;
            gui.calTab.data[2].Values[3, 32] = 1500;
            gui.brakeTab.data[0].Values[4, 1] = 77;
            gui.velTab.travelGroup.data[2].Values[1, 2] = 321;
            Dialogs.Get<SettingsTabPage>(gui, "setTab").gOutGroup.data.Values.Duration = 125;
            saved = Tables(gui);
            Dialogs.Run(() => gui.saveAsMenuClick(null, null), form => Dialogs.File(form, path));
            Assert.True(File.Exists(path));
            Assert.Contains(" - tables.aprf - ", gui.Text);
        }
        using (GUI gui = new GUI())
        {
            gui.Show();
            Dialogs.Run(() => gui.openMenuClick(null, null), form => Dialogs.File(form, path));
            Assert.Equal(saved, Tables(gui));
            Assert.Contains("tables.aprf", gui.Text);
        }
    }

    /// <summary>
    /// Every table of the three sets, and G Out, as they are saved.
    /// </summary>
    public static string[] Tables(GUI gui)
    {
        string[] tables = new string[25];
        for (int set = 0; set < 3; set++)
        {
            tables[8 * set] = gui.gforceTab.data[set].ToStringSaveData();
            tables[8 * set + 1] = gui.brakeTab.data[set].ToStringSaveData();
            tables[8 * set + 2] = gui.accelTab.data[set].ToStringSaveData();
            tables[8 * set + 3] = gui.speedTab.data[set].ToStringSaveData();
            tables[8 * set + 4] = gui.steerTab.data[set].ToStringSaveData();
            tables[8 * set + 5] = gui.calTab.data[set].ToStringSaveData();
            tables[8 * set + 6] = gui.velTab.data[set].ToStringSaveData();
            tables[8 * set + 7] = gui.velTab.travelGroup.data[set].ToStringSaveData();
        }
        tables[24] = Dialogs.Get<SettingsTabPage>(gui, "setTab").gOutGroup.getDataAsString();
        return tables;
    }
}
