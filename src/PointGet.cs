/*
 * Handles items that enter this collector's trigger. The first underscore-separated part of an
 * item's name picks the handler, and the later parts carry numbers such as a coin's value or an
 * egg's type and IDs. Handlers add to CoinPusherController's totals and its EggGetCnt list and to
 * the mainGame data in Share, and they show effects and play sounds. Start must run before any
 * trigger, since it caches the controllers from GameState on the ScriptObject. Collected items are
 * destroyed; unknown ones stay but stop colliding with this trigger. ForciblyGet collects eggs
 * still on the pusher.
 */
using UnityEngine;

public class PointGet : MonoBehaviour
{
    GameState scGS;                     // ゲームステートスクリプトオブジェクト
    SoundControl scSound;               // サウンド管理スクリプトオブジェクト
    CoinPusherController scCPC;
    ObjectController scObjCtl;
    RaceGameState scRGS;
    CardGameState scCGS;
    Skills scSkill;
    MainGameButton scMGB;
    TutorialState scTuto;
    OperaSkills scOpeSkill;

    GameObject objGetParent;
    /// <summary>
    /// Five skill-pickup effect prefabs, indexed by a skill item's value minus one.
    /// </summary>
    GameObject[] prefabGetEff;

    // Use this for initialization
    void Start()
    {
        // ゲームステートスクリプトを取得
        scGS = GameObject.Find("ScriptObject").GetComponent<GameState>();
        scSound = scGS.scSound;
        scCPC = scGS.scCPC;
        scObjCtl = scGS.scObjCtl;
        scRGS = scGS.scRGS;
        scSkill = scGS.scSkill;
        scCGS = scGS.scCGS;
        scMGB = scGS.scMGB;
        scTuto = scGS.scTuto;
        scOpeSkill = scGS.scOpeSkill;

        // 画像取得演出を作成する親オブジェクトを取得
        objGetParent = scObjCtl.GetUseObject(GameEnum.eUseObject.prefabParent);
        // 画像取得演出用のプレハブを取る
        prefabGetEff = scObjCtl.GetUseObjectArray(GameEnum.eUsePrefab.EFF_get_ball0, 5);
    }

