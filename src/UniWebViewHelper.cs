/*
 * Web-view support types. UniWebViewHelper reports the screen size in pixels. UniWebViewEdgeInsets
 * is a four-edge inset that compares by value. UniWebViewMessage splits a URL-like string into a
 * scheme, a path and unescaped query arguments.
 */
using UnityEngine;
using System.Collections.Generic;

public class UniWebViewHelper
{
	public static int screenHeight{
		get{
			return Screen.height;
		}		
	}
		
	public static int screenWidth{
		get{
			return Screen.width;
		}
	}
}

[System.Serializable]
public class UniWebViewEdgeInsets {
	public int top;
	public int left;
	public int bottom;
	public int right;
	
	public UniWebViewEdgeInsets (int aTop, int aLeft, int aBottom, int aRight) {
		this.top = aTop;
		this.left = aLeft;
		this.bottom = aBottom;
		this.right = aRight;
	}
	
	/// <summary>
	/// Sums the four edges, so permuted insets such as (1,2,3,4) and (4,3,2,1) share a hash; equal
	/// insets always have equal sums, which keeps this consistent with Equals.
	/// </summary>
	public override int GetHashCode () {
		return (top + left + bottom + right).GetHashCode ();
	}
	
	public override bool Equals (object obj) {
		if (obj == null || GetType () != obj.GetType ()) {
			return false;
		}
		UniWebViewEdgeInsets insets = (UniWebViewEdgeInsets)obj;
		return (top == insets.top && left == insets.left && bottom == insets.bottom && right == insets.right);
	}
	
	public static bool operator == (UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2) {
		// Resolves to the static object.Equals, so two nulls compare equal, one null compares
		// unequal, and otherwise the override above compares the edges.
		return Equals(inset1, inset2);
	}
	
	public static bool operator != (UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2) {
		return !Equals(inset1, inset2);
	}
}

public struct UniWebViewMessage
{
	public UniWebViewMessage (string rawMessage) : this()
	{
		this.rawMessage = rawMessage;
		string[] splitedBySchemeSuffix = rawMessage.Split (new string[]{"://"}, System.StringSplitOptions.None);
		
		if (splitedBySchemeSuffix.Length >= 2) {
			this.scheme = splitedBySchemeSuffix [0];
			string schemeRemovedRawMessage = string.Empty;
			for (int i = 1; i < splitedBySchemeSuffix.Length; i++) {
				schemeRemovedRawMessage += splitedBySchemeSuffix [i];
			}
			// Only the piece before the first '?' becomes the path and only the piece after it is
			// parsed, so anything after a second '?' is dropped.
			string[] splitedMessageByParameterSymbol = schemeRemovedRawMessage.Split (new char[]{"?" [0]});
			this.path = splitedMessageByParameterSymbol [0];
			this.args = new Dictionary<string, string> ();
			
			if (splitedMessageByParameterSymbol.Length > 1) {
				string[] splitedMessageByParameterValue = splitedMessageByParameterSymbol [1].Split (new char[]{"&" [0]});
				foreach (string item in splitedMessageByParameterValue) {
					// Pairs without '=' are skipped, text after a second '=' is dropped, repeated
					// keys keep their last value, and only values are unescaped.
					string[] parameterPair = item.Split (new char[]{"=" [0]});
					if (parameterPair.Length > 1) {
						args [parameterPair [0]] = WWW.UnEscapeURL (parameterPair [1]);
					}
				}
			}
		} else {
			// Without "://", only rawMessage is set, and scheme, path and args stay null.
			Debug.LogError ("Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage);
		}
	}
	
	public string rawMessage { get; private set; }
	public string scheme { get; private set; }
	public string path { get; private set; }
	public Dictionary<string,string> args { get; private set; }
}
