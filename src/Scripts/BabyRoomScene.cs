/*
 * Runs the baby-room scene. Tools are dragged onto the baby, and each tool's press or trigger
 * calls into this singleton. The singleton locks the other tools, swaps lip, underwear and
 * TeasImage visuals, plays sounds, and runs a timed coroutine that finally unlocks every tool. The
 * static _Inst is set while the object is enabled and cleared when it is disabled, so tool scripts
 * reach the scene only while it is live.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BabyRoomScene : MonoBehaviour
{
    public static BabyRoomScene _Inst;
    
    public List<GameObject> ToolsList;
    public Image UnderWearImage,BabyLipsImage,TeasImage;
    public GameObject PsudoPacifier,PsudoBottle;
    public List<Sprite> UnderWearSpriteList;
    public List<Sprite> LipsSpriteList;

    /// <summary>
    /// Makes the first diaper press show UnderWearSpriteList[1] and every later press sprite 3.
    /// </summary>
    bool DiaperOnceChanged;

    void  OnEnable()
    {
        _Inst = this;
    }

    void OnDisable()
    {
        _Inst = null;
    }

    void  Start()
    {
        DiaperOnceChanged = false;
    }

    /// <summary>
    /// Called with a tool's ToolInt when it is picked up or by a coroutine. Tools with
    /// babyToolsScript keep their collider only if their ToolInt matches, and any list entry
    /// without that script causes ToolsList[3] to be disabled unless ToolInt is 5.
    /// </summary>
    public void DisableOtherTools(int ToolInt)
    {
        foreach (GameObject GO in ToolsList)
        {
            if (GO.GetComponent<babyToolsScript>())
            {
                if (GO.GetComponent<babyToolsScript>().ToolInt != ToolInt)
                   GO.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                if(ToolInt != 5)
                    ToolsList[3].GetComponent<BoxCollider>().enabled = false;   // For Tissues
            }
                
        }

        switch (ToolInt)
        {
            case 3:
                BabyLipsImage.sprite = LipsSpriteList[1];
                SoundManager._Inst.PlayMusicByString("BabyCryShort",true);
                if (DiaperOnceChanged)
                {
                    UnderWearImage.sprite = UnderWearSpriteList[3];
                }
                else
                {
                    DiaperOnceChanged = true;
                    UnderWearImage.sprite = UnderWearSpriteList[1];
                }
                break;
            case 5:
                SoundManager._Inst.PlayMusicByString("BabyCryLong",true);
                BabyLipsImage.sprite = LipsSpriteList[1];
                // Adding 1 to alpha makes TeasImage fully visible; its collider is turned on so
                // the tissue can wipe it.
                TeasImage.color += new Color(0,0,0,1);
                TeasImage.GetComponent<BoxCollider>().enabled = true;
                break;

        }

    }



    public void InteractWithObjects(int ToolInt)
    {

        switch (ToolInt)
        {
            case 0:
                StartCoroutine(PacifierFunc());

                break;
            case 1:
                StartCoroutine(MilkBottleFunc());
                break;
            case 3:
                StartCoroutine(DiaperFunc());

                break;
        }

    }

    /// <summary>
    /// Enables the first BoxCollider on every tool, then also the second one on ToolsList[0], which
    /// GetComponent alone never reaches.
    /// </summary>
    public void EnableTools()
    {
        foreach (GameObject GO in ToolsList)
        {
            GO.GetComponent<BoxCollider>().enabled = true;
        }

        ToolsList[0].GetComponents<BoxCollider>()[1].enabled = true;


    }

    /// <summary>
    /// Hides the dragged tool and shows PsudoBottle with drinking lips for three seconds, then
    /// restores everything; PacifierFunc follows the same pattern with ToolsList[1].
    /// </summary>
    IEnumerator  MilkBottleFunc()
    {
        ToolsList[0].SetActive(false);
        BabyLipsImage.sprite = LipsSpriteList[2];
        PsudoBottle.SetActive(true);
        SoundManager._Inst.PlayMusicByString("BabyBottle", false);
        DisableOtherTools(1);
        yield return new WaitForSeconds(3f);
        ToolsList[0].SetActive(true);
        BabyLipsImage.sprite = LipsSpriteList[0];
        PsudoBottle.SetActive(false);
        EnableTools();
    }

    /// <summary>
    /// No DisableOtherTools call is needed here because tool 3 already locked the others on mouse
    /// down.
    /// </summary>
    IEnumerator   DiaperFunc()
    {
        ToolsList[2].SetActive(false);
        BabyLipsImage.sprite = LipsSpriteList[0];
        UnderWearImage.sprite = UnderWearSpriteList[2];
        SoundManager._Inst.PlayMusicByString("BabyLaughLong", false);
        yield return new WaitForSeconds(1f);
        ToolsList[2].SetActive(true);
        EnableTools();
    }

    IEnumerator  PacifierFunc()
    {
        DisableOtherTools(0);
        ToolsList[1].SetActive(false);
        BabyLipsImage.sprite = LipsSpriteList[2];
        PsudoPacifier.SetActive(true);
        SoundManager._Inst.PlayMusicByString("BabyBottle", false);
        yield return new WaitForSeconds(3f);
        ToolsList[1].SetActive(true);
        BabyLipsImage.sprite = LipsSpriteList[0];
        PsudoPacifier.SetActive(false);
        EnableTools();
    }

    public void  OnTissueComplete()
    {

        BabyLipsImage.sprite = LipsSpriteList[0];
        SoundManager._Inst.PlayMusicByString("BabyLaughShort", false);
        EnableTools();
    }
    
    //  Back button
    public void OnBackButton()
    {
        SoundManager._Inst.PlayMusicByString("ButtonSound",false);
        Destroy(this.gameObject);
    }
}
