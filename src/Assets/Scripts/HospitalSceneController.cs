/*
 * Drives a hospital mini-game in which a row of tools is used in a fixed order. DoInteraction maps
 * a tool index to a timed effect coroutine, or shows the blood-pressure object. Each step ends by
 * calling NextTool, which slides the whole row by one slot, and then enables the colliders (and
 * sometimes the MoveScript) of the next tool. The blood-pressure and tube steps finish through
 * BPDoneFunc and SetAfterTube, which are called from outside this class. The scanner step hands
 * off to Update, which scrolls the display for 8.5 seconds; the closing sequence then destroys
 * this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HospitalSceneController : MonoBehaviour
{
    /// <summary>
    /// Assigned in OnEnable, so the most recently enabled controller is the one other scripts
    /// reach.
    /// </summary>
    public static HospitalSceneController _Inst;
    //流程: 
    //0.氧氣面罩
    //1.聽診器
    //2.血壓計
    //3.藥品
    //4.心電圖
    //5.超音波
    //6.完成
    public List<GameObject> ToolsList;
    public List<GameObject> PsudoObjectList;        //0.氧氣 1.血壓 2.心跳聲 3.心電圖圖片 4.心電圖內移動用的 5.背景
    public Image WomanFaceImage;
    public List<Sprite> FaceSpritesList;        //0.一般  1開心 2.痛

    private float MoveDistance;
    public bool MoveUI = false;
    private float TimeForMove;

    private void OnEnable()
    {
        _Inst = this;
    }

    void Start()
    {
        // One slot's spacing is the x gap between the first two tools. For example, tool 0 at x=2
        // and tool 1 at x=5 give -3, so NextTool moves every tool 3 units left.
        MoveDistance = ToolsList[0].transform.position.x - ToolsList[1].transform.position.x;
        // A countdown in seconds for the scanner scroll, set only here.
        TimeForMove = 8.5f;
    }


    void Update() {
        if (MoveUI)
        {
            if (TimeForMove>0)
            {
                // Scrolls the deep child left at 0.8 units per second, about 6.8 units over the
                // 8.5 seconds.
                PsudoObjectList[4].transform.GetChild(0).GetChild(0).GetChild(0).position -=new Vector3(Time.deltaTime * 0.8f, 0, 0);
                TimeForMove -= Time.deltaTime;
            }
            else
            {
                // HospitalDone clears MoveUI before its first yield, so this branch runs only
                // once.
                SetFromScanner();
            }            
        }       
    }

    /// <summary>
    /// Returns false for an unknown index so the caller can tell the tool was not used. Case 2 only
    /// shows the blood-pressure display; its end comes through BPDoneFunc.
    /// </summary>
    public bool DoInteraction(int ToolInt)
    {
        switch (ToolInt)
        {
            case 0: StartCoroutine(OxygenMaskFunc());
                return true;
            case 1: StartCoroutine(StethoscopeFunc());
                return true;
            case 2: PsudoObjectList[1].SetActive(true);
                return true;
            case 3: StartCoroutine(MedicineFunc());
                return true;
            case 4: StartCoroutine(SonoGramFunc());
                return true;
            default:
                return false;
        }
    }

    //藥品
    IEnumerator MedicineFunc()
    {
        SoundManager._Inst.PlayMusicByString("Face2", false);

        WomanFaceImage.sprite = FaceSpritesList[2];
        yield return new WaitForSeconds(1.5f);
        WomanFaceImage.sprite = FaceSpritesList[0];

        NextTool();
        // This half-second wait matches the 0.5 s iTween move in NextTool, so the next tool
        // becomes draggable only after the row has shifted.
        yield return new WaitForSeconds(0.5f);
        ToolsList[1].transform.GetChild(1).GetComponent<MoveScript>().enabled = true;
        ToolsList[1].transform.GetChild(1).GetComponents<BoxCollider>()[0].enabled = true;
        ToolsList[1].transform.GetChild(1).GetComponents<BoxCollider>()[1].enabled = true;
    }

    //讓血壓計結束
    public void BPDoneFunc()
    {
        StartCoroutine(WaitForBPDone());
    }

    IEnumerator WaitForBPDone()
    {
        // Keeps the blood-pressure reading visible for 4 seconds before hiding it and advancing
        // the row.
        yield return new WaitForSeconds(4f);

        PsudoObjectList[1].SetActive(false);
        NextTool();

        ToolsList[4].GetComponents<BoxCollider>()[0].enabled = true;
        ToolsList[4].GetComponents<BoxCollider>()[1].enabled = true;
    }

    //氧氣面罩特效
    IEnumerator OxygenMaskFunc()
    {
        PsudoObjectList[0].SetActive(true);
        SoundManager._Inst.PlayMusicByString("Oxygen", true);
        yield return new WaitForSeconds(3f);
        PsudoObjectList[0].SetActive(false);
        SoundManager._Inst.StopMusic();

        NextTool();
        yield return new WaitForSeconds(0.5f);
        ToolsList[2].GetComponent<BoxCollider>().enabled = true;
    }

    //聽診器
    IEnumerator StethoscopeFunc()
    {
        PsudoObjectList[2].SetActive(true);
        SoundManager._Inst.PlayMusicByString("HeartBeat",true);
        yield return new WaitForSeconds(5f);
        PsudoObjectList[2].SetActive(false);
        SoundManager._Inst.StopMusic();

        NextTool();
        ToolsList[3].GetComponent<BoxCollider>().enabled = true;
    }

    private void NextTool()
    {
        for (int i = 0; i < ToolsList.Count; i++)
        {
            // Tools with a MoveScript are handed the offset through ChangeStartPosition instead of
            // being tweened. Other tools tween by the offset over 0.5 s.
            if (ToolsList[i].GetComponent<MoveScript>())
                ToolsList[i].GetComponent<MoveScript>().ChangeStartPosition(MoveDistance);
            else
                iTween.MoveBy(ToolsList[i], new Vector3(MoveDistance, 0, 0), 0.5f);
        }
    }

    public void SetAfterTube()
    {
        StartCoroutine(WaitToSetSono());
    }

    //心電圖
    IEnumerator SonoGramFunc()
    {
        PsudoObjectList[3].SetActive(true);
        // The wait equals the 0.8 s slide, so scrolling in Update starts only after the display
        // arrives at the origin.
        iTween.MoveTo(PsudoObjectList[4], Vector3.zero, 0.8f);
        yield return new WaitForSeconds(0.8f);        
        MoveUI = true;

        SoundManager._Inst.PlayMusicByString("LifeSupport",true);
    }

    //給機器挪位置
    private void SetFromScanner()
    {
        SoundManager._Inst.StopMusic();

        PsudoObjectList[3].SetActive(false);
        StartCoroutine(HospitalDone());
    }

    /// <summary>
    /// Shrinks the scroll display and, 0.4 s later, grows the background while the shrink is still
    /// running. It then plays the closing sound and destroys the scene 5.4 s after starting.
    /// </summary>
    IEnumerator HospitalDone()
    {
        NextTool();
        MoveUI = false;

        iTween.ScaleTo(PsudoObjectList[4], Vector3.zero, 0.8f);
        yield return new WaitForSeconds(0.4f);
        iTween.ScaleTo(PsudoObjectList[5], Vector3.one, 0.8f);
        yield return new WaitForSeconds(2f);


        SoundManager._Inst.PlayMusicByString("ThatGreat", false);
        yield return new WaitForSeconds(3f);

        Destroy(gameObject);
    }

    IEnumerator WaitToSetSono()
    {
        NextTool();
        yield return new WaitForSeconds(0.5f);
        ToolsList[5].transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
        ToolsList[5].transform.GetChild(0).GetComponent<MoveScript>().enabled = true;
    }

    public void OnBackButton()
    {
        SoundManager._Inst.PlayMusicByString("ButtonSound", false);
        // Destroying the object also stops any coroutines still running on it.
        Destroy(gameObject);
    }
}
