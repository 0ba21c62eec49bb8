/*
 * Moves every child sprite, inactive ones included, between sorting bands. It subtracts the
 * current band's offset and adds the new band's offset, so the sprites keep their relative order.
 */
using UnityEngine;

public class tk2d_Layer : MonoBehaviour
{
	public int LayerIndex = 0;
	
	public string[] LayerList_Name = new string[5]{
		"Layer1", "Layer2", "Layer3", "Layer4", "Layer5",  
	};
	public int[] LayerList_Data = new int[5] { 
		0, 500, 1000, 1500, 2000, 
	};
	
	public void set_Layer(int Index)
	{
		// Index and LayerIndex must both lie within LayerList_Data. Starting from LayerIndex 0,
		// set_Layer(2) turns sorting order 5 into 5 − 0 + 1000 = 1005.
		int iCompare_Index = LayerList_Data [Index];
		int iBasis_Index = LayerList_Data [LayerIndex];
		LayerIndex = Index;
		tk2dSprite[] tk2dSpriteObjList = transform.gameObject.GetComponentsInChildren<tk2dSprite>(true);
		foreach (tk2dSprite tk2dSpriteObj in tk2dSpriteObjList)
		{
			if (null != tk2dSpriteObj)
			{
				tk2dSpriteObj.SortingOrder = tk2dSpriteObj.SortingOrder - iBasis_Index + iCompare_Index;
			}
		}
	}
	
	
}
