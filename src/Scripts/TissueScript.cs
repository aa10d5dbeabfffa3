/*
 * Wipes away the image shown through DisableOtherTools(5): while the tissue overlaps
 * InteractableGO its alpha fades, and the scene is told once that it is gone.
 */
using UnityEngine;
using UnityEngine.UI;
public class TissueScript : MonoBehaviour
{
    public GameObject InteractableGO;
    bool IsDone;
    void OnMouseDown()
    {
        BabyRoomScene._Inst.DisableOtherTools(5);
        IsDone = false;
    }

    void OnTriggerStay(Collider Col)
    {
        // At 0.75 alpha per second a fully visible image clears in about 1.3 s; the else pairs
        // with the inner if.
        if (Col.gameObject == InteractableGO && !IsDone)
            if (Col.GetComponent<Image>().color.a >0)
            {
                Col.GetComponent<Image>().color -= new Color(0,0,0,.75f*Time.deltaTime);
            }
        else
        {
            IsDone = true;
            BabyRoomScene._Inst.OnTissueComplete();
        }
    }

    void OnTriggerEnter(Collider Col)
    {
        if(Col.gameObject == InteractableGO)
        {
            TutorialScript._Inst.CloseTutoria();
        }
    }
}
