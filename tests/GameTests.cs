/*
 * Drives the story scene through Host as a player would, one frame at a time: each test calls
 * Host.Start for a clean game, presses keys for a set number of frames, then checks the current
 * map, the player's transform, save switches, dialog fields and the texts on screen. Host.Idle
 * runs between steps to press through any open dialog and wait until the player may move again, so
 * most checks run on a game at rest. SurveyFirstLine and StartInChangedRoom hold key sequences
 * that several tests repeat, and SwitchedNPC is a minimal NPC whose one event depends on a switch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    // Opens the dialog of the object the player touches and shows its first line whole.
    static void SurveyFirstLine()
    {
        // Each Host.Press holds Z for one frame and then releases it, so these count as two
        // separate presses rather than one held key.
        Host.Press(KeyCode.Z);
        Host.Press(KeyCode.Z);
        Host.Run(2);
    }

    /// <summary>
    /// Starts the story, lets Idle press through the opening dialog, then calls GoToMap with -2.8,
    /// -0.8 and 1, and idles again so any dialog the new room starts is finished before the test
    /// acts.
    /// </summary>
    static void StartInChangedRoom()
    {
        Host.Start("Game");
        Host.Idle();
        MapManager.GoToMap("01_AceRoomChange", -2.8f, -0.8f, 1f);
        Host.Idle();
    }

    [Fact]
    public void StartOpensTheFirstRoomAndPlaysTheFailDialog()
    {
        // Only two frames run, so the opening dialog is still open when the room and the player
        // are checked.
        Host.Start("Game");
        Host.Run(2);

        Assert.Equal("01_AceRoom", Host.Map);
        // Positions are compared as the text that Vector3.ToString gives, so the check follows
        // that formatting rather than exact float equality.
        Assert.Equal(new Vector3(0, -0.8f, -1).ToString(), Host.Player.position.ToString());
        Assert.Equal(-1, Host.Player.localScale.x);
        Assert.NotNull(Host.Find<Dialog>());
        // Idle presses Z through the opening dialog, and the fc_game switch must be set once that
        // dialog has ended.
        Host.Idle();
        Assert.True(SavefileManager.GetSwitch("fc_game"));
    }

    [Fact]
    public void WalkingMovesTurnsAndIsSaved()
    {
        Host.Start("Game");
        Host.Idle();

        // Holding right for 10 frames must carry the player past x 0.5, turn it to scale 1, bring
        // the camera to the same x and store that x in the save.
        Host.Press(KeyCode.RightArrow, 10);
        Host.Run(2);
        Transform camera = GameObject.Find("Main Camera").transform;
        Assert.True(Host.Player.position.x > 0.5f);
        Assert.Equal(1, Host.Player.localScale.x);
        Assert.Equal(Host.Player.position.x, camera.position.x);
        Assert.Equal(Host.Player.position.x, SavefileManager.GetCurrentSavefile().xPos);

        // Two frames of left are enough to turn the player and save the facing as -1.
        Host.Press(KeyCode.LeftArrow, 2);
        Assert.Equal(-1, Host.Player.localScale.x);
        Assert.Equal(-1, SavefileManager.GetCurrentSavefile().towards);

        // A player scaled by 2 keeps its size when placed again with an unchanged facing.
        Host.Player.localScale = new Vector3(2, 2, 1);
        // After both placements the x scale is -2: the size of 2 is kept, the saved facing of -1
        // is applied, and the second call does not flip it back.
        MapManager.SetPlayerPosition(0, -0.8f);
        MapManager.SetPlayerPosition(0, -0.8f);
        Assert.Equal(-2, Host.Player.localScale.x);
        Assert.Equal(-1, SavefileManager.GetCurrentSavefile().towards);
    }

    [Fact]
    public void SurveyRunsTheEventThenTheAlreadySurveyedLine()
    {
        StartInChangedRoom();
        // From x -2.8 this walks right until x reaches -2.0, beside the machine.
        Host.WalkTo(-2.0f);
        // A trigger with no event beside the machine is not offered.
        var plain = new GameObject("Plain");
        plain.AddComponent<BoxCollider2D>().isTrigger = true;
        plain.transform.SetParent(Host.Player.parent);
        // The extra trigger sits under the player's parent at the player's own position, so it
        // overlaps the player; one frame runs before the survey.
        plain.transform.position = Host.Player.position;
        Host.Run(1);

        // The first survey runs the machine's event and sets its switch; the second, made through
        // SurveyFirstLine, shows the line for an object that was already surveyed.
        Host.Survey();
        Assert.True(SavefileManager.GetSwitch("MAP_01_FC_MACHINE"));
        SurveyFirstLine();
        Assert.Contains("这里已经调查过了。", Host.Texts());
    }

    [Fact]
    public void ChoicePanelListsBothObjectsWrapsAndRunsTheChosenOne()
    {
        StartInChangedRoom();
        // At x 2.9 the player touches two objects at once, so Z lists both names in a choice
        // panel.
        Host.WalkTo(2.9f);

        Host.Press(KeyCode.Z);
        Host.Run(1);
        Assert.Contains("妹妹的床", Host.Texts());
        Assert.Contains("柜子", Host.Texts());
        SelectEventItem[] items = Host.FindAll<SelectEventItem>();
        // The arrow starts on the first item. Up from the first wraps to the last (items[1] of
        // two), and Down from the last wraps back; each press gets six frames to take effect.
        Assert.True(items[0].arrow.activeSelf);
        Host.Press(KeyCode.UpArrow);
        Host.Run(6);
        Assert.True(items[1].arrow.activeSelf);
        Host.Press(KeyCode.DownArrow);
        Host.Run(6);
        Assert.True(items[0].arrow.activeSelf);
        // Down moves to the second item again, so Z runs that item's event: the showcase switch is
        // set and the bed's stays off.
        Host.Press(KeyCode.DownArrow);
        Host.Run(6);
        Host.Press(KeyCode.Z);
        Host.Idle();
        Assert.True(SavefileManager.GetSwitch("map_01_showcase"));
        Assert.False(SavefileManager.GetSwitch("map_01_bed"));

        // Z opens the panel again and X closes it without choosing; no panel or dialog may remain,
        // and the player must be free to move.
        Host.Press(KeyCode.Z);
        Host.Run(2);
        Host.Press(KeyCode.X);
        Host.Run(2);
        Assert.Null(Host.Find<SelectEventPanel>());
        Assert.Null(Host.Find<Dialog>());
        Assert.True(GameManager.enabledPlayer);
    }

    [Fact]
    public void DialogTypesLetterByLetterAndZShowsTheLineThenMovesOn()
    {
        Host.Start("Game");
        // After five frames the first line is still being typed, so only one to four of its
        // characters show.
        Host.Run(5);
        Text text = Host.Find<Dialog>().dialogText;
        Assert.InRange(text.text.Length, 1, 4);

        // Z shows the rest of the typed line at once; the next Z moves on to the following line,
        // which has another speaker.
        Host.Press(KeyCode.Z);
        Host.Run(1);
        Assert.Equal("又输了……卡池要送回去了。", text.text);
        Assert.Equal("小星", Host.Find<Dialog>().nameText.text);

        Host.Press(KeyCode.Z);
        Host.Run(1);
        Assert.Equal("阿尔伯特", Host.Find<Dialog>().nameText.text);
        // Assert.Same holds because Resources.Load caches each path, so the dialog's sprite and
        // this call give the same object.
        Assert.Same(Resources.Load<Sprite>("Sprites/Avatar/albert/normal"), Host.Find<Dialog>().avatar.sprite);
    }

    [Fact]
    public void DialogScriptKeepsShortLinesDropsBlankOnesAndEndsOnAHeaderWithNoText()
    {
        Host.Start("Game");
        Host.Idle();
        bool done = false;

        // The callback sets done only when the dialog closes, which the later Idle brings about;
        // the script's first line, a single character, is kept even though it is short.
        WindowManager.CallDialog("tests/odd_lines", () => done = true);
        Host.Run(2);
        Assert.Equal(new[] { "小星", "嗯" }, new[] { Host.Find<Dialog>().nameText.text, Host.Find<Dialog>().dialogText.text });
        SurveyFirstLine();
        Assert.Equal(new[] { "阿尔伯特", "好。" }, new[] { Host.Find<Dialog>().nameText.text, Host.Find<Dialog>().dialogText.text });
        // The script ends on a speaker header with no text, which after five frames shows as an
        // empty line.
        Host.Press(KeyCode.Z);
        Host.Run(5);
        Assert.Equal("", Host.Find<Dialog>().dialogText.text);
        Host.Idle();
        Assert.True(done);
    }

    [Fact]
    public void DialogScriptCommandsDoTheirWork()
    {
        Host.Start("Game");
        Host.Idle();

        WindowManager.CallDialog("01_ace_room_change/03_computer");
        // The script's command shows the picture computer_1 at once, before any frame runs; the
        // picture is gone once Idle has finished the dialog.
        Assert.Equal("computer_1", WindowManager.cg.image.sprite.name);
        Host.Idle();
        Assert.True(WindowManager.cg == null);

        // In the wakeup script, after its first two lines, the dialog box is hidden 25 frames
        // later and shown again within 30 more.
        WindowManager.CallDialog("01_ace_room_change/05_wakeup");
        SurveyFirstLine();
        Host.Press(KeyCode.Z);
        Host.Run(25);
        Assert.False(Host.Find<Dialog>().bg.activeSelf);
        Host.Run(30);
        Assert.True(Host.Find<Dialog>().bg.activeSelf);
        Host.Idle();

        // The change script fades the overlay to alpha 1 (checked to two decimal places) within 60
        // frames, and the overlay is removed when the dialog ends.
        WindowManager.CallDialog("03_utility_room/01_change");
        Host.Run(60);
        Assert.Equal(1, MapManager.fadeEffect.bg.color.a, 2);
        Host.Idle();
        Assert.True(MapManager.fadeEffect == null);
    }

    [Fact]
    public void QSkipsTheDialogAndClearsThePictureAndTheOverlay()
    {
        Host.Start("Game");
        Host.Idle();
        // Entering 02_Salloon at this spot shows a picture and an overlay before its dialog opens;
        // RunUntil waits up to 500 frames for the dialog.
        MapManager.GoToMap("02_Salloon", -3.6f, -0.5f, 1f);
        Host.RunUntil(() => Host.Find<Dialog>() != null, 500);
        Assert.True(WindowManager.cg != null && MapManager.fadeEffect != null);

        // One frame with Q must clear both the picture and the overlay while the dialog stays
        // open.
        Host.Press(KeyCode.Q);
        Host.Run(1);

        Assert.True(WindowManager.cg == null && MapManager.fadeEffect == null);
        Assert.NotNull(Host.Find<Dialog>());
    }

    [Fact]
    public void MainMenuOpensWrapsClosesAndWaitsForEvents()
    {
        Host.Start("Game");
        // Three frames in, the opening dialog is still running, so X must not open the main menu.
        Host.Run(3);
        Host.Press(KeyCode.X);
        Host.Run(2);
        Assert.Null(Host.Find<MainMenu>());

        // A second Start gives a fresh game; after Idle, X opens the menu, whose texts are the
        // arrow and its four entries.
        Host.Start("Game");
        Host.Idle();
        Host.Press(KeyCode.X);
        Host.Run(1);
        Assert.Equal(new[] { "▶", "物品", "角色", "装备", "存档" }, Host.Texts());
        // Up from the first entry wraps to the fourth, and Down from the fourth wraps back to the
        // first.
        Host.Press(KeyCode.UpArrow);
        Host.Run(6);
        MainMenuItem[] items = Host.FindAll<MainMenuItem>();
        Assert.True(items[3].arrow.activeSelf);
        Host.Press(KeyCode.DownArrow);
        Host.Run(6);
        Assert.True(items[0].arrow.activeSelf);

        Host.Press(KeyCode.X);
        Host.Run(2);
        Assert.Null(Host.Find<MainMenu>());
        Assert.True(GameManager.enabledPlayer);
    }

    [Fact]
    public void DoorsAndSwitchesChangeTheRoomAndItsObjects()
    {
        Host.Start("Game");
        Host.Idle();
        // At x -4.3 the player is at the door; one frame after Z the map is already 02_Salloon,
        // with Map_02_NPC_XiaoXing present and Map_02_NPC_Tong absent.
        Host.WalkTo(-4.3f);
        Host.Press(KeyCode.Z);
        Host.Run(1);
        Assert.Equal("02_Salloon", Host.Map);
        Assert.NotNull(Host.Find<Map_02_NPC_XiaoXing>());
        Assert.Null(Host.Find<Map_02_NPC_Tong>());

        // With both switches set, reloading the same map swaps which NPC appears and places
        // Map_02_NPC_Tong at local (-0.98, -0.55, 0), facing -1.
        SavefileManager.SetSwitch("MAP_01_ALL_SURVEY", true);
        SavefileManager.SetSwitch("map_02_tong_debut", true);
        MapManager.ReloadMap();
        Host.Run(1);

        Assert.Null(Host.Find<Map_02_NPC_XiaoXing>());
        Transform tong = Host.Find<Map_02_NPC_Tong>().transform;
        Assert.Equal(new Vector3(-0.98f, -0.55f, 0).ToString(), tong.localPosition.ToString());
        Assert.Equal(-1, tong.localScale.x);
    }

    // An NPC whose one event needs a switch.
    class SwitchedNPC : NPC
    {
        /// <summary>
        /// The one event's condition is the test_npc switch being true, and its action sets
        /// test_npc_talk, so that switch shows whether Handle ran the event.
        /// </summary>
        protected override void SetEvents() =>
            CreateNewEvent(new List<TriggerEvent> { new TriggerSwitchEvent("test_npc", true) }, Show, () => SavefileManager.SetSwitch("test_npc_talk", true));
    }

    [Fact]
    public void NPCWhoseEventNoLongerHoldsDoesNothingWhenSurveyed()
    {
        Host.Start("Game");
        SavefileManager.SetSwitch("test_npc", true);
        // The NPC is made on a bare GameObject and Handle is called directly, with no walking and
        // no key press.
        NPC npc = new GameObject("NPC").AddComponent<SwitchedNPC>();
        npc.Handle();
        Assert.True(SavefileManager.GetSwitch("test_npc_talk"));

        // Once test_npc is false the event no longer holds, so a second Handle must leave
        // test_npc_talk off.
        SavefileManager.SetSwitch("test_npc", false);
        SavefileManager.SetSwitch("test_npc_talk", false);
        npc.Handle();
        Assert.False(SavefileManager.GetSwitch("test_npc_talk"));
    }

    [Fact]
    public void RabbitModelPlaysItsSceneOnceThenStandsAside()
    {
        Host.Start("Game");
        Host.Idle();

        // Reaching x 3.3 starts the rabbit model's scene with no key pressed; after it, the switch
        // is set and the model stands at local x 5.89.
        Host.WalkTo(3.3f);
        Assert.NotNull(Host.Find<Dialog>());
        Host.Idle();
        Assert.True(SavefileManager.GetSwitch("map_01_rabbit_model"));
        Assert.Equal(5.89f, Host.Find<Map_01_NPC_RabbitModel>().transform.localPosition.x);

        // Walking on to 5.3 now starts nothing, and surveying shows the model's plain line.
        Host.WalkTo(5.3f);
        Assert.Null(Host.Find<Dialog>());
        SurveyFirstLine();
        Assert.Contains("兔子模型安静地待在那里。", Host.Texts());
    }
}
