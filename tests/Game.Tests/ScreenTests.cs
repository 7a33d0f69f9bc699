/*
 * Checks that the main screen's top bar reads "Lv.1" and that the menu list has a second cell.
 */
using FairyGUI;
using Xunit;

[Collection("Game")]
public class ScreenTests {
    [Fact]
    public void MainScreenShowsTopBarAndMenu() {
        Assert.Equal("Lv.1", ((GTextField)GameFixture.Find("EducationAdapterNode/adapterNode/topNode/levelLabel")).text);
        Assert.NotNull(GameFixture.Find("EducationAdapterNode/adapterNode/cellList/1"));
    }
}
