/*
 * Loads a stage from three CSV resources, chosen by stage number, into static arrays and then
 * builds the scene from them. MapLoad stores the tile grid, the start tile, the enemy counts and
 * the item tiles, with rows flipped. MapInit runs MapLoad, redraws the background, spawns kind 0
 * at the start tile and the counted enemies on random allowed tiles, and resets the finish timer.
 */
using UnityEngine;
public class Game_StageInit : MonoBehaviour {

    /// <summary>
    /// Row-major grid indexed y * fldw + x, with y counted from the bottom; fldw * fldh must fit
    /// its 16383 slots.
    /// </summary>
    public static int[] fld = new int[16383];
    public static int[] fldpls = new int[2];
    public static int[] fldenc = new int[7];
    public static int[,] fldit = new int[16, 2];
    public static int fldw;
    public static int fldh;
    public static int flditc;

    private CSVReader csvCB = new CSVReader();
    private BGParent mainBGP;
    private Game_PlayerBorn playerB;
    private SoundManager soundM;

    void Awake () {
        mainBGP = GameObject.Find("BGParent_Main").GetComponent<BGParent>();
        playerB = GameObject.Find("PlayerParent").GetComponent<Game_PlayerBorn>();
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();

    }
    
    public void MapInit(int stage){

        // fldファイル読み込み
        MapLoad(stage);
        // 敵消去
        playerB.DestroyEnemys();

        // マップ読み込み
        Game_FieldScrl.scrx = 0;
        Game_FieldScrl.scry = 0;
        // The background is 15 tiles larger than the field on each axis, and the loop copies the
        // first 15 rows and columns, plus the corner block, into that margin so the grid repeats
        // past its far edges; on a 20 by 20 field, column 20 repeats column 0.
        mainBGP.ChangeScr(fldw + 15, fldh + 15);
        for(int i = 0; i < fldh; i++){
            for(int j = 0; j < fldw; j++){
                mainBGP.SetChip(j, i, fld[i * fldw + j], 1.0f, 1.0f, 1.0f);
                if(i < 15){ mainBGP.SetChip(j, i + fldh, fld[i * fldw + j], 1.0f, 1.0f, 1.0f); }
                if(j < 15){ mainBGP.SetChip(j + fldw, i, fld[i * fldw + j], 1.0f, 1.0f, 1.0f); }
                if(i < 15 && j < 15){ mainBGP.SetChip(j + fldw, i + fldh, fld[i * fldw + j], 1.0f, 1.0f, 1.0f); }
            }
        }

        // アイテム表示
        mainBGP.PrioBG(180);

        // シンユーさん開始位置決定
        Game_FieldScrl.myx = fldpls[0] * 16 + 8;
        Game_FieldScrl.myy = fldpls[1] * 16 + 8;
        GameObject.Find("BGParent_Main").GetComponent<Game_FieldScrl>().BGScr();
        // Tiles become the pixel centres of 16-pixel tiles, so tile (3, 5) gives (56, 88), the
        // same values given to Game_FieldScrl above.
        playerB.EnemyBorn(0, fldpls[0] * 16 + 8, fldpls[1] * 16 + 8, 0);

        // 最初の敵の配置
        Game_FinishJudge.enemyc = fldenc[0] + fldenc[1] + fldenc[2] + fldenc[3] + fldenc[4] + fldenc[5] + fldenc[6];
        for(int j = 0; j < 7; j++){
            for(int i = 0; i < fldenc[j]; i++){
                int xp;
                int yp;
                // Retries random tiles until one passes. A tile is refused if its column is within
                // one of the start column or its row is within one of the start row, wrapping at
                // the edges: start column 0 on a 20-wide field bars columns 19, 0 and 1. It is
                // also refused if its value is 1 to 21 and not one more than a multiple of 3, so 5
                // is refused while 0, 4 and 22 pass.
                while(true){
                    // 配置位置決定
                    xp = Random.Range(0, fldw);
                    yp = Random.Range(0, fldh);
                    // 近すぎればやり直し
                    if((fldpls[0] - 1 + fldw) % fldw == xp || (fldpls[0] + 0 + fldw) % fldw == xp || (fldpls[0] + 1 + fldw) % fldw == xp) continue;
                    if((fldpls[1] - 1 + fldh) % fldh == yp || (fldpls[1] + 0 + fldh) % fldh == yp || (fldpls[1] + 1 + fldh) % fldh == yp) continue;
                    // 敵配置可能か判定（壁or1x1ブロック，）
                    if(1 <= fld[yp * fldw + xp] && fld[yp * fldw + xp] < 22 && fld[yp * fldw + xp] % 3 != 1) continue;
                    break;
                }
                // 敵を配置する
                playerB.EnemyBorn(j + 1, xp * 16 + 8, yp * 16 + 8, 0);
            }
        }

        // アイテムを結ぶ
        Game_FinishJudge.timer = (int)(fldw * fldh * 2.5f);
        // The timer set above scales with area: 20 by 15 tiles gives 300 * 2.5 = 750.
        Game_FinishJudge.itn = 0;
        Game_FinishJudge.itt = 0;

        // BGMスタート
        soundM.bgmPlay(1, 0.5f);

    }

    public void MapLoad(int stage){
        // ステージ番号
        csvCB.CSVRead("Stages/f" + (stage + 1).ToString("D2"));
        fldw = int.Parse(csvCB.csvDatas[0][1]);
        fldh = int.Parse(csvCB.csvDatas[0][2]);
        // field
        for(int i = 0; i < fldh; i++){
            for(int j = 0; j < fldw; j++){
                // Tile values sit in every third column from column 1, and CSV row i is stored as
                // row fldh - 1 - i, so with fldh 15 the first CSV row lands in row 14.
                fld[(fldh - 1 - i) * fldw + j] = int.Parse(csvCB.csvDatas[i + 1][j * 3 + 1]);
            }
        }

        // コマンドCSVを読み込む
        csvCB.CSVRead("Stages/c" + (stage + 1).ToString("D2"));
        // plspos
        fldpls[0] = int.Parse(csvCB.csvDatas[0][0]);
        // The start y is flipped the same way as the grid so that it matches fld rows.
        fldpls[1] = fldh - 1 - int.Parse(csvCB.csvDatas[0][1]);
        // enemys
        for(int j = 0; j < 7; j++){
            fldenc[j] = int.Parse(csvCB.csvDatas[1][j]);
        }

        // アイテム配置CSVを読み込む
        csvCB.CSVRead("Stages/i" + (stage + 1).ToString("D2"));
        flditc = csvCB.csvDatas.Count;
        for(int i = 0; i < flditc; i++){
            fldit[i, 0] = int.Parse(csvCB.csvDatas[i][0]);
            fldit[i, 1] = fldh - 1 - int.Parse(csvCB.csvDatas[i][1]);
        }
    }

}
