/*
 * Caches every tk2dSprite under this object, inactive ones included, at Awake. set_Color then
 * tints each cached sprite with one grey level at full opacity. Sprites added after Awake are not
 * tinted.
 */
using UnityEngine;
using System.Collections.Generic;


public class tk2d_Color : MonoBehaviour
{
	public List<tk2dSprite> tk2dSpriteList = new List<tk2dSprite> ();
	void Awake()
	{
		DataInit ();
	}
	void DataInit()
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
	public void set_Color(byte ColorData)
	{
		foreach (tk2dSprite tk2dSpriteObj in tk2dSpriteList)
		{
			// A level of 128 gives (128,128,128,255).
			Color32 _Color = new Color32 (ColorData, ColorData, ColorData, 255);
			tk2dSpriteObj.color = _Color;
		}
	}
}
