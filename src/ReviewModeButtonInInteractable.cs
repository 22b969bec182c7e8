using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Has no behaviour; the button's interactable state is untouched.
/// </summary>
[RequireComponent(typeof(Button))]
public class ReviewModeButtonInInteractable : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }
}
