using UnityEngine;

public class MemoryDebug : MonoBehaviour
{
    private void Start()
    {}// End of function Start

    private void Update()
    {
        string szScreenValue =  "w" + Screen.width + " h:" + Screen.height;
        // Needs a UI Text component on this GameObject; the size text is rewritten every frame.
        this.GetComponent<UnityEngine.UI.Text>().text = szScreenValue;
    }// End of function Update
}// End of class MemoryDebug
