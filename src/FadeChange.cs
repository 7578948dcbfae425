/*
 * Sets a black sprite's alpha from a darkness counter that runs from 0 (clear) to 30 (black). The
 * counter moves one step per frame while the static isFadeIn or isFadeOut flag is set, and the
 * flag is cleared at the end.
 */
using UnityEngine;

public class FadeChange : MonoBehaviour {

    /// <summary>
    /// The flags are static so that other scripts can start a fade; if both flags are set, fade-in
    /// runs.
    /// </summary>
    public static bool isFadeIn = false;
    public static bool isFadeOut = false;

    // 暗さ（0:透明 30:真っ黒）, so a fade takes 30 frames
    private int fadec = 30;
    private SpriteRenderer fadeSR;

    void Awake () {
        fadeSR = GetComponent<SpriteRenderer>();
    }

    void Update () {
        // フェードイン：黒から透明へ
        if(isFadeIn){
            fadec--;
            if(fadec <= 0){
                fadec = 0;
                isFadeIn = false;
            }
        // フェードアウト：透明から黒へ
        } else if(isFadeOut){
            fadec++;
            if(fadec >= 30){
                fadec = 30;
                isFadeOut = false;
            }
        }
        // For example, fadec 15 gives alpha 0.5.
        fadeSR.color = new Color(0, 0, 0, fadec / 30.0f);
    }
}
