/*
 * Holds one free-text string on a GameObject and has no behaviour.
 */
using UnityEngine;

public class MemoMemo : MonoBehaviour
{
	public string textAreaMemo;
}
