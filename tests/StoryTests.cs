/*
 * Plays chapter one from start to finish through Host by walking to x positions and surveying
 * there. After each step it checks switches and the current map. Host and SavefileManager keep
 * their state between steps, so the order of steps matters. Each survey depends on switches set by
 * the ones before it.
 */
using Xunit;

public class StoryTests
{
    [Fact]
    public void TheWholeStoryPlaysToTheNotice()
    {
        Host.Start("Game");
        Host.Idle();
        Assert.True(SavefileManager.GetSwitch("fc_game"));

        Host.WalkTo(-4.3f);
        Host.Survey();
        Assert.True(SavefileManager.GetSwitch("get_email"));
        Assert.Equal("01_AceRoomChange", Host.Map);

        Host.WalkTo(-2.0f);
        Host.Survey();
        Host.WalkTo(-0.2f);
        Host.Survey();
        Host.WalkTo(2.0f);
        Host.Survey();
        Host.WalkTo(3.4f);
        Host.Survey();
        // The four surveys just before this line, made in the first room, together set
        // MAP_01_ALL_SURVEY.
        Assert.True(SavefileManager.GetSwitch("MAP_01_ALL_SURVEY"));

        Host.WalkTo(-3.8f);
        Host.Survey();
        Assert.Equal("02_Salloon", Host.Map);
        Assert.True(SavefileManager.GetSwitch("map_02_sister_room"));

        Host.WalkTo(-6.0f);
        Host.Survey();
        Assert.Equal("03_UtilityRoom", Host.Map);
        Host.WalkTo(0f);
        Host.Survey();
        Assert.True(SavefileManager.GetSwitch("map_02_paper"));
        Host.WalkTo(3.4f);
        Host.Survey();
        Assert.Equal("02_Salloon", Host.Map);
        Assert.True(SavefileManager.GetSwitch("map_02_knock_out_door"));

        Host.WalkTo(2.5f);
        Host.Survey();
        Assert.True(SavefileManager.GetSwitch("map_02_strange_event"));

        // Surveying at -6.0 again, now after the strange event, ends the visit and moves to the
        // utility room.
        Host.WalkTo(-6.0f);
        Host.Survey();
        Assert.True(SavefileManager.GetSwitch("map_02_tong_visit_end"));
        Assert.Equal("03_UtilityRoom", Host.Map);

        Host.WalkTo(3.4f);
        Host.Survey();
        Host.WalkTo(-7.8f);
        Host.Survey();
        Host.Idle();
        Assert.True(SavefileManager.GetSwitch("map_01_wait_night"));
        // The chapter ends when this closing notice appears among the texts shown.
        Assert.Contains("第一章完。感谢游玩！", Host.Texts());
    }
}
