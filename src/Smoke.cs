/*
 * Removes a smoke effect when its animator leaves the smoke state on layer 0.
 */
using UnityEngine;

public class Smoke : MonoBehaviour
{

    public Animator animator;

    private AnimatorStateInfo stateinfo;

    private void Update()
    {
        stateinfo = animator.GetCurrentAnimatorStateInfo(0);

        // An animator that does not start in that state removes the object on its first Update.
        if (!stateinfo.IsName("Base Layer.smoke"))
        {
            Destroy(this.gameObject);
        }
    }



}
