/*
 * Exercises the G-force tab: interpolation along a row, a column or the whole table, left/right
 * mirroring, in-place cell updates in its grid, clamping of cells and rate parameters, and refusal
 * of a read-back run labelled for another page. Cells are indexed Values[x, y], and the tests work
 * on the set at GUI.EditIndex. Press calls a tab handler by name with one button chosen and
 * answers every confirmation with Yes.
 */
using System;
using System.Windows.Forms;
using PelveFen;
using Xunit;

public class GForceTests
{
    static void Press(GForceTabPage tab, string handler, string button)
    {
        // Besides picking the named button, every message box this action opens is answered Yes.
        Dialogs.Press(tab, handler, button, form => Dialogs.Message(form, "Yes"));
    }

    [Fact]
    public void InterpolationFillsBetweenSetCellsAlongTheChosenLines()
    {
        using (GUI gui = new GUI())
        {
            gui.Show();
            GForceData data = gui.gforceTab.data[GUI.EditIndex];
            data.Values[1, 4] = new byte[] { 10, 0, 100, 50 };
            data.Values[5, 4] = new byte[] { 50, 0, 20, 50 };
            data.Values[2, 8] = new byte[] { 10, 10, 10, 10 };
            data.Values[4, 8] = new byte[] { 30, 30, 30, 30 };
            data.Values[7, 0] = new byte[] { 40, 0, 0, 0 };
            data.Values[7, 3] = new byte[] { 10, 0, 0, 0 };
            data.SelectedX = 7;
            data.SelectedY = 4;
            // Only row y = 4 changes: x = 3 lies midway between x = 1 and x = 5, giving (10+50)/2
            // = 30, (0+0)/2 = 0, (100+20)/2 = 60 and 50; x = 0 and x = 6 are outside the set pair
            // and row 8 is not touched.
            Press(gui.gforceTab, "interpolate", "Selected Row");
            Assert.Equal(new byte[] { 30, 0, 60, 50 }, data.Values[3, 4]);
            Assert.Equal(new byte[4], data.Values[0, 4]);
            Assert.Equal(new byte[4], data.Values[6, 4]);
            Assert.Equal(new byte[4], data.Values[3, 8]);
            // Column x = 7 has 40 at y = 0 and 10 at y = 3, so y = 2 is two thirds of the way: 40
            // - 30 * 2/3 = 20.
            Press(gui.gforceTab, "interpolate", "Selected Column");
            Assert.Equal(new byte[] { 20, 0, 0, 0 }, data.Values[7, 2]);
            // Whole Table also fills row 8, where x = 3 lies midway between 10 and 30, giving 20
            // in every corner.
            Press(gui.gforceTab, "interpolate", "Whole Table");
            Assert.Equal(new byte[] { 20, 20, 20, 20 }, data.Values[3, 8]);
        }
    }

    [Fact]
    public void MirroringCopiesOneSideOntoTheOtherWithLeftAndRightCornersSwapped()
    {
        using (GUI gui = new GUI())
        {
            gui.Show();
            GForceData data = gui.gforceTab.data[GUI.EditIndex];
            data.Values[1, 4] = new byte[] { 10, 20, 30, 40 };
            data.Values[5, 4] = new byte[] { 1, 2, 3, 4 };
            data.Values[9, 6] = new byte[] { 5, 6, 7, 8 };
            // Column x maps to 10 - x, so x = 1 is copied to x = 9 with each pair of corners
            // swapped; x = 9 at y = 6 is cleared because its source cell is empty, and the centre
            // x = 5 stays as it is.
            Press(gui.gforceTab, "mirror", "Mirror Left to Right");
            Assert.Equal(new byte[] { 20, 10, 40, 30 }, data.Values[9, 4]);
            Assert.Equal(new byte[4], data.Values[9, 6]);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, data.Values[5, 4]);
            data.Values[8, 0] = new byte[] { 5, 6, 7, 8 };
            Press(gui.gforceTab, "mirror", "Mirror Right to Left");
            // Right to Left copies x = 8 onto x = 2 with the same pairwise swap.
            Assert.Equal(new byte[] { 6, 5, 8, 7 }, data.Values[2, 0]);
        }
    }

    [Fact]
    public void UpdatingACellLeavesTheOtherCellsOfItsRowInTheirColumns()
    {
        using (GUI gui = new GUI())
        {
            gui.Show();
            DataGridView grid = Dialogs.Get<DataGridView>(gui.gforceTab, "grid");
            ShockEditGroup panel = Dialogs.Get<ShockEditGroup>(gui.gforceTab, "shockPanel");
            grid.CurrentCell = grid[6, 3];
            panel.EditPanel = new byte[] { 100, 100, 100, 100 };
            // Click is called directly with the panel's Update button, acting on the grid's
            // current cell.
            Dialogs.Call(gui.gforceTab, "click", Dialogs.Button(panel, "Update"), EventArgs.Empty);
            DataGridViewCell set = grid[6, 3];
            grid.CurrentCell = grid[2, 3];
            panel.EditPanel = new byte[] { 10, 10, 10, 10 };
            Dialogs.Call(gui.gforceTab, "click", Dialogs.Button(panel, "Update"), EventArgs.Empty);
            // After a second update in the same row, the row still has its 11 cells and column 6
            // holds the very same cell object, so an update touches only its own cell.
            Assert.Equal(11, grid.Rows[3].Cells.Count);
            Assert.Same(set, grid[6, 3]);
        }
    }

    [Fact]
    public void CellsAndParametersStayWithinWhatTheTabCanShow()
    {
        // Values are passed in the order the properties are compared below; rates above 200 and
        // cell bytes above 200 come back as 200, 255 stays as the trigger, and 5000 becomes 1000.
        GForce table = new GForce(255, 201, 200, 255, 5000);
        table[0, 0] = new byte[] { 255, 200, 199, 0 };
        Assert.Equal(new byte[] { 200, 200, 199, 0 }, table[0, 0]);
        Assert.Equal(new object[] { (byte)200, (byte)200, (byte)200, (byte)255, (ushort)1000 },
                     new object[] { table.LngRate, table.LatRate, table.MaxRate, table.RateTrigger, table.MixingPercent });
    }

    [Fact]
    public void AReadBackRunOfAnotherPageIsRefused()
    {
        string[] run = new GForce(0, 0, 0, 0, 0).sendGetArray();
        // Only the first entry, which names the page, is changed, so the rest of the run is valid
        // and the page label alone must cause the TypeLoadException.
        run[0] = "P7";
        Assert.Throws<TypeLoadException>(() => new GForceData().overwriteValues(run));
    }
}
