/*
 * Lets a user page through three data tables (skill lines, skills and opera skills), each loaded
 * from an encrypted, ESC-separated CSV file, and shows the chosen entry on UILabels found by
 * hierarchy path. Start caches the labels, loads all tables, then draws entry 0 of each table. The
 * Right and Left event methods step one of three independent counters and redraw. Each ChengeText
 * method wraps its counter into range before indexing, so stepping past either end cycles around.
 * DataLoad preallocates each array from a count kept in Share's save data, then fills it record by
 * record, with one Create method per table mapping column index to field.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using System.IO;


public class MainGameSerifTest : MonoBehaviour
{
    /// <summary>
    /// Filled by DataLoad; the array length comes from the saved table count, not from the number
    /// of records in the file.
    /// </summary>
    public SKILL_DATA[]      skillTable;        //SkillTable情報
    public OPERA_SKILL_DATA[]      operaSkillTable;        //OperaSkillTable情報
    public SKILL_SERIF_DATA[]      skillSerifTable;        //SkillSerifTable情報

    // 定数
    private const char LINE_FEED_CODE_CHAR = '\x1B';     // 改行用文字


    /// <summary>
    /// Passed to CreateDecryptor as both the key and the initialization vector, so its 16 bytes
    /// give a 128-bit key and match Rijndael's default 128-bit block.
    /// </summary>
    private byte[] CRYPTO_KEY = { 0x00, 0x00, 0x00, 0x00,        // 復号化キー
                                    0x00, 0x00, 0x00, 0x00,
                                    0x00, 0x00, 0x00, 0x00,
                                    0x00, 0x00, 0x00, 0x00 };
    /// <summary>
    /// All labels and panels are looked up once in Start by GameObject.Find; if a path is absent
    /// from the scene, Find returns null and the GetComponent call on it throws there.
    /// </summary>
    UILabel             labSerif;                   // serifラベル
    UILabel             labCountSerif;              // カウントラベル

    /// <summary>
    /// labSkill1 and labSkill2 both receive the selected skill's Name.
    /// </summary>
    UILabel             labSkill1;                   // skill user ラベル
    UILabel             labSkill2;                   // skill user ラベル
    UILabel             labSkillMes;                   // serifラベル
    UILabel             labCountSkill;              // カウントラベル

    /// <summary>
    /// Three alternative detail panels; ChengeText3 shows at most one, chosen by the opera skill's
    /// AcuateTimeType.
    /// </summary>
    GameObject objOpe1;
    GameObject objOpe2;
    GameObject objOpe3;

    UILabel             labOpe1;                   // serifラベル
    UILabel             labOpe2;                   // serifラベル
    UILabel             labOpe3;                   // serifラベル
    UILabel             labOpeCount;              // カウントラベル


    /// <summary>
    /// dataCounter1 indexes skillSerifTable, dataCounter2 indexes skillTable and dataCounter3
    /// indexes operaSkillTable; each moves independently of the others.
    /// </summary>
    private int dataCounter1;
    private int dataCounter2;
    private int dataCounter3;

	// Use this for initialization
	void Start () 
    {
        labSerif = GameObject.Find("OperatorCutin/textOp").GetComponent<UILabel>();
        labCountSerif = GameObject.Find("OperatorCutin/textSerifCount").GetComponent<UILabel>();

        labSkill1 = GameObject.Find("Dialog_Skill/text_title").GetComponent<UILabel>();
        labSkill2 = GameObject.Find("MonsterCutin/textOp").GetComponent<UILabel>();
        labSkillMes = GameObject.Find("Dialog_Skill/text").GetComponent<UILabel>();
        labCountSkill = GameObject.Find("Dialog_Skill/textCount").GetComponent<UILabel>();

        objOpe1 = GameObject.Find("OperatorSkillTime/Detail");
        objOpe2 = GameObject.Find("OperatorSkillTime/DetailC");
        objOpe3 = GameObject.Find("OperatorSkillTime/DetailT");

        labOpe1 = GameObject.Find("OperatorSkillTime/Detail/SkillDetail/TextSkill").GetComponent<UILabel>();
        labOpe2 = GameObject.Find("OperatorSkillTime/DetailC/SkillDetail/TextSkill").GetComponent<UILabel>();
        labOpe3 = GameObject.Find("OperatorSkillTime/DetailT/SkillDetail/TextSkill").GetComponent<UILabel>();
        labOpeCount = GameObject.Find("OperatorSkillTime/textCount").GetComponent<UILabel>();

        
        // Counters start at 0 so the first redraw shows the first record of each table.
        dataCounter1 = 0;
        dataCounter2 = 0;
        dataCounter3 = 0;

        // The tables must be loaded before the three redraws below, which index into them.
        AllDataLoad();
        ChengeText1();
        ChengeText2();
        ChengeText3();
	}

   /// <summary>
   /// Only steps the counter; the wrap back into range happens in ChengeText1.
   /// </summary>
   private void EventChengeTextRight1()
    {
        dataCounter1 ++;
        ChengeText1();
    }
   private void EventChengeTextLeft1()
    {
        dataCounter1 --;
        ChengeText1();
    }

   /// <summary>
   /// Wraps dataCounter1 into range, then shows the selected line and its IDs. Example with 5
   /// records: -1 becomes 4 and 5 becomes 0.
   /// </summary>
   private void ChengeText1()
    {
        if(dataCounter1 < 0)
        {
            dataCounter1 = skillSerifTable.Length - 1;
        }

        // The table needs at least one record: with zero records no counter value is in range and
        // the indexing below throws IndexOutOfRangeException.
        if(skillSerifTable.Length <= dataCounter1)
        {
            dataCounter1 = 0;
        }

        labSerif.text = skillSerifTable [dataCounter1].serif;
        // The count label shows the record's IDs, not its position in the table.
        labCountSerif.text = "RaceID: " + skillSerifTable [dataCounter1].raceID + "    opeSkillID: " + skillSerifTable [dataCounter1].opeSkillID;
    
    }

   private void EventChengeTextRight2()
    {
        dataCounter2 ++;
        ChengeText2();
    }
   private void EventChengeTextLeft2()
    {
        dataCounter2 --;
        ChengeText2();
    }

   /// <summary>
   /// Same wrap rule as ChengeText1, applied to dataCounter2 and skillTable.
   /// </summary>
   private void ChengeText2()
    {
        if(dataCounter2 < 0)
        {
            dataCounter2 = skillTable.Length - 1;
        }

        if(skillTable.Length <= dataCounter2)
        {
            dataCounter2 = 0;
        }

        labSkill1.text = skillTable [dataCounter2].Name;
        labSkill2.text = skillTable [dataCounter2].Name;
        labSkillMes.text = skillTable [dataCounter2].Comment;
        labCountSkill.text = "SkillID: " + skillTable [dataCounter2].SkillID;

    }

   private void EventChengeTextRight3()
    {
        dataCounter3 ++;
        ChengeText3();
    }
   private void EventChengeTextLeft3()
    {
        dataCounter3 --;
        ChengeText3();
    }

   /// <summary>
   /// Same wrap rule, applied to dataCounter3 and operaSkillTable, followed by a panel swap.
   /// </summary>
   private void ChengeText3()
    {
        if(dataCounter3 < 0)
        {
            dataCounter3 = operaSkillTable.Length - 1;
        }

        if(operaSkillTable.Length <= dataCounter3)
        {
            dataCounter3 = 0;
        }

        // All three panels are hidden first so that only the matching one ends up visible; an
        // AcuateTimeType outside the three cases leaves all of them hidden and only the ID label
        // changes.
        objOpe1.SetActive(false);
        objOpe2.SetActive(false);
        objOpe3.SetActive(false);

        switch(operaSkillTable [dataCounter3].AcuateTimeType)
        {
        case (int)OPERA_WAIT_TYPE.IMMDIATE:

            objOpe1.SetActive(true);
            labOpe1.text = operaSkillTable [dataCounter3].Description;


            break;
        case (int)OPERA_WAIT_TYPE.CONDITION:

            // CONDITION uses the third panel (DetailT) and TIME the second (DetailC), so panel
            // order does not follow case order.
            objOpe3.SetActive(true);
            labOpe3.text = operaSkillTable [dataCounter3].Description;

            break;
        case (int)OPERA_WAIT_TYPE.TIME:

            objOpe2.SetActive(true);
            labOpe2.text = operaSkillTable [dataCounter3].Description;

            break;

        }

        labOpeCount.text = "OperaSkillID: " + operaSkillTable [dataCounter3].OperaSkillID;

    
    }


   /// <summary>
   /// Loads the three tables in a fixed order; each call replaces its array and rereads its file.
   /// </summary>
   private void AllDataLoad()
    {
        DataLoad(DataTableManager.DATA_TYPE.SKILL);  


        DataLoad(DataTableManager.DATA_TYPE.OPERA_SKILL);  
        
        DataLoad(DataTableManager.DATA_TYPE.SKILL_SERIF);

    }

    /**
    *	与えられたはじめの初期化
    *	@Param count 初期化を行いたい要素数
    *	@param 初期化するときに使う配列のベース
    */
    TempTable [] DataTableInit<TempTable>(int count) where TempTable : new()
    {
        
        // Each slot gets its own new instance so the Create methods can assign fields by index; a
        // count of 0 yields an empty array and a negative count throws.
        TempTable[] base_ = new TempTable[count];

        for (int i = 0; i < count; i++) {
            base_[i] = new TempTable();
        }

        return base_;
    }

   /**
    *	ファイルを読み込んで情報を構造体に入れる
    *	
    *	@param 読み込んで情報を入れるデータの型。DataTableListを使って指定してください。
    */
    void DataLoad(DataTableManager.DATA_TYPE type)
    {
        // The record count comes from the saved table counts indexed by the enum value; the file
        // must hold no more records than this, since record n writes to slot n.
        int dataTableNum = Share.get().save.DataTableNum[(int)type];

        switch (type)
        {
            case DataTableManager.DATA_TYPE.SKILL:
                skillTable = DataTableInit<SKILL_DATA>(dataTableNum);
                break;

            case DataTableManager.DATA_TYPE.OPERA_SKILL:
                operaSkillTable = DataTableInit<OPERA_SKILL_DATA>(dataTableNum);
                break;

            case DataTableManager.DATA_TYPE.SKILL_SERIF:
                skillSerifTable = DataTableInit<SKILL_SERIF_DATA>(dataTableNum);
                break;
        }

        // Every table lives in the same data folder; only the file name differs by type.
        string path = RaldanoUtility.getDataSavePath("");

        switch (type)
        {
            case DataTableManager.DATA_TYPE.SKILL:
                path += "SkillTable01.csv";
                break;

            case DataTableManager.DATA_TYPE.OPERA_SKILL:
                path += "OperaSkillTable01.csv";
                break;

            case DataTableManager.DATA_TYPE.SKILL_SERIF:
                path += "SkillSerifTable01.csv";
                break;
        }

        //file読み込み
        StreamReader rs;
        FileStream fs = null;
        RijndaelManaged rijndael;
        CryptoStream cs = null;

        // ファイル展開
        fs = File.Open(path, FileMode.Open);

        // 復号化
        rijndael = new RijndaelManaged();
		// The StreamReader below wraps the decrypting CryptoStream, which wraps the file stream,
		// so each line read is already plaintext.
		cs = new CryptoStream(fs, rijndael.CreateDecryptor(CRYPTO_KEY, CRYPTO_KEY), CryptoStreamMode.Read);

        // ファイル展開読み込み用
        rs = new StreamReader(cs);

        int dataCounter = 0;
        // Peek returns -1 at end of stream, ending the loop; each pass consumes one logical
        // record.
        while (rs.Peek() >= 0)
        {
            string date = rs.ReadLine();

            // A record with an odd number of double quotes has a quoted field that spans lines:
            // following lines are appended with \n until the quote count is even, and the double
            // quotes are removed. Example: a line ending in "Hello has one quote, so the next line
            // world" is appended, the count reaches 2, and the record ends in Hello\nworld with no
            // quotes.
            int ch = date.IndexOfAny(new char[] { '"' });
            if (ch != -1)
            {
                int quat = 0;   // 中でついになってない数

                // 改行のまま次の行と結合して解析する
                string eraseQat = date.Replace("\"", "");
                quat = date.Length - eraseQat.Length;
                date = eraseQat;

                while (quat % 2 != 0)
                {
                    date += "\n" + rs.ReadLine();
                    eraseQat = date.Replace("\"", "");
                    quat += date.Length - eraseQat.Length;
                }
                date = eraseQat;
            }

            // 区切り文字で分割して解析する
            string[] date2 = date.Split(new char[] { LINE_FEED_CODE_CHAR });
            // Fields are split on LINE_FEED_CODE_CHAR; field position j is the column index the
            // Create methods match against their CSV enums, and an empty field still takes up a
            // column.
            for (int j = 0; j < date2.Length; j++)
            {
                if (date2[j] == null)
                {
                    continue;
                }

                switch (type)
                {
                    case DataTableManager.DATA_TYPE.SKILL:
                        CreateSkillTable(dataCounter, j, date2[j]);
                        break;
                    case DataTableManager.DATA_TYPE.OPERA_SKILL:
                        CreateOperaSkillTable(dataCounter, j, date2[j]);
                        break;
                    case DataTableManager.DATA_TYPE.SKILL_SERIF:
                        CreateSkillSerifTable(dataCounter, j, date2[j]);
                        break;
                }
            }

            // The record counter advances once per logical record, so a multi-line quoted record
            // still fills a single slot.
            dataCounter++;
        }

        // Streams are closed innermost first: reader, then crypto stream, then file.
        rs.Close();

        if (cs != null)
        {
            cs.Close();
        }

        if (fs != null)
        {
            fs.Close();
        }

    }

    //=============================================================================================
    // シリアル設定用

    void CreateSkillTable(int id, int index, string data)
    {
        // A negative record index is written to slot 0.
        if (id < 0)
        {
            id = 0;
        }

        // とりあえず文字列に変換、そのあと型を調整
        switch (index)
        {
            // Column indices are the SKILL_CSV values cast to int; int.Parse throws
            // FormatException on non-numeric text, so numeric columns must hold plain integers.
            case (int)SKILL_CSV.Id:                 // Id
                skillTable[id].SkillID = int.Parse(data);
                break;

            case (int)SKILL_CSV.Name:               // 名前
                skillTable[id].Name = data;
                break;

            case (int)SKILL_CSV.Comment:            // 詳細テキスト
                skillTable[id].Comment = data;
                break;

            case (int)SKILL_CSV.Calc:               // ダメージor回復値
                skillTable[id].Calc = int.Parse(data);
                break;

            case (int)SKILL_CSV.time_type:         // 効果時間（０：固定、１：ターン制、2：ステータス値)
                skillTable[id].time_type = int.Parse(data);
                break;

            case (int)SKILL_CSV.time:               // スキル効果時間
                skillTable[id].time = int.Parse(data);
                break;

            case (int)SKILL_CSV.argument0:          // 与えたいデバフ＋＋
                skillTable[id].argument0 = int.Parse(data);
                break;

            case (int)SKILL_CSV.argument1:          // 与えたいデバフ＋＋
                skillTable[id].argument1 = int.Parse(data);
                break;

            case (int)SKILL_CSV.TextureID:          // スキル画像ID
                skillTable[id].TextureID = int.Parse(data);
                break;

            case (int)SKILL_CSV.coin:          // 必要コイン数
                skillTable[id].coin = int.Parse(data);
                break;

            // Columns with no matching SKILL_CSV value are ignored.
            default:
                break;
        }
    }

    /// <summary>
    /// Same column-to-field mapping for operaSkillTable, without the negative-index clamp; the
    /// AcuateTimeType read here selects the panel in ChengeText3.
    /// </summary>
    void CreateOperaSkillTable(int id, int index, string data)
    {
        switch (index)
        {
            case (int)OPERA_SKILL_CSV.Id:
                operaSkillTable[id].OperaSkillID = int.Parse(data);
                break;

            case (int)OPERA_SKILL_CSV.Name:
                operaSkillTable[id].Name = data;
                break;

            case (int)OPERA_SKILL_CSV.AcuatePower:
                operaSkillTable[id].AcuatePower = int.Parse(data);
                break;


            case (int)OPERA_SKILL_CSV.Category:
                operaSkillTable[id].Category = int.Parse(data);
                break;

            case (int)OPERA_SKILL_CSV.AcuateType:
                operaSkillTable[id].AcuateType = int.Parse(data);
                break;

             case (int)OPERA_SKILL_CSV.DelayTime:
                operaSkillTable[id].DelayTime = int.Parse(data);
                break;

             case (int)OPERA_SKILL_CSV.AcuateTimeType:
                operaSkillTable[id].AcuateTimeType = int.Parse(data);
                break;

             case (int)OPERA_SKILL_CSV.AcuateTime:
                operaSkillTable[id].AcuateTime = int.Parse(data);
                break;

             case (int)OPERA_SKILL_CSV.Description:
                operaSkillTable[id].Description = data;
                break;

             case (int)OPERA_SKILL_CSV.FuncID:
                operaSkillTable[id].FuncID = int.Parse(data);
                break;

             case (int)OPERA_SKILL_CSV.Param1:
                operaSkillTable[id].Param1 = int.Parse(data);
                break;

             case (int)OPERA_SKILL_CSV.Param2:
                operaSkillTable[id].Param2 = int.Parse(data);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Serif records keep three columns; raceID and opeSkillID are what ChengeText1 prints on the
    /// count label, and other columns are ignored.
    /// </summary>
    void CreateSkillSerifTable(int id, int index, string data)
    {
        switch (index)
        {
            case (int)SKILL_SERIF_CSV.raceID:    // リソースID
                skillSerifTable[id].raceID = int.Parse(data);
                break;

            case (int)SKILL_SERIF_CSV.opeSkillID:    // タイプ
                skillSerifTable[id].opeSkillID = int.Parse(data);
                break;

            case (int)SKILL_SERIF_CSV.serif:    // セリフ
                skillSerifTable[id].serif = data;
                break;

            default:
                break;
        }
    }


}
