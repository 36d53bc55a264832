/*
 * Toggles the animator's "play" bool off, then on, every five seconds while enabled; OnEnable
 * starts the loop and OnDisable stops it through the stored handle.
 */
using System.Collections;
using UnityEngine;
public class BackGroundAni : MonoBehaviour
{
    public Animator animator;
    Coroutine c;
    WaitForSeconds ws = new WaitForSeconds(5f);
    private void OnEnable()
    {
        c = StartCoroutine(Ani());
    }

    IEnumerator Ani()
    {
        while(true)
        {
            animator.SetBool("play", false);
            yield return ws;
            animator.SetBool("play", true);
            yield return ws;
        }
    }

    private void OnDisable()
    {
        if (c != null)
            StopCoroutine(c);
    }
}
