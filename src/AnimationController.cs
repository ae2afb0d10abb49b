/*
 * Picks one of three animator states at random when the object starts. It clears all three bool
 * parameters and then sets exactly one, chosen by animationMode.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{

    public int animationMode;

    // Use this for initialization
    void Start()
    {
        GetComponent<Animator>().SetBool("Anim_C", false);
        GetComponent<Animator>().SetBool("Anim_B", false);
        GetComponent<Animator>().SetBool("Anim_D", false);

        // Random.Range with int arguments excludes the upper bound, so the result is 0, 1 or 2,
        // and each value maps to one branch in setAnimation.
        animationMode = Random.Range(0, 3);
        setAnimation();
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void setAnimation()
    {
        if (animationMode == 0)
        {
            GetComponent<Animator>().SetBool("Anim_B", true);
        }
        else if (animationMode == 1)
        {
            GetComponent<Animator>().SetBool("Anim_C", true);
        }
        else if (animationMode == 2)
        {
            GetComponent<Animator>().SetBool("Anim_D", true);
        }
        else
        {
            GetComponent<Animator>().SetBool("Anim_B", true);
        }

    }
}
