/*
 * Makes the hammer draggable over two targets, colliders tagged "crack_R" and "crack_L", each
 * tracked by its own trigger flag. A drop on the right crack calls Stage18Manager.HummerToCrack_R,
 * and a drop on the left calls HummerToCrack_L. The hammer is never destroyed and always snaps
 * back to where the drag began.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage18_Item1 : MonoBehaviour , IDragHandler , IBeginDragHandler , IEndDragHandler {

    Vector3 startR;
    RectTransform r;

    bool inCrack_R;
    bool inCrack_L;

    public void OnBeginDrag(PointerEventData e)
    { r = GetComponent<RectTransform>();
        startR = r.localPosition;
    }

    public void OnDrag(PointerEventData e)
    {
        Vector3 p = Input.mousePosition;
        p.z = 10f;
        // A z of 10 places the converted pointer position 10 units in front of the main camera.
        transform.position = Camera.main.ScreenToWorldPoint(p);
    }

    public void OnEndDrag(PointerEventData e)
    {
        // inCrack_R is checked first, so a drop that overlaps both cracks counts as the right one.
        if(inCrack_R)
        {
            Stage18Manager m = GameObject.Find("StageManager").GetComponent<Stage18Manager>();
            m.HummerToCrack_R();
            r.localPosition = startR;
        }else if(inCrack_L)
        {
            Stage18Manager m = GameObject.Find("StageManager").GetComponent<Stage18Manager>();
            m.HummerToCrack_L();
            r.localPosition = startR;
        }else
        {
            r.localPosition = startR;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "crack_R")
        {
            inCrack_R = true;
        }else if(other.gameObject.tag == "crack_L")
        {
            inCrack_L = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.tag == "crack_R")
        {
            // Each flag is cleared only on leaving a collider with its own tag, so the two flags
            // change independently.
            inCrack_R = false;
        }else if(other.gameObject.tag == "crack_L")
        {
            inCrack_L = false;
        }
    }

    void TagCheck()
    {
        ItemlistManager im = GameObject.Find("UIManager").GetComponent<ItemlistManager>();
        if(tag == "space1")
        {
            im.SpaceUpdate("space1");
        }if(tag == "space2")
        {
            im.SpaceUpdate("space2");
        }if(tag == "space3")
        {
            im.SpaceUpdate("space3");
        }if(tag == "space4")
        {
            im.SpaceUpdate("space4");
        }
    }
    
}
