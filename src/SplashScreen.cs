/*
 * Fades the image out over two seconds, then loads the scene named "01. Load".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class SplashScreen : MonoBehaviour
{
    public Image image;

    void Start()
    {
        image.DOFade(0, 2).OnComplete(() =>
            {
                SceneManager.LoadScene("01. Load");
            });
    }
}
