/*
 * Checks that a savefile slot survives a save and load, and that triggers are judged against the
 * static savefile state held by SavefileManager. The value comparison tests, the switch tests and
 * the rule for picking a trigger from a list all read that state. Test parallelization is switched
 * off for the whole assembly because these tests and the story test all read and write that one
 * shared state.
 */
using System.Collections.Generic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SavefileTests
{
    [Fact]
    public void SavedSlotLoadsBack()
    {
        var data = new SavefileData { location = "02_Salloon", xPos = -3.5f, yPos = -0.5f, towards = -1 };
        data.switchs["get_email"] = true;
        data.values["visits"] = 3;
        SavefileManager.Save(data, 1);

        SavefileData loaded = SavefileManager.LoadSavefile(1);

        Assert.True(loaded.switchs["get_email"]);
        Assert.Equal(3, loaded.values["visits"]);
        Assert.Equal("02_Salloon", loaded.location);
        Assert.Equal(-3.5f, loaded.xPos);
        Assert.Equal(-0.5f, loaded.yPos);
        Assert.Equal(-1f, loaded.towards);
        // A slot that was never saved loads as null, not as an empty savefile.
        Assert.Null(SavefileManager.LoadSavefile(99));
    }
}

public class TriggerTests
{
    /// <summary>
    /// Every test starts from a new savefile with count set to 2, so each theory row below is
    /// compared against 2.
    /// </summary>
    public TriggerTests()
    {
        SavefileManager.savefileData = new SavefileData();
        SavefileManager.SetValue("count", 2);
    }

    [Theory]
    [InlineData("=", 2, true)]
    [InlineData("=", 3, false)]
    [InlineData(">", 1, true)]
    [InlineData(">", 2, false)]
    [InlineData(">=", 2, true)]
    [InlineData(">=", 3, false)]
    [InlineData("<", 3, true)]
    [InlineData("<", 2, false)]
    [InlineData("<=", 2, true)]
    [InlineData("<=", 1, false)]
    [InlineData("!=", 1, true)]
    [InlineData("!=", 2, false)]
    [InlineData("==", 2, false)]
    public void ValueEventComparesTheSavedCounter(string symbol, int value, bool holds)
    {
        Assert.Equal(holds, new TriggerValueEvent("count", symbol, value).Check());
    }

    [Fact]
    public void LastAddedTriggerThatHoldsWins()
    {
        // Before fc_game is set, both the null-events trigger and the empty-list trigger hold, and
        // the later one, "empty", runs. After fc_game is set, "fc_game" runs instead. "email"
        // never runs because get_email is never set.
        var order = new List<string>();
        var triggers = new List<Trigger>
        {
            new Trigger(null, () => order.Add("first")),
            new Trigger(new List<TriggerEvent> { new TriggerSwitchEvent("get_email", true) }, () => order.Add("email")),
            new Trigger(new List<TriggerEvent>(), () => order.Add("empty")),
            new Trigger(new List<TriggerEvent> { new TriggerSwitchEvent("fc_game", true) }, () => order.Add("fc_game")),
        };

        TriggerManager.GetEstablishTrigger(triggers).Handle();
        SavefileManager.SetSwitch("fc_game", true);
        TriggerManager.GetEstablishTrigger(triggers).Handle();

        Assert.Equal(new[] { "empty", "fc_game" }, order);
        // An empty list yields no trigger, while a null event list counts as satisfied.
        Assert.Null(TriggerManager.GetEstablishTrigger(new List<Trigger>()));
        Assert.True(TriggerManager.CheckTriggers(null));
    }

    [Fact]
    public void TriggerWithoutActionStillBlocksTheOnesBelow()
    {
        bool ran = false;
        // Both triggers hold, so the later one is picked even though it has no action, and the
        // first action never runs.
        var triggers = new List<Trigger> { new Trigger(null, () => ran = true), new Trigger(null) };

        TriggerManager.GetEstablishTrigger(triggers).Handle();

        Assert.False(ran);
    }
}
