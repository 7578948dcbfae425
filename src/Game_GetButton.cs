/*
 * Turns touch or keyboard input into five button states and a field tap position, shared through
 * static fields. Each frame first fills itsbtnf with whether up, down, left, right and pause are
 * down now. On a multi-touch device this comes from touched, tagged colliders; otherwise it comes
 * from the Arrow_X, Arrow_Y and Pause inputs. Comparing that with last frame's itsbtno then sets
 * btn[0,n] for held, btn[1,n] for just pressed and btn[2,n] for just released, and
 * Game_FinishJudge reads btn[1,4] for pause.
 */
using UnityEngine;

public class Game_GetButton : MonoBehaviour
{
    //スクリプト変数宣言
    public static bool[,] btn = new bool[3, 5];
    /// <summary>
    /// Last field tap or click, in hundredths of a world unit measured from the field corner at
    /// (-0.4, -1.2): a tap at world (0.1, 0.3) stores (50, 150). It starts at (-1, -1) and is never
    /// cleared here.
    /// </summary>
    public static Vector2 stch = new Vector2(-1, -1);

    //ローカル変数宣言
    private bool itsf;//マルチタッチ端末ならtrue
    private bool[] itsbtnf = new bool[5];
    /// <summary>
    /// Previous frame's raw state for each button, needed to find press and release edges.
    /// </summary>
    private bool[] itsbtno = new bool[5];
    private int itc;
    private float itx;
    private float ity;

    //コライダールールナンバー
    public LayerMask[] ckLM;

    //当たり判定用変数
    private Vector2 tp;
    private Collider2D col;

    //初方処理
    void Start()
    {
        // The input path is chosen once at start and not checked again.
        itsf = Input.touchSupported;
    }

    //更新処理
    void Update()
    {
        //マルチタッチ端末なら
        if (itsf)
        {
            //5ボタンはすべてfalse指定
            for (int i = 0; i < 5; i++)
            {
                // Cleared every frame because the touch loop below only ever sets buttons to true.
                itsbtnf[i] = false;
            }
            //タッチ数取得
            itc = Input.touchCount;
            //タッチ数の回数繰り返す
            for (int i = 0; i < itc; i++)
            {
                //タッチ箇所を世界座標で取得
                itx = Input.touches[i].position.x;
                ity = Input.touches[i].position.y;
                tp = Camera.main.ScreenToWorldPoint(new Vector3(itx, ity, 0));
                
                //タッチ箇所がゲーム画面部分か判定
                if (-0.4f <= tp.x && tp.x < 2f)
                {
                    //ゲーム画面(フィールド)部分で今回の処理でタッチが始まっているか判定
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        // Only a touch's first frame records a position, so dragging does not move
                        // stch. Touches inside the field band never press a button.
                        stch = new Vector2((tp.x+0.4f)*100f, (tp.y+1.2f)*100f);
                    }
                }
                else
                {
                    //タッチ位置でのコライダーを取得
                    col = Physics2D.OverlapPoint(tp, ckLM[0]);
                    //コライダー取得できていれば
                    if (col != null)
                    {
                        //タグで判定
                        if (col.gameObject.tag == "Button_ArrowUp")
                        {
                            itsbtnf[0] = true;
                        }
                    }

                    // Each button is tested with its own layer mask and tag, so ckLM needs at
                    // least five entries. Several touches can hold several buttons at once.
                    col = Physics2D.OverlapPoint(tp,ckLM[1]);
                    if (col != null)
                    {
                        if (col.gameObject.tag == "Button_ArrowDown")
                        {
                            itsbtnf[1] = true;
                        }
                    }

                    col = Physics2D.OverlapPoint(tp,ckLM[2]);
                    if (col != null)
                    {
                        if (col.gameObject.tag == "Button_ArrowLeft")
                        {
                            itsbtnf[2] = true;
                        }
                    }

                    col = Physics2D.OverlapPoint(tp, ckLM[3]);
                    if (col != null)
                    {
                        if (col.gameObject.tag == "Button_ArrowRight")
                        {
                            itsbtnf[3] = true;
                        }
                    }

                    col = Physics2D.OverlapPoint(tp, ckLM[4]);
                    if (col != null)
                    {
                        if (col.gameObject.tag == "Button_Pause")
                        {
                            itsbtnf[4] = true;
                        }
                    }
                }
            }
        }
        else
        {
            //左クリックでゲーム画面左クリック位置を記録
            if (Input.GetMouseButtonDown(0))
            {
                tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                if (-0.4f <= tp.x && tp.x < 2f)
                {
                    stch = new Vector2((tp.x + 0.4f) * 100f, (tp.y + 1.2f) * 100f);
                }
            }

            //キーボード入力判定(Y+=1 Y-=2 X-=3 X+=4)
            itsbtnf[0] = Input.GetAxisRaw("Arrow_Y") > 0;
            itsbtnf[1] = Input.GetAxisRaw("Arrow_Y") < 0;
            itsbtnf[2] = Input.GetAxisRaw("Arrow_X") < 0;
            itsbtnf[3] = Input.GetAxisRaw("Arrow_X") > 0;
            // The keyboard gives held states only; the edges are derived below in the same way as
            // for touch.
            itsbtnf[4] = Input.GetButton("Pause");
        }

        //入力を通常時はtrueで取得 押下時のみtrueでも取得
        if (itsbtnf[0])
        {
            btn[0, 0] = true;
            // A press edge is true only on the first held frame. Held states of false, true, true,
            // false give btn[1] false, true, false, false and btn[2] false, false, false, true.
            btn[1, 0] = !itsbtno[0];
            btn[2, 0] = false;
            itsbtno[0] = true;
        }
        else
        {
            btn[0, 0] = false;
            btn[1, 0] = false;
            btn[2, 0] = itsbtno[0];
            itsbtno[0] = false;
        }

        if (itsbtnf[1])
        {
            btn[0, 1] = true;
            btn[1, 1] = !itsbtno[1];
            btn[2, 1] = false;
            itsbtno[1] = true;
        }
        else
        {
            btn[0, 1] = false;
            btn[1, 1] = false;
            btn[2, 1] = itsbtno[1];
            itsbtno[1] = false;
        }

        if (itsbtnf[2])
        {
            btn[0, 2] = true;
            btn[1, 2] = !itsbtno[2];
            btn[2, 2] = false;
            itsbtno[2] = true;
        }
        else
        {
            btn[0, 2] = false;
            btn[1, 2] = false;
            btn[2, 2] = itsbtno[2];
            itsbtno[2] = false;
        }

        if (itsbtnf[3])
        {
            btn[0, 3] = true;
            btn[1, 3] = !itsbtno[3];
            btn[2, 3] = false;
            itsbtno[3] = true;
        }
        else
        {
            btn[0, 3] = false;
            btn[1, 3] = false;
            btn[2, 3] = itsbtno[3];
            itsbtno[3] = false;
        }

        if (itsbtnf[4])
        {
            btn[0, 4] = true;
            btn[1, 4] = !itsbtno[4];
            btn[2, 4] = false;
            itsbtno[4] = true;
        }
        else
        {
            btn[0, 4] = false;
            btn[1, 4] = false;
            btn[2, 4] = itsbtno[4];
            itsbtno[4] = false;
        }
    }
}
