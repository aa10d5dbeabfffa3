/*
 * Handles the main-menu buttons. Play and Back tween child 1 to x=-6 or back to the origin over
 * 1.5 s. A level button shows an interstitial if the ad script exists, then spawns the chosen
 * level prefab under child 2.
 */
using UnityEngine;


public class MainMenuScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPlayButtonClick()
    {
        iTween.MoveTo(transform.GetChild(1).gameObject, new Vector3(-6,0,0), 1.5f);
        SoundManager._Inst.PlayMusicByString("ButtonSound", false);
    }

    public void OnBackClick()
    {
        iTween.MoveTo(transform.GetChild(1).gameObject, Vector3.zero, 1.5f);
        SoundManager._Inst.PlayMusicByString("ButtonSound", false);
    }

    public void OnLevelSelectClick(int LevelInt)
    {
        if (AdMobScript._Inst!=null)
        {
            AdMobScript._Inst.ShowInterstitial();
        }       
        // For example, LevelInt 3 loads LevelPrefabs/Level3. Passing false keeps the prefab's
        // local layout relative to child 2.
        Instantiate(Resources.Load("LevelPrefabs/" + "Level" + LevelInt), transform.GetChild(2), false);
        SoundManager._Inst.PlayMusicByString("ButtonSound", false);
    }
}
