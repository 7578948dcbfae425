/*
 * Runs one play session as a frame-counted state machine held in static fields that other scripts
 * read and write: gamef 0 shows the field intro, 1 runs play, 2 the field-clear outro and 3 the
 * game-over outro. Start looks up the HUD text objects, builds the map for the current stage
 * through Game_StageInit and draws the HUD. While playing, Update advances game logic once every
 * third frame. Each logic tick swaps item tiles in fld and on the background, counts down the item
 * effect and the time limit, and ends the field when zanki or enemyc reaches zero. The outros
 * count clearc down, destroy every child of PlayerParent and fade out, then either rebuild the
 * next stage in place or load another scene.
 */
using UnityEngine;

public class Game_FinishJudge : MonoBehaviour
{
    public static int gamem=0;//0:通常ゲーム 1:練習
    public static int gamef=0;//0:ゲームスタート演出 1:ゲーム中 2:ゲームクリア演出 3:ゲームオーバー演出
    public static bool pausef=false;//pauseフラグ 0:通常時 1:PAUSE時
    public static int playwc = 0;//処理を実行するまでのカウンタ
    public static int loop = 0;
    /// <summary>
    /// Zero-based field index; the HUD shows stage + 1, and clearing field index 19 in normal mode
    /// loads the ending scene.
    /// </summary>
    public static int stage = 0;
    /// <summary>
    /// Counted down once per logic tick while playing and never below zero; what is left, divided
    /// by 3, is added to score on field clear. It is not reset here when the next field starts.
    /// </summary>
    public static int timer = 0;
    public static int score = 0;
    public static int zanki;
    public static int itemc = 0;//アイテム動作カウンタ・800フレームで1周
    public static int clearc;//ゲームクリアまでのカウンタ
    /// <summary>
    /// Field clear fires on the first logic tick where this is zero or less; this class only reads
    /// it.
    /// </summary>
    public static int enemyc = 0;
    /// <summary>
    /// Score threshold for the next extra life, raised by 2500 each time it is reached.
    /// </summary>
    public static int extends;//残機増加条件
    public static int itn = 0;//アイテム効果番号
    public static int itt = 0;//アイテム効果時間カウンタ

    //スクリプト・オブジェクト宣言
    private CharParent charFl;
    private CharParent charTi;
    private CharParent charSc;
    private CharParent charZa;
    private CharParent charFlI;
    private Game_PlayerBorn plpEB;
    private BGParent mainBGP;
    private SoundManager soundM;

    //初方処理
    void Start()
    {
        GameObject.Find("CharParent_FloorNC").GetComponent<CharParent>().SetText("FIELD:", 1f, 1f, 1f);
        GameObject.Find("CharParent_TimeNC").GetComponent<CharParent>().SetText("TIME:", 1f, 1f, 1f);
        GameObject.Find("CharParent_ScoreNC").GetComponent<CharParent>().SetText("SC:", 1f, 1f, 1f);
        GameObject.Find("CharParent_LivesNC").GetComponent<CharParent>().SetText("LIVES:", 1f, 1f, 1f);
        charFl = GameObject.Find("CharParent_Floor").GetComponent<CharParent>();
        charTi = GameObject.Find("CharParent_Time").GetComponent<CharParent>();
        charSc = GameObject.Find("CharParent_Score").GetComponent<CharParent>();
        charZa = GameObject.Find("CharParent_Lives").GetComponent<CharParent>();
        charFlI = GameObject.Find("CharParent_FloorI").GetComponent<CharParent>();
        plpEB = GameObject.Find("PlayerParent").GetComponent<Game_PlayerBorn>();
        mainBGP = GameObject.Find("BGParent_Main").GetComponent<BGParent>();
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        // Gives 240 frames of intro before play starts; the same counter times both outros.
        clearc = 240;
        gamef = 0;
        pausef = false;

        GameObject.Find("BGParent_Main").GetComponent<Game_StageInit>().MapInit(stage);

        charFlI.transform.position = new Vector3(0.24f, 0, 0);
        // D2 pads to two digits, so stage 0 reads FIELD 01.
        charFlI.SetText("FIELD " + (stage + 1).ToString("D2"), 1f, 1f, 1f);
        charFl.SetText((stage + 1).ToString("D2"), 1f, 1f, 1f);
        charTi.SetText(timer.ToString("D5"), 1f, 1f, 1f);
        DrawScore(score);
        DrawZanki(zanki);
        FadeChange.isFadeIn=true;
    }

