/*
 * Shows one rectangular region of a quavoza.Image texture on a flat Plane primitive, sizing the
 * plane from the region and setting the material's texture offset and scale so only that region
 * appears; mirror later flips the sign of that scale.
 */
using UnityEngine;

using quavoza;

public class planImage {
	private GameObject plan;
	private quavoza.Image img;
	private float scaleRate=30f;
	public planImage(quavoza.Image img1,float srcx,float srcy,float width,float height){
		img=img1;
		Material mtrPlan =new Material(Shader.Find("Unlit/Transparent")); 
		mtrPlan.mainTexture =img1.getImage();;
		float widthTex=img1.getWidth();
		float heightTex=img1.getHeight();
		Vector3 localScale=new Vector3(width/scaleRate,1f,height/scaleRate);
		plan=GameObject.CreatePrimitive(PrimitiveType.Plane);
		plan.transform.localScale=localScale;
		
		
		// Both scales are negative, so sampling runs backwards from this offset. For a 256×128
		// texture and region (64, 32, 32, 16): offset (0.375, 0.75), scale (-0.125, -0.125), so u
		// covers 0.25 to 0.375 (pixels 64 to 96) and v covers 0.625 to 0.75 (rows 32 to 48 from
		// the top).
		float tox=(srcx+width)/widthTex;
		float toy=1-srcy/heightTex;
		float scalex=width/widthTex;
		float scaley=height/heightTex;
		mtrPlan.mainTextureScale=new Vector2(-scalex,-scaley);
		mtrPlan.mainTextureOffset=new Vector2(tox,toy); 
		plan.GetComponent<Renderer>().material=mtrPlan;
		plan.name=img1.getImage().name;
		plan.transform.Rotate(-90f,0,0);
		yxpublic.Destroy(plan.GetComponent<MeshCollider>());
	}
	public void mirror(int type){
		Vector2 scale=plan.GetComponent<Renderer>().material.mainTextureScale;
		// Types 0 and 1 both negate the x scale, 2 negates y, and any other value changes nothing;
		// repeating a call restores the sign.
		switch(type){
			case 0:
				plan.GetComponent<Renderer>().material.mainTextureScale=new Vector2(-scale.x,scale.y);
				break;
			case 1:
				plan.GetComponent<Renderer>().material.mainTextureScale=new Vector2(-scale.x,scale.y);
				break;
			case 2:
				plan.GetComponent<Renderer>().material.mainTextureScale=new Vector2(scale.x,-scale.y);
				break;
		
		}
		
	}
	

}
