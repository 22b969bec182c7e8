/*
 * An empty component whose Start does nothing.
 */
using UnityEngine;

public class IgaworksManager : MonoBehaviour
{
    void Start()
    {
    }
}
