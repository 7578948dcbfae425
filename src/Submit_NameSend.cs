/*
 * Shows the score and sends the typed name with it to the ranking at most once per scene; NSend is
 * the send entry point, and submitf blocks repeats.
 */
using UnityEngine;
using UnityEngine.UI;

public class Submit_NameSend : MonoBehaviour {

    private bool submitf;
    private InputField nameIF;
    private Text yscoreT;
    private QuickRanking rankQR;

    void Start () {
        nameIF = GameObject.Find("NameSpace").GetComponent<InputField>();
        yscoreT = GameObject.Find("YourScore").GetComponent<Text>();
        rankQR = GameObject.Find("QuickRanking").GetComponent<QuickRanking>();
        rankQR.FetchRanking(null);
        // D6 pads to six digits: 1234 shows as 001234.
        yscoreT.text = "あなたのスコア : " + Game_FinishJudge.score.ToString("D6");
        // 一回だけ送る
        submitf = false;
    }

    public void NSend() {
        if(!submitf){
            submitf = true;
            rankQR.SaveRanking(nameIF.text, Game_FinishJudge.score, null);
        }
    }
}
