/*
 * Holds the screen-size label that ScreenSizeClass serializes to JSON on disk.
 */
using UnityEngine;

public class ApplicationData
{
    public string screenSize;
}
