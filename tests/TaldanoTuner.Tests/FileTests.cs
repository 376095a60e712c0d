/*
 * Drives the real File menu handlers of GUI and checks three things: a Save As then Open round
 * trip, a file that holds only some tables, and an unsaved-changes state that lasts until a write
 * succeeds. Dialogs.Run calls a handler and answers each form it opens, either with a path or by
 * pressing a button whose text is chosen from the form's title. Tables flattens every set, plus G
 * Out, into one array so two whole states can be compared in a single assertion.
 */
using System;
using System.IO;
using System.Linq;
using PelveFen;
using Xunit;

public class FileTests
{
    [Fact]
    public void SaveAsToAPathWithoutBackslashesThenOpenBringsTheTablesBack()
    {
        // A new GUID-named folder for each run keeps runs apart; nothing here creates that folder
        // before the save.
        string path = Path.Combine(Path.GetTempPath(), "tuner-" + Guid.NewGuid().ToString("N"), "tables.aprf");
        string[] saved;
        using (GUI gui = new GUI())
        {
            gui.Show();
            // The changes are spread over sets 0, 1 and 2 and over several tabs, so the round trip
            // proves every set is written and not only the one being edited.
            gui.gforceTab.data[1].Values[2, 9] = new byte[] { 1, 2, 3, 200 };
            gui.gforceTab.data[1].Values.LatRate = 33;
            gui.calTab.data[2].Values[3, 32] = 1500;
            gui.brakeTab.data[0].Values[4, 1] = 77;
            gui.velTab.travelGroup.data[2].Values[1, 2] = 321;
            Dialogs.Get<SettingsTabPage>(gui, "setTab").gOutGroup.data.Values.Duration = 125;
            // The snapshot is taken before saving, so the later comparison is against what was in
            // memory at save time.
            saved = Tables(gui);
            Dialogs.Run(() => gui.saveAsMenuClick(null, null), form => Dialogs.File(form, path));
            Assert.True(File.Exists(path));
            Assert.Contains(" - tables.aprf - ", gui.Text);
        }
        // A fresh GUI starts with default tables, so the equality below can pass only if Open
        // loaded the file.
        using (GUI gui = new GUI())
        {
            gui.Show();
            Dialogs.Run(() => gui.openMenuClick(null, null), form => Dialogs.File(form, path));
            Assert.Equal(saved, Tables(gui));
            Assert.Contains("tables.aprf", gui.Text);
        }
    }

    [Fact]
    public void OpeningAFileWithMissingTablesRetriesItsOwnDataAndAbortKeepsTheOldFile()
    {
        string path = Path.Combine(Path.GetTempPath(), "tuner-" + Guid.NewGuid().ToString("N"), "part.aprf");
        string[] saved;
        using (GUI gui = new GUI())
        {
            // This window is never shown; it only supplies the default tables with one changed
            // cell to build the file and the expected values.
            gui.gforceTab.data[0].Values[2, 9] = new byte[] { 1, 2, 3, 200 };
            saved = Tables(gui);
        }
        // Only the first set: the file format's own compression, as Save writes it.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
        {
            // Compress is reached by reflection on the GUI assembly and gets set 0's eight strings
            // joined by newlines; BinaryWriter.Write(string) length-prefixes the result.
            writer.Write((string)typeof(GUI).Assembly.GetType("PelveFen.FileUtils").GetMethod("Compress").Invoke(null, new object[] { string.Join("\n", saved.Take(8)) }));
        }
        using (GUI gui = new GUI())
        {
            gui.Show();
            // step hands out the answers in order, so the Null Data Warning must appear twice:
            // once answered Retry, which reads the same short file again, then Ignore.
            string[] answers = { "Retry", "Ignore" };
            int step = 0;
            Dialogs.Run(() => gui.openMenuClick(null, null), form => form.Text == "Null Data Warning" ? Dialogs.Message(form, answers[step++]) : Dialogs.File(form, path));
            // After Ignore, set 0's G-force table holds exactly what the file held.
            Assert.Equal(saved[0], gui.gforceTab.data[0].ToStringSaveData());
            Assert.Contains(" - part.aprf - ", gui.Text);
        }
        using (GUI gui = new GUI())
        {
            gui.Show();
            // This edit makes Open first ask about unsaved changes; "No" lets it go on to the
            // short file, and "Abort" there must leave the title on New.
            gui.brakeTab.data[0].Values[4, 1] = 77;
            Dialogs.Run(() => gui.openMenuClick(null, null), form => form.Text == "Unsaved Changes" ? Dialogs.Message(form, "No")
                                                                    : form.Text == "Null Data Warning" ? Dialogs.Message(form, "Abort") : Dialogs.File(form, path));
            Assert.Contains(" - New - ", gui.Text);
            // Clearing Seen isolates the next call; New raising only Unsaved Changes shows the
            // brake edit is still counted unsaved after the aborted open.
            Dialogs.Seen.Clear();
            Dialogs.Run(() => gui.newMenuClick(null, null), form => Dialogs.Message(form, "No"));
            Assert.Equal(new[] { "Unsaved Changes" }, Dialogs.Seen.Select(seen => seen.Split(':')[0]));
        }
    }

    [Fact]
    public void ChangesStayUnsavedUntilTheyAreWritten()
    {
        using (GUI gui = new GUI())
        {
            gui.Show();
            Dialogs.Seen.Clear();
            gui.velTab.travelGroup.data[1].Values[1, 2] = 321;
            // Answering No to the unsaved prompt lets New go ahead, so the LatRate edit below is
            // the only pending change.
            Dialogs.Run(() => gui.newMenuClick(null, null), form => Dialogs.Message(form, "No"));
            gui.gforceTab.data[0].Values.LatRate = 33;
            // No file can be made in /sys, even as root.
            Dialogs.Run(() => gui.saveAsMenuClick(null, null), form => Dialogs.File(form, "/sys/tables.aprf"));
            // The failed write under /sys raised Write Error, and this second prompt shows that
            // the LatRate edit stayed unsaved.
            Dialogs.Run(() => gui.newMenuClick(null, null), form => Dialogs.Message(form, "No"));
            // Split(':')[0] keeps the text before the first colon of each recorded entry, and that
            // text is compared with the dialog titles.
            Assert.Equal(new[] { "Unsaved Changes", "Write Error", "Unsaved Changes" }, Dialogs.Seen.Select(seen => seen.Split(':')[0]));
        }
    }

    /// <summary>
    /// Every table of the three sets, and G Out, as they are saved.
    /// </summary>
    public static string[] Tables(GUI gui)
    {
        // There are 25 slots: each set fills eight in a row starting at 8 * set, so the three sets
        // fill 0 to 23; for example, set 2's brake table lands in 17, and G Out takes 24.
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
        // G Out is a single group found on the tab named "setTab", and it is read with
        // getDataAsString rather than ToStringSaveData.
        tables[24] = Dialogs.Get<SettingsTabPage>(gui, "setTab").gOutGroup.getDataAsString();
        return tables;
    }
}
