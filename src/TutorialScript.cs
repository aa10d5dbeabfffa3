/*
 * Shows a tutorial image by scaling this object up to full size and hides it by scaling it to
 * zero, both over half a second.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class TutorialScript : MonoBehaviour
{

    public static TutorialScript _Inst;
    public List<Sprite> AllTutorialSprites;

    void  Awake()
    {
        _Inst = this;
    }

    public void LoadTutorial(int TutInt)
    {
        // Indices past the end of the sprite list are ignored, so objects without a tutorial can
        // pass any larger number.
        if (TutInt < AllTutorialSprites.Count)
        {
            if (GetComponent<iTween>())
                Destroy(GetComponent<iTween>());

            GetComponent<Image>().sprite = AllTutorialSprites[TutInt];
            iTween.ScaleTo(this.gameObject, Vector3.one, 0.5f);
        }
    }

    public void CloseTutoria()
    {

        if (GetComponent<iTween>())
            Destroy(GetComponent<iTween>());

        iTween.ScaleTo(this.gameObject, Vector3.zero, 0.5f);
    }


}
