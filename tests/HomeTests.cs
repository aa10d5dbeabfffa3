/*
 * Tests the home (level 1): the mother fed medicine or a cupcake, the kid's headphones and music
 * player, the juicer chain from four fruits to a drink, and the back button. The constructor
 * starts a fresh game, opens level 1 and caches the controller and the background music source,
 * which is the AudioSource on the first child of SoundManager's object. Several tests check that
 * this music pauses while the headphones are on and plays again afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests
{
    readonly HomeSceneController home;
    readonly AudioSource music;

    public HomeTests()
    {
        Scene.Start();
        Scene.Open(1);
        home = HomeSceneController._Inst;
        music = SoundManager._Inst.transform.GetChild(0).GetComponent<AudioSource>();
    }

    [Fact]
    public void MedicineAndCupcakeChangeTheMothersLipsForAWhile()
    {
        GameObject mother = Scene.Find("Mother");
        home.MedicineButton();
        Scene.Drop(home.MedicinePill, mother);
        Assert.Equal("Lips2", home.Character1LipsImage.sprite.name);
        Assert.Equal("Face2", Scene.Sound);
        Assert.False(home.MedicinePill.activeSelf);
        // Running exactly TimeForChange seconds brings the lips back to Lips0, so the reset comes
        // no later than that value.
        Engine.Run(home.TimeForChange);
        Assert.Equal("Lips0", home.Character1LipsImage.sprite.name);

        home.PlateButton();
        Scene.Drop(home.CupCake, mother);
        Assert.Equal("Lips1", home.Character1LipsImage.sprite.name);
        Assert.Equal("Face1", Scene.Sound);
        Engine.Run(home.TimeForChange);
        Assert.Equal("Lips0", home.Character1LipsImage.sprite.name);
    }

    [Fact]
    public void HeadphonesPlayTheChildSongsUntilStopped()
    {
        Transform player = home.MusicPlayerGO.transform;
        MusicPlayerController controller = player.GetComponent<MusicPlayerController>();
        AudioSource song = player.GetChild(0).GetComponent<AudioSource>();
        Image picture = player.GetChild(0).GetChild(0).GetComponent<Image>();
        Scene.Drop(home.HeadPhonesBut, Scene.Find("Kid"));
        Assert.True(home.HeadPhonesOn.activeSelf);
        Assert.False(home.HeadPhonesBut.activeSelf);
        Assert.False(music.isPlaying);
        // "ChildMusic" has ten letters, so index 10 is the song digit; for "ChildMusic2" first is
        // 2, and since pictures count from 0 the picture is "Song1".
        int first = song.clip.name[10] - '0';
        Assert.Equal("Song" + (first - 1), picture.sprite.name);
        Engine.Run(1);
        // Within the first second the player has glided to the origin.
        Assert.Equal(Vector3.zero, player.position);
        // Half filled after one second, and on to the next song by 2.1 seconds; the next one wraps
        // 3 to 1 by first % 3 + 1, e.g. 3 % 3 + 1 = 1.
        Assert.InRange(controller.MusicFillImage.fillAmount, 0.45f, 0.55f);
        Engine.Run(1.1f);
        Assert.Equal("ChildMusic" + (first % 3 + 1), song.clip.name);

        // Step to ChildMusic3 first so that the next step must wrap to ChildMusic1, and going back
        // from 1 must wrap to 3.
        while (song.clip.name != "ChildMusic3")
            controller.PlayNextSong();
        controller.PlayNextSong();
        Assert.Equal("ChildMusic1", song.clip.name);
        controller.PlayPrevSong();
        Assert.Equal("ChildMusic3", song.clip.name);
        // A step of -0.25 from full volume 1 gives 0.75.
        controller.VolumeChangeButton(-0.25f);
        Assert.Equal(0.75f, song.volume);

        // Stopping glides the player out to x 10 within half a second, stops the song, resumes the
        // background music and brings the headphones button back.
        controller.StopMusic();
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(10, 0, 0), player.position);
        Assert.False(song.isPlaying);
        Assert.True(music.isPlaying);
        Assert.True(home.HeadPhonesBut.activeSelf);
    }

    [Fact]
    public void FourFruitsMakeJuiceThatIsPouredAndDrunk()
    {
        home.FruitBasketButton();
        // The basket button hides the home's first child.
        Assert.False(home.transform.GetChild(0).gameObject.activeSelf);
        // Fruit0 to Fruit3 are dropped in turn, and each drop shows the child of FruitsInJuicer
        // with the same index.
        for (int i = 0; i < 4; i++)
        {
            Scene.Drop(Scene.Find("Fruit" + i), Scene.Find("Juicer"));
            Assert.True(home.FruitsInJuicer.GetChild(i).gameObject.activeSelf);
        }
        Animator lid = home.JuicerLid.GetComponent<Animator>();
        // The lid's animator is in PlaceLid once the fourth fruit is in.
        Assert.Equal("PlaceLid", lid.state);
        // Two seconds in, the mixer sound plays with the juice a third full or so; by five seconds
        // it is full, the fruits are hidden and the lid comes off.
        Engine.Run(2);
        Assert.Equal("Mixer", Scene.Sound);
        Assert.InRange(home.JuicerJuiceImage.fillAmount, 0.2f, 0.4f);
        Engine.Run(3);
        Assert.Equal(1, home.JuicerJuiceImage.fillAmount);
        Assert.False(home.FruitsInJuicer.gameObject.activeSelf);
        Assert.Equal("RemoveLid", lid.state);

        GameObject jar = Scene.Find("Jar"), glass = Scene.Find("Glass");
        // The jar can be picked up once the juice is made.
        Assert.True(jar.GetComponent<BoxCollider>().enabled);
        Scene.Drop(jar, glass);
        Assert.True(home.PsudoJar.activeSelf);
        Assert.Equal("JuicePour", Scene.Sound);
        // After 5.5 seconds of pouring the jar is empty, the glass nearly full, and the glass's
        // MoveScript is on so it can be carried to the kid.
        Engine.Run(5.5f);
        Assert.Equal(0, home.PsudoJuicerJuiceImage.fillAmount);
        Assert.InRange(home.GlassJuiceImage.fillAmount, 0.99f, 1);
        Assert.False(home.PsudoJar.activeSelf);
        Assert.True(glass.GetComponent<MoveScript>().enabled);

        Scene.Drop(glass, Scene.Find("Kid"));
        // Drinking starts within 0.4 seconds of the drop and is over four seconds later.
        Engine.Run(0.4f);
        Assert.True(home.PsudoGlass.activeSelf);
        Assert.Equal("Lips3", home.Character2LipsImage.sprite.name);
        Assert.Equal("JuiceDrinkSound", Scene.Sound);
        Engine.Run(4);
        Assert.False(home.PsudoGlass.activeSelf);
        Assert.Equal("Lips0", home.Character2LipsImage.sprite.name);

        // The apple works on its own, with no juicer step before it.
        Scene.Drop(Scene.Find("Apple"), Scene.Find("Kid"));
        Assert.Equal("Lips1", home.Character2LipsImage.sprite.name);
        Assert.Equal("AppleEat", Scene.Sound);
    }

    [Fact]
    public void BackClosesTheHomeAndResumesTheMusic()
    {
        // The headphones pause the background music so that Back can be seen to resume it.
        Scene.Drop(home.HeadPhonesBut, Scene.Find("Kid"));
        Assert.False(music.isPlaying);
        home.OnBackButton();
        Assert.Equal("ButtonSound", Scene.Sound);
        Assert.True(music.isPlaying);
        Assert.Null(HomeSceneController._Inst);
        Assert.Null(Scene.Find("Level1"));
    }
}
