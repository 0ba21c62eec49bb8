/*
 * Caches the child tk2dSprites at Awake and keeps the layer band and colour state for the group.
 * The setters apply changes only to that cached list, so DataInit must be called again after
 * sprites are added or removed.
 */
using System.Collections.Generic;
using UnityEngine;

public class tk2d_SpriteManager : MonoBehaviour
{
	[HideInInspector()]
	public int LayerIndex = 0;
	
	[HideInInspector()]
	public string[] LayerList_Name = new string[5]{
		"Layer1", "Layer2", "Layer3", "Layer4", "Layer5",  
	};
	[HideInInspector()]
	public int[] LayerList_Data = new int[5] { 
		0, 500, 1000, 1500, 2000, 
	};
	
	
	[HideInInspector()]
	public List<tk2dSprite>	tk2dSpriteList = new List<tk2dSprite>();
	void Awake()
	{
		DataInit();
	}
	
	[HideInInspector()]
	public byte Color32Brightness = 255;
	
	[HideInInspector()]
	public byte Color32Alpha = 255;
	
	[HideInInspector()]
	public Color32 Color32RGBA = new Color32(255,255,255,255);
	
	public void DataInit()
	{
		tk2dSpriteList.Clear();
		tk2dSprite[] tk2dSpriteObjList = transform.gameObject.GetComponentsInChildren<tk2dSprite>(true);
		foreach (tk2dSprite tk2dSpriteObj in tk2dSpriteObjList)
		{
			if (null != tk2dSpriteObj)
			{
				tk2dSpriteList.Add(tk2dSpriteObj);
			}
		}
	}
	
	/// <summary>
	/// Uses the same band shift as tk2d_Layer but only on cached sprites: from LayerIndex 1 to 3,
	/// order 510 becomes 510 − 500 + 1500 = 1510.
	/// </summary>
	public void set_Layer(int Index)
	{
		int iCompare_Index = LayerList_Data [Index];
		int iBasis_Index = LayerList_Data [LayerIndex];
		LayerIndex = Index;
		foreach (tk2dSprite tk2dSpriteObj in tk2dSpriteList)
		{
			tk2dSpriteObj.SortingOrder = tk2dSpriteObj.SortingOrder - iBasis_Index + iCompare_Index;
		}
	}
	/// <summary>
	/// Stores the colour and writes it to every cached sprite. It does not update Color32Brightness
	/// or Color32Alpha.
	/// </summary>
	public void set_Color32RGBA(Color32 mColor32)
	{
		Color32RGBA = mColor32;
		foreach (tk2dSprite tk2dSpriteObj in tk2dSpriteList)
		{
			tk2dSpriteObj.color = mColor32;
		}
	}
	public void set_Color32Brightness(byte mBrightness)
	{
		Color32Brightness = mBrightness;
		// Brightness sets all three channels and keeps the current alpha: brightness 100 with
		// alpha 200 gives (100,100,100,200).
		Color32RGBA = new Color32 (Color32Brightness, Color32Brightness, Color32Brightness, Color32RGBA.a);
		set_Color32RGBA (Color32RGBA);
	}
	public void set_Color32Alpha(byte mAlpha)
	{
		Color32Alpha = mAlpha;
		// Keeps the current RGB and replaces only alpha, then pushes the result to every cached
		// sprite.
		Color32RGBA = new Color32 (Color32RGBA.r, Color32RGBA.g, Color32RGBA.b, mAlpha);
		set_Color32RGBA (Color32RGBA);
	}
}
