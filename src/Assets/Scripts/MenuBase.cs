using UnityEngine;

/// <summary>
/// Both Unity message methods are empty, so this component adds no behaviour.
/// </summary>
public class MenuBase : MonoBehaviour
{
    private void Start()
    {}// End of function Start

    private void Update()
    {}// End of function Update
}// End of class MenuBase
