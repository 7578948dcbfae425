/*
 * Owns every spawned character as a child of this object. EnemyBorn loads the Player prefab,
 * parents the new instance here and passes it its setup values through PBorn; DestroyEnemys and
 * SpeedCEnemys then act on whatever children exist. b_an holds 32 directions spaced 11.25 degrees
 * apart, with index 0 pointing along +x and index 8 along +y.
 */
using UnityEngine;

public class Game_PlayerBorn : MonoBehaviour
{
    //32方向の単位ベクトル
    public static float[,] b_an = new float[32, 2]
  {
    {1f, 0f},
    {0.981f, 0.195f},
    {0.929f, 0.383f},
    {0.831f, 0.556f},
    {0.707f, 0.707f},
    {0.556f, 0.831f},
    {0.383f, 0.929f},
    {0.195f, 0.981f},
    {0f, 1f},
    {-0.195f, 0.981f},
    {-0.383f, 0.929f},
    {-0.556f, 0.831f},
    {-0.707f, 0.707f},
    {-0.831f, 0.556f},
    {-0.929f, 0.383f},
    {-0.981f, 0.195f},
    {-1f, 0f},
    {-0.981f, -0.195f},
    {-0.929f, -0.383f},
    {-0.831f, -0.556f},
    {-0.707f, -0.707f},
    {-0.556f, -0.831f},
    {-0.383f, -0.929f},
    {-0.195f, -0.981f},
    {0f, -1f},
    {0.195f, -0.981f},
    {0.383f, -0.929f},
    {0.556f, -0.831f},
    {0.707f, -0.707f},
    {0.831f, -0.556f},
    {0.929f, -0.383f},
    {0.981f, -0.195f}
  };

    //Prefabs生成
    public void EnemyBorn(int num, int x, int y, int an)
    {
        // The prefab is loaded from Resources on every call.
        GameObject eneObj = Resources.Load("Prefabs/Player") as GameObject;
        GameObject enePre = Instantiate(eneObj);
        // Parenting here is what makes the character reachable by DestroyEnemys and SpeedCEnemys.
        enePre.transform.parent = this.transform;
        enePre.GetComponent<Game_PlayerCtrl>().PBorn(num, x, y, an);
    }

    //全てのEnemy破棄
    public void DestroyEnemys()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount stays the same during
            // the loop and every child is reached.
            Destroy(this.transform.GetChild(i).gameObject);
        }
    }

    //全てのキャラクターの動作速度の変更
    public void SpeedCEnemys(bool dashf)
    {
        int i = 0;
        int j = 0;
        int k = 0;
        // j is 2 * (loop + 1) for loop 0 to 6, and 16 for any other value, including negative
        // ones.
        switch (Game_FinishJudge.loop)
        {
            case 0:
                j = 2;
                break;
            case 1:
                j = 4;
                break;
            case 2:
                j = 6;
                break;
            case 3:
                j = 8;
                break;
            case 4:
                j = 10;
                break;
            case 5:
                j = 12;
                break;
            case 6:
                j = 14;
                break;
            default:
                j = 16;
                break;
        }

        //全動的キャラクター用
        for (i = 0; i < this.transform.childCount; i++)
        {
            // With dashf, Kiuri children get speed 8 and Yakiu children get 1; otherwise Kiuri get
            // 4 and Yakiu get j + k. Children with other tags are left unchanged.
            if (dashf)
            {
                if (this.transform.GetChild(i).gameObject.tag=="Kiuri")
                {
                    this.transform.GetChild(i).gameObject.GetComponent<Game_PlayerCtrl>().SetSpd(8);
                }
                else if (this.transform.GetChild(i).gameObject.tag == "Yakiu")
                {
                    this.transform.GetChild(i).gameObject.GetComponent<Game_PlayerCtrl>().SetSpd(1);
                }
            }
            else
            {
                if (this.transform.GetChild(i).gameObject.tag == "Kiuri")
                {
                    this.transform.GetChild(i).gameObject.GetComponent<Game_PlayerCtrl>().SetSpd(4);
                }
                else if (this.transform.GetChild(i).gameObject.tag == "Yakiu")
                {
                    // k is a per-number offset: with loop 1, number 4 gets 4 + 2 = 6 and number 5
                    // gets 3. A number outside 1 to 7 keeps the k left by the previous child, or 0
                    // for the first.
                    switch (this.transform.GetChild(i).gameObject.GetComponent<Game_PlayerCtrl>().GetNum())
                    {
                        case 1:
                            k = 0;
                            break;
                        case 2:
                            k = 1;
                            break;
                        case 3:
                            k = 1;
                            break;
                        case 4:
                            k = 2;
                            break;
                        case 5:
                            k = -1;
                            break;
                        case 6:
                            k = 1;
                            break;
                        case 7:
                            k = 2;
                            break;
                    }
                    this.transform.GetChild(i).gameObject.GetComponent<Game_PlayerCtrl>().SetSpd(j + k);
                }
            }
        }
    }
}
