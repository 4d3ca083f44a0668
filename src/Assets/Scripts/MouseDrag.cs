/*
 * Drags this object's parent with the mouse at a fixed screen depth. OnMouseDown records the
 * parent's depth and the gap between it and the pointer, and OnMouseDrag moves the parent to the
 * pointer plus that gap. These callbacks need a collider on this object and a camera tagged
 * MainCamera.
 */
using UnityEngine;

public class MouseDrag : MonoBehaviour {
    private Vector3 screenPoint;
    private Vector3 offset;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(transform.parent.position);
        // The offset keeps the grab point under the pointer, so the parent does not jump to center
        // on it.
        offset = transform.parent.position - Camera.main.ScreenToWorldPoint(
                                    new Vector3(Input.mousePosition.x,
                                                Input.mousePosition.y,
                                                screenPoint.z));
    }

    /// <summary>
    /// Uses the depth saved in OnMouseDown, so the parent moves only in the plane it started in.
    /// </summary>
    void OnMouseDrag()
    {
        //マウスポインタの位置を取得
        Vector3 curPosition =
            new Vector3(Input.mousePosition.x,
                        Input.mousePosition.y,
                        screenPoint.z);
        //マウスポインタの位置をワールド座標に変えて位置を決定 
        Vector3 newPosition = Camera.main.ScreenToWorldPoint(curPosition) + offset;
        //オブジェクトの位置を更新
        transform.parent.position = newPosition;
    }

}
