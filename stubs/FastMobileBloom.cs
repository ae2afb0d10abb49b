// Stand-in for the FastMobileBloom camera effect (a renderer effect, not rebuilt): the scripts only switch it on
// and off.
using UnityEngine;

public class FastMobileBloom : MonoBehaviour { }
