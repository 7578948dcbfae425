/*
 * Loads a text resource and splits each non-empty line at every comma, with no quoting, into one
 * string array per row; "a,,b" gives three fields.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CSVReader {

    // 一行ごとの列
    public List<string[]> csvDatas = new List<string[]>();

    // Resources内のCSVを読み込む（前回の内容は置き換える）
    public void CSVRead(string path){
        TextAsset csvFile = Resources.Load(path) as TextAsset;
        StringReader reader = new StringReader(csvFile.text);
        csvDatas.Clear();
        string line;
        while((line = reader.ReadLine()) != null){
            if(line != ""){
                csvDatas.Add(line.Split(','));
            }
        }
    }
}
