/*
 * Loops a decorative streak across the top: every 5 s it snaps to (-5.38, 5.14), becomes visible
 * and sweeps to x 5.38 in 0.8 s, then its trail and sprite fade over 0.4 s.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class GoToRight : MonoBehaviour
{
    public TrailRenderer tr;
    public SpriteRenderer sr;

    private Coroutine c;
    private WaitForSeconds ws = new WaitForSeconds(5f);

    void Awake()
    {
        tr.sortingLayerName = "UNIT";
        tr.sortingOrder = 2;
    }

    void OnEnable()
    {
        // The handle is kept so OnDisable can stop the loop; enabling the object again starts a
        // new loop.
        c = StartCoroutine(Starts());
    }

    IEnumerator Starts()
    {
        while (true)
        {
            yield return ws;
            sr.DOFade(1, 0);
            tr.time = 0.5f;
            this.transform.position = new Vector3(-5.38f, 5.14f, -1);

            // The fades run after the move finishes, and the second wait gives a full cycle of
            // about 10 s.
            transform.DOMoveX(5.38f, 0.8f).OnComplete(() => { tr.DOTime(0, 0.4f);  sr.DOFade(0, 0.4f); });
            yield return ws;
        }
    }

    void OnDisable()
    {
        if(c != null)
        {
            StopCoroutine(c);
        }
    }
}
