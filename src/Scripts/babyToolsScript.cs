/*
 * Connects a baby-room tool to the scene: dropping it on its target starts that tool's interaction
 * and closes the tutorial.
 */
using UnityEngine;

public class babyToolsScript : MonoBehaviour
{
    public GameObject InteractableGO;

    public int ToolInt;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        // Tools 0 and 1 lock the other tools from their own coroutines instead.
        if (ToolInt != 1 && ToolInt != 0)
            BabyRoomScene._Inst.DisableOtherTools(ToolInt);

      

    }

    void OnTriggerEnter(Collider Col)
    {

        if (Col.gameObject == InteractableGO)
        {
            BabyRoomScene._Inst.InteractWithObjects(ToolInt);
            TutorialScript._Inst.CloseTutoria();


        }


    }
}