    void OnTriggerEnter( Collider collider )
    {
        // Only the default case clears this; an early return leaves the item in place and still
        // able to collide.
        bool isDelete = true;    // 当たり判定を受けたオブジェクトを削除したならtrue

        // A name such as "egg_2_15_7" splits into type "egg" and number fields 2, 15 and 7; a
        // non-numeric field makes int.Parse throw.
        string[] objName = collider.gameObject.name.Split('_');
        // Once the game is over or cleared, coins, cubes, skills, treasure and plain stones are
        // destroyed with no reward. Eggs, tickets and upgrade or evolution stones are still
        // credited.
        if(scGS.GamePhase == GameState.GAME_PHASE.GAME_OVER_COIN || scGS.GamePhase == GameState.GAME_PHASE.GAME_OVER_RACE || scGS.GamePhase == GameState.GAME_PHASE.GAME_CLEAR)
        {
            switch(objName[0])
            {
                case "coin":
                case "cube":
                case "skill":
                case "tresure":
                case "stone":
                {
                    break;
                }
                case "egg":
                {
                    GetEgg( objName, false );
                    break;
                }
                case "ticket":
                {
                    GetTicket( objName );
                    break;
                }
                case "upgrade":
                {
                    GetUpgradeStone( objName );
                    break;
                }
                case "evolution":
                {
                    GetEvolutionStone( objName );
                    break;
                }
                default:
                {
                    // Unknown items aren't destroyed; IgnoreCollision below keeps them from
                    // triggering this collector again.
                    isDelete = false;
                    print( "unknown item : " + objName[0]);
                    break;
                }
            }
        }
        else
        {
            switch(objName[0])
            {
                // コイン
                case "coin": {
                    // ブロック中なら消さない
                    if(scOpeSkill.isBlocked == true)
                    {
                        // While blocked, the coin is left where it is, uncounted and not ignored.
                        return;
                    }
                    // A nonzero blockElement lets coins through only when the selected card's
                    // element matches it; zero means no element block.
                    if(scOpeSkill.blockElement != 0 &&
                      scOpeSkill.blockElement != scCGS.PlayerCards[scCGS.SelectPlayerCard].Element)
                    {
                        return;
                    }
                    // The value after the underscore goes to the effect and picks the sound: 4
                    // plays SE_034, any other value SE_033.
                    int valueCoin = int.Parse( objName[1] );

                    // 硬貨カウントを更新
                    scCPC.total_coin_out++;
                    Share.get().param.mainGame.coin++;

                    // 取得したときに表示するエフェクトを表示
                    Vector3 pos1 = scGS.GetMainToUIPositon( collider.transform.position );
                    scRGS.TamaEffect( pos1, valueCoin, true );

                    // スキル参照先取得
                    if(scGS.isTutorial == false)
                    {
                        // Both branches add 1 to every skill gauge, so the tutorial flag changes
                        // nothing here.
                        scSkill.UpdateSkillGaugeAll( 1 );
                    }
                    else
                    {
                        scSkill.UpdateSkillGaugeAll( 1 );
                    }                    

                    // コイン回収時の音声（レア2枚目、3枚目は別の鳴らし方する）
                    if( valueCoin != 4 ) 
                    {
                        scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.SE_033, 0f, 1f );
                    } 
                    else 
                    {
                        scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.SE_034, 0f, 1f );
                    } 
                }
                break;
                // 四角コイン(キューブ)
                case "cube": {
                    // ブロック中なら消さない
                    if(scOpeSkill.isBlocked == true)
                    {
                        return;
                    }

                    // Cubes follow the same block rules as coins.
                    if(scOpeSkill.blockElement != 0 &&
                      scOpeSkill.blockElement != scCGS.PlayerCards[scCGS.SelectPlayerCard].Element)
                    {
                        return;
                    }

                    int valueCube = int.Parse( objName[1] );
                    // 硬貨カウントを更新
                    scCPC.total_cube_out++;
                    Share.get().param.mainGame.cube++;

                    // 取得したときに表示するエフェクトを表示
                    Vector3 pos2 = scGS.GetMainToUIPositon( collider.transform.position );
                    scRGS.TamaEffect( pos2, valueCube, false );

                    // 四角を回収したときに鳴らす音
                    scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.SE_042, 0f, 1f );
                }
                break;
                // スキルカード
                case "skill": {
                    // パーツ
                    int valueSkill = int.Parse( objName[1] );

                    // For a skill item the number is an element. Each card with that element, a
                    // monster and a skill gets 100 added through UpdateSkillGauge.
                    scCPC.total_skill_out++;

                    for(int i=0; i<5; i++){
                        if((valueSkill == scCGS.PlayerCards[i].Element) && 
                           (0 < scCGS.PlayerCards[i].MonsterID) && 
                           (0 < scCGS.PlayerCards[i].SkillID)
                          )
                        {
                            scSkill.UpdateSkillGauge(i, 100);
                        }
                    }

                    // スキルアイコンの取得エフェクトを表示する
                    // 取得するスキルアイコンの画像を取得しておく
                    GameObject objEffect = prefabGetEff[(valueSkill -1)];
                    GameObject objGetEffect = (GameObject)Instantiate(objEffect);

                    // 取得エフェクトをアニメーションさせるオブジェクトと、
                    // アニメーションの開始場所を取得
                    GameObject            objParent = objGetParent;
                    // Only x is taken from where the item was collected, converted into the
                    // parent's local space; y and z keep the prefab's own local position.
                    Vector3 getEffectPos = objGetEffect.transform.localPosition;

                    // 取得するアイコンと、取得したオブジェクトの座標を取得して、Ｘ位置を調整（Ｙ軸回転で飛ばすので
                    getEffectPos.x = objParent.transform.InverseTransformPoint(
                            scGS.GetMainToUIPositon(collider.transform.position)).x;

                    // スケール値を保存
                    Vector3 getEffectScale = objGetEffect.transform.localScale;

                    // 取得エフェクトを動かすものを親にし、スケールと座標値を入れなおし
                    objGetEffect.transform.parent = objParent.transform;
                    // Assigning a parent keeps the world transform, so the saved local position
                    // and scale are written back to place the effect within the parent.
                    objGetEffect.transform.localPosition = getEffectPos;
                    objGetEffect.transform.localScale    = getEffectScale;
                    Destroy( objGetEffect, 0.8f );         // 0.8秒後に消滅する

                    // 音を鳴らす
                    scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.SE_044, 0f, 1f );
                }
                break;
                // 卵
                case "egg": {
                    GetEgg( objName, false );
                }
                break;
                // フィーバー宝箱
                case "tresure": {
                    // スキルボタンを押したことにする
                    scSkill.SpecialButton();
                    // フィーバー状態へ移行
                    scCPC.InsertFeaver();
                    // 宝箱カウントを増やす
                    scCPC.total_fever_out++;
                    // フィーバー音再生
                    scSound.SoundPlayBGM( SoundControl.SOUND_LIST_BGM.BGM_012, 0f );
                }
                break;
                // 岩（動作チェック用）
                case "stone": {
                }
                break;
                // チケットの当り判定
                case "ticket":
                {
                    GetTicket( objName );
                    break;
                }
                // 成長の岩（棍棒）の当り判定
                case "upgrade":
                {
                    GetUpgradeStone( objName );
                    break;
                }
                // 進化の岩（本）の当り判定
                case "evolution":
                {
                    GetEvolutionStone( objName );
                    break;
                } 
                default: {
                    isDelete = false;
                    print( "unknown item : " + objName[0] );
                }
                break;
            }
        }

        // Kept items have collisions with this collider ignored, so they won't enter it again.
        if(isDelete == true)
        {
            Destroy( collider.gameObject );
        }
        else
        {
            Physics.IgnoreCollision( gameObject.collider, collider );
        }
    }

    private void GetEgg( string[] spritName, bool isForciblyGet )
    {
        // Fields 1 to 3 are the egg type, egg ID and id number; the type also indexes
        // mainGame.capsule.
        int nEggType = int.Parse( spritName[1] );
        int nEggID =int.Parse( spritName[2] );
        int idNo = int.Parse( spritName[3] );

        // A normal pickup is queued in EggGetCnt with a sound. A forced pickup from ForciblyGet
        // only increments fontEgg.Value. In both cases the capsule for this type is marked.
        if( isForciblyGet == false )
        {
            scCPC.EggGetCnt.Add( new CoinPusherController.EGG_INFO( nEggType, nEggID, idNo ) );

            // 卵回収時の音を再生
            scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.JI_010, 0f, 1f );
        }
        else
        {
            scCPC.fontEgg.Value++;
        }
        Share.get().param.mainGame.capsule[nEggType] = true;
    }


    public void GetTicket( string[] spritName )
    {
        int nEggType = int.Parse( spritName[1] );
        int nEggID =int.Parse( spritName[2] );
        int idNo = int.Parse( spritName[3] );

        // Tickets share EggGetCnt with eggs, built from the same three fields, and also raise
        // getTicketCount.
        scCPC.EggGetCnt.Add( new CoinPusherController.EGG_INFO( nEggType, nEggID, idNo ) );
        Share.get().param.mainGame.getTicketCount++;
    }

    /// <summary>
    /// 成長の^岩（棍棒マーク）の場合
    /// </summary>
    /// <param name='spritName'>
    /// Sprit name.
    /// </param>
    public void GetUpgradeStone( string[] spritName )
    {
        int nEggType = int.Parse( spritName[1] );
        int nEggID =int.Parse( spritName[2] );
        int idNo = int.Parse( spritName[3] );

        // Types 1 to 3 each have their own counter; any other type is still queued in EggGetCnt
        // but counted nowhere else.
        scCPC.EggGetCnt.Add( new CoinPusherController.EGG_INFO( nEggType, nEggID, idNo ) );

        // 取得した資源ごとのセーブデータを加算する
        switch (nEggType)
        {
            case 1:
                Share.get().param.mainGame.getUpgradeStone1Count++;
                break;
            case 2:
                Share.get().param.mainGame.getUpgradeStone2Count++;
                break;
            case 3:
                Share.get().param.mainGame.getUpgradeStone3Count++;
                break;
        }
    }

    /// <summary>
    /// 進化の石（本マーク）の場合
    /// </summary>
    /// <param name='spritName'>
    /// Sprit name.
    /// </param>
    public void GetEvolutionStone( string[] spritName )
    {
        int nEggType = int.Parse( spritName[1] );
        int nEggID =int.Parse( spritName[2] );
        int idNo = int.Parse( spritName[3] );

        // Counts evolution stones per type 1 to 3, in the same way as GetUpgradeStone.
        scCPC.EggGetCnt.Add( new CoinPusherController.EGG_INFO( nEggType, nEggID, idNo ) );

        // 取得した資源ごとのセーブデータを加算する
        switch (nEggType)
        {
            case 1:
                Share.get().param.mainGame.getEvolutionStone1Count++;
                break;
            case 2:
                Share.get().param.mainGame.getEvolutionStone2Count++;
                break;
            case 3:
                Share.get().param.mainGame.getEvolutionStone3Count++;
                break;
        }
    }

    /// <summary>
    /// プッシャーの残りの階段の上にある卵を強制的に取得する
    /// </summary>
    public void ForciblyGet()
    {
        // 残りの階段の卵を取る
        var EggCount = scCPC.CoinParent.transform.childCount;
        // Destroy is deferred until the end of the frame, so childCount and GetChild(i) stay
        // stable during the loop. Children not named egg are left alone.
        for (int i = 0; i < EggCount; i++)
        {
            Transform childTransform = scCPC.CoinParent.transform.GetChild(i);
            string[] objName = childTransform.name.Split('_');
            switch (objName[0])
            {
                // 卵
            case "egg": {
                    // Forced pickups skip EggGetCnt and the sound; see GetEgg.
                    GetEgg(objName, true);
                    Destroy(childTransform.gameObject);
                }
                break;
            }
        }
    }
}
