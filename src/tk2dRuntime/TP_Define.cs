/*
 * The static GC holds the shared AudioManager that scene controllers reach as GC.C_AudioManager.
 * The rest are shared enums for sound kinds, effect colours, character types and render types,
 * plus tk2d tile flags and a force-build interface.
 */
using UnityEngine;
using System;

public static class GC {
	public static AudioManager C_AudioManager;
}//class GC


//==========================
//定義ファイル
//==========================
public enum enumSoundType{
	NoType			= 0,
	BGM				= 1,
	SE				= 2,
	VOICE			= 3,
}

public enum enumAmEv{
	CharaSelectZoom_Start		= 0,
	CharaSelectZoom_End			= 1,
}

/// <summary>
/// Tile flags.
/// </summary>
[Flags]
public enum tk2dTileFlags {
	None = 0,
	/// <summary>
	/// The flags lie in bits 24 to 26, above the lower 24 bits; FlipX combined with Rot90 is
	/// 0x05000000.
	/// </summary>
	FlipX = 1 << 24,
	FlipY = 1 << 25,
	Rot90 = 1 << 26,
}//public enum tk2dTileFlags


namespace tk2dRuntime
{
	/// <summary>
	/// Asks whether an object uses a given sprite collection, and rebuilds it on request.
	/// </summary>
	public interface ISpriteCollectionForceBuild
	{
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		void ForceBuild();
	}
}

/// <summary>
/// Enum chara type.
/// </summary>
public enum EnumCharaType{
	Type_A			= 0,
	Type_B			= 1,
	Type_C			= 2,
	Type_D			= 3,
	Type_E			= 4,
	Type_F			= 5,
	TopScene		= 6,
	Nolmal_1		= 7,
	Nolmal_2		= 8,
	Nolmal_3		= 9,
	Nolmal_4		= 10,
	Nolmal_5		= 11,
	Nolmal_6		= 12,
	RANDOM			= 13,
}

/// <summary>
///ひな型エフェクト種別
/// </summary>
public enum EffectMainType{
	TYPE_BRACK		= 0,
	TYPE_WHITE		= 1,
}

/// <summary>
/// Effect type.
/// </summary>
public enum EffectType{
	Brack_IN		= 0,
	White_IN		= 1,
	Brack_OUT		= 2,
	White_OUT		= 3,
}

public enum EnumRenderType{
	DoesNotControl		= 0,
	Flomt				= 1,
	Back				= 2,
}
