// Stand-in for 2D Toolkit (tk2d, the sprite plug-in): sprites keep their colour and sorting order,
// the animator advances its clip time each LateUpdate. Not the plug-in: nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	[SerializeField] Color _color = Color.white;
	[SerializeField] int _sortingOrder;
	public Color color { get { return _color; } set { _color = value; } }
	public int SortingOrder { get { return _sortingOrder; } set { _sortingOrder = value; } }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public float ClipTimeSeconds { get; private set; }

	public virtual void LateUpdate() { UpdateAnimation(Time.deltaTime); }

	public void UpdateAnimation(float deltaTime) { ClipTimeSeconds += deltaTime; }
}

public class tk2dSpriteCollectionData : MonoBehaviour { }
