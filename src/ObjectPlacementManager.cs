/*
 * Chooses a debug log message from a card string through a switch; Start and Update have empty
 * bodies.
 */
using UnityEngine;

public class ObjectPlacementManager : MonoBehaviour
{
    public GameObject currrentAnimal;

    public GameObject allicator;
    public GameObject bear;

    void Start()
    {
    }

    void Update()
    {
    }

    public void CreateAnimal(string currentCard)
    {
        switch (currentCard)
        {
            case "":
                Debug.Log("");
                break;

            case "dsss":
                Debug.Log("");
                break;

            // Any string matching no case, and also null, lands here and logs Nothing.
            default:
                Debug.Log("Nothing");
                break;
        }
    }
}
