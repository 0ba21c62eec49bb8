/*
 * Component whose Start and Update hooks are both empty.
 */
using UnityEngine;

public class ToolsManager : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
