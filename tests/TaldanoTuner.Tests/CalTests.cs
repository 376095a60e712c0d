/*
 * Checks the calibration tab: Fill Empty draws lines through the set cells, and disposing the GUI
 * removes its edit panel from the table-set change manager's listeners.
 */
using System.Collections;
using System.Linq;
using PelveFen;
using Xunit;

public class CalTests
{
    [Fact]
    public void FillEmptyDrawsStraightLinesThroughTheSetCellsWithinTheSetMaximum()
    {
        using (GUI gui = new GUI())
        {
            gui.Show();
            CalData data = gui.calTab.data[GUI.EditIndex];
            data.Values[0, 4] = 400;
            data.Values[0, 8] = 800;
            data.Values[0, 20] = 500;
            data.Values[1, 5] = 500;
            // Answers Yes to the confirmation. Row 0 then rises 100 a cell from 0 to 400 at cell
            // 4. It falls 25 a cell from 800 at cell 8 through 500 at cell 20 to 200 at cell 32.
            // Row 1 is expected to stay 0.
            Dialogs.Press(gui.calTab, "click", "Fill Empty", form => Dialogs.Message(form, "Yes"));
            Assert.Equal(new ushort[] { 0, 100, 600, 700, 800, 775, 525, 500, 400, 200 },
                         new ushort[] { data.Values[0, 0], data.Values[0, 1], data.Values[0, 6], data.Values[0, 7], data.Values[0, 8],
                                        data.Values[0, 9], data.Values[0, 19], data.Values[0, 20], data.Values[0, 24], data.Values[0, 32] });
            Assert.Equal(0, data.Values[1, 4]);
            data.Values[2, 30] = 1900;
            data.Values[2, 31] = 1990;
            data.fillEmpty();
            // Carrying on from 1900 and 1990 by 90 would give 2080, so the expected 2000 is the
            // bound.
            Assert.Equal(2000, data.Values[2, 32]);
        }
    }

    [Fact]
    public void AClosedWindowsEditPanelNoLongerFollowsTableSetChanges()
    {
        GUI gui = new GUI();
        CalEditGroup panel = Dialogs.Get<CalEditGroup>(gui.velTab, "calPanel");
        gui.Dispose();
        object manager = typeof(GUI).Assembly.GetType("PelveFen.TableSetChangeMgr").GetMethod("getInstance").Invoke(null, null);
        Assert.DoesNotContain(panel, Dialogs.Get<IEnumerable>(manager, "listeners").Cast<object>());
    }
}
