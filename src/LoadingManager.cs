/*
 * Shows the loading screen. The black cover fades out over one second, the instruction graphic
 * bounces into place over two, and the cover fades back in from the fourth second. At five seconds
 * the next scene loads: Gameplay when Global.GameStart is 0, MainMenu otherwise.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class LoadingManager : MonoBehaviour {
    public GameObject black;

    public GameObject instruction;

	void Start () {
        StartCoroutine(FadeOut(black, 1, 0));
        // Both fades act on the same cover. The fade-out deactivates it after about a second, and
        // this fade-in, delayed 4 seconds, reactivates it and ends near 5 seconds, when
        // ChangeScene runs.
        StartCoroutine(FadeIn(black, 1, 4));
		Invoke ("ChangeScene", 5f);
        HOTween.To(instruction.transform, 2f, new TweenParms().
                Prop("localPosition", new Vector3(0, 0, 15.55f)).Ease(EaseType.EaseOutBounce));
    }

    void ChangeScene()
    {
        // ButtonManager sets GameStart to 0 when the menu opens, so arriving from the menu leads
        // to Gameplay.
        if (Global.GameStart == 0)
        {
            Application.LoadLevel("Gameplay");
        }
        else
            Application.LoadLevel("MainMenu");

    }

    IEnumerator FadeIn(GameObject go, float time, float delay)
    {
        yield return new WaitForSeconds(delay);
        // With time 1 the rate is 1, so alpha climbs from 0 to 1 in about a second.
        float rate = 1 / time;
        go.SetActive(true);
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        SpriteRenderer[] chs = go.GetComponentsInChildren<SpriteRenderer>();

        if (sr != null)
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 0);

        if (chs != null)
        {
            foreach (SpriteRenderer ch in chs)
            {
                ch.color = new Color(sr.color.r, sr.color.g, sr.color.b, 0);
            }
        }
        
        float temp = 0;
        while (sr.color.a < 1)
        {
            yield return null;
            temp += rate * Time.deltaTime;
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, temp);
            foreach (SpriteRenderer ch in chs)
            {
                ch.color = new Color(sr.color.r, sr.color.g, sr.color.b, temp);
            }
        }
    }

    IEnumerator FadeOut(GameObject go, float time, float delay)
    {
        yield return new WaitForSeconds(delay);
        float rate = 1 / time;
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        SpriteRenderer[] chs = go.GetComponentsInChildren<SpriteRenderer>();

        if (sr != null)
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 1);

        if (chs != null)
        {
            foreach (SpriteRenderer ch in chs)
            {
                ch.color = new Color(sr.color.r, sr.color.g, sr.color.b, 1);
            }
        }

        float temp = 1;
        while (sr.color.a > 0)
        {
            yield return null;
            temp -= rate * Time.deltaTime;
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, temp);
            foreach (SpriteRenderer ch in chs)
            {
                ch.color = new Color(sr.color.r, sr.color.g, sr.color.b, temp);
            }
        }

        // Deactivating the cover here is undone when the delayed FadeIn activates it again.
        go.SetActive(false);
    }

}
