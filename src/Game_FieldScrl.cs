using UnityEngine;

public class Game_FieldScrl : MonoBehaviour {

    // キウリの位置（フィールド座標）
    public static int myx;
    public static int myy;
    // 表示範囲の左下（フィールド座標）
    public static int scrx;
    public static int scry;

    void Update () {
        // 画面はキウリについていく
        BGScr();
    }

    public void BGScr(){
        // The view is 240x240 field pixels with the player at its centre, folded into the field.
        scrx = (myx - 120 + Game_StageInit.fldw * 16) % (Game_StageInit.fldw * 16);
        scry = (myy - 120 + Game_StageInit.fldh * 16) % (Game_StageInit.fldh * 16);
        // The chip map moves as the characters are placed: world = (field - scr - (40, 120)) * 0.01.
        this.transform.position = new Vector3((-scrx - 40) * 0.01f, (-scry - 120) * 0.01f, 0);
    }
}
