using UnityEngine;

public class NGUI_Render : MonoBehaviour {

	public EnumRenderType RenderType;
	int RenderQueue = 4000;

	void OnValidate() {

	}

	void Awake () {
		//何もしない
		if(RenderType == EnumRenderType.DoesNotControl) return;
		
		changeRender();
		// renderer is the older component shortcut; accessing material makes a per-object copy.
		renderer.material.renderQueue = RenderQueue;

		//これ＋一つで設定できる
		Transform tTransform = transform;
		// Only direct children are updated, and each one must have a renderer.
		for(int i=0;i<tTransform.childCount;i++) {
			tTransform.GetChild(i).gameObject.renderer.material.renderQueue = RenderQueue;
		}		
	}

	void changeRender() {
		if(RenderType == EnumRenderType.Flomt) {
			RenderQueue = 4000;
		} else {
			// Any type other than Flomt, including types other than DoesNotControl, gives -4000.
			RenderQueue = -4000;
		}
	}
}
