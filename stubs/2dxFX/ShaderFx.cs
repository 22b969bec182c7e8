// Stand-in for the 2D shader effects: nothing renders, so they are plain components.
using UnityEngine;

public class _2dxFX_Shiny_Reflect : MonoBehaviour { }

public class _2dxFX_PlasmaRainbow : MonoBehaviour { }
