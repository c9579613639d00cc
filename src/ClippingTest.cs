/*
 * Lets the user step through monster IDs 1 to 369, shows each monster's texture, and keeps one
 * position, z rotation and scale record per ID, saved to and loaded from a CSV file. Awake fills
 * the records with defaults and loads the file if it exists. Update copies the live ScaleObject
 * transform into the selected record once loading ends. OnGUI changes the ID, puts that ID's
 * stored transform back on the object, and saves or reloads the file. The record for ID n sits at
 * index n-1, and ID 0 means nothing is selected yet.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System.Text;

public class ClippingTest : MonoBehaviour {
	/// <summary>
	/// IDs run from 1 through this value, and saveData has exactly this many slots.
	/// </summary>
	private const	int MAX_MONSTER_ID 	= 369;
	
	private	UITexture		texMonster		= null;
	/// <summary>
	/// Holds the ID whose texture and transform were last applied, so OnGUI applies them only on
	/// the frame the ID changes.
	/// </summary>
	private int lastMonsterID = 0;
	/// <summary>
	/// Stays 0 until a button is pressed, and while it is 0 no record is read or written.
	/// </summary>
	private	int	monsterID = 0;
	private	Transform	transMonster	= null;
	public	TEST_SAVE_DATA[]	saveData = new TEST_SAVE_DATA[MAX_MONSTER_ID];
	/// <summary>
	/// Stays true until dataTableManager.ChackStart is cleared elsewhere; Update polls it.
	/// </summary>
	private	bool		isLoading		= true;
	private	string		filePath		= string.Empty;
	
	void Awake(){
		isLoading = true;
		Share.get().dataTableManager.ChackStart = true;
		texMonster = GameObject.Find("MonsterTexture").GetComponent<UITexture>();

		filePath = RaldanoUtility.getDataSavePath(string.Empty) + "MonsterPotision.csv";
		
		transMonster = GameObject.Find("ScaleObject").transform;
		// Gives every slot a default record with scale 1, so an ID that is missing from the CSV
		// still has values to apply.
		for(int i = saveData.Length, j = 0; j < i; j++){
			saveData[j] = new TEST_SAVE_DATA();
		}
		if (File.Exists(filePath)) {
			LoadCSV();
		}
	}
	
	private void Update() {
			if (isLoading) {
				isLoading = Share.get().dataTableManager.ChackStart;
			} else {
				// Writes the transform back every frame, so moving or scaling ScaleObject edits
				// the selected record directly. Right after an ID change, it reads back the values
				// OnGUI has just applied.
				if (0 != monsterID) {
					saveData[monsterID-1].pos_x			= transMonster.localPosition.x;
					saveData[monsterID-1].pos_y			= transMonster.localPosition.y;
					saveData[monsterID-1].rot_z			= transMonster.localEulerAngles.z;
					saveData[monsterID-1].sca_x			= transMonster.localScale.x;
					saveData[monsterID-1].sca_y			= transMonster.localScale.y;
				}
			}
	}
	
	void OnGUI() {
		const float width = 470;
		const float height = 330;
		
		const float leftMargin = 10;
		const float topMargin = 80;
		bool result = false;
		
		const float scale = 1.0f;
		
		Matrix4x4 beforeMatrix = GUI.matrix;
		GUI.matrix = Matrix4x4.identity;
		GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), Vector2.zero);

		
		GUILayout.BeginArea(new Rect(leftMargin, topMargin, width, height));
		GUILayout.BeginVertical();
		
		if (isLoading) {
			GUILayout.Box("NowLoading...", GUILayout.MaxWidth(150));
		}else {
			GUILayout.Box("Loading... OK", GUILayout.MaxWidth(150));
		}

		GUILayout.BeginHorizontal();
		GUILayout.Box(monsterID.ToString(), GUILayout.MaxWidth(50));
		result = GUILayout.Button("<<", GUILayout.MaxWidth(50));
		if (result) {
				// Wraps downward: from 1, or from the initial 0, the ID goes to 369.
				monsterID--;
				if (monsterID <= 0) {
					monsterID = MAX_MONSTER_ID;
				}
		}
		
		result = GUILayout.Button(">>", GUILayout.MaxWidth(50) );
		if (result) {
			// Wraps upward: 369 becomes 1, and the initial 0 becomes 1.
			monsterID++;
			if (MAX_MONSTER_ID < monsterID) {
				monsterID = 1;
			}
		}
		
		if (monsterID != lastMonsterID) {
			Utility.setMonsterTexture(texMonster, monsterID);
			lastMonsterID = monsterID;
			transMonster.localPosition = new Vector3(saveData[monsterID - 1].pos_x, saveData[monsterID - 1].pos_y, 0);
			transMonster.localEulerAngles = new Vector3(0, 0, saveData[monsterID - 1].rot_z);
			transMonster.localScale = new Vector3(saveData[monsterID - 1].sca_x, saveData[monsterID - 1].sca_y , 1);
		}
		
		GUILayout.EndHorizontal();	
		
		result = GUILayout.Button("SAVE", GUILayout.MaxWidth(150));
		if (result) {
			SaveCSV();
		}
		
		GUILayout.Box(string.Empty);
		
		result = GUILayout.Button("LOAD", GUILayout.MaxWidth(150));
		if (result) {
			LoadCSV();
			// lastMonsterID has not changed here, so the freshly loaded record must be applied
			// explicitly.
			if (0 != monsterID) {
				transMonster.localPosition = new Vector3(saveData[monsterID - 1].pos_x, saveData[monsterID - 1].pos_y, 0);
				transMonster.localEulerAngles = new Vector3(0, 0, saveData[monsterID - 1].rot_z);
				transMonster.localScale = new Vector3(saveData[monsterID - 1].sca_x, saveData[monsterID - 1].sca_y , 1);
			}
		}
		
		
		GUILayout.EndVertical();
		GUILayout.EndArea();
		GUI.matrix = beforeMatrix;
		
	}
	
	/// <summary>
	/// Overwrites the file with one line per slot in ID order, as pos_x,pos_y,rot_z,sca_x,sca_y,
	/// using Shift_JIS encoding.
	/// </summary>
	private void SaveCSV() {
			StreamWriter stWriter = new StreamWriter(filePath, false, Encoding.GetEncoding("Shift_JIS"));
			int max = saveData.Length;
			String lineBuffer = String.Empty;
			for (int i = 0; i < max; i++) {
				lineBuffer = String.Empty;
				lineBuffer += saveData[i].pos_x.ToString();
				lineBuffer += ",";
				lineBuffer += saveData[i].pos_y.ToString();
				lineBuffer += ",";
				lineBuffer += saveData[i].rot_z.ToString();
				lineBuffer += ",";
				lineBuffer += saveData[i].sca_x.ToString();
				lineBuffer += ",";
				lineBuffer += saveData[i].sca_y.ToString();
				stWriter.WriteLine(lineBuffer);
			}
			stWriter.Flush();
			stWriter.Close();
		
	}
	
	/// <summary>
	/// Line k of the file fills slot k. Columns are matched by position, columns past the fifth are
	/// ignored, and a short line leaves that slot's later fields unchanged.
	/// </summary>
	private void LoadCSV() {
				StreamReader stReader = new StreamReader(filePath, Encoding.GetEncoding("shift_jis"));
				int lineCount = 0;
				
				while(stReader.Peek() >= 0) {
					string line = stReader.ReadLine();
					string[] values = line.Split(',');
					
					int column = values.Length;
					
					for(int i = 0; i < column; i ++) {
						if(null != values[i]) {
							switch(i) {
							case 0:
								saveData[lineCount].pos_x = float.Parse(values[i]);
								break;
							case 1:
								saveData[lineCount].pos_y = float.Parse(values[i]);
								break;
							case 2:
								saveData[lineCount].rot_z = float.Parse(values[i]);
								break;
							case 3:
								saveData[lineCount].sca_x = float.Parse(values[i]);
								break;
							case 4:
								saveData[lineCount].sca_y = float.Parse(values[i]);
								break;
							}
						}
					}
					lineCount ++;
				}
		stReader.Close();
	}
}
