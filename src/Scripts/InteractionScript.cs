/*
 * Fires an interaction when its target object enters this trigger. It closes the tutorial, passes
 * FunctionInt to whichever scene controller is live, home first, and hides itself if that
 * controller handled the code.
 */
using UnityEngine;

public class InteractionScript : MonoBehaviour
{

    public GameObject InteractableGO;
    // 1 - Face Change Happy
    // 2 - Face Change Sad
    // 3 - Headphones

    public int FunctionInt;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider Col)
    {

        if (Col.gameObject == InteractableGO)
        {
            TutorialScript._Inst.CloseTutoria();
            if (HomeSceneController._Inst != null)
            {

                // A hidden trigger can't fire again until something reactivates it.
                if (HomeSceneController._Inst.DoInteraction(FunctionInt))
                    this.gameObject.SetActive(false);

            }
            else if(HospitalSceneController._Inst != null)
            {
                if(HospitalSceneController._Inst.DoInteraction(FunctionInt))
                    this.gameObject.SetActive(false);
            }
        }
    }
}
