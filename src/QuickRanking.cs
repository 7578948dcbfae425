/*
 * Reads and writes the QuickRanking class of the NCMB store. FetchRanking asks for the ten highest
 * scores and keeps them in a static list, GetRankingByText formats that list, and SaveRanking
 * stores one name and score. Results come through callbacks, so text read before a fetch completes
 * shows the earlier list.
 */
using System.Collections.Generic;
using NCMB;
using UnityEngine;

public class QuickRanking : MonoBehaviour {

    // 取得したランキング（シーンが変わっても残す）
    private static List<NCMBObject> rankings = new List<NCMBObject>();

    // 上位のスコアを取得する
    public void FetchRanking(NCMBCallback callback){
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("QuickRanking");
        query.OrderByDescending("score");
        query.Limit = 10;
        query.FindAsync((List<NCMBObject> objList, NCMBException e) => {
            // 失敗したときは前回の内容のまま
            if(e == null){
                rankings = objList;
            }
            if(callback != null){
                callback(e);
            }
        });
    }

    // 一位から順に一行ずつ
    public string GetRankingByText(){
        string text = "";
        for(int i = 0; i < rankings.Count; i++){
            // Each line reads like "1. name : 300", numbered from 1 in fetched order.
            text += (i + 1).ToString() + ". " + rankings[i]["name"] + " : " + rankings[i]["score"] + "\n";
        }
        return text;
    }

    // スコアを一件保存する
    public void SaveRanking(string name, int score, NCMBCallback callback){
        NCMBObject obj = new NCMBObject("QuickRanking");
        obj["name"] = name;
        obj["score"] = score;
        obj.SaveAsync(callback);
    }
}
