using UnityEngine;

public class shake : MonoBehaviour {

    public Animator camAnim;

    //since it's just a method and not an action we can call this from other scripts and they don't need to be on the same object
    public void CamShake()
    {
        // camAnim needs an Animator trigger parameter named "shake".
        camAnim.SetTrigger("shake");
    }
}
