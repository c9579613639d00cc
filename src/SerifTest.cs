/*
 * Pages through dialogue entries loaded from an encrypted, ESC-separated SerifTable01.csv and
 * shows each entry on one of two panels under ENEMY. Start hides both panels, loads the table,
 * then shows entry 0. The Left and Right events move between entries and wrap at either end, while
 * EventChengeText2 steps through the pages of the current entry. In each record, the columns after
 * ID, race and message type become that entry's pages.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using System.IO;

public class SerifTest : MonoBehaviour
{

    public SERIF_DATA[]      serifTable;        //DataSerifTalbe情報

    // 定数
    private const char LINE_FEED_CODE_CHAR = '\x1B';     // 改行用文字

    /// <summary>
    /// Exactly one of these is active after EventChengeText, chosen by mesType.
    /// </summary>
    GameObject objSerif;                         // 何も出ていないときのゲームオブジェクト
    GameObject objDetail;                        // モノローグだけがでているゲームオブジェクト
    
    
    UILabel             labSerif;                   // serifラベル
    UILabel             labDetail;                  // Detailラベル
    UILabel             labCount;                   // カウントラベル

    /// <summary>
    /// Index of the shown entry; the Left and Right events may push it to -1 or dataMax, and
    /// EventChengeText wraps it back into range.
    /// </summary>
    private int dataCounter;                        // ダイアログのカウンタを保存しておくための変数
    private int dataMax;                            // データの最大数

    /// <summary>
    /// serifCount and nowSerifNum are reset each time a new entry is shown.
    /// </summary>
    private int serifCount;                         // セリフのページ数
    private int nowSerifNum;                        // 現在のセリフのページ数

    private byte[] CRYPTO_KEY = { 0x00, 0x00, 0x00, 0x00,        // 復号化キー
                                    0x00, 0x00, 0x00, 0x00,
                                    0x00, 0x00, 0x00, 0x00,
                                    0x00, 0x00, 0x00, 0x00 };



    void Start()
    {
       objSerif = GameObject.Find("ENEMY/Serif");
       objDetail = GameObject.Find("ENEMY/Detail");
        
       labSerif = objSerif.transform.Find("textSerif").GetComponent<UILabel>();
       labDetail = objDetail.transform.Find("textDetail").GetComponent<UILabel>();
       labCount = GameObject.Find("textCount").GetComponent<UILabel>();

        // Both panels start hidden; EventChengeText then activates the one the first entry needs.
        objSerif.SetActive(false);
        objDetail.SetActive(false);


        DataLoad();

        // Set after DataLoad, whose local dataCounter counts file records and leaves this field
        // untouched.
        dataCounter = 0;
        EventChengeText();

    }


   private void EventChengeText()
   {


        if(dataCounter < 0)
        {
            dataCounter = dataMax -1 ;
        }

        if(dataMax <= dataCounter)
        {
            dataCounter = 0;
        }


        // Entries whose mesType is IS_DETAIL_MSG use the Detail panel, and every other type uses
        // the Serif panel; either way page 0 is shown, so each entry needs at least one page
        // column.
        if(serifTable[dataCounter].mesType != (int)MES_TYPE.IS_DETAIL_MSG)
        {
            objSerif.SetActive(true);
            objDetail.SetActive(false);

            labSerif.text = serifTable [dataCounter].serif[0];
        }
        else 
        {
            objSerif.SetActive(false);
            objDetail.SetActive(true);

            labDetail.text = serifTable [dataCounter].serif[0];
        }

        serifCount = serifTable [dataCounter].serif.Count;
        nowSerifNum = 0;
        // Pages are shown 1-based: page index 0 of 3 prints Page: 1 of 3.
        labCount.text = "SerifID: " + serifTable [dataCounter].serifID + "\nPage: " + (nowSerifNum + 1) +  " of " + serifCount;

   }

   private void EventChengeText2()
   {
        // Detail messages never page; for other messages the page index wraps, so with 3 pages it
        // goes 0, 1, 2, then 0.
        if(serifTable[dataCounter].mesType != (int)MES_TYPE.IS_DETAIL_MSG)
        {

            nowSerifNum ++;

            if(serifCount <= nowSerifNum)
            {
                nowSerifNum = 0;
            }


            labSerif.text = serifTable [dataCounter].serif[nowSerifNum];
            labCount.text = "SerifID: " + serifTable [dataCounter].serifID + "\nPage: " + (nowSerifNum + 1) +  " of " + serifCount;

        }

   }

   private void EventChengeTextRight()
    {
        dataCounter++;
        EventChengeText();
    }

   private void EventChengeTextLeft()
    {
        dataCounter--;
        EventChengeText();
    }


    //=============================================================================================
    // シリアル設定用

    void DataLoad()
    {
        // The entry count comes from the saved table counts; dataMax keeps it for the wrap checks.
        int     dataTableNum = Share.get().save.DataTableNum[(int)DataTableManager.DATA_TYPE.SERIF];	// 作成するモノの数

        dataMax = dataTableNum;
        serifTable = new SERIF_DATA[dataTableNum];

        for( int i=0; i<dataTableNum; i++ )
        {
            // Each entry is created up front so that record n of the file fills slot n; more
            // records than dataTableNum would index past the array.
            serifTable[i] = new SERIF_DATA();							// 確保した分中身作る
        }


        string path = RaldanoUtility.getDataSavePath("") + "SerifTable01.csv";

        //file読み込み
        StreamReader rs;
        FileStream fs = null;
        RijndaelManaged rijndael;
        CryptoStream cs = null;

        // ファイル展開
        fs = File.Open(path, FileMode.Open);

        // 復号化
        rijndael = new RijndaelManaged();
		// Decrypts with CRYPTO_KEY as both key and IV, so the reader sees plaintext.
		cs = new CryptoStream(fs, rijndael.CreateDecryptor(CRYPTO_KEY, CRYPTO_KEY), CryptoStreamMode.Read);

        // ファイル展開読み込み用
        rs = new StreamReader(cs);

        int dataCounter = 0;
        while( rs.Peek() >= 0 )
        {
            string date = rs.ReadLine();

            // A quoted field can span lines: following lines are appended with \n until the
            // double-quote count is even, then all double quotes are removed.
            int ch = date.IndexOfAny(new char[] { '\"' });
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
            string[] date2 = date.Split(new char[] { LINE_FEED_CODE_CHAR } );
            // Field position j selects the column in CreateSerifTable.
            for( int j=0; j<date2.Length; j++ )
            {
                if(date2[j] == null )
                {
                    continue;
                }

                CreateSerifTable( dataCounter , j , date2[ j ] );
            }

            dataCounter++;
        }

        rs.Close();

        if(cs != null)
        {
            cs.Close();
        }

        if(fs != null)
        {
            fs.Close();
        }

        

    }

    private void CreateSerifTable( int id , int index , string data)
    {
        // とりあえず文字列に変換、そのあと型を調整
        switch( index )
        {
            case (int)SERIF_DATA_INDEX.ID:
                serifTable[ id ].serifID = int.Parse( data );
                break;

            case (int)SERIF_DATA_INDEX.RACE:
                serifTable[ id ].raceID = int.Parse( data );
                break;

             case (int)SERIF_DATA_INDEX.MES_TYPE:
                serifTable[ id ].mesType = int.Parse( data );
                break;
            default:
                // Any column besides ID, RACE and MES_TYPE is appended as a page, in file order,
                // so the number of such columns sets serifCount.
                serifTable[ id ].serif.Add( data );
                break;
        }
    }



}
