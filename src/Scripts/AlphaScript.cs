/*
 * Fades a target UI image in while this object's collider overlaps it, then reports completion to
 * the hospital controller once.
 */
using UnityEngine;
using UnityEngine.UI;
public class AlphaScript : MonoBehaviour
{

  
    public GameObject ImageToAddApha;
    public float AddAlphaSpeed;
    bool IsAlphaDone;
    void  Start()
    {
        IsAlphaDone = false;
    }

    // Update is called once per frame
    void  Update()
    {
    }

    //on mouse down
    void OnMouseDown()
    {
        SoundManager._Inst.PlayMusicByString("Tube",false);
    }

    void OnTriggerStay(Collider Col)
    {
        // The else below binds to the inner if, so completion fires when alpha reaches 1, and
        // IsAlphaDone keeps it to a single call.
        if (Col.gameObject == ImageToAddApha && !IsAlphaDone)
            if (Col.GetComponent<Image>().color.a <1)
            {
                Col.GetComponent<Image>().color += new Color(0,0,0,AddAlphaSpeed*Time.deltaTime);
            }
        else
        {
            HospitalSceneController._Inst.SetAfterTube();
            IsAlphaDone = true;
        }
                
    }
}
