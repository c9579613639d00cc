/*
 * Row showing the player's own id with a search button. awake binds the num_myID number font, the
 * Label text field and the btn_center button by child name, and setMyID displays the given id.
 */
using UnityEngine;

public class CellFriend_idsearch : BaseCell {

	[HideInInspector]
	public NumberFont myID;
	[HideInInspector]
	public UILabel idLabel;
	[HideInInspector]
	public UIButtonMessage searchBtn;
	
	public override void awake()
	{
		foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
		{
			switch (child.name)
			{
				case "num_myID":
					myID = child.gameObject.GetComponent<NumberFont>();
					break;
				case "Label":
					idLabel = child.gameObject.GetComponent<UILabel>();
					break;
				case "btn_center":
					searchBtn = child.gameObject.GetComponent<UIButtonMessage>();
					break;
			}
		}
	}

	public void setMyID(int myID)
	{
		this.myID.SetValue(myID);
	}
	
}
