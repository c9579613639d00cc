/*
 * Runs a help page with a category panel that slides aside to reveal one of three sub-panels
 * (contents, currency, basic operations). Each sub-panel holds buttons that open help text in one
 * of three dialogs. Start finds the panels by child name under MENU_HOME/HELP, hides the
 * sub-panels, loads the help table and fills labels from the string table. helpState records which
 * panel is showing, so back navigation either slides back to the categories or leaves the page.
 * Opening a dialog or starting a slide turns off box colliders on this page and the tab footer,
 * and the HelpDialog or TweenEnd callback turns them back on.
 */
using UnityEngine;
using System;
using System.Text;

public class MenuHome_help : BasePage
{
				/// <summary>
				/// ButtonHelp picks which of these three dialogs to open from the help ID and the
				/// length of the help text.
				/// </summary>
				private DialogHelp _dialogHelp;
				private DialogHelpScr _dialogHelpScr;
				private DialogHelpPic _dialogHelpPic;

				/// <summary>
				/// Filled in Start by matching child names; InitPos does nothing if any of the four
				/// is still null.
				/// </summary>
				private GameObject _category;
				private GameObject _contents;
				private GameObject _currency;
				private GameObject _kihon;
				/// <summary>
				/// Help entries, searched one by one by GetDBHelpData.
				/// </summary>
				private HELP_DATA[] helpDataTable;
				/// <summary>
				/// Which panel is in front; ButtonMove reads it to decide how back navigation
				/// behaves.
				/// </summary>
				private HelpState helpState;
				private RaldanoBackButton _backButton;

				/// <summary>
				/// Set when Escape closes a dialog and cleared 0.5 seconds later by
				/// AndroidBackKeyInit, so further Escape presses in that window are ignored.
				/// </summary>
				private bool androidBackKey = false;

				private void Awake()
				{
								// Created in Awake, ahead of Start, so the button exists before
								// the dialogs and panels are looked up.
								_backButton = Utility.addBackButton(gameObject);
				}

				private void Start()
				{
								_dialogHelp = Utility.dialogHelp();
								_dialogHelpScr = Utility.dialogHelpScr();
								_dialogHelpPic = Utility.dialogHelpPic();

								this.helpState = HelpState.Category;

								GameObject go = GameObject.Find("MENU_HOME/HELP");

								// The search includes the HELP object itself, and the three
								// sub-panel names must exist below it because they are deactivated
								// just after without null checks.
								Transform[] tr_array = go.GetComponentsInChildren<Transform>();
								foreach (Transform tr in tr_array) {
												switch (tr.name) {
												case "Category":
																this._category = tr.gameObject;
																break;
												case "Category_contents":
																this._contents = tr.gameObject;
																break;
												case "Category_currency":
																this._currency = tr.gameObject;
																break;
												case "Category_kihon":
																this._kihon = tr.gameObject;
																break;
												}
								}

								// Only the category panel stays visible at first.
								_contents.SetActive(false);
								_currency.SetActive(false);
								_kihon.SetActive(false);
                                helpDataTable = Share.get().dataTableManager.helpTable;


                                InitText_MenuHome_help();
				}

				public override void init()
				{
								// init turns the back button off, and didInit turns it and the
								// colliders back on.
								_backButton.isDisabled = true;
				}

