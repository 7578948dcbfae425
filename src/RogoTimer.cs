/*
 * Logo scene timer: starts a ranking fetch, then counts frames to fade in on frame 1, fade out on
 * frame 200 and load the title on frame 240.
 */
using UnityEngine;
public class RogoTimer : MonoBehaviour {

    private int rogocnt;

    void Start () {
        GameObject.Find("QuickRanking").GetComponent<QuickRanking>().FetchRanking(null);
        rogocnt = 0;
    }

    void Update () {
        rogocnt++;
        // フェードイン開始
        if(rogocnt == 1) {
            FadeChange.isFadeIn = true;
        // フェードアウト開始
        } else if(rogocnt == 200){
            FadeChange.isFadeOut = true;
        // シーン遷移
        } else if(rogocnt == 200 + 40){
            Application.LoadLevel("title");
        }
    }
}
