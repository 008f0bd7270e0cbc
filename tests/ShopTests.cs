/*
 * Drives scene 1, the shop, through the same commands as the game tests: the store button opens
 * it, left and right step through the row of characters, select picks or buys one, and back
 * returns to the game. The checks read the row's positions and sizes, the buttons and texts on the
 * screen, and the saved MoneyCount and SelectedChr values, and one test restarts to see which
 * choices were kept.
 */
using UnityEngine;
using Xunit;

/// <summary>The shop, scene 1, opened with the store button between runs.</summary>
public class ShopTests : FreshStart
{
    [Fact]
    public void BrowsingMovesTheRowOneStepAndHidesTheArrowsAtTheEnds()
    {
        Do("click store", "wait 0.2");
        // The chosen character sits at x 0 with size 22, and the others stand 2 apart at size 12,
        // so each step shifts the whole row by 2.
        Assert.Contains("row: Cube at x 0 size 22, Ball at x 2 size 12, Robot at x 4 size 12, Ghost at x 6 size 12", Host.Screen());
        Assert.Contains("buttons: right, select (green), back", Host.Screen());
        Do("click right", "click right", "click right", "wait 0.2");
        Assert.Contains("ChrName \"Ghost\"", Host.Screen());
        Assert.Contains("row: Cube at x -6 size 12, Ball at x -4 size 12, Robot at x -2 size 12, Ghost at x 0 size 22", Host.Screen());
        // At the last character the right arrow is gone and so is select.
        Assert.Contains("buttons: left, back", Host.Screen());
        Do("click left", "wait 0.2");
        Assert.Contains("Robot at x 0 size 22", Host.Screen());
    }

    [Fact]
    public void TheSelectButtonTellsChosenOwnedAndPrice()
    {
        Do("click store", "wait 0.1");
        Assert.Contains("SelectText \"Selected\"", Host.Screen());
        Do("click right");
        Assert.Contains("SelectText \"Select\"", Host.Screen());
        Assert.Contains("select, back", Host.Screen());
        Do("click right");
        // The third character is not owned, so the button shows its price instead.
        Assert.Contains("SelectText \"300\"", Host.Screen());
    }

    [Fact]
    public void SelectingAnOwnedCharacterChoosesAndSavesIt()
    {
        Do("click store", "click right", "click select");
        Assert.Contains("SelectText \"Selected\", ChrName \"Ball\"", Host.Screen());
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedChr"));
    }

    [Fact]
    public void BuyingTakesThePriceOnlyWithEnoughCoins()
    {
        Do("click store", "click right", "click right", "click select");
        Assert.Contains("SelectText \"300\"", Host.Screen());
        // Without enough coins nothing is bought and no Cash sound plays.
        Assert.DoesNotContain("Cash", Host.Screen());
        Do("click back", "key Q", "click store", "click right", "click right", "click select");
        // Key Q's 2000 coins less the 300 price leave 1700, and the bought character is chosen at
        // once.
        Assert.Contains("Money \"1700\", SelectText \"Selected\"", Host.Screen());
        Assert.Contains("sounds: Cash", Host.Screen());
        Assert.Equal(1700, PlayerPrefs.GetInt("MoneyCount"));
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedChr"));
    }

    [Fact]
    public void BackOpensTheGameWithTheChosenCharacterAndWhatIsLeftIsKept()
    {
        Do("key Q", "click store", "click right", "click right", "click select", "click back");
        Assert.Contains("player Robot:", Host.Screen());
        Assert.Contains("Money \"1700\"", Host.Screen());
        // After a restart, Robot is still chosen and Ball is still owned, since both were saved.
        Restart();
        Do("click store", "click right", "click right");
        Assert.Contains("SelectText \"Selected\", ChrName \"Robot\"", Host.Screen());
        Do("click left");
        Assert.Contains("SelectText \"Select\", ChrName \"Ball\"", Host.Screen());
    }
}
