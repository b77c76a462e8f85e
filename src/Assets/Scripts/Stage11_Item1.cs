/*
 * Makes an inventory item draggable with two targets, objects tagged drum and taiko. Each trigger
 * keeps its own flag current. On drop, drum is checked first, so StickToDrum wins when both flags
 * are set. A successful drop frees the slot named by this item's tag and destroys the item;
 * otherwise the item returns to its start position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Stage11_Item1 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    Vector3 startR;
    RectTransform r;
    bool inDrum;
    bool inTaiko;

    public void OnBeginDrag(PointerEventData eventData)
    {
        r = GetComponent<RectTransform>();
        startR = r.localPosition;  //動かす前の現在地を記憶
    }

    public void OnDrag(PointerEventData eventData)
    {
        //マウス位置座標をx・y軸で取得
        Vector3 screenPoint = Input.mousePosition;
        //スクリーン座標はz軸を持たないので、3D空間上で移動させるにはz軸方向の指定を追加してあげる
        screenPoint.z = 10.0f; //カメラからの距離
        //マウス位置座標はスクリーン座標なのでワールド座標に変換してあげる
        transform.position = Camera.main.ScreenToWorldPoint(screenPoint);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if(inDrum)
        {
            Stage11Manager stageManager = GameObject.Find ("StageManager").GetComponent<Stage11Manager>();
            stageManager.StickToDrum ();
            TagCheck ();
            Destroy (this.gameObject);
        }
        else if(inTaiko)
        {
            Stage11Manager stageManager = GameObject.Find ("StageManager").GetComponent<Stage11Manager> ();
            stageManager.StickToTaiko ();
            TagCheck ();
            Destroy (this.gameObject);
        }
        else
        {
            // Restores the position saved in OnBeginDrag, which undoes every move made in OnDrag.
            r.localPosition = startR;  //現在地に戻す
        }
    }

    /// <summary>
    /// One collider sets at most one flag. Separate drum and taiko colliders can leave both flags
    /// true.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "drum")
        {
            inDrum = true;
        }
        else if(other.gameObject.tag == "taiko")
        {
            inTaiko = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.tag == "drum")
        {
            inDrum = false;
        }
        else if(other.gameObject.tag == "taiko")
        {
            inTaiko = false;
        }
    }

    /// <summary>
    /// Only space1 to space4 reach SpaceUpdate, and the tag string itself is what it receives.
    /// </summary>
    void TagCheck()
    {
        ItemlistManager itemlistManager = GameObject.Find ("UIManager").GetComponent<ItemlistManager>();
        if(this.tag == "space1")
        {
            itemlistManager.SpaceUpdate ("space1");
        }
        else if(this.tag == "space2")
        {
            itemlistManager.SpaceUpdate ("space2");
        }
        else if(this.tag == "space3")
        {
            itemlistManager.SpaceUpdate ("space3");
        }
        else if(this.tag == "space4")
        {
            itemlistManager.SpaceUpdate ("space4");
        }
    }
   
}
