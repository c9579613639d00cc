/*
 * Shows a horizontally scrolling list of event banners with a row of page marks beneath it.
 * SetEventData replaces the event list and rebuilds the grid. Existing children are reused or
 * hidden, and missing ones are cloned from a hidden template. Banner images then download one by
 * one in a coroutine, and one mark is laid out per event. Update resets the scroll once after each
 * rebuild and moves the foreground mark to follow the centered banner. Banners and marks carry
 * their index as the two-digit suffix after '_' in their names, and both selection and tapping
 * parse it back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventsHeld : MonoBehaviour
{
	/// <summary>
	/// Horizontal distance between neighbouring page marks; FrameCliate uses half of it (14.25) to
	/// centre the row on x = 0.
	/// </summary>
	private const float MARK_POS = 28.5f;

	private const float ADJUSTMENT = 56.5f;

	/// <summary>
	/// Stays false until MarkInit runs, so MarkMove does nothing before the first non-empty
	/// rebuild.
	/// </summary>
	private bool initFlg;

	private GameObject objMark;

	private GameObject objMarkBG;

	private GameObject objMarkRoot;

	private DialogBanner dialogBanner;

	private GameObject objListBase;

	private UIGrid gridList;

	private UIPanel dragPanel;

	/// <summary>
	/// Set by CreateGridList so that the next Update scrolls the panel back to x = 0 once.
	/// </summary>
	private bool isUpdate;

	private UICenterOnChild centerOnChild;

	private GameObject objCenterBanner;

	private GameObject objYajiL;

	private GameObject objYajiR;

	/// <summary>
	/// Local x of the first mark, computed by FrameCliate and reused by MarkInit.
	/// </summary>
	private float basePos;

	/// <summary>
	/// Holds the banners in event order, with the marks appended after them by FrameCliate.
	/// </summary>
	private List<GameObject> listBanner = new List<GameObject> ();

	public List<EventData> listEventData = new List<EventData> ();

	private void Awake ()
	{
		objMarkRoot = transform.Find ("Marks").gameObject;

		objMark = transform.Find ("MarkForeground").gameObject;

		objMarkBG = objMarkRoot.transform.Find ("Mark_01").gameObject;

		dragPanel = transform.Find ("DraggablePanel").GetComponent<UIPanel> ();

		gridList = dragPanel.transform.Find ("Grid").GetComponent<UIGrid> ();

		objListBase = gridList.transform.Find ("EventButton_01").gameObject;

		centerOnChild = gridList.GetComponent<UICenterOnChild> ();
		// Taller screens use the second arrow pair: 1080 by 1920 gives 1.78, which is above 1.5,
		// so yajiL2/yajiR2 are kept and yajiL/yajiR are hidden.
		float ratio = (float)Screen.height / (float)Screen.width;
		if (ratio >1.5f ) {
			objYajiL = transform.Find ("yajiL2").gameObject;
			objYajiR = transform.Find ("yajiR2").gameObject;
			transform.Find ("yajiL").gameObject.SetActive (false);
			transform.Find ("yajiR").gameObject.SetActive (false);
		} else {
			objYajiL = transform.Find ("yajiL").gameObject;
			objYajiR = transform.Find ("yajiR").gameObject;
			transform.Find ("yajiL2").gameObject.SetActive (false);
			transform.Find ("yajiR2").gameObject.SetActive (false);
		}



		// The template stays hidden because it only serves as the clone source, and MarkInit reads
		// its collider width.
		objListBase.SetActive (false);

		// Arrows and marks stay hidden until a non-empty event list arrives.
		SetDispObject (false);
	}
	
	private void Start ()
	{
		initFlg = false;

		dialogBanner = Utility.dialogBanner ();

		InitText_EventHeld();

	}
    /// <summary>
    /// Sets the title from the string table only if the label child exists.
    /// </summary>
    private void InitText_EventHeld() {
        if (gameObject.transform.FindChild("TitleEvent_Label") != null) {
            gameObject.transform.FindChild("TitleEvent_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("HOME_TitleEvent");

        }
    }

	private void Update ()
	{
		if (isUpdate) {
						// Zeroes the clip offset and the panel position together, which brings the
						// list back to its first banner after a rebuild.
						Vector4 cLIP = dragPanel.clipRange;
						cLIP.x = 0f;
						dragPanel.clipRange = cLIP;

						Vector3 newPos = dragPanel.transform.localPosition;
						newPos.x = 0f;
						dragPanel.transform.localPosition = newPos;

						isUpdate = false;
				

				}
		// Runs every frame, but returns at once until the marks are initialised.
		MarkMove ();
	}

	public void SetEventData (List<EventData> list)
	{
		listEventData = list;

		CreateGridList ();
	}

	private void CreateGridList ()
	{

		UIGrid grid = gridList;

		GameObject baseObj = objListBase;

		int nLen = listEventData.Count;

		Material materialBase = baseObj.transform.Find ("AdsPing").GetComponent<UITexture> ().material;
		
		listBanner.Clear ();
		
		int nChildCount = grid.transform.childCount;

		// Surplus children from an earlier, longer list are hidden and parked at x = 0 instead of
		// destroyed, so a later list can reuse them.
		if (nLen < nChildCount) {
			Vector3 initPos = baseObj.transform.localPosition;
			
			initPos.x = 0f;
			for (int i = nLen; i < nChildCount; i++) {
				Transform child = grid.transform.GetChild (i);
				
				child.localPosition = initPos;
				
				child.gameObject.SetActive (false);
			}
		}
		
		for (int i = 0; i < nLen; i++) {
			Transform child;
			
			if (i < nChildCount) {
				child = grid.transform.GetChild (i);
				
				child.gameObject.SetActive (true);
			} else {
				child = RaldanoUtility.clone (baseObj, grid.transform, false).transform;
				
				// After each clone, the template's texture receives a new Material copied from the
				// original, so the next clone is made from a different material object.
				baseObj.transform.Find ("AdsPing").GetComponent<UITexture> ().material = new Material (materialBase);
			}
			
			EventData data = listEventData [i];
			

		

					// The first text line is always blanked, and the second shows the event title.
					if (child.Find ("tel_01") != null) {
						child.Find ("tel_01").GetComponent<UILabel> ().text = "";
		
					}
		

				
					if (child.Find ("tel_02") != null) {
						child.Find ("tel_02").GetComponent<UILabel> ().text = data.title;
					}
		
			
			
			// MarkMove and EventOpenWindow parse this suffix back into the list index, so the name
			// format must stay "prefix_NN".
			child.name = string.Format ("EventButton_{0:D2}", i);
			
			listBanner.Add (child.gameObject);
		}
		
		// With zero events, arrows and marks are hidden and no download or mark layout runs.
		if (0 < nLen) {
			SetDispObject (true);
			
			StartCoroutine (BannerDownload ());
			
			FrameCliate (nLen);
			
			MarkInit ();
		} else {
			SetDispObject (false);
		}
		
		grid.Reposition ();

		isUpdate = true;
	}

	private void SetDispObject (bool isEnabled)
	{
		objYajiL.SetActive (isEnabled);
		
		objYajiR.SetActive (isEnabled);
		
		objMarkRoot.SetActive (isEnabled);
		
		objMark.SetActive (isEnabled);
	}

	/// <summary>
	/// Downloads run sequentially. A failed URL is logged and its banner keeps its current texture,
	/// and the loop then moves on to the next event.
	/// </summary>
	private IEnumerator BannerDownload ()
	{
		int nLen = listEventData.Count;
		
		for (int i = 0; i < nLen; i++) {
			EventData data = listEventData [i];
			
			WWW www = new WWW (data.bannerURL);
			
			yield return www;
			
			if (string.IsNullOrEmpty (www.error)) {
				// Index i is the banner for event i, because the banners occupy the front of
				// listBanner.
				listBanner [i].transform.Find ("AdsPing").GetComponent<UITexture> ().mainTexture = www.texture;
			} else {
				print ("Not Found : " + data.bannerURL);
			}
		}
	}

	public void FrameCliate (int cnt)
	{
		int nLen = cnt;

				// Centres the row: with cnt = 3, basePos = -28.5, so the marks sit at -28.5, 0 and
				// 28.5.
				basePos = 14.25f * (cnt - 1) * -1;
		
		int nChildCount = objMarkRoot.transform.childCount;
		
		if (nLen < nChildCount) {
			for (int i = nLen; i < nChildCount; i++) {
				objMarkRoot.transform.GetChild (i).gameObject.SetActive (false);
			}
		}
		
		for (int i = 0; i < nLen; i++) {
			Transform child;
			
			if (i < nChildCount) {
				child = objMarkRoot.transform.GetChild (i);
				
				child.gameObject.SetActive (true);
			} else {
				child = RaldanoUtility.clone (objMarkBG, objMarkRoot.transform, false).transform;
			}
			
			// Names follow the same "Mark_NN" form that MarkMove looks up.
			child.transform.localPosition = new Vector3 (basePos + i * MARK_POS, 0f, 0f);
			
			child.name = string.Format ("Mark_{0:D2}", i);
			
			listBanner.Add (child.gameObject);
		}
	}

	public void MarkInit ()
	{
		BoxCollider bc = objListBase.GetComponent<BoxCollider> ();
		
		float baseWidth = bc.size.x;
		
		float min = 0f;
		
		float max = 0f;
		
		for (int i = 0; i < listBanner.Count; i++) {
			if (min > listBanner [i].transform.localPosition.x) {
				min = listBanner [i].transform.localPosition.x;
			}
			
			if (max < listBanner [i].transform.localPosition.x) {
				max = listBanner [i].transform.localPosition.x;
			}
		}
		
		float margin = (max - (baseWidth * (listBanner.Count - 1))) / (listBanner.Count - 1);
		
		min -= ((bc.size.x / 2) + (margin / 2));
		
		// Puts the foreground mark on the first mark's x, and setting initFlg then lets MarkMove
		// track the centered banner.
		objMark.transform.localPosition = new Vector3 (basePos, objMark.transform.localPosition.y, objMark.transform.localPosition.z);
		
		initFlg = true;
	}

	public void MarkMove ()
	{
		if (!initFlg) {
			return;
		}
		
		// Acts only when the centered banner changes, not on every frame.
		if (centerOnChild.centeredObject != objCenterBanner) {
			objCenterBanner = centerOnChild.centeredObject;

			string[] strSplit = objCenterBanner.name.Split ('_');

			int nIndex = int.Parse (strSplit [1]);

			// Copies the world position of the matching mark, so the foreground mark lands exactly
			// on it.
			objMark.transform.position = objMarkRoot.transform.Find (string.Format ("Mark_{0:D2}", nIndex)).position;
		}
	}

	private void EventOpenWindow (GameObject obj)
	{
		if (dialogBanner == null) {
			print ("dialogBanner null");
			
			return;
		}
		
		string[] strSplit = obj.name.Split ('_');
		
		int nIndex = int.Parse (strSplit [1]);
		
		EventData data = listEventData [nIndex];
		
		// Internal events open the in-app dialog, and any other link type opens linkURL outside
		// the app.
		if (data.linkType == EventData.TYPE_INTERNAL)
		{
			string title = data.title;
			
			string desc = data.description;
			
			// Colliders on the footer and the parent are disabled while the dialog is open, and
			// the dialog is told to call EventCloseWindow on this object.
			RaldanoNGUIUtility.setBoxColliderInChildren (Utility.tab().footer(), false);
			RaldanoNGUIUtility.setBoxColliderInChildren (this.transform.parent.gameObject, false);
			dialogBanner.OpenDialog (title, desc, gameObject, "EventCloseWindow");
		} else {
			Application.OpenURL (data.linkURL);
		}
		
	}

	public void EventCloseWindow ()
	{
		// Re-enables the same two collider sets that EventOpenWindow disabled.
		dialogBanner.close ();

		RaldanoNGUIUtility.setBoxColliderInChildren (Utility.tab().footer(), true);
		RaldanoNGUIUtility.setBoxColliderInChildren (this.transform.parent.gameObject, true);
	}

	public bool isDialogBannerActive ()
	{
		return dialogBanner.gameObject.activeSelf;
	}
}
