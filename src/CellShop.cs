/*
 * Shop cell that finds its shop buttons and six crystal-pack buttons among its child objects by
 * name when it wakes. Callers then fill in each pack's crystal count, price text and captions
 * through setPrice. awake must run before setPrice, because setPrice reads the labels that awake
 * stores in crystalBtn.
 */
using UnityEngine;

public class CellShop : BaseCell
{
	[HideInInspector]
	public GameObject monsterBoxBtn;
	[HideInInspector]
	public GameObject racePointBtn;
	[HideInInspector]
	public GameObject vsTicketBtn;
	[HideInInspector]
	public GameObject telop;
	[HideInInspector]
	public CrystalBtn[] crystalBtn = new CrystalBtn[6];

	public override void awake()
	{
		// The holders are created first so the name switch below can assign into them.
		for(int i = 0; i < crystalBtn.Length; i++){
			crystalBtn[i] = new CrystalBtn();
		}
		// The search covers this object and its descendants. When two of them share a name, the
		// one visited last wins.
		foreach(Transform tran in gameObject.GetComponentsInChildren<Transform>()){
			switch(tran.name){
			case "btn_monsterbox":
				this.monsterBoxBtn = tran.gameObject;
				break;
			case "btn_rasepoint":
				this.racePointBtn = tran.gameObject;
				break;
			case "btn_vs":
				this.vsTicketBtn = tran.gameObject;
				break;
			case "Telop":
				this.telop = tran.gameObject;
				break;
			case "btn_crystal1":
				crystalBtn[0].gameObject = tran.gameObject;
				break;
			case "btn_crystal2":
				crystalBtn[1].gameObject = tran.gameObject;
				break;
			case "btn_crystal3":
				crystalBtn[2].gameObject = tran.gameObject;
				break;
			case "btn_crystal4":
				crystalBtn[3].gameObject = tran.gameObject;
				break;
			case "btn_crystal5":
				crystalBtn[4].gameObject = tran.gameObject;
				break;
			case "btn_crystal6":
				crystalBtn[5].gameObject = tran.gameObject;
				break;
			}
		}
		// This second pass looks only under each crystal button for its count and price labels, so
		// all six buttons must have been found above.
		for(int i = 0; i < crystalBtn.Length; i++){
			foreach(Transform tran in crystalBtn[i].gameObject.GetComponentsInChildren<Transform>()){
				switch(tran.name){
				case "num_crystal":
					crystalBtn[i].crystal = tran.gameObject.GetComponent<UILabel>();
					break;
				case "num_price":
					crystalBtn[i].price = tran.gameObject.GetComponent<UILabel>();
					break;
				}
			}
		}
	}

	public void setPrice(int idx, int crystal, int price)
	{
		crystalBtn[idx].crystal.text = crystal.ToString();
		// Only these four platforms get any text; on every other platform neither the price nor
		// the captions are set.
		if(Application.platform == RuntimePlatform.Android||
		   Application.platform == RuntimePlatform.WindowsEditor){
			// Adds a tenth using integer division before formatting with group separators. For
			// example, 1200 becomes 1200 + 120 = 1320, shown as "1,320" where commas group digits,
			// and 99 becomes 99 + 9 = 108.
			price = (int)(price+(price/10));
			crystalBtn[idx].price.text = price.ToString("N0");
			setLabel(crystalBtn[idx], crystal);
		}
		else if(Application.platform == RuntimePlatform.OSXEditor||
		        Application.platform == RuntimePlatform.IPhonePlayer
		       ){
			// The price is treated as hundredths, so 499 is shown as 4.99.
			crystalBtn[idx].price.text = (price/100f).ToString();
			setLabel(crystalBtn[idx], crystal);
		}
	}

	public void setLabel(CrystalBtn tempBtn, int crystal)
	{
		// Each caption child is optional, and a button without it keeps its text. A count above 1
		// uses the plural key, so 0 and 1 both get the singular one.
		if(tempBtn.gameObject.transform.FindChild("Crystal_Label") != null)
		{
			string labelCrystal = (crystal > 1) ? "SHOP_btn_crystals" : "SHOP_btn_crystal";
			
			tempBtn.gameObject.transform.FindChild("Crystal_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString(labelCrystal);
		}
		
		if(tempBtn.gameObject.transform.FindChild("Buy_Label") != null)
		{
			tempBtn.gameObject.transform.FindChild("Buy_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("STRING_BUY");
		}
	}
	
	public class CrystalBtn
	{
		public GameObject gameObject;
		public UILabel crystal;
		public UILabel price;
	}
}
