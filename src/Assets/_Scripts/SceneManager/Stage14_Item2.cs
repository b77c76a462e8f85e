/*
 * Gives the second balloon item drag-and-drop behaviour. A drop onto a collider tagged boss2
 * reports Ball2ToBoss to Stage14Manager, frees the item's slot and destroys the item; any other
 * drop returns it to where the drag started.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
public class Stage14_Item2 : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler {
    
    Vector3 startR;
    RectTransform r;
    bool inBoss2;
    /// <summary>
    /// OnEndDrag uses the RectTransform and position stored here to return the item.
    /// </summary>
    public void OnBeginDrag(PointerEventData e) {
        r = GetComponent<RectTransform>();
        startR = r.transform.localPosition;
    }
    public void OnDrag(PointerEventData e) {
        // The screen position is given a depth of 10 before conversion, so the item tracks the
        // pointer in world space.
        Vector3 pos = Input.mousePosition;
        pos.z = 10;
        transform.position = Camera.main.ScreenToWorldPoint(pos);
    }
    
    
    /// <summary>
    /// Only an overlap with boss2 at release counts. Leaving the trigger clears the flag before the
    /// drop.
    /// </summary>
    public void OnEndDrag (PointerEventData e) {
        if (inBoss2 == true){
            var stageManager = GameObject.Find("StageManager").GetComponent<Stage14Manager>();
            stageManager.Ball2ToBoss();
            TagCheck();
            Destroy (gameObject);
        
        }else {
            r.transform.localPosition = startR;
        }
    }
    
    void OnTriggerEnter2D (Collider2D other) {
        if (other.gameObject.tag == "boss2"){
            inBoss2 = true;
        }
        
    }

    void OnTriggerExit2D (Collider2D other) {
        if (other.gameObject.tag == "boss2"){
            inBoss2 = false;
        }
        
    }
    /// <summary>
    /// Frees the slot named by this object's tag, one of space1 to space4. Tags outside that set
    /// leave the list unchanged.
    /// </summary>
    void TagCheck () {
        var itemlistManager = GameObject.Find("UIManager").GetComponent<ItemlistManager>();
        if (this.tag == "space1"){
            itemlistManager.SpaceUpdate("space1");
        }else if (this.tag == "space2"){
            itemlistManager.SpaceUpdate("space2");
        }else if (this.tag == "space3"){
            itemlistManager.SpaceUpdate("space3");
        }else if (this.tag == "space4"){
            itemlistManager.SpaceUpdate("space4");
        }

    }
}
