/*
 * At Start, stores Level1 as complete if it isn't already, then creates one button per level name,
 * unlocked when the previous level is complete. The first level's button is always unlocked. When
 * the rect resizes, grid cells are recomputed: three per row in the vertical layout, or sized from
 * height in the horizontal one.
 */
using UnityEngine;

using UnityEngine.UI;



public class LevelSelection : MonoBehaviour {
	public string[] levels;

	public GridLayoutGroup verticalLayout;
	public GridLayoutGroup horizontalLayout;

	void Start () {

		// An empty list only logs and creates no buttons.
		if(this.levels == null || this.levels.Length == 0) {
			Debug.Log("No levels set for selection");
		}

		// Marks Level1 complete with 2 stars and saves, unless a completed Level1 is already stored.
		LevelInfo info = new LevelInfo();
		info.Name = "Level1";
		info.IsComplete = true;
		info.Stars = 2;
		info.GooSurvived = 1.0f;
		if(!SaveLoad.SaveFile.GetLevelDetails(info.Name).IsComplete) {
			SaveLoad.SaveFile.AddLevelDetails(info);
			SaveLoad.Save();
		}


		int levelNo = 0;
		string prevLevel = string.Empty;
		foreach(string levelName in levels) {
			levelNo++;
			GameObject pref = Instantiate(Resources.Load("MenuPrefabs/LevelSelectButton",typeof(GameObject))) as GameObject;
			pref.transform.SetParent(this.transform);
			// Stays true for the first level because prevLevel is still empty.
			bool isComplete = true;
			if(prevLevel != string.Empty) {
				isComplete = SaveLoad.SaveFile.GetLevelDetails(prevLevel).IsComplete;
			}
			pref.GetComponent<SetupLevelButton>().Setup(levelName,levelNo,isComplete);
			// Scale is reset after parenting because SetParent keeps world scale by default.
			pref.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			
			prevLevel = levelName;
		}
	}

	public void OnRectTransformDimensionsChange() {

		if(this.verticalLayout && this.horizontalLayout) {

			RectTransform rect = this.GetComponent<RectTransform>();

			if(this.verticalLayout.isActiveAndEnabled) {
				
				// E.g. width 600, left padding 30 gives 180; height 900, top padding 30 gives 280;
				// the minimum 180 minus 18 spacing leaves 162-pixel cells.
				float sizeH = (rect.rect.width - this.verticalLayout.padding.left*2) / 3;
				sizeH = Mathf.Min(sizeH, (rect.rect.height - this.verticalLayout.padding.top*2) / 3);
				
				// Calc size
				float spacingH = sizeH * 0.1f;
				sizeH -= spacingH;
				
				this.verticalLayout.cellSize = new Vector2(sizeH,sizeH);
				this.verticalLayout.spacing = new Vector2(spacingH,spacingH);
				
			} else {
				
				// E.g. height 400, top padding 20 gives 360, spacing 36 and 270-pixel cells.
				float sizeH = (rect.rect.height - this.horizontalLayout.padding.top*2);
				
				// Calc size
				float spacingH = sizeH * 0.1f;
				sizeH *= 0.75f;
				
				this.horizontalLayout.cellSize = new Vector2(sizeH,sizeH);
				this.horizontalLayout.spacing = new Vector2(spacingH,spacingH);			
			}
		}
	}
}
