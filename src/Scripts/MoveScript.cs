/*
 * Makes an object draggable with the mouse and glides it back to its start spot when released;
 * pressing shows the tutorial picked by TutorialInt and releasing hides it.
 */
using UnityEngine;

public class MoveScript : MonoBehaviour
{

    public float MoveSpeed;
    public int TutorialInt;
    bool IsMoving;
    Vector3 StartPosition = Vector3.zero;

    void Start ()
    {
        StartPosition = transform.position;
    }

    /// <summary>
    /// The first OnEnable runs before Start, while StartPosition is still zero, so only later
    /// re-enables snap the object home.
    /// </summary>
    void OnEnable()
    {
        if (StartPosition != Vector3.zero)
            transform.position = StartPosition;
    }

    // Update is called once per frame
    void Update ()
    {
        // The step is MoveSpeed world units per frame, not scaled by deltaTime.
        if (!IsMoving && Vector3.Distance(transform.position, StartPosition) > 0.1f)

            transform.position = Vector3.MoveTowards(transform.position, StartPosition,MoveSpeed );
    }


    //  On Click
    void OnMouseDown()
    {
        IsMoving = true;
        TutorialScript._Inst.LoadTutorial(TutorialInt);
    }

    void OnMouseDrag()
    {

        if (this.isActiveAndEnabled)
      
        {

            // WE get merged with mouse position
        
            Vector3 ScreenPosition = Camera.main.WorldToScreenPoint(this.transform.position);

            // Reuses the object's current screen depth, so dragging changes only x and y on
            // screen.
            this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenPosition.z));
        }


    }

    void OnMouseUp()
    {
        IsMoving = false;
        TutorialScript._Inst.CloseTutoria();
    }

    public void ChangeStartPosition(float NewPosition)
    {
        StartPosition +=new Vector3(NewPosition,0,0);
    }
}