    //更新処理
    void Update()
    {
        //一定スコアごとに残機増加
        if (score >= extends)
        {
            // At most one life is granted per frame, so a score that jumps past several thresholds
            // pays out over successive frames: with extends 2500 and score 5200, this frame adds a
            // life and sets extends to 5000, and the next frame adds another and sets it to 7500.
            // The check runs in every phase, paused or not.
            soundM.sePlay(8, 0.75f);
            zanki++;
            DrawZanki(zanki);
            extends += 2500;
        }

        if (gamef == 0)//開始時
        {
            if (clearc > 0)
            {
                clearc--;
            }
            else
            {
                charFlI.ClrText();
                // The track index is (stage / 3) + 2, so fields 0-2 use 2, fields 3-5 use 3, and
                // so on.
                soundM.bgmPlay((stage / 3) + 2, 0.5f);
                itemc = 0;
                // Starting at 2 makes (playwc + 1) % 3 hit 0 on the first play frame, so the first
                // logic tick is not delayed.
                playwc = 2;
                gamef = 1;
            }
        }
        else if (gamef == 1)
        {
            // Row 1 of btn is true only on the frame the pause button goes down, so holding it
            // toggles pause once.
            if (Game_GetButton.btn[1, 4] == true)
            {
                soundM.sePlay(3, 0.75f);
                pausef = !pausef;
            }
            if (!pausef)
            {
                // Everything below runs on one frame in three, so every counter in this block
                // counts ticks of three frames.
                playwc = (playwc + 1) % 3;
                if (playwc == 0)
                {
                    // itemc cycles through 0 to 799 ticks. Tiles appear at 200 and are restored at
                    // 500, and the cycle restarts from 0 each time play begins.
                    itemc = (itemc + 1) % 800;

                    //アイテム要素出現
                    if (itemc == 200)
                    {
                        // Random.Range with ints excludes the upper bound, so all item cells get
                        // the same tile, one of 22 to 26.
                        int fldr = Random.Range(0, 5);
                        for (int i = 0; i < Game_StageInit.flditc; i++)
                        {
                            // fld is a flat row-major grid: fldit[i,0] is the column, fldit[i,1]
                            // is the row, and the index is row * fldw + column. Only this base
                            // cell changes in fld; the extra SetChip calls below only redraw.
                            Game_StageInit.fld[Game_StageInit.fldit[i, 1] * Game_StageInit.fldw + Game_StageInit.fldit[i, 0]] = fldr + 22;
                            mainBGP.SetChip(Game_StageInit.fldit[i, 0], Game_StageInit.fldit[i, 1], fldr + 22, 1f, 1f, 1f);

                            // The same chip is also drawn at copies offset by fldh down, by fldw
                            // across, and by both. Each copy is drawn only while the unshifted
                            // coordinate is below 15.
                            if (Game_StageInit.fldit[i, 1] < 15)
                            {
                                mainBGP.SetChip(Game_StageInit.fldit[i, 0], Game_StageInit.fldit[i, 1] + Game_StageInit.fldh, fldr + 22, 1f, 1f, 1f);
                            }
                            if (Game_StageInit.fldit[i, 0] < 15)
                            {
                                mainBGP.SetChip(Game_StageInit.fldit[i, 0] + Game_StageInit.fldw, Game_StageInit.fldit[i, 1], fldr + 22, 1f, 1f, 1f);
                            }
                            if (Game_StageInit.fldit[i, 1] < 15 && Game_StageInit.fldit[i, 0] < 15)
                            {
                                mainBGP.SetChip(Game_StageInit.fldit[i, 0] + Game_StageInit.fldw, Game_StageInit.fldit[i, 1] + Game_StageInit.fldh, fldr + 22, 1f, 1f, 1f);
                            }
                        }
                    }
                    else if (itemc == 500)
                    {
                        for (int i = 0; i < Game_StageInit.flditc; i++)
                        {
                            // Restores the stage group's base tile: stage 0-2 gives 1, 3-5 gives
                            // 4, 6-8 gives 7.
                            Game_StageInit.fld[Game_StageInit.fldit[i, 1] * Game_StageInit.fldw + Game_StageInit.fldit[i, 0]] = (stage / 3) * 3 + 1;
                            // The restore mirrors the appearance block cell for cell, including
                            // the offset copies.
                            mainBGP.SetChip(Game_StageInit.fldit[i, 0], Game_StageInit.fldit[i, 1], (stage / 3) * 3 + 1, 1f, 1f, 1f);

                            if (Game_StageInit.fldit[i, 1] < 15)
                            {
                                mainBGP.SetChip(Game_StageInit.fldit[i, 0], Game_StageInit.fldit[i, 1] + Game_StageInit.fldh, (stage / 3) * 3 + 1, 1f, 1f, 1f);
                            }
                            if (Game_StageInit.fldit[i, 0] < 15)
                            {
                                mainBGP.SetChip(Game_StageInit.fldit[i, 0] + Game_StageInit.fldw, Game_StageInit.fldit[i, 1], (stage / 3) * 3 + 1, 1f, 1f, 1f);
                            }
                            if (Game_StageInit.fldit[i, 1] < 15 && Game_StageInit.fldit[i, 0] < 15)
                            {
                                mainBGP.SetChip(Game_StageInit.fldit[i, 0] + Game_StageInit.fldw, Game_StageInit.fldit[i, 1] + Game_StageInit.fldh, (stage / 3) * 3 + 1, 1f, 1f, 1f);
                            }
                        }
                    }

                    //アイテム効果時間管理
                    if (itn != 0)
                    {
                        // itt counts logic ticks. When it runs out, the stage music resumes and
                        // effect 1 has its speed change undone. Other effect numbers are simply
                        // cleared.
                        itt--;
                        if (itt <= 0)
                        {
                            soundM.bgmPlay((stage / 3) + 2, 0.5f);
                            switch (itn)
                            {
                                case 1://ダッシュ効果解除
                                    plpEB.SpeedCEnemys(false);
                                    break;
                            }
                            itn = 0;
                        }
                    }

                    //制限時間管理
                    if (timer > 0)
                    {
                        // Reaching zero does not end the field here; the counter just stays at
                        // zero.
                        timer--;
                    }
                    charTi.SetText(timer.ToString("D5"), 1f, 1f, 1f);

                    //ゲームオーバー判定・フィールドクリア判定
                    if (zanki <= 0)
                    {
                        // Game over is tested first, so losing the last life on the same tick the
                        // last enemy goes still ends the game.
                        charFlI.transform.position = new Vector3(0.16f, 0, 0);
                        charFlI.SetText("GAME OVER", 1f, 1f, 1f);
                        soundM.bgmStop();
                        clearc = 240;
                        gamef = 3;
                    }
                    else if (enemyc <= 0)
                    {
                        charFlI.transform.position = new Vector3(0, 0, 0);
                        charFlI.SetText("FIELD CLEAR", 1f, 1f, 1f);
                        // Integer division: 1000 left on the timer adds 333.
                        score += timer / 3;
                        DrawScore(score);
                        soundM.bgmPlay(13, 0.5f);
                        // Resetting clearc starts the 240-frame outro; play logic stops because
                        // gamef leaves 1.
                        clearc = 240;
                        gamef = 2;
                    }
                }
            }
        }
        else if (gamef == 2)//クリア時
        {
            if (clearc > 0)
            {
                clearc--;
                // Enemies are destroyed one frame before the counter ends, and the fade-out starts
                // on the frame it reaches zero.
                if (clearc == 1)
                {
                    plpEB.DestroyEnemys();
                }
                if (clearc == 0)
                {
                    Resources.UnloadUnusedAssets();
                    charFlI.ClrText();
                    FadeChange.isFadeOut=true;
                }
            }
            else if (!FadeChange.isFadeOut)
            {
                // Reached once clearc is zero and FadeChange has cleared isFadeOut again. Practice
                // mode returns to the title after one field instead of advancing.
                if (gamem == 0)
                {
                    stage++;
                    charFl.SetText((stage + 1).ToString("D2"), 1f, 1f, 1f);
                    if (stage == 20)
                    {
                        // DontDestroyOnLoad keeps the SoundManager object alive through the scene
                        // change.
                        DontDestroyOnLoad(GameObject.Find("SoundManager"));
                        Application.LoadLevel("ending");
                    }
                    else
                    {
                        // The next field is set up in place without reloading the scene. Score,
                        // zanki and timer carry over, and the HUD references from Start are
                        // reused.
                        clearc = 240;
                        gamef = 0;
                        GameObject.Find("BGParent_Main").GetComponent<Game_StageInit>().MapInit(stage);
                        charFlI.transform.position = new Vector3(0.24f, 0, 0);
                        charFlI.SetText("FIELD " + (stage + 1).ToString("D2"), 1f, 1f, 1f);
                        charTi.SetText(timer.ToString("D5"), 1f, 1f, 1f);
                        FadeChange.isFadeIn = true;
                    }
                }
                else
                {
                    DontDestroyOnLoad(GameObject.Find("SoundManager"));
                    Application.LoadLevel("title");
                }
            }
        }
        else if (gamef == 3)//ゲームオーバー時
        {
            if (clearc > 0)
            {
                clearc--;
                if (clearc == 1)
                {
                    plpEB.DestroyEnemys();
                }
                if (clearc == 0)
                {
                    Resources.UnloadUnusedAssets();
                    FadeChange.isFadeOut=true;
                }
            }
            else if (!FadeChange.isFadeOut)
            {
                DontDestroyOnLoad(GameObject.Find("SoundManager"));
                if (gamem == 0)
                {
                    // Normal mode goes to the submit scene after game over; practice goes to the
                    // title.
                    Application.LoadLevel("submit");
                }
                else
                {
                    Application.LoadLevel("title");
                }
            }
        }
    }

    public void DrawScore(int score)
    {
        // Clamped to 0-999999 and zero-padded to six digits: -5 shows 000000 and 1234567 shows
        // 999999.
        charSc.SetText(Mathf.Min(Mathf.Max(0, score), 999999).ToString("D6"), 1f, 1f, 1f);
    }

    public void DrawZanki(int zanki)
    {
        // Shows zanki minus one, clamped to 0-99: zanki 3 shows 02, and zanki 0 or 1 shows 00.
        charZa.SetText(Mathf.Min(Mathf.Max(0, zanki - 1), 99).ToString("D2"), 1f, 1f, 1f);
    }
}
