/*
 * Tests the main menu, the ads, the sound manager and the drag-and-hint behaviour that the tools
 * share. Each test starts the game afresh through Scene.Start, and the ones that need tools open
 * level 1.
 */
using admob;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine, SoundManager and the plug-ins keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    public MenuTests()
    {
        Scene.Start();
    }

    [Fact]
    public void PlayAndBackGlideTheLevelPanel()
    {
        // The level panel is the menu's second child; Play glides it to x -6 over 1.5 seconds, and
        // it passes -3 halfway because the move is even frame by frame. Back brings it to 0 in the
        // same time.
        Transform panel = Scene.Menu.transform.GetChild(1);
        Scene.Menu.OnPlayButtonClick();
        Assert.Equal("ButtonSound", Scene.Sound);
        Engine.Run(0.75f);
        Assert.Equal(-3, panel.position.x, 1);
        Engine.Run(0.75f);
        Assert.Equal(new Vector3(-6, 0, 0), panel.position);
        Scene.Menu.OnBackClick();
        Engine.Run(1.5f);
        Assert.Equal(Vector3.zero, panel.position);
    }

    [Fact]
    public void ChoosingALevelShowsTheReadyAdElseLoadsOne()
    {
        Admob ads = Admob.Instance();
        // Admob is a single static instance, so its counts carry over between tests and are
        // checked relative to the values before.
        int shown = ads.InterstitialsShown, loaded = ads.InterstitialsLoaded;
        // Start has loaded an interstitial, so level 1 shows it; showing clears the ready flag, so
        // level 3 shows none and loads one instead, with the shown count unchanged and the loaded
        // count up by one.
        Scene.Open(1);
        Assert.Equal(shown + 1, ads.InterstitialsShown);
        Assert.Equal("ButtonSound", Scene.Sound);
        // An opened level becomes the first child of the menu's third child.
        Assert.Same(Scene.Menu.transform.GetChild(2).GetChild(0).gameObject, HomeSceneController._Inst.gameObject);
        HomeSceneController._Inst.OnBackButton();
        Scene.Open(3);
        Assert.Equal(shown + 1, ads.InterstitialsShown);
        Assert.Equal(loaded + 1, ads.InterstitialsLoaded);
        Assert.Same(Scene.Menu.transform.GetChild(2).GetChild(0).gameObject, BabyRoomScene._Inst.gameObject);
    }

    [Fact]
    public void AdsStartWithATopBannerAndAnInterstitial()
    {
        Admob ads = Admob.Instance();
        // Clearing these fields first shows that Start sets them again.
        ads.BannerId = ads.InterstitialId = null;
        ads.BannerPosition = null;
        Scene.Start();
        Assert.Equal("banner-id", ads.BannerId);
        Assert.Equal("interstitial-id", ads.InterstitialId);
        Assert.Equal(AdPosition.TOP_CENTER, ads.BannerPosition);
        // Ready because Start loaded an interstitial.
        Assert.True(ads.isInterstitialReady());
    }

    [Fact]
    public void SoundsPlayByNameAndTheBackgroundMusicToggles()
    {
        AudioSource music = SoundManager._Inst.transform.GetChild(0).GetComponent<AudioSource>();
        // Looping is set on SoundManager's own AudioSource, and StopMusic leaves no sound playing;
        // the toggle works on the background source of its child.
        SoundManager._Inst.PlayMusicByString("Oxygen", true);
        Assert.Equal("Oxygen", Scene.Sound);
        Assert.True(SoundManager._Inst.GetComponent<AudioSource>().loop);
        SoundManager._Inst.StopMusic();
        Assert.Null(Scene.Sound);
        SoundManager._Inst.BGMusicToggle(false);
        Assert.False(music.isPlaying);
        SoundManager._Inst.BGMusicToggle(true);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void PickingUpAToolShowsItsHintUntilLetGoOrUsed()
    {
        Scene.Open(1);
        // The hint is the TutorialScript singleton; it is shown at scale one and hidden at scale
        // zero, each within half a second.
        Transform hint = TutorialScript._Inst.transform;
        GameObject headphones = HomeSceneController._Inst.HeadPhonesBut;
        headphones.SendMessage("OnMouseDown", null);
        Engine.Run(0.5f);
        Assert.Equal("Hint2", hint.GetComponent<Image>().sprite.name);
        Assert.Equal(Vector3.one, hint.localScale);
        headphones.SendMessage("OnMouseUp", null);
        Engine.Run(0.5f);
        Assert.Equal(Vector3.zero, hint.localScale);
        // The apple has no hint, so the hint stays hidden.
        Scene.Find("Apple").SendMessage("OnMouseDown", null);
        Engine.Run(0.5f);
        Assert.Equal(Vector3.zero, hint.localScale);
        headphones.SendMessage("OnMouseDown", null);
        Engine.Run(0.5f);
        // Reaching the kid hides the hint even while the headphones are still held.
        headphones.SendMessage("OnTriggerEnter", Scene.Find("Kid").GetComponent<Collider>());
        Engine.Run(0.5f);
        Assert.Equal(Vector3.zero, hint.localScale);
    }

    [Fact]
    public void AHeldToolFollowsTheMouseAndGoesBackToItsStart()
    {
        Scene.Open(1);
        GameObject apple = Scene.Find("Apple");
        apple.SendMessage("OnMouseDown", null);
        // The drag puts the apple right at the mouse after one frame; one frame after release it
        // is at y 0.5.
        Input.mousePosition = new Vector3(3, 1, 0);
        apple.SendMessage("OnMouseDrag", null);
        Engine.Frame();
        Assert.Equal(new Vector3(3, 1, 0), apple.transform.position);
        apple.SendMessage("OnMouseUp", null);
        Engine.Frame();
        Assert.Equal(new Vector3(3, 0.5f, 0), apple.transform.position);
        // Turning it off and on puts it back at its start (3, -3, 0); ChangeStartPosition(2) then
        // moves it 2 along x within 0.2 seconds, to (5, -3, 0).
        apple.SetActive(false);
        apple.SetActive(true);
        Assert.Equal(new Vector3(3, -3, 0), apple.transform.position);
        apple.GetComponent<MoveScript>().ChangeStartPosition(2);
        Engine.Run(0.2f);
        Assert.Equal(new Vector3(5, -3, 0), apple.transform.position);
    }
}
