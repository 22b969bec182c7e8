using UnityEngine;

/// <summary>
/// Has no behaviour; the object's active state is untouched.
/// </summary>
public class ReviewModeInActive : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }
}
