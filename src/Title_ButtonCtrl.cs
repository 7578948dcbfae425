/*
 * Title menu: a click on one of five tagged buttons stores 0 to 4 in pbn, plays effect 1 and locks
 * input, then pbc counts down through a blink, a fade and a scene load. New game and field select
 * both reset the run values in Game_FinishJudge and differ only in gamem and target scene.
 * Ranking, manual and sound test only change scene, and sound test stops the music first.
 */
using UnityEngine;
using UnityEngine.UI;

public class Title_ButtonCtrl : MonoBehaviour {

    private int pbn;
    private int pbc;
    private Vector2 tp;
    private Collider2D col;
    private SpriteRenderer buttonSR;
    private SoundManager soundM;

    void Start (){

        // コピーライト表記
        GameObject.Find("Copyright").GetComponent<Text>().text = "(C) Example Studio 2018-" + System.DateTime.Now.Year.ToString();

        // サウンド情報を確認
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        // Music carried over from an earlier scene keeps playing; track 0 starts only when nothing
        // is playing.
        if(!soundM.bgmCheck()){
            soundM.bgmPlay(0, 0.5f);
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
                // OverlapPoint returns null over empty space, leaving pbn at -1 so the next click
                // is still read.
                col = Physics2D.OverlapPoint(tp);
                // 何かヒットしていたら，トラッキング
                if(col != null){
                    // 今ならはじめからボタン
                    if(col.gameObject.tag == "Button_NewGame"){
                        // バイバイ
                        buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
                        // 押したときはガやる音を仕込む
                        soundM.sePlay(1, 0.75f);
                        // 0 = はじめからボタン
                        pbn = 0;
                    // 今ならステージ選択からボタン
                    } else if(col.gameObject.tag == "Button_Continue"){
                        // バイバイ
                        buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
                        // 押したときはガやる音を仕込む
                        soundM.sePlay(1, 0.75f);
                        // 1 = ステージ選択ボタン
                        pbn = 1;
                    // 今ならランキングボタン
                    } else if(col.gameObject.tag == "Button_Ranking"){
                        // バイバイ
                        buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
                        // 押したときはガやる音を仕込む
                        soundM.sePlay(1, 0.75f);
                        // 2 = ランキングボタン
                        pbn = 2;
                    // 今なら操作説明ボタン
                    } else if(col.gameObject.tag == "Button_Manual"){
                        // バイバイ
                        buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
                        // 押したときはガやる音を仕込む
                        soundM.sePlay(1, 0.75f);
                        // 3 = 操作説明ボタン
                        pbn = 3;
                    // 今ならサウンドテストボタン
                    } else if(col.gameObject.tag == "Button_STest"){
                        // バイバイ
                        buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
                        // 押したときはガやる音を仕込む
                        soundM.sePlay(1, 0.75f);
                        // 4 = サウンドテストモードボタン
                        pbn = 4;
                    }
                }
            }
        // ボタンを押した場合
        } else {
            // カウンタダウン
            pbc--;
            // 色の切り替え
            if(pbc > 45){
                // Starting at 105, values 104 to 46 blink the chosen button on a 10-frame cycle,
                // dark at remainder 9 and bright at 4; 45 starts the fade.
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
                // SoundManager is kept through the load so the current music continues in the next
                // scene.
                DontDestroyOnLoad(GameObject.Find("SoundManager"));
                if(pbn == 0){
                    // Fresh run from field 0: score 0, zanki 4, extends 1000, with gamem 0.
                    Game_FinishJudge.gamem = 0;
                    Game_FinishJudge.loop = 0;
                    Game_FinishJudge.stage = 0;
                    Game_FinishJudge.score = 0;
                    Game_FinishJudge.zanki = 4;
                    Game_FinishJudge.extends = 1000;
                    Application.LoadLevel("game");
                } else if(pbn == 1){
                    // Same reset as above but with gamem 1; the field is then chosen in the select
                    // scene, which overwrites stage.
                    Game_FinishJudge.gamem = 1;
                    Game_FinishJudge.loop = 0;
                    Game_FinishJudge.stage = 0;
                    Game_FinishJudge.score = 0;
                    Game_FinishJudge.zanki = 4;
                    Game_FinishJudge.extends = 1000;
                    Application.LoadLevel("ssel");
                } else if(pbn == 2){
                    Application.LoadLevel("ranking");
                } else if(pbn == 3){
                    Application.LoadLevel("manual");
                } else if(pbn == 4){
                    // The sound test starts silent, so music is stopped before the load.
                    soundM.bgmStop();
                    Application.LoadLevel("stest");
                }
            }
        }
    }
}
