/*
 * Same drag-and-scrollbar scrolling as MouseVerticalDrag, but it moves myRect itself rather than
 * this object, so the handler can sit on an object other than the content. Update does not size a
 * collider and does not jump back to the top when the content height changes. It only sets the
 * handle size and clamps the bottom.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseVerticalDrag_EX : MonoBehaviour
{
    public RectTransform parentRect;
    public RectTransform myRect;
    public Scrollbar scroll;

    private Vector3 screenPoint;
    private Vector3 offset;
    private bool m_MovePanel;
    private bool m_MoveScroll;

    // Use this for initialization
    void Start()
    {
        if (scroll == null)
        {
            scroll = GameMain.m_ScrollBar.GetComponent<Scrollbar>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        //スクロールバーのサイズを計算
        float scrollSize = parentRect.sizeDelta.y / myRect.sizeDelta.y;
        // Handle size is the visible fraction, capped at 1 when the content fits.
        if (scrollSize > 1.0f)
        {
            scrollSize = 1.0f;
        }
        scroll.size = scrollSize;
        //位置の修正
        if (myRect.sizeDelta.y <= parentRect.sizeDelta.y)
        {
            myRect.localPosition = new Vector2(myRect.localPosition.x, parentRect.sizeDelta.y / 2);
        }
        else
        {
            // Only the bottom limit is enforced here; the top limit is applied during drags.
            if (myRect.localPosition.y >= parentRect.sizeDelta.y / 2 + (myRect.sizeDelta.y - parentRect.sizeDelta.y))
            {
                myRect.localPosition = new Vector2(myRect.localPosition.x, parentRect.sizeDelta.y / 2 + (myRect.sizeDelta.y - parentRect.sizeDelta.y));
            }
        }
    }

    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(myRect.transform.position);
        // The offset is measured from myRect rather than this object, so the content keeps its
        // grab point while dragged.
        offset = myRect.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(0, Input.mousePosition.y, screenPoint.z));
    }

    public void OnMouseDrag()
    {
        //スクロールバーに移動できない場合は、終了
        if (myRect.sizeDelta.y <= parentRect.sizeDelta.y)
        {
            // Content that fits in the view is not draggable; Update keeps it at the top.
            return;
        }

        //マウスポインタの位置を取得
        Vector3 curPosition = new Vector3(0, Input.mousePosition.y, screenPoint.z);
        //マウスポインタの位置をワールド座標に変えて位置を決定 
        Vector3 newPosition = Camera.main.ScreenToWorldPoint(curPosition) + offset;
        //オブジェクトの位置を更新
        myRect.transform.position = newPosition;

        //上限、下限値の補正
        if (myRect.localPosition.y < parentRect.sizeDelta.y / 2)
        {
            myRect.localPosition = new Vector2(myRect.localPosition.x, parentRect.sizeDelta.y / 2);
        }
        else
        {
            if (myRect.localPosition.y >= parentRect.sizeDelta.y / 2 + (myRect.sizeDelta.y - parentRect.sizeDelta.y))
            {
                myRect.localPosition = new Vector2(myRect.localPosition.x, parentRect.sizeDelta.y / 2 + (myRect.sizeDelta.y - parentRect.sizeDelta.y));
            }
        }

        //位置からスクロールバーの値を算出し、設定
        scroll.value = (myRect.localPosition.y - parentRect.sizeDelta.y / 2) / (myRect.sizeDelta.y - parentRect.sizeDelta.y);
        // Set after writing scroll.value so the next MoveScroll call skips instead of moving the
        // content again from that value.
        m_MovePanel = true;
    }
    public void MoveScroll()
    {
        if (m_MovePanel)
        {
            m_MovePanel = false;
            return;
        }
        // Maps 0 to the top (parent height / 2) and 1 to the bottom, e.g. 0.25 with 400 visible
        // and 1000 of content gives 0.25 * 600 + 200 = 350.
        myRect.localPosition = new Vector2(myRect.localPosition.x, scroll.value * (myRect.sizeDelta.y - parentRect.sizeDelta.y) + parentRect.sizeDelta.y / 2);
    }


}
