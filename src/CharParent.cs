/*
 * Draws one line of text as tinted child sprites, one per character, picked by the character's
 * offset from space. SetText clears the previous line first.
 */
using UnityEngine;

public class CharParent : MonoBehaviour {

    // 文字パターン（スペースから順に一文字ずつ）
    public Sprite[] Char_Chr;

    // 一行の文字列を表示する
    public void SetText(string text, float r, float g, float b){
        ClrText();
        for(int i = 0; i < text.Length; i++){
            GameObject charObj = new GameObject("Char");
            charObj.transform.parent = this.transform;
            // Characters are 16 pixels wide, left to right from this object's position.
            charObj.transform.localPosition = new Vector3(i * 0.16f, 0, 0);
            SpriteRenderer charSR = charObj.AddComponent<SpriteRenderer>();
            // 'A' gives index 65 − 32 = 33; only characters from space to the end of Char_Chr have
            // a sprite.
            charSR.sprite = Char_Chr[text[i] - ' '];
            charSR.color = new Color(r, g, b, 1.0f);
        }
    }

    // 表示を消す
    public void ClrText(){
        for(int i = 0; i < this.transform.childCount; i++){
            // Destroy takes effect only at the end of the frame, so childCount stays fixed during
            // this loop and every child is reached.
            Destroy(this.transform.GetChild(i).gameObject);
        }
    }
}
