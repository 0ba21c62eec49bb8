/*
 * Base class of helpers for animation scripts. One helper reads a single digit from a string; the
 * other chooses a character animation path by type, replacing RANDOM with a randomly drawn normal
 * type first.
 */
using UnityEngine;

public class Animation_DataLibrary : MonoBehaviour
{
    protected enum EnumSpriteType
    {
        tk2d,
        NGUI
    }

	//　最大数
	public const int MaxAnimeType = 4;

	// int成形
	protected int ChangeString_PushInt(string StChangeString , int index)
	{
		// Returns the digit found at index, and any other character logs an error and gives -1.
		// Example: ("A25", 1) returns 2.
		switch (StChangeString[index])
		{
			case '0':	return 0;
			case '1':	return 1;
			case '2':	return 2;
			case '3':	return 3;
			case '4':	return 4;
			case '5':	return 5;
			case '6':	return 6;
			case '7':	return 7;
			case '8':	return 8;
			case '9':	return 9;
		}
		Debug.LogError(">>>>NotIndex");
		return -1;
	}

	// 絵のPath取得
	protected string Load_CharaRespath(EnumCharaType CharaType)
	{
		// RANDOM is resolved to a concrete type before the switch; a type with no case below
		// returns this empty path.
		string StPath = string.Empty;

		//　ランダム
		if (CharaType == EnumCharaType.RANDOM)
			CharaType = Random_CharaChange();

		switch (CharaType)
		{
			case EnumCharaType.Type_A:
				StPath = "Chara/CharaAnimation_Results_1";
				break;

			case EnumCharaType.Type_B:
				StPath = "Chara/CharaAnimation_Results_2";
				break;

			case EnumCharaType.Type_C:
				StPath = "Chara/CharaAnimation_Results_3";
				break;

			case EnumCharaType.Type_D:
				StPath = "Chara/CharaAnimation_Results_4";
				break;

			case EnumCharaType.Type_E:
				StPath = "Chara/CharaAnimation_Results_5";
				break;

			case EnumCharaType.Type_F:
				StPath = "Chara/CharaAnimation_Results_6";
				break;

			case EnumCharaType.TopScene:
				StPath = "Chara/CharaAnimation_Top";
				break;

			case EnumCharaType.Nolmal_1:
				StPath = "Chara/CharaAnimation_Nolmal_1";
				break;

			case EnumCharaType.Nolmal_2:
				StPath = "Chara/CharaAnimation_Nolmal_2";
				break;

			case EnumCharaType.Nolmal_3:
				StPath = "Chara/CharaAnimation_Nolmal_3";
				break;

			case EnumCharaType.Nolmal_4:
				StPath = "Chara/CharaAnimation_Nolmal_4";
				break;

			case EnumCharaType.Nolmal_5:
				StPath = "Chara/CharaAnimation_Nolmal_5";
				break;
		}

		return StPath;
	}

	/// <summary>
	/// Draws the concrete type used when Load_CharaRespath is asked for RANDOM.
	/// </summary>
	private EnumCharaType Random_CharaChange()
	{
		// Stays Nolmal_1 if no case below matches.
		EnumCharaType ReturnType = EnumCharaType.Nolmal_1;
		int iRan = Random.Range(1, 5);

		switch (iRan)
		{
			case 1:
				ReturnType = EnumCharaType.Nolmal_1;
				break;
			case 2:
				ReturnType = EnumCharaType.Nolmal_2;
				break;
			case 3:
				ReturnType = EnumCharaType.Nolmal_3;
				break;
			case 4:
				ReturnType = EnumCharaType.Nolmal_4;
				break;
			case 5:
				ReturnType = EnumCharaType.Nolmal_5;
				break;
			case 6:
				ReturnType = EnumCharaType.Nolmal_6;
				break;
		}

		return ReturnType;
	}
}
