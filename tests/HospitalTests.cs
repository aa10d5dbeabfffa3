/*
 * Tests the hospital (level 2): a check-up in which each tool must be used on the woman in turn,
 * the blood pressure readings, and the back button. The constructor starts a fresh game, opens
 * level 2 and caches the tools, the effect objects (PsudoObjectList), the woman and the transform
 * of tools[1]. Each finished step moves that transform 2 units along x, from -2 after the oxygen
 * to 6 after the tube, which is how the tests see a step complete.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HospitalTests
{
    readonly HospitalSceneController hospital;
    readonly List<GameObject> tools, effects;
    readonly Transform ecg;
    readonly GameObject woman;

    public HospitalTests()
    {
        Scene.Start();
        Scene.Open(2);
        hospital = HospitalSceneController._Inst;
        tools = hospital.ToolsList;
        effects = hospital.PsudoObjectList;
        ecg = tools[1].transform;
        woman = Scene.Find("Woman");
    }

    [Fact]
    public void TheCheckUpRunsInOrderAndClosesTheLevel()
    {
        // Used out of turn, tools[2] stays in play and starts nothing; the same drop works once
        // the oxygen is done.
        Scene.Drop(tools[2], woman);
        Assert.True(tools[2].activeSelf);
        Scene.Drop(tools[0], woman);
        Assert.True(effects[0].activeSelf);
        Assert.Equal("Oxygen", Scene.Sound);
        Engine.Run(3.5f);
        Assert.False(effects[0].activeSelf);
        Assert.Equal(-2, ecg.position.x);

        Scene.Drop(tools[2], woman);
        Assert.True(effects[2].activeSelf);
        Assert.Equal("HeartBeat", Scene.Sound);
        Engine.Run(5.5f);
        Assert.False(effects[2].activeSelf);
        Assert.Equal(0, ecg.position.x);

        Scene.Drop(tools[3], woman);
        // The blood pressure effect shows only after a frame, unlike the other steps.
        Engine.Frame();
        Assert.True(effects[1].activeSelf);
        // 45 seconds are enough for the blood pressure machine to run through all its readings.
        Engine.Run(45);
        Assert.False(effects[1].activeSelf);
        Assert.Equal(2, ecg.position.x);

        Scene.Drop(tools[4], woman);
        Assert.Equal("Face2", hospital.WomanFaceImage.sprite.name);
        Assert.Equal("Face2", Scene.Sound);
        Engine.Run(1.5f);
        Assert.Equal("Face0", hospital.WomanFaceImage.sprite.name);
        Engine.Run(0.5f);
        Assert.Equal(4, ecg.position.x);

        GameObject tube = ecg.GetChild(1).gameObject, screen = ecg.GetChild(0).gameObject;
        // Clicking the tube plays its sound; dropping it on the screen brings the screen's alpha
        // up to 1.
        tube.SendMessage("OnMouseDown", null);
        Assert.Equal("Tube", Scene.Sound);
        Scene.Drop(tube, screen, 2.1f);
        Assert.Equal(1, screen.GetComponent<Image>().color.a, 1);
        Engine.Run(0.5f);
        Assert.Equal(6, ecg.position.x);

        // This line sits three levels down in effects[4] and has moved to about x -6.8 after 8.5
        // seconds.
        Transform line = effects[4].transform.GetChild(0).GetChild(0).GetChild(0);
        // The part that is dragged is the first child of tools[5], not the tool itself.
        Scene.Drop(tools[5].transform.GetChild(0).gameObject, woman);
        Assert.True(effects[3].activeSelf);
        Engine.Run(0.9f);
        Assert.Equal(Vector3.zero, effects[4].transform.position);
        Assert.Equal("LifeSupport", Scene.Sound);
        Engine.Run(8.5f);
        Assert.Equal(-6.8f, line.position.x, 1);
        Assert.False(effects[3].activeSelf);
        Engine.Run(1.3f);
        // Then effects[4] has shrunk to zero and effects[5] has grown to one; after "ThatGreat"
        // the level closes by itself.
        Assert.Equal(Vector3.zero, effects[4].transform.localScale);
        Assert.Equal(Vector3.one, effects[5].transform.localScale);
        Engine.Run(1.2f);
        Assert.Equal("ThatGreat", Scene.Sound);
        Engine.Run(3);
        Assert.Null(Scene.Find("Level2"));
    }

    [Fact]
    public void TheBloodPressureMachineShowsItsReadingsThenEightyFiveAndEndsOnce()
    {
        // A fixed seed makes the random readings the same on every run.
        Random.InitState(7);
        BPMachineScript machine = effects[1].GetComponent<BPMachineScript>();
        int count = machine.NumberOfTimetoDo, held = 0;
        List<string> readings = new List<string>();
        string shown = null;
        // DoInteraction(2) starts the blood pressure step directly, with no steps before it.
        hospital.DoInteraction(2);
        // A reading is a text held for 90 frames in a row; held passes 90 only once per text, so
        // each is recorded once. Expected: NumberOfTimetoDo random readings in 55..119, then 85,
        // whose fill is 85/120, about 0.708.
        while (effects[1].activeSelf)
        {
            Engine.Frame();
            held = machine.BPValue.text == shown ? held + 1 : 0;
            shown = machine.BPValue.text;
            if (held == 90)
                readings.Add(shown);
        }
        Assert.Equal(count + 1, readings.Count);
        Assert.All(readings, reading => Assert.InRange(int.Parse(reading), 55, 119));
        Assert.Equal("85", readings[count]);
        Assert.Equal(85 / 120f, machine.BPFillImage.fillAmount, 3);
        // Five seconds later the step has ended: tools[1] is at x -2 and the second BoxCollider of
        // tools[4] is on.
        Engine.Run(5);
        Assert.Equal(-2, ecg.position.x);
        Assert.True(tools[4].GetComponents<BoxCollider>()[1].enabled);
    }

    [Fact]
    public void BackClosesTheHospital()
    {
        // Back plays the button sound and removes Level2.
        hospital.OnBackButton();
        Assert.Equal("ButtonSound", Scene.Sound);
        Assert.Null(Scene.Find("Level2"));
    }
}
