/*
 * Empty component with no fields or behaviour of its own.
 */
using UnityEngine;


public class NGUI_SpriteRender : MonoBehaviour
{
}
