/*
 * Controls the home scene's interactions. InteractionScript triggers call DoInteraction with a
 * code, and this singleton then changes a character's lips, starts the music player, adds fruit to
 * the juicer, or runs coroutines that blend juice, pour it into a glass and drink it. The juice
 * steps form a chain in which each finishes by enabling the next object in the hierarchy: the
 * juicer's sibling collider, then the glass's MoveScript. _Inst lives only while this object is
 * enabled, and sound effects go through SoundManager's single effect source.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
public class HomeSceneController : MonoBehaviour
{
    public static HomeSceneController _Inst;
    public GameObject MusicPlayerGO,MedicinePill,CupCake,HeadPhonesBut,HeadPhonesOn,JuicerLid;
    public GameObject PsudoJar,PsudoGlass;
    public Transform FruitsInJuicer;
    public Image Character1LipsImage,Character2LipsImage;
    public Sprite[] SmileSpriteList;
    public float TimeForChange;

    public Image JuicerJuiceImage,PsudoJuicerJuiceImage,GlassJuiceImage,PsudoGlassJuiceImage;

    void  OnEnable()
    {
        _Inst = this;
    }

    void  OnDisable()
    {
        _Inst = null;
    }

    void  Update()
    {
    }

    public void  MedicineButton()
    {
        MedicinePill.SetActive(true);
    }

    public void  SetHeadPhonesBack()
    {
        HeadPhonesOn.SetActive(false);
        HeadPhonesBut.SetActive(true);
    }

    public void  FruitBasketButton()
    {
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(true);
    }

    public void PlateButton()
    {
        CupCake.SetActive(true);
    }

    /// <summary>
    /// Returns true for each handled code so the calling trigger hides itself, while unknown codes
    /// return false and leave it active; codes 4 to 7 map to fruit children 0 to 3.
    /// </summary>
    public bool DoInteraction(int FuncInt )
    {

        switch (FuncInt)
        {
            case 1:
                // Code 1 shows SmileSpriteList[2] and plays Face2; code 2 shows index 1 and plays
                // Face1.
                StartCoroutine(ChangeFace(2));
                return true;
            case 2:
                StartCoroutine(ChangeFace(1));
                return true;


            case 3:
                MusicPlayerGO.GetComponent<MusicPlayerController>().MoveToPosition();
                HeadPhonesOn.SetActive(true);
                return true;




            case 4:
                AddFruit(0);
                return true;


            case 5:
                AddFruit(1);
                return true;
            case 6:

                AddFruit(2);
                return true;
            case 7:

                AddFruit(3);
                return true;

            case 8:
                StartCoroutine(FillGlass());
                return true;

                
            case 9:
                StartCoroutine(DrinkJuice());
                return true;
            case 10:
                StartCoroutine(EatApple());
                return true;

            default:
                return false;

    }
}

    IEnumerator EatApple()
    {

        Character2LipsImage.sprite = SmileSpriteList[1];
        SoundManager._Inst.PlayMusicByString("AppleEat",false);
        yield return new WaitForSeconds(1.5f);
        Character2LipsImage.sprite = SmileSpriteList[0];


    }

    IEnumerator   DrinkJuice()
    {
        PsudoGlass.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        Character2LipsImage.sprite = SmileSpriteList[3];
        SoundManager._Inst.PlayMusicByString("JuiceDrinkSound", true);

        // Drains 0.3 of the fill per second of frame time, so a full glass takes about 3.3
        // seconds.
        while (PsudoGlassJuiceImage.fillAmount>0)
        {
            PsudoGlassJuiceImage.fillAmount -= 0.3f * Time.deltaTime;
            yield return new WaitForSeconds(0.01f);
        }

        SoundManager._Inst.StopMusic();
        yield return new WaitForSeconds(0.3f);
        PsudoGlass.SetActive(false);

        Character2LipsImage.sprite = SmileSpriteList[0];
    }

    /// <summary>
    /// Turns on one fruit in the juicer, and blending starts only once every child of
    /// FruitsInJuicer is active, so the order of the fruits doesn't matter.
    /// </summary>
    void  AddFruit(int WhichFruit)
    {
        FruitsInJuicer.GetChild(WhichFruit).gameObject.SetActive(true);
        SoundManager._Inst.PlayMusicByString("AppleEat",false);
        if (CheckIfAllFruitsDone())
            StartCoroutine(StartMakingJuice());

    }

    /// <summary>
    /// activeInHierarchy also reads false for every child while FruitsInJuicer itself is inactive.
    /// </summary>
    bool   CheckIfAllFruitsDone()
    {
        foreach (Transform Tr in FruitsInJuicer)
        {
            if (!Tr.gameObject.activeInHierarchy)
                return false;
        }

        return true;

    }

    IEnumerator ChangeFace(int FaceInt)
    {

        Character1LipsImage.sprite = SmileSpriteList[FaceInt];
        SoundManager._Inst.PlayMusicByString("Face" + FaceInt, false);
        yield return new WaitForSeconds(TimeForChange);
        Character1LipsImage.sprite = SmileSpriteList[0];
    }

    IEnumerator   StartMakingJuice()
    {
        JuicerLid.GetComponent<Animator>().Play("PlaceLid");
        yield return new WaitForSeconds(1f);
        SoundManager._Inst.PlayMusicByString("Mixer",true);

        // Only the first fruit's alpha decides when to stop; all fruits fade at the same rate, so
        // they reach zero together when they start equal.
        while (FruitsInJuicer.GetChild(0).GetComponent<Image>().color.a >0)
        {
            foreach (Transform Tr in FruitsInJuicer)
            {
                Tr.GetComponent<Image>().color -= new Color(0,0,0,.3f*Time.deltaTime);
            }

            JuicerJuiceImage.fillAmount +=.3f*Time.deltaTime;
            yield return new WaitForSeconds(0.01f);
        }

        SoundManager._Inst.StopMusic();
        // Sets the fill to exactly 1, whatever the loop left it at.
        JuicerJuiceImage.fillAmount = 1;
        FruitsInJuicer.gameObject.SetActive(false);
        // Remove lid 
        yield return new WaitForSeconds(0.5f);
        JuicerLid.GetComponent<Animator>().Play("RemoveLid");
        // Enables the collider on the object right after FruitsInJuicer among its siblings, which
        // lets the pouring step begin.
        FruitsInJuicer.parent.GetChild(FruitsInJuicer.GetSiblingIndex()+1).GetComponent<BoxCollider>().enabled = true;
    }

    IEnumerator  FillGlass()
    {
        PsudoJar.SetActive(true);
        SoundManager._Inst.PlayMusicByString("JuicePour", true);
        yield return new WaitForSeconds(.8f);
        // Moves fill from PsudoJuicerJuiceImage to the glass at the same rate, so the glass gains
        // what the jar loses.
        while(PsudoJuicerJuiceImage.fillAmount >0)
        {
            PsudoJuicerJuiceImage.fillAmount -= 0.3f*Time.deltaTime;
            GlassJuiceImage.fillAmount += 0.3f*Time.deltaTime;
            yield return new WaitForSeconds(0.01f);
        }

        SoundManager._Inst.StopMusic();
        yield return new WaitForSeconds(0.5f);
        PsudoJar.GetComponent<Animator>().Play("PsudoJarAnimationBack");
        yield return new WaitForSeconds(0.5f);
        PsudoJar.SetActive(false);
        // Turns on dragging for the sibling right after PsudoJar, the next step in the chain.
        PsudoJar.transform.parent.GetChild(PsudoJar.transform.GetSiblingIndex()+1).GetComponent<MoveScript>().enabled = true;

    }

    //  Back button
    public void OnBackButton()
    {
        // Background music is turned back on because starting a song on the music player stops it.
        SoundManager._Inst.PlayMusicByString("ButtonSound",false);
        Destroy(this.gameObject);
        SoundManager._Inst.BGMusicToggle(true);
    }
    
}
