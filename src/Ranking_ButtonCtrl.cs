/*
 * Runs both the ranking and manual scenes, with the scene name choosing the heading and whether a
 * ranking fetch happens. Update is a frame-counted sequence: ranklc counts down first, then a
 * click is awaited, then pbc counts down to a fade and a return to the title scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Ranking_ButtonCtrl : MonoBehaviour {

    private int pbn;
    private int pbc;
    private int ranklc;
    private SoundManager soundM;

    void Start(){
        // テキスト
        if(SceneManager.GetActiveScene().name == "ranking"){
            GameObject.Find("CharParent_SimpleMNC").GetComponent<CharParent>().SetText("SCORE RANKING", 1.0f, 1.0f, 1.0f);
        } else {
            GameObject.Find("CharParent_SimpleMNC").GetComponent<CharParent>().SetText("SIMPLE MANUAL", 1.0f, 1.0f, 1.0f);
        }
        // サウンド情報を確認
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        if(!soundM.bgmCheck()){
            soundM.bgmPlay(0, 0.5f);
        }
        // 押したボタン
        pbn = -1;
        // ばいばいまでのカウンタ
        pbc = 46;
        // Only the ranking scene fetches: the first Update drops 32 to 31 and starts the fetch,
        // and 30 frames later, at 1, the result text is shown.
        if(SceneManager.GetActiveScene().name == "ranking"){
            ranklc = 32;
        } else {
            ranklc = 0;
        }
        // フェードイン開始
        FadeChange.isFadeIn = true;
    }

    void Update () {
        // ランキング落としに来るマン
        if(ranklc > 0){
            ranklc--;
            if(ranklc == 31){
                GameObject.Find("QuickRanking").GetComponent<QuickRanking>().FetchRanking(null);
            } else if(ranklc == 1){
                GameObject.Find("Game_Ranking").GetComponent<Text>().text = GameObject.Find("QuickRanking").GetComponent<QuickRanking>().GetRankingByText();
            }
        // ボタン入力で落ち始める
        } else if(pbn == -1){
            // Clicks are ignored until ranklc reaches 0.
            if(Input.GetMouseButtonDown(0)){
                soundM.sePlay(2, 0.75f);
                pbn = 0;
            }
        // 落ちてくまん
        } else {
            // pbc starts at 46, so the first frame after a click starts the fade and the title
            // loads 45 frames later.
            pbc--;
            if(pbc == 45){
                FadeChange.isFadeOut = true;
            } else if(pbc <= 0){
                // Keeping SoundManager through the load lets the playing music carry into the
                // title scene.
                DontDestroyOnLoad(GameObject.Find("SoundManager"));
                Application.LoadLevel("title");
            }
        }
    }
}
