/*
 * Exit button for the score-submit screen: starts track 15 if no music is playing, waits for a
 * click on OK, then uses pbc to blink the button, fade out and return to the title scene with the
 * music stopped.
 */
using UnityEngine;
public class Submit_ButtonCtrl : MonoBehaviour {

    private int pbn;
    private int pbc;
    private Vector2 tp;
    private Collider2D col;
    private SpriteRenderer buttonSR;
    private SoundManager soundM;

    void Start () {
        // テキスト
        GameObject.Find("CharParent_SScoreNC").GetComponent<CharParent>().SetText("SCORE SUBMIT", 1.0f, 1.0f, 1.0f);
        // サウンド情報を確認
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        // Music still playing from before is left running; otherwise track 15 starts.
        if(!soundM.bgmCheck()){
            soundM.bgmPlay(15, 0.5f);
        }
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
                // Clicks on empty space or on colliders not tagged OK are ignored, and input stays
                // open.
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
                    }
                }
            }
        // ボタンを押した場合
        } else {
            // カウンタダウン
            pbc--;
            // 色の切り替え
            if(pbc > 45){
                // From 105, pbc values 104 to 46 blink the button on a 10-frame cycle; 45 starts
                // the fade and 0 leaves, so the exit takes 105 frames after the click.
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
                // 何かしらのボタン入力に対しては問答無用で終了，タイトルへ戻る
                soundM.bgmStop();
                // Stopping the music first means the title scene finds nothing playing and starts
                // its own track.
                DontDestroyOnLoad(GameObject.Find("SoundManager"));
                Application.LoadLevel("title");
            }
        }
    }
}
