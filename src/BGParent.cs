/*
 * Keeps a grid of 16-pixel chip sprites as children of this object: ChangeScr rebuilds the grid at
 * w×h, SetChip fills one cell, and PrioBG sets every chip's draw order. Cells are stored row by
 * row, so SetChip and PrioBG need ChangeScr to have run first.
 */
using UnityEngine;

public class BGParent : MonoBehaviour {

    // チップパターン（0～31）
    public Sprite[] BG_Chr;

    private SpriteRenderer[] chipSR = new SpriteRenderer[0];
    private int scrw;

    // w×hのチップを並べ直す
    public void ChangeScr(int w, int h){
        for(int i = 0; i < chipSR.Length; i++){
            Destroy(chipSR[i].gameObject);
        }
        // Cell (x, y) is index y × w + x; with w = 15, cell (3, 2) is 2 × 15 + 3 = 33.
        chipSR = new SpriteRenderer[w * h];
        scrw = w;
        for(int i = 0; i < h; i++){
            for(int j = 0; j < w; j++){
                GameObject chipObj = new GameObject("Chip");
                chipObj.transform.parent = this.transform;
                // Chips are 16 pixels, each at its centre in field pixels (0.01 world units each).
                chipObj.transform.localPosition = new Vector3((j * 16 + 8) * 0.01f, (i * 16 + 8) * 0.01f, 0);
                chipSR[i * w + j] = chipObj.AddComponent<SpriteRenderer>();
            }
        }
    }

    // (x, y)のチップを設定する
    public void SetChip(int x, int y, int chip, float r, float g, float b){
        // chip indexes BG_Chr, which has 32 entries in the game scene, so it must be from 0 to 31.
        chipSR[y * scrw + x].sprite = BG_Chr[chip];
        chipSR[y * scrw + x].color = new Color(r, g, b, 1.0f);
    }

    // 表示優先度
    public void PrioBG(int prio){
        for(int i = 0; i < chipSR.Length; i++){
            chipSR[i].sortingOrder = prio;
        }
    }
}
