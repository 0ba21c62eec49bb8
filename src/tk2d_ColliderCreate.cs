/*
 * Empty component with no fields or behaviour of its own.
 */
using UnityEngine;

public class tk2d_ColliderCreate : MonoBehaviour
{
}
