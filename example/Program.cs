// Starts the game on the stand-in engine and plays a short tour through the menu and the three levels.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Scene.Start resets the engine first, so every run begins from an empty scene, builds the
        // menu and registers the three level prefabs before any click.
        Scene.Start();
        Scene.Menu.OnPlayButtonClick();
        // Run advances simulated time in 0.02-second frames, so 1.5 seconds is about 75 frames,
        // and the position printed is the one after those frames.
        Engine.Run(1.5f);
        Say("Play: level panel at " + Scene.Find("LevelPanel").transform.position);

        Open(1);
        HomeSceneController home = HomeSceneController._Inst;
        home.MedicineButton();
        Scene.Drop(home.MedicinePill, Scene.Find("Mother"));
        Say("Pill given: mother's lips " + home.Character1LipsImage.sprite.name);
        home.OnBackButton();
        // GetChild(0) is the BackgroundMusic object that Scene.Start put under the SoundManager;
        // its source loops, so it reads as playing until something stops it.
        Say("Back: background music playing " + SoundManager._Inst.transform.GetChild(0).GetComponent<AudioSource>().isPlaying);

        Open(2);
        HospitalSceneController hospital = HospitalSceneController._Inst;
        Scene.Drop(hospital.ToolsList[0], Scene.Find("Woman"));
        Engine.Frame();
        Say("Oxygen mask given: mask shown " + hospital.PsudoObjectList[0].activeSelf);
        Engine.Run(3.5f);
        Say("Oxygen done: stethoscope enabled " + hospital.ToolsList[2].GetComponent<BoxCollider>().enabled);
        hospital.OnBackButton();
        Say("Back");

        Open(3);
        BabyRoomScene room = BabyRoomScene._Inst;
        Scene.Drop(room.ToolsList[1], Scene.Find("Baby"));
        Say("Pacifier given: baby's lips " + room.BabyLipsImage.sprite.name);
        Engine.Run(3);
        Say("Pacifier done: baby's lips " + room.BabyLipsImage.sprite.name);
        room.OnBackButton();
        Say("Back");

        Scene.Menu.OnBackClick();
        Engine.Run(1.5f);
        Say("Back to the menu: level panel at " + Scene.Find("LevelPanel").transform.position);
    }

    static void Open(int level)
    {
        Scene.Open(level);
        Say("Level" + level + " opened");
    }

    static void Say(string step)
    {
        // Scene.Sound is null unless the SoundManager's own effects source is playing a clip, so
        // quiet steps print with no suffix.
        Console.WriteLine(step + (Scene.Sound == null ? "" : " (sound: " + Scene.Sound + ")"));
    }
}
