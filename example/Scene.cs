// Unity's part of the game: the menu scene and the three level prefabs as the editor would have set them
// up, and the player's clicks and drags as the input system and physics would send them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    public static MainMenuScript Menu;

    // The sound effect playing now, if any.
    public static string Sound
    {
        get
        {
            // Effects play on the SoundManager's own source; the looping music sits on a child
            // object, so it never shows here.
            AudioSource effects = SoundManager._Inst.GetComponent<AudioSource>();
            // isPlaying turns false once the clip's length has passed since Play, so a finished
            // effect reads as null without anyone stopping it.
            return effects.isPlaying ? effects.clip.name : null;
        }
    }

    // Loads the menu scene and runs its first frame.
    public static void Start()
    {
        // Reset destroys every root object and empties the registered assets, so calling Start
        // again rebuilds everything from scratch.
        Engine.Reset();
        GameObject sound = new GameObject("SoundManager");
        sound.AddComponent<SoundManager>();
        sound.AddComponent<AudioSource>();
        AudioSource music = Make("BackgroundMusic", sound.transform).AddComponent<AudioSource>();
        music.clip = new AudioClip { name = "BackgroundMusic" };
        music.loop = true;
        music.Play();

        GameObject hint = new GameObject("Hint");
        // At zero scale the hint has no size until something scales it up.
        hint.transform.localScale = Vector3.zero;
        hint.AddComponent<Image>();
        hint.AddComponent<TutorialScript>().AllTutorialSprites = Sprites("Hint", 3);

        AdMobScript ads = new GameObject("AdMob").AddComponent<AdMobScript>();
        ads.AdMobBannerID = "banner-id";
        ads.AdMobInterstitialID = "interstitial-id";

        GameObject canvas = new GameObject("Canvas");
        // Find searches from Menu's transform when no start is given, so anything Find must reach
        // has to sit under this canvas.
        Menu = canvas.AddComponent<MainMenuScript>();
        Make("Menu", canvas.transform);
        Make("LevelPanel", canvas.transform);
        Make("Level", canvas.transform);

        // Register detaches each prefab from the scene, so Engine.Frame never walks these trees;
        // only a copy placed in the scene gets Awake, Start or Update.
        Resources.Register("LevelPrefabs/Level1", Home());
        Resources.Register("LevelPrefabs/Level2", Hospital());
        Resources.Register("LevelPrefabs/Level3", BabyRoom());
        // This frame wakes and starts the scripts on the SoundManager, Hint, AdMob and Canvas
        // objects, because all of them are active and in the scene.
        Engine.Frame();
    }

    // Chooses a level on the menu and runs a frame.
    public static void Open(int level)
    {
        // The extra frame matters because a freshly placed copy only gets Awake, OnEnable and
        // Start on the next frame; Program reads the level's _Inst right after Open.
        Menu.OnLevelSelectClick(level);
        Engine.Frame();
    }

    // An object of the open level (or of the menu) by name.
    public static GameObject Find(string name, Transform from = null)
    {
        // The search is depth-first: each child's name is checked, then its whole subtree, before
        // the next sibling, so the first match in that order wins and a miss gives null.
        foreach (Transform child in from ?? Menu.transform)
        {
            GameObject found = child.gameObject.name == name ? child.gameObject : Find(name, child);
            if (found)
                return found;
        }
        return null;
    }

    // Picks up a tool, drags it onto its target, holds it there and lets go. As in Unity, a tool whose
    // collider is off can't be picked up, and a trigger needs the target's collider on.
    public static void Drop(GameObject tool, GameObject target, float holdSeconds = 0)
    {
        // GetComponent returns the first collider only, so for tools given a second BoxCollider
        // (Tube, Medicine, Bottle) the first one alone decides.
        if (!tool.GetComponent<Collider>().enabled)
            return;
        tool.SendMessage("OnMouseDown", null);
        // The stub camera maps screen to world one-to-one, so putting the mouse at the target's
        // world position puts the pointer on the target.
        Input.mousePosition = target.transform.position;
        tool.SendMessage("OnMouseDrag", null);
        Collider hit = target.GetComponent<Collider>();
        if (hit.enabled)
        {
            // With holdSeconds 0 the loop never runs, so there is no OnTriggerStay and no frame;
            // with 1 second there are about 50 Stay calls, each followed by a 0.02-second frame.
            tool.SendMessage("OnTriggerEnter", hit);
            for (float held = 0; held < holdSeconds; held += Time.deltaTime)
            {
                tool.SendMessage("OnTriggerStay", hit);
                Engine.Frame();
            }
        }
        // Once the tool has been picked up, it always gets OnMouseUp, whether or not the trigger
        // fired.
        tool.SendMessage("OnMouseUp", null);
    }

    static GameObject Home()
    {
        GameObject level = new GameObject("Level1");
        HomeSceneController home = level.AddComponent<HomeSceneController>();
        Transform t = level.transform;
        Make("Basket", t);
        // The Fruits group starts inactive, so the four fruit tools under it are skipped by
        // Engine.Frame until the group is switched on.
        Transform fruits = Make("Fruits", t, 0, 0, false).transform;
        GameObject mother = Target("Mother", t, -4, 0);
        GameObject kid = Target("Kid", t, 4, 0);
        home.Character1LipsImage = Picture(Make("MotherLips", mother.transform));
        home.Character2LipsImage = Picture(Make("KidLips", kid.transform));
        home.SmileSpriteList = Sprites("Lips", 4).ToArray();
        home.TimeForChange = 2;
        // Pill and CupCake start inactive; the last Interact argument is handed to
        // InteractionScript as its FunctionInt unchanged.
        home.MedicinePill = Interact(Tool("Pill", t, -2, -3, 0, false), mother, 1);
        home.CupCake = Interact(Tool("CupCake", t, -1, -3, 1, false), mother, 2);
        home.HeadPhonesBut = Interact(Tool("HeadPhones", t, 1, -3, 2), kid, 3);
        home.HeadPhonesOn = Make("HeadPhonesOn", kid.transform, 0, 0, false);
        // The Apple is kept in no controller field, so only Find can reach it.
        Interact(Tool("Apple", t, 3, -3, 5), kid, 10);

        home.MusicPlayerGO = Make("MusicPlayer", t, 10, 0);
        MusicPlayerController player = home.MusicPlayerGO.AddComponent<MusicPlayerController>();
        GameObject song = Make("Song", home.MusicPlayerGO.transform);
        song.AddComponent<AudioSource>();
        Picture(Make("SongPicture", song.transform));
        // A fill of 0 makes the song fill image start empty.
        player.MusicFillImage = Picture(Make("SongFill", home.MusicPlayerGO.transform), 1, 0);
        player.SpriteList = Sprites("Song", 3);

        GameObject juicer = Target("Juicer", t, 0, 3);
        home.JuicerLid = Make("JuicerLid", juicer.transform);
        home.JuicerLid.AddComponent<Animator>();
        home.JuicerJuiceImage = Picture(Make("JuicerJuice", juicer.transform), 1, 0);
        home.FruitsInJuicer = Make("FruitsInJuicer", t, 0, 3).transform;
        // For i from 0 to 3 this builds hidden images FruitInJuicer0 to FruitInJuicer3 and fruit
        // tools at x = -3, -1, 1 and 3 under Fruits, with FunctionInt 4 to 7 and hint 3.
        for (int i = 0; i < 4; i++)
        {
            Picture(Make("FruitInJuicer" + i, home.FruitsInJuicer, 0, 0, false));
            Interact(Tool("Fruit" + i, fruits, 2 * i - 3, 5, 3), juicer, 4 + i);
        }
        GameObject jar = Tool("Jar", t, 2, 3, 4);
        // With its collider off, Drop refuses the jar until something turns the collider back on.
        jar.GetComponent<BoxCollider>().enabled = false;
        home.PsudoJar = Make("PsudoJar", t, 3, 2, false);
        home.PsudoJar.AddComponent<Animator>();
        home.PsudoJuicerJuiceImage = Picture(Make("PsudoJarJuice", home.PsudoJar.transform));
        GameObject glass = Interact(Tool("Glass", t, 3, 0, 4), kid, 9);
        // The glass serves both as a tool for the kid (function 9) and as the jar's target
        // (function 8), and its juice image starts at fill 0.
        glass.GetComponent<MoveScript>().enabled = false;
        home.GlassJuiceImage = Picture(glass, 1, 0);
        Interact(jar, glass, 8);
        home.PsudoGlass = Make("PsudoGlass", kid.transform, 0, 0, false);
        home.PsudoGlassJuiceImage = Picture(home.PsudoGlass);
        return level;
    }

    static GameObject Hospital()
    {
        GameObject level = new GameObject("Level2");
        HospitalSceneController hospital = level.AddComponent<HospitalSceneController>();
        Transform t = level.transform;
        GameObject woman = Target("Woman", t, 0, 2);
        hospital.WomanFaceImage = Picture(Make("WomanFace", woman.transform));
        hospital.FaceSpritesList = Sprites("Face", 3);

        // Ecg is a plain group; its Tube child is what carries a MoveScript, and the EcgScreen
        // above it starts at alpha 0 as the AlphaScript's image.
        GameObject ecg = Make("Ecg", t, -4, -4);
        GameObject screen = Target("EcgScreen", ecg.transform, 0, 2);
        Picture(screen, 0);
        GameObject tube = Tool("Tube", ecg.transform, 0, 0, 1);
        tube.AddComponent<BoxCollider>();
        tube.GetComponent<MoveScript>().enabled = false;
        AlphaScript alpha = tube.AddComponent<AlphaScript>();
        alpha.ImageToAddApha = screen;
        alpha.AddAlphaSpeed = 0.5f;
        GameObject sono = Make("Sono", t, -12, -4);
        GameObject probe = Interact(Tool("Probe", sono.transform, 0, 0, 2), woman, 4);
        probe.GetComponent<MoveScript>().enabled = false;
        // The order is Mask, Ecg, Stethoscope, BloodPressure, Medicine, Sono; Program relies on
        // index 0 being the mask and index 2 the stethoscope.
        hospital.ToolsList = new List<GameObject>
        {
            Interact(Tool("Mask", t, -2, -4, 0), woman, 0), ecg,
            Interact(Tool("Stethoscope", t, -6, -4, 2), woman, 1),
            Interact(Tool("BloodPressure", t, -8, -4, 0), woman, 2),
            Interact(Tool("Medicine", t, -10, -4, 1), woman, 3), sono
        };
        hospital.ToolsList[4].AddComponent<BoxCollider>();
        // This turns off every BoxCollider on these five objects, so the Mask is the only tool
        // that starts with its collider on.
        foreach (GameObject tool in new[] { tube, probe, hospital.ToolsList[2], hospital.ToolsList[3], hospital.ToolsList[4] })
            foreach (BoxCollider box in tool.GetComponents<BoxCollider>())
                box.enabled = false;

        // The BP machine starts inactive, so BPMachineScript does not wake until the machine is
        // activated.
        GameObject machine = Make("BPMachine", t, 4, 0, false);
        BPMachineScript bp = machine.AddComponent<BPMachineScript>();
        bp.BPValue = Make("BPValue", machine.transform).AddComponent<Text>();
        bp.BPFillImage = Picture(Make("BPFill", machine.transform), 1, 0);
        bp.NumberOfTimetoDo = 3;
        bp.FillSpeedFloat = 50;
        GameObject scan = Make("Scan", t, 0, -10);
        Make("ScanLine", Make("ScanInner", Make("ScanFrame", scan.transform).transform).transform);
        GameObject done = Make("WellDone", t);
        done.transform.localScale = Vector3.zero;
        // The order is OxygenMask, BPMachine, HeartBeat, ScanPicture, Scan, WellDone; Program
        // checks index 0 after the mask drop, and WellDone starts at zero scale.
        hospital.PsudoObjectList = new List<GameObject>
        {
            Make("OxygenMask", woman.transform, 0, 0, false), machine, Make("HeartBeat", woman.transform, 0, 0, false),
            Make("ScanPicture", t, 0, 0, false), scan, done
        };
        return level;
    }

    static GameObject BabyRoom()
    {
        GameObject level = new GameObject("Level3");
        BabyRoomScene room = level.AddComponent<BabyRoomScene>();
        Transform t = level.transform;
        GameObject baby = Target("Baby", t, 0, 2);
        room.BabyLipsImage = Picture(Make("BabyLips", baby.transform));
        room.UnderWearImage = Picture(Make("UnderWear", baby.transform));
        GameObject tears = Target("Tears", baby.transform, 0, 0);
        // Tears is a target with its collider off and an image at alpha 0, and the tissue's
        // TissueScript points at it.
        tears.GetComponent<BoxCollider>().enabled = false;
        room.TeasImage = Picture(tears, 0);
        room.PsudoPacifier = Make("PsudoPacifier", baby.transform, 0, 0, false);
        room.PsudoBottle = Make("PsudoBottle", baby.transform, 0, 0, false);
        room.UnderWearSpriteList = Sprites("Diaper", 4);
        room.LipsSpriteList = Sprites("BabyLips", 3);
        GameObject tissue = Tool("Tissue", t, 3, -3, 0);
        tissue.AddComponent<TissueScript>().InteractableGO = tears;
        // Each BabyTool uses its ToolInt as the tutorial hint too: Bottle is 1 at x -3, Pacifier
        // is 0 at -1 and Diaper is 3 at 1, with the Tissue last; Program uses index 1, the
        // pacifier.
        room.ToolsList = new List<GameObject> { BabyTool("Bottle", t, -3, baby, 1), BabyTool("Pacifier", t, -1, baby, 0), BabyTool("Diaper", t, 1, baby, 3), tissue };
        room.ToolsList[0].AddComponent<BoxCollider>();
        return level;
    }

    static GameObject Make(string name, Transform parent, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        // localPosition is set after SetParent, so x and y are always relative to the parent,
        // whatever world position SetParent kept.
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        // An inactive object is skipped by Engine.Frame together with its whole subtree.
        go.SetActive(active);
        return go;
    }

    static GameObject Target(string name, Transform parent, float x, float y)
    {
        GameObject go = Make(name, parent, x, y);
        // The collider lets the object be a Drop target, and it starts enabled.
        go.AddComponent<BoxCollider>();
        return go;
    }

    static GameObject Tool(string name, Transform parent, float x, float y, int hint, bool active = true)
    {
        GameObject tool = Target(name, parent, x, y);
        // Target always leaves the object active, so this is what hides the tools created with
        // active false.
        tool.SetActive(active);
        MoveScript move = tool.AddComponent<MoveScript>();
        move.MoveSpeed = 0.5f;
        move.TutorialInt = hint;
        return tool;
    }

    static GameObject Interact(GameObject tool, GameObject target, int function)
    {
        InteractionScript interaction = tool.AddComponent<InteractionScript>();
        interaction.InteractableGO = target;
        interaction.FunctionInt = function;
        return tool;
    }

    static GameObject BabyTool(string name, Transform parent, float x, GameObject baby, int toolInt)
    {
        GameObject tool = Tool(name, parent, x, -3, toolInt);
        babyToolsScript script = tool.AddComponent<babyToolsScript>();
        script.InteractableGO = baby;
        script.ToolInt = toolInt;
        return tool;
    }

    static Image Picture(GameObject go, float alpha = 1, float fill = 1)
    {
        Image image = go.AddComponent<Image>();
        // The default alpha 1 and fill 1 give a fully visible, full image; passing 0 for either
        // starts it invisible or empty.
        image.color = new Color(1, 1, 1, alpha);
        image.fillAmount = fill;
        return image;
    }

    static List<Sprite> Sprites(string name, int count)
    {
        List<Sprite> sprites = new List<Sprite>();
        for (int i = 0; i < count; i++)
            sprites.Add(new Sprite { name = name + i });
        return sprites;
    }
}
