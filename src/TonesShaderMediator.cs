/*
 * Keeps _Color1 and _Color2 on this object's own material instance equal to the inspector colors,
 * writing only when a value differs. Renderer.material hands back a per-object copy, so other
 * objects that share the material are not changed.
 */
using UnityEngine;

public class TonesShaderMediator : MonoBehaviour {
	[SerializeField]
	Color color1;
	[SerializeField]
	Color color2;
	Material mat;
	void Awake(){
		mat=this.gameObject.GetComponent<Renderer>().material;
	}
	void Update(){
		if (mat.GetColor ("_Color1")!=this.color1){
			mat.SetColor("_Color1",this.color1);
		}
		if (mat.GetColor ("_Color2")!=this.color2){
			mat.SetColor("_Color2",this.color2);
		}
	}
}
