/*
 * Sets the render queue of every ParticleSystem on this object and its children to 3000 plus an
 * offset, and optionally sets their sorting order to the same value.
 */
using UnityEngine;

/// <summary>
/// パーティクルに使うレイヤーを自動振り分けするコンポーネント
/// </summary>
public class ParticleLayer : MonoBehaviour
{
    [HideInInspector]
    public int p_RenderQueue = 0;

	/// <summary>既定のレンダーキュー</summary>
	private const int DefaultrenderQueue = 3000;

    [SerializeField]
    private bool SortingLayerON;

    /// <summary>
    /// Reset runs when the component is added or reset in the editor, restoring the base queue of
    /// 3000.
    /// </summary>
    void Reset() {
	    set_Layer(0);
    }
	
	/// <summary>
	/// レンダーキューの値を「既定のレンダーキュー+指定された値」に変更する
	/// </summary>
	/// <param name="int_Layer">変更する値</param>
    public void set_Layer(int int_Layer) {
        p_RenderQueue = int_Layer;

	    // 子オブジェクトも影響を受けるため、
	    // 配下にあるParticleSystemを探してレンダーキューを書き換える
	    ParticleSystem[] arrParticle = transform.gameObject.GetComponentsInChildren<ParticleSystem>();
	    // sharedMaterial changes the material asset itself, so every renderer using it gets the
	    // new queue; set_Layer(5) gives 3005.
	    foreach (ParticleSystem tmpParticle in arrParticle)
	    {
		    /* レンダーキューの変更 */
		    tmpParticle.renderer.sharedMaterial.renderQueue = DefaultrenderQueue + int_Layer;

            /* sortingOrderの書き換え */
            if(SortingLayerON){
                // With SortingLayerON false, the order is reset to 0 rather than left as it was.
                tmpParticle.renderer.sortingOrder = DefaultrenderQueue + int_Layer;
            }else{
                tmpParticle.renderer.sortingOrder = 0;
            }
		    
            
            Debug.Log("material.renderQueue="+tmpParticle.renderer.sharedMaterial.renderQueue);
	    }
    }
}