				public override void didInit()
				{
								RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, true);
								RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
								_backButton.clear();
								_backButton.isDisabled = false;

				}

				private void Update()
				{
								// アンドロイドの場合
								if (Application.platform == RuntimePlatform.Android) {
												// Only on Android, only while the help page is
												// current, and only when tutorialFlg equals 100. The
												// first open dialog in the order help, picture,
												// scroll is passed through its ok() result to
												// HelpDialog, which closes all three.
												if (Input.GetKeyUp (KeyCode.Escape) && !androidBackKey) {
																if(Utility.home().pageMgr().getPage() != MenuHome.Page.help) return;
																if(Share.get().save.tutorialFlg != 100) return;

																if (_dialogHelp != null && _dialogHelp.gameObject.activeSelf) {
																				androidBackKey = true;
																				Invoke("AndroidBackKeyInit", 0.5f);
																				this.HelpDialog (_dialogHelp.ok ());
																} else if (_dialogHelpPic != null && _dialogHelpPic.gameObject.activeSelf) {
																				androidBackKey = true;
																				Invoke("AndroidBackKeyInit", 0.5f);
																				this.HelpDialog (_dialogHelpPic.ok ());
																} else if (_dialogHelpScr != null && _dialogHelpScr.gameObject.activeSelf) {
																				androidBackKey = true;
																				Invoke("AndroidBackKeyInit", 0.5f);
																				this.HelpDialog (_dialogHelpScr.ok ());
																}
												}
								}
				}

                //日本語テキスト表示(仮)
                private void InitText_MenuHome_help()
                {
                        #region カテゴリボタン
                        if(_category != null)
                        {
                                UILabel[] tr_array = _category.GetComponentsInChildren<UILabel>();
                                
                                foreach (UILabel tx in tr_array) {
                                        // Each label's GameObject name is used as its string key.
                                        tx.text = Share.get().dataTableManager.GetString( tx.name );
                                }
                        }
                        #endregion

                        #region コンテンツページ
                        if(_contents != null)
                        {
                                // In sub-panels, only labels under list/grid are localized.
                                UILabel[] tr_array = _contents.transform.FindChild("list").FindChild("grid").GetComponentsInChildren<UILabel>();
                                
                                foreach (UILabel tx in tr_array) {
                                        tx.text = Share.get().dataTableManager.GetString( tx.name );
                                }
                        }
                        #endregion
                        
                        #region 通貨ページ
                        if(_currency != null)
                        {
                                UILabel[] tr_array = _currency.transform.FindChild("list").FindChild("grid").GetComponentsInChildren<UILabel>();
                                
                                foreach (UILabel tx in tr_array) {
                                        tx.text = Share.get().dataTableManager.GetString( tx.name );
                                }
                        }
                        #endregion
                        
                        #region 基本操作ページ
                        if(_kihon != null)
                        {
                                UILabel[] tr_array = _kihon.transform.FindChild("list").FindChild("grid").GetComponentsInChildren<UILabel>();
                                
                                foreach (UILabel tx in tr_array) {
                                        tx.text = Share.get().dataTableManager.GetString( tx.name );
                                }
                        }
                        #endregion

                        #region タイトル部分
                        if(this.gameObject.transform.FindChild("Title") != null)
                        {
                                // The title and back label use fixed keys rather than their object
                                // names.
                                this.gameObject.transform.FindChild("Title").FindChild("title_name_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString( "CMN_title_16" );
                        }

                        if(this.gameObject.transform.FindChild("btn_back") != null)
                        {
                                this.gameObject.transform.FindChild("btn_back").FindChild("btn_back_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString( "CMN_btn00" );
                        }
                        #endregion
                }

				private void AndroidBackKeyInit()
				{
								androidBackKey = false;
				}

				private void backButton()
				{
								// While any dialog is open, the back press is only cleared and the
								// page stays put.
								if (_dialogHelp.isOpen() ||
												_dialogHelpScr.isOpen() ||
												_dialogHelpPic.isOpen()) {
												_backButton.clear();
												return;
								}
								ButtonMove(null);
				}

				private void ButtonMove(GameObject obj)
				{
								GameObject target = null;

								// From Category the whole page moves away and no tween runs. From
								// a sub-panel, both panels slide 1000 to the right: the category
								// goes from -1000 (left there by ButtonCategory) back to 0, and
								// the sub-panel goes from 0 to +1000.
								switch (this.helpState) {
								case HelpState.Category:
												// ヘルプを隠す
												Utility.home().pageMgr().moveRight(0, 3);
                                                ColliderSet(false);
                                                Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
												return;
								case HelpState.Contents:
												target = _contents;
												break;
								case HelpState.Currency:
												target = _currency;
												break;
								case HelpState.Kihon:
												target = _kihon;
												break;
								}
                                                                                           
								// Reset before the tweens so a second back press during the slide
								// leaves the page instead of sliding again.
								this.helpState = HelpState.Category;

								// Only the sub-panel tween names TweenEnd, so the back button and
								// colliders are restored once.
								Utility.startTweenPosition(_category, 
												_category.transform.localPosition,
												RaldanoUtility.v3(_category.transform.localPosition, 1000, 0, 0),
												gameObject,
												"",
												true);

								Utility.startTweenPosition(target, 
												target.transform.localPosition,
												RaldanoUtility.v3(target.transform.localPosition, 1000, 0, 0),
												gameObject,
												"TweenEnd",
												true);

                                ColliderSet(false);
                                Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
				}

				// カテゴリータブボタン
				private void ButtonCategory(GameObject obj)
				{
								// The back button stays off until TweenEnd. InitPos puts every
								// panel at 0 and hides all sub-panels, so only the chosen one
								// becomes active.
								_backButton.isDisabled = true;
								InitPos();

								GameObject target = null;

								switch (obj.name) {
								case "btn_contents":
												_contents.SetActive(true);
												this.helpState = HelpState.Contents;
												target = _contents;
												break;
								case "btn_currency":
												_currency.SetActive(true);
												this.helpState = HelpState.Currency;
												target = _currency;
												break;
								case "btn_kihon":
												_kihon.SetActive(true);
												this.helpState = HelpState.Kihon;
												target = _kihon;
												break;
								}

                                Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
								target.SetActive(true);

								// The chosen panel slides in from x+1000 to its reset position of
								// 0 while the category slides from 0 to -1000.
								Utility.startTweenPosition(target, 
												RaldanoUtility.v3(target.transform.localPosition, 1000, 0, 0),
												target.transform.localPosition,
												gameObject,
												"",
												true);

								Utility.startTweenPosition(_category, 
												_category.transform.localPosition,
												RaldanoUtility.v3(_category.transform.localPosition, -1000, 0, 0),
												gameObject,
												"TweenEnd",
												true);

								ColliderSet(false);
                                // GetComponentsInChildren without includeInactive skips labels of
                                // inactive panels, so text is filled again now that the chosen
                                // panel is active.
                                InitText_MenuHome_help();
				}

				private void ButtonHelp(GameObject obj)
				{
                                
								// The ID is the last two characters of the button name, for
								// example "btn_help07" gives "07" and then 7. A non-numeric ending
								// logs and opens nothing.
								string sHelpID = obj.name.Substring(obj.name.Length - 2);
								int HelpID = 0;
								if( !int.TryParse(sHelpID, out HelpID) ){
												print("Error!");
												return;
								}
								
								// ID 19 always uses the picture dialog. Otherwise, detail text
								// under 200 characters uses the plain dialog and 200 or more uses
								// the scrolling one, so 150 characters goes to _dialogHelp.
								if (HelpID == 19){
												_dialogHelpPic.open(GetDBHelpData(HelpID).HelpName , gameObject, "HelpDialog");
								}
								else if(GetDBHelpData(HelpID).HelpDetail.Length < 200){
												_dialogHelp.open(GetDBHelpData(HelpID).HelpName , GetDBHelpData(HelpID).HelpDetail , gameObject , "HelpDialog");
								}
								else{
												_dialogHelpScr.open(GetDBHelpData(HelpID).HelpName , GetDBHelpData(HelpID).HelpDetail , gameObject , "HelpDialog");
								}
								// Colliders stay off until the dialog calls back into HelpDialog.
								ColliderSet(false);
				}

				private void ButtonFAQ()
				{
								// Uses the plain dialog with fixed text and the same close
								// callback as the help entries.
								_dialogHelp.open("FAQ" , "support@game-help.example" , gameObject , "HelpDialog");
								ColliderSet(false);
				}

				// ヘルプメッセージを閉じる
				private void HelpDialog(GameObject obj)
				{
								// All three are closed whatever was open, and the obj argument is
								// not used.
								_dialogHelp.close(String.Empty);
								_dialogHelpScr.close(String.Empty);
								_dialogHelpPic.close(String.Empty);

								ColliderSet(true);
				}

				private void ColliderSet(bool b)
				{
								// Covers both this page and the tab footer so nothing outside the
								// dialog or tween reacts to taps.
								RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, b);
								RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), b);
				}

				/// <summary>
				/// Callback named in the tweens; it restores input once the slide finishes.
				/// </summary>
				private void TweenEnd()
				{
								_backButton.clear();
								_backButton.isDisabled = false;

								ColliderSet(true);
				}

				public void InitPos()
				{
								if (_category == null ||
								    _contents == null ||
								    _currency == null ||
								    _kihon == null)
												return;

								// Puts every panel back at the origin so the next slide starts
								// from known positions.
								_category.transform.localPosition = new Vector3(0, 0, 0);
								_contents.SetActive(false);
								_contents.transform.localPosition = new Vector3(0, 0, 0);
								_currency.SetActive(false);
								_currency.transform.localPosition = new Vector3(0, 0, 0);
								_kihon.SetActive(false);
								_kihon.transform.localPosition = new Vector3(0, 0, 0);
				}

				private HELP_DATA GetDBHelpData(int i)
				{
								// Returns the first entry whose HelpID matches. When none matches,
								// the first table entry is returned instead.
								for (int len = helpDataTable.Length, n = 0; n < len; n++) {
					
												if (helpDataTable [n].HelpID == i) {
																return helpDataTable [n];
												}
								}

								return helpDataTable [0];
				}

				/// <summary>
				/// Category means the top list is showing; each other value names the sub-panel in
				/// front.
				/// </summary>
				private enum HelpState
				{
								Category,
								Contents,
								Currency,
								Kihon,
				}
}
