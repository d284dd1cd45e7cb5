/*
 * Syncs five shader properties between public fields and a material taken from a Renderer's shared
 * material or from an Image, in edit mode as well as play mode. Awake seeds the fields from the
 * material. LateUpdate writes back each property whose control flag is set and whose value
 * differs. The set methods write to the material directly without checking the flags, and
 * LateUpdate later overwrites a flagged property whose field holds a different value.
 */
using UnityEngine;
using UnityEngine.UI;
[ExecuteInEditMode]
public class TonesShaderMediatorShared : MonoBehaviour {
	public bool controlRotation;
	public bool controlTiling;
	public bool controlColor1;
	public bool controlColor2;
	public bool controlUV;
	public float rotation = 0.785f;
	public float tiling = 4f;
	public Color color1 = Color.white;
	public Color color2 = Color.black;
	public Vector2 UV = Vector2.zero;

	public bool MaterialForRendering= false;

	Material mat;
	void Awake(){
		if (gameObject.GetComponent<Renderer> ()) {
			// This is the shared material, so changes reach every object that uses it. In the
			// editor they also change the asset.
			mat = gameObject.GetComponent<Renderer> ().sharedMaterial;
		} else if (gameObject.GetComponent<Image>()) {
			// This flag chooses between the material the Image draws with, which may be a modified
			// copy, and its assigned base material.
			if (MaterialForRendering) {
				mat = gameObject.GetComponent<Image> ().materialForRendering;
			} else {
				mat = gameObject.GetComponent<Image> ().material;
			}
		}
		Init ();
	}

	void Init(){
		rotation = mat.GetFloat ("_Rotation");
		tiling = mat.GetFloat ("_Tiling");
		color1 = mat.GetColor ("_Color1");
		color2 = mat.GetColor ("_Color2");
		// Only x and y of _UV are mirrored. LateUpdate and setUV leave z and w as they are.
		UV = new Vector2 (mat.GetVector ("_UV").x, mat.GetVector ("_UV").y);
	}

	void LateUpdate(){
		if (controlColor1&&mat.GetColor ("_Color1")!=this.color1){
			mat.SetColor("_Color1",this.color1);
		}
		if (controlColor2 &&mat.GetColor ("_Color2")!=this.color2){
			mat.SetColor("_Color2",this.color2);
		}
		if (controlRotation && mat.GetFloat("_Rotation") != rotation){
			mat.SetFloat ("_Rotation", rotation);
		}
		if (controlTiling && mat.GetFloat("_Tiling")!=this.tiling){
			mat.SetFloat ("_Tiling", tiling);
		}
		if (controlUV) {
			// Read-modify-write keeps z and w of the vector while x and y are replaced.
			Vector4 uv = mat.GetVector ("_UV");
			if (uv.x != UV.x || uv.y != UV.y) {
				uv.x = UV.x;
				uv.y = UV.y;
				mat.SetVector ("_UV", uv);
			}
		}
	}

	public void setColor2(Color col){
		mat.SetColor ("_Color2", col);
	}
	public void setRotation(float rot){
		mat.SetFloat ("_Rotation", rot);
	}
	public void setTiling(float tiling){
		mat.SetFloat ("_Tiling", tiling);
	}

	public void setUV(Vector2 UV){
		Vector4 uv = mat.GetVector ("_UV");
		if (uv.x != UV.x || uv.y != UV.y) {
			uv.x = UV.x;
			uv.y = UV.y;
			mat.SetVector ("_UV", uv);
		}
	}
}
