/*
 * Each time the object is enabled, copies the inspector values into the animator's two integer and
 * two bool parameters, using the same names YXNewUIAnimatorControl uses by default.
 */
using UnityEngine;
public class YXNewUIAnimatorDefaultParameters : MonoBehaviour
{
    public Animator animator;
    public int activeState;
    public int state;
    public bool OnButtonClickTrigger;
    public bool OnButtonClick;

    void Start()
    {
    }
    void OnEnable()
    {
        animator.SetInteger("activeState", activeState);
        animator.SetInteger("state", state);
        animator.SetBool("buttonClick", OnButtonClickTrigger);
        animator.SetBool("OnButtonClick", OnButtonClick);
    }
    void Update()
    {

    }
}
