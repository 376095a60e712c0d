using System.Windows.Forms;
using PelveFen;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheMainWindowHoldsItsEightTabs()
    {
        using (GUI gui = new GUI())
        {
            TabControl tabs = (TabControl)gui.Controls[1];
            Assert.Equal(8, tabs.TabCount);
        }
    }
}
