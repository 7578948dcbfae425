/*
 * Sound test screen. The BGM counter runs 0 to 16, where 0 means stop and n plays clip n - 1, and
 * the SE counter runs over clips 0 to 8. Play buttons act at once and leave input open; only OK
 * sets pbn. After that, pbc drives the same blink, fade and title load as the other menu screens,
 * stopping the music first.
 */
using UnityEngine;
public class STest_ButtonCtrl : MonoBehaviour {

    private int bgmtrack;
    private int setrack;
    private int pbn;
    private int pbc;
    private Vector2 tp;
    private Collider2D col;
    private CharParent charPBGM;
    private CharParent charPSE;
    private SpriteRenderer buttonSR;
    private SoundManager soundM;

    void Start () {
        // ステージ番号
        GameObject.Find("CharParent_STestNC").GetComponent<CharParent>().SetText("SOUND TEST MODE", 1.0f, 1.0f, 1.0f);
        GameObject.Find("CharParent_BGMNC").GetComponent<CharParent>().SetText("BGM", 0.5f, 0.5f, 0.75f);
        GameObject.Find("CharParent_SENC").GetComponent<CharParent>().SetText("SE", 0.75f, 0.5f, 0.5f);
        charPBGM = GameObject.Find("CharParent_BGMTrack").GetComponent<CharParent>();
        charPSE = GameObject.Find("CharParent_SETrack").GetComponent<CharParent>();

        // サウンド情報を確認
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        // Starts silent, matching the counter value 0 shown below.
        soundM.bgmStop();
        // カウンタ
        bgmtrack = 0;
        setrack = 0;
        charPBGM.SetText(bgmtrack.ToString("D2"), 1.0f, 1.0f, 1.0f);
        charPSE.SetText(setrack.ToString("D2"), 1.0f, 1.0f, 1.0f);
        // 最初はボタンを押していない
        pbn = -1;
        // ぴーくんのフェード
        pbc = 45 + 60;
        // フェードイン開始
        FadeChange.isFadeIn = true;

    }

    void Update(){
        // ボタンを押してない場合は判断を続ける
        if(pbn == -1){
            // マウスのクリックをチェックする
            if(Input.GetMouseButtonDown(0)){
                // ヒットチェックのための情報をとる
                tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                col = Physics2D.OverlapPoint(tp);
                // 何かヒットしていたら，トラッキング
                if(col != null){
                    // OKボタン
                    if(col.gameObject.tag == "Button_OK"){
                        // バイバイ
                        buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
                        // 押したときはガやる音を仕込む
                        soundM.sePlay(2, 0.75f);
                        // 0 = OKボタン
                        pbn = 0;
                    // BGM選択(NEXT)
                    } else if(col.gameObject.tag == "Button_BNext"){
                        // 17 positions for 16 clips: 16 wraps to 0, the stop position.
                        bgmtrack = (bgmtrack + 1) % (16 + 1);
                        charPBGM.SetText(bgmtrack.ToString("D2"), 1.0f, 1.0f, 1.0f);
                    // BGM選択(Prev)
                    } else if(col.gameObject.tag == "Button_BPrev"){
                        // Adding 17 keeps the remainder non-negative: 0 becomes 16.
                        bgmtrack = (bgmtrack - 1 + (16 + 1)) % (16 + 1);
                        charPBGM.SetText(bgmtrack.ToString("D2"), 1.0f, 1.0f, 1.0f);
                    // BGM再生
                    } else if(col.gameObject.tag == "Button_BPlay"){
                        if(bgmtrack == 0){
                            soundM.bgmStop();
                        } else {
                            // Counter 1 plays bgmtrack[0]; SoundManager uses the same index for
                            // the loop flag.
                            soundM.bgmPlay(bgmtrack - 1, 0.5f);
                        }
                    // SE選択(NEXT)
                    } else if(col.gameObject.tag == "Button_SNext"){
                        // Nine positions, one per SE clip; 8 wraps to 0.
                        setrack = (setrack + 1) % 9;
                        charPSE.SetText(setrack.ToString("D2"), 1.0f, 1.0f, 1.0f);
                    // SE選択(Prev)
                    } else if(col.gameObject.tag == "Button_SPrev"){
                        setrack = (setrack - 1 + 9) % 9;
                        charPSE.SetText(setrack.ToString("D2"), 1.0f, 1.0f, 1.0f);
                    // SE再生
                    } else if(col.gameObject.tag == "Button_SPlay"){
                        // The effect plays on its own source, over any music that is running.
                        soundM.sePlay(setrack, 0.75f);
                    }
                }
            }
        // ボタンを押した場合
        } else {
            // カウンタダウン
            pbc--;
            // 色の切り替え
            if(pbc > 45){
                // From 105, values 104 to 46 blink the OK button every 10 frames, dimming at
                // remainder 9 (pbc 104) and brightening at 4 (pbc 99); 45 starts the fade.
                if((pbc - 45) % 10 == 9){
                    // 暗めに戻す
                    buttonSR.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
                } else if((pbc - 45) % 10 == 4){
                    // 明るくする
                    buttonSR.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                }
            // フェードアウト開始
            } else if(pbc == 45){
                FadeChange.isFadeOut = true;
            // カウンタ終了時
            } else if(pbc <= 0){
                // Music is stopped before the move, so a test track does not carry into the title,
                // which then starts its own.
                soundM.bgmStop();
                DontDestroyOnLoad(GameObject.Find("SoundManager"));
                if(pbn == 0){
                    Application.LoadLevel("title");
                }
            }
        }
    }
}
