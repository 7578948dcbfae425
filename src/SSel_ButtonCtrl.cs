/*
 * Field-select screen driven by clicks hit-tested against 2D colliders under the mouse. Next and
 * Prev cycle stagetrack through 0 to 19, shown one-based. OK or BPlay records its button in pbn
 * and locks input. After that, pbc counts down through a blink, a fade and the scene load, and
 * BPlay passes the chosen field to Game_FinishJudge.stage.
 */
using UnityEngine;
public class SSel_ButtonCtrl : MonoBehaviour {

    private int stagetrack;
    private int pbn;
    private int pbc;
    private Vector2 tp;
    private Collider2D col;
    private CharParent charPSTG;
    private SpriteRenderer buttonSR;
    private SoundManager soundM;

    void Start () {
        // ステージ番号
        GameObject.Find("CharParent_SSelNC").GetComponent<CharParent>().SetText("FIELD SELECT", 1.0f, 1.0f, 1.0f);
        GameObject.Find("CharParent_StageNC").GetComponent<CharParent>().SetText("FIELD", 0.625f, 0.625f, 0.625f);
        charPSTG = GameObject.Find("CharParent_StageTrack").GetComponent<CharParent>();
        // サウンド情報を確認
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        if(!soundM.bgmCheck()){
            soundM.bgmPlay(0, 0.5f);
        }
        // カウンタ
        stagetrack = 0;
        charPSTG.SetText((stagetrack + 1).ToString("D2"), 1.0f, 1.0f, 1.0f);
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
                // OverlapPoint gives the collider at the clicked world point, or null over empty
                // space; tp keeps only x and y.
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
                    // BPlayボタン
                    } else if(col.gameObject.tag == "Button_BPlay"){
                        // バイバイ
                        buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
                        // 押したときはガやる音を仕込む
                        soundM.sePlay(1, 0.75f);
                        // 1 = Playボタン
                        pbn = 1;
                    // ステージ選択(NEXT)
                    } else if(col.gameObject.tag == "Button_BNext"){
                        // Wraps past the last field: 19 becomes 0, shown as 01.
                        stagetrack = (stagetrack + 1) % 20;
                        charPSTG.SetText((stagetrack + 1).ToString("D2"), 1.0f, 1.0f, 1.0f);
                    // ステージ選択(Prev)
                    } else if(col.gameObject.tag == "Button_BPrev"){
                        // Adding 20 keeps the remainder non-negative, since C# % keeps the sign of
                        // the left operand: 0 becomes 19.
                        stagetrack = (stagetrack - 1 + 20) % 20;
                        charPSTG.SetText((stagetrack + 1).ToString("D2"), 1.0f, 1.0f, 1.0f);
                    }
                }
            }
        // ボタンを押した場合
        } else {
            // カウンタダウン
            pbc--;
            // 色の切り替え
            if(pbc > 45){
                // pbc starts at 105, so values 104 to 46 blink the pressed button on a 10-frame
                // cycle: 104 gives 59 % 10 = 9 and dims it, and 99 gives 4 and brightens it. At 45
                // the fade starts, and at 0 the scene loads.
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
                DontDestroyOnLoad(GameObject.Find("SoundManager"));
                // OK keeps the music for the title; BPlay stops it before the game scene.
                if(pbn == 0){
                    Application.LoadLevel("title");
                } else if(pbn == 1){
                    soundM.bgmStop();
                    Game_FinishJudge.stage = stagetrack;
                    Application.LoadLevel("game");
                }
            }
        }
    }
}
