/*
 * Drives the baby room (level 3) through its four tools, dropped on or clicked at the baby, and
 * checks the sprites, sounds, colliders and timers that follow. The constructor gives every test a
 * fresh game: it starts the scene, opens level 3 and caches the room controller and the "Baby"
 * object. The tests rely on the order of ToolsList: the bottle at 0, the pacifier at 1, the diaper
 * at 2 and the tissue at 3.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BabyRoomTests
{
    readonly BabyRoomScene room;
    readonly GameObject baby;

    public BabyRoomTests()
    {
        Scene.Start();
        Scene.Open(3);
        room = BabyRoomScene._Inst;
        baby = Scene.Find("Baby");
    }

    /// <summary>
    /// True only when every BoxCollider on every tool matches the given state, so a tool with
    /// several boxes counts only if all of them match; it shows that using one tool locks the
    /// others until it is done.
    /// </summary>
    bool ToolsEnabled(bool enabled)
    {
        return room.ToolsList.SelectMany(tool => tool.GetComponents<BoxCollider>()).All(box => box.enabled == enabled);
    }

    [Fact]
    public void PacifierAndBottleLetTheBabySuck()
    {
        Scene.Drop(room.ToolsList[1], baby);
        Assert.False(room.ToolsList[1].activeSelf);
        Assert.True(room.PsudoPacifier.activeSelf);
        Assert.Equal("BabyLips2", room.BabyLipsImage.sprite.name);
        Assert.Equal("BabyBottle", Scene.Sound);
        // While the pacifier is in use, the diaper and tissue cannot be picked up.
        Assert.False(room.ToolsList[2].GetComponent<BoxCollider>().enabled || room.ToolsList[3].GetComponent<BoxCollider>().enabled);
        // Three seconds of play are enough for the sucking to end, the lips to go back to
        // BabyLips0 and every tool to unlock.
        Engine.Run(3);
        Assert.False(room.PsudoPacifier.activeSelf);
        Assert.Equal("BabyLips0", room.BabyLipsImage.sprite.name);
        Assert.True(ToolsEnabled(true));

        // The bottle goes second, once the pacifier has unlocked the tools again.
        Scene.Drop(room.ToolsList[0], baby);
        Assert.False(room.ToolsList[0].activeSelf);
        Assert.True(room.PsudoBottle.activeSelf);
        Engine.Run(3);
        Assert.False(room.PsudoBottle.activeSelf);
        Assert.True(ToolsEnabled(true));
    }

    [Fact]
    public void TheDiaperIsDirtyWhenPickedUpAndCleanOnTheBaby()
    {
        GameObject diaper = room.ToolsList[2];
        // SendMessage with OnMouseDown acts as a pickup without real input.
        diaper.SendMessage("OnMouseDown", null);
        Assert.Equal("Diaper1", room.UnderWearImage.sprite.name);
        Assert.Equal("BabyCryShort", Scene.Sound);
        Assert.False(room.ToolsList[3].GetComponent<BoxCollider>().enabled);
        // OnTriggerEnter is called directly with the baby's collider, as if the diaper had been
        // dragged onto the baby.
        diaper.SendMessage("OnTriggerEnter", baby.GetComponent<Collider>());
        Assert.Equal("Diaper2", room.UnderWearImage.sprite.name);
        Assert.Equal("BabyLips0", room.BabyLipsImage.sprite.name);
        Assert.Equal("BabyLaughLong", Scene.Sound);
        Engine.Run(1);
        Assert.True(diaper.activeSelf);
        Assert.True(ToolsEnabled(true));
        // A second pickup gives Diaper3 and not Diaper1, so the sprite number keeps counting
        // across uses.
        diaper.SendMessage("OnMouseDown", null);
        Assert.Equal("Diaper3", room.UnderWearImage.sprite.name);
    }

    [Fact]
    public void WipingTheTearsMakesTheBabyLaugh()
    {
        GameObject tissue = room.ToolsList[3];
        Image tears = room.TeasImage;
        tissue.SendMessage("OnMouseDown", null);
        Assert.Equal("BabyCryLong", Scene.Sound);
        Assert.Equal(1, tears.color.a);
        Assert.True(tears.GetComponent<BoxCollider>().enabled);
        Assert.False(room.ToolsList[1].GetComponent<BoxCollider>().enabled);
        // Wiping takes 50 OnTriggerStay calls, each followed by a frame, and the tears fade from
        // alpha 1 to about 0.25, that is 0.015 per call.
        for (int frame = 0; frame < 50; frame++)
        {
            // The crying lips stay on for the whole wipe.
            Assert.Equal("BabyLips1", room.BabyLipsImage.sprite.name);
            tissue.SendMessage("OnTriggerStay", tears.GetComponent<Collider>());
            Engine.Frame();
        }
        Assert.Equal(0.25f, tears.color.a, 2);
        // Only OnTriggerStay calls run here, with no frames, so the calls drive the fade: 20 more
        // at 0.015 each take off 0.3, more than the 0.25 left.
        for (int frame = 0; frame < 20; frame++)
            tissue.SendMessage("OnTriggerStay", tears.GetComponent<Collider>());
        Assert.True(tears.color.a <= 0);
        Assert.Equal("BabyLips0", room.BabyLipsImage.sprite.name);
        Assert.Equal("BabyLaughShort", Scene.Sound);
        Assert.True(ToolsEnabled(true));
    }

    [Fact]
    public void BackClosesTheBabyRoom()
    {
        // Back plays the button sound, clears the singleton and removes the Level3 object.
        room.OnBackButton();
        Assert.Equal("ButtonSound", Scene.Sound);
        Assert.Null(BabyRoomScene._Inst);
        Assert.Null(Scene.Find("Level3"));
    }
}
