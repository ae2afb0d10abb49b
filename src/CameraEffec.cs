/*
 * Each frame, turns the camera's FastMobileBloom component on while an object named Shell(Clone)
 * or Soraya(Clone) exists in the scene, and off otherwise.
 */
using UnityEngine;

public class CameraEffec : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {
        GameObject shellInstance = GameObject.Find("Shell(Clone)");
        GameObject sorayaInstance = GameObject.Find("Soraya(Clone)");

        if ((shellInstance != null) || (sorayaInstance != null))
        {
            GetComponent<FastMobileBloom>().enabled = true;
        }
        else
        {
            GetComponent<FastMobileBloom>().enabled = false;
        }
    }
}
